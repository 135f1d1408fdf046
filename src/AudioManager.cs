/*
 * Keeps one music and sound-effect player alive across scene loads. Awake enforces a single
 * instance and builds an AudioSource for each configured Sound, and Start begins the looping menu
 * track. The public methods switch the shared music source between that track and an OST playlist,
 * which a polling coroutine advances. Other scripts reach it through Instance and call PlaySound
 * by name.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Collections;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get { return instance; } }
    private static AudioManager instance = null;

    private AudioSource source;
    [SerializeField] public AudioClip mainMenuMusic;
    [SerializeField] public AudioClip[] ost;
    [SerializeField] public Sound[] sounds;

    private int i =0;

    void Awake()
    {
        // A second copy that arrives with a new scene destroys itself, so the first copy, kept
        // alive by DontDestroyOnLoad, stays the only Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);
        source = GetComponent<AudioSource>();

        // Each Sound gets its own AudioSource, so effects can overlap with each other and with the
        // music on source.
        foreach (Sound s in sounds){
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = s.mixer;          
        }
    }

    void Start(){
        source.clip = mainMenuMusic;
        source.Play();
        source.loop = true;
        // Random start index: Playlist increments before it plays, so with 3 tracks and i = 1 the
        // first OST clip heard is ost[2].
        i=UnityEngine.Random.Range(0,ost.Length);
    }

    public void PlayOST(){
        // Turning looping off lets isPlaying go false when a clip ends, which is what Playlist
        // waits for.
        source.loop = false;
        source.Stop();
        StartCoroutine("Playlist");
    }

    public void StopPlaying(){
        source.Stop();
    }

    public void StopOSTFin(){
        StopCoroutine("Playlist");
        source.Stop();
    }

    public void MutePlaying(){
        source.mute = !source.mute;
    }

    public void PlayMenuTrack(){
        // Skips the restart when the menu track is already loaded, so the music continues
        // uninterrupted.
        if (source.clip != mainMenuMusic){
            StopCoroutine("Playlist");
            source.Stop();
            source.clip = mainMenuMusic;
            source.Play();
            source.loop = true;
        }
    }

    public void PlaySound(string soundName){
        // Array.Find returns the first Sound whose name matches; an unknown name only logs a
        // warning and plays nothing.
        Sound s = Array.Find(sounds, sound => sound.name == soundName);

        if (s == null){
            Debug.LogWarning("sound not found");
            return;
        }

        s.source.Play();
    }

    IEnumerator Playlist()
    {
        while(true)
        {
            // Polls every 0.2 s and wraps at the last index, e.g. with 3 tracks ost[2] is followed
            // by ost[0].
            yield return new WaitForSeconds(0.2f);
            if(!source.isPlaying)
            {
                if (i != ost.Length-1){
                    //when the clip is over, play next clip 
                    i++;
                    source.clip = ost[i];
                    source.Play();
                }
                else
                {
                    i=0;
                    source.clip = ost[i];
                    source.Play();
                }
            }
        }
    }
}
