// Stand-in for the Unity engine (UnityEngine): the drawing, animation, camera, UI and sound components,
// which keep what the scripts set on them and draw or play nothing.
namespace UnityEngine
{
    // A blank image with a name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        private string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;

        /// <summary>
        /// The position is dropped here, whereas Unity's LineRenderer keeps it to draw the line.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays nothing: a clip counts as playing for its length in real time, or until stopped.
    public class AudioSource : Behaviour
    {
        private bool playing;
        private double startedAt;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realNow - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realNow;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
        }
    }
}
