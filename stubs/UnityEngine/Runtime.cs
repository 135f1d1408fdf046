// Stand-in for the Unity engine (UnityEngine): time, keys, the application and its saved preferences,
// the console, the screen, the script attributes and scene management.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // A frame is one fixed step of 0.02 s scaled by timeScale.
    public static class Time
    {
        internal static double now;
        internal static double realNow;

        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        public static float time
        {
            get { return (float)now; }
        }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = fixedDeltaTime * timeScale;
            now += deltaTime;
            realNow += fixedDeltaTime;
        }

        internal static void Clear()
        {
            now = 0;
            realNow = 0;
            deltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist, and their numbers differ from Unity's KeyCode values, so an int
        /// cast to KeyCode names other keys than in Unity.
        /// </summary>
        None, P, L, J, I, K, KeypadPlus, KeypadMinus
    }

    public static class Input
    {
        internal static HashSet<KeyCode> next = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void Advance()
        {
            down = next;
            next = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            down.Clear();
            next.Clear();
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public enum LogType
    {
        Error, Warning, Log, Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Write(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine((type == LogType.Log ? condition : type + ": " + condition) + (string.IsNullOrEmpty(stackTrace) ? "" : "\n" + stackTrace));
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void Clear()
        {
            logMessageReceived = null;
        }

        /// <summary>
        /// A folder under the system temp path, unlike Unity, which uses a per-platform folder
        /// named after the company and product.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "PersistentData");

        // The language of the current UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != culture && !string.IsNullOrEmpty(culture.Parent.Name))
                {
                    culture = culture.Parent;
                }
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    // Kept in a file in persistentDataPath, so a setting outlasts a start.
    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return prefs;
        }

        private static void Write(string key, string value)
        {
            // Each Set rereads and rewrites the whole file at once, unlike Unity, which keeps
            // changes in memory until PlayerPrefs.Save or the application quits.
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in prefs)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Write(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Write(message?.ToString(), "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Write(message?.ToString(), "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Write(message?.ToString(), "", LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the actual window size.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here; Unity stores them in the attribute's min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only one required type is accepted; Unity also has constructors taking two and three
        /// types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode
    {
        Single, Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    // A load takes effect at the end of the frame: the objects not kept across loads are destroyed,
    // the scene becomes active and sceneLoaded is raised, where the host builds the scene's objects.
    public static class SceneManager
    {
        private static Scene active = new Scene { buildIndex = -1 };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(Host.Scenes, sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            World.sceneToLoad = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.Scenes.Length)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            World.sceneToLoad = Host.Scenes[sceneBuildIndex];
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void Activate(string sceneName)
        {
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(Host.Scenes, sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            active = new Scene { buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}
