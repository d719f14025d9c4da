// Stand-in for UnityEngine's core types and services (the Unity engine is not to be had here):
// vectors, Mathf, Random, Time, Debug, Application, PlayerPrefs, Resources and the asset types,
// Animator, AudioSource (no sound device), Input, GUI and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // max excluded
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        // max included
        public static float Range(float min, float max)
        {
            return min + (float)(s_Random.Next() / (double)(int.MaxValue - 1)) * (max - min);
        }
    }

    public static class Time
    {
        internal const float c_DeltaTime = 1f / 60f;
        internal static float s_Time;

        public static float deltaTime
        {
            // Fixed at one sixtieth of a second in this stub, whereas Unity reports the measured
            // length of the last frame.
            get { return c_DeltaTime; }
        }

        public static float time
        {
            get { return s_Time; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        internal static string s_BundleIdentifier = string.Empty;
        internal static string s_Version = string.Empty;
        internal static string s_DataPath;
        internal static string s_PersistentDataPath;

        public static string dataPath
        {
            get { return s_DataPath ?? AppContext.BaseDirectory.TrimEnd('/'); }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = s_PersistentDataPath ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create) + "/" + bundleIdentifier;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string bundleIdentifier
        {
            get { return s_BundleIdentifier; }
        }

        public static string version
        {
            get { return s_Version; }
        }

        public static int targetFrameRate { get; set; }

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub; Unity reports the platform the player actually runs
            // on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Chinese cultures are told apart here, and every other culture gives
                // English; Unity reports many more languages.
                string culture = CultureInfo.CurrentCulture.Name;
                if (culture == "zh-CN" || culture == "zh-Hans" || culture == "zh-SG")
                {
                    return SystemLanguage.ChineseSimplified;
                }
                return culture.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            // Prints the address only; Unity hands it to the system to open.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    // Kept in a file under Application.persistentDataPath, written on each Set.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_File;

        private static Dictionary<string, string> Values()
        {
            string file = Application.persistentDataPath + "/PlayerPrefs.txt";
            if (s_File != file)
            {
                s_File = file;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                        {
                            s_Values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
            }
            return s_Values;
        }

        private static void Set(string key, string value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in s_Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(s_File, lines);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Values().TryGetValue(key, out value) && value.StartsWith("i:") ? int.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return Values().TryGetValue(key, out value) && value.StartsWith("f:") ? float.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes;

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(m_Bytes); }
        }
    }

    public class Texture2D : Object
    {
        internal byte[] m_Png;

        public byte[] EncodeToPNG()
        {
            // Gives back the loaded file's bytes as they are; Unity encodes the texture's current
            // pixels anew.
            return m_Png;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Files under Application.dataPath/Resources: TextAsset from .bytes, Texture2D from .png.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path;
            // Only .bytes and .png files are found; Unity also makes TextAssets from .txt, .json
            // and similar files and loads many other asset types.
            if (File.Exists(file + ".bytes"))
            {
                return new TextAsset { name = Path.GetFileName(path), m_Bytes = File.ReadAllBytes(file + ".bytes") };
            }
            if (File.Exists(file + ".png"))
            {
                return new Texture2D { name = Path.GetFileName(path), m_Png = File.ReadAllBytes(file + ".png") };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string name)
        {
            return m_Name == name;
        }
    }

    // Records the state it is told to play; nothing is drawn.
    public class Animator : Behaviour
    {
        private string m_State;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // layer and normalizedTime are ignored; Unity starts the state on the given layer at
            // that point of its length.
            m_State = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored and all layers share one state; Unity tracks each layer
            // separately.
            return new AnimatorStateInfo { m_Name = m_State };
        }
    }

    // Keeps clip, loop and isPlaying and prints when a sound starts or stops; there is no sound device.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + (clip == null ? "none" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("Sound stopped: " + (clip == null ? "none" : clip.name));
        }
    }

    public static class Input
    {
        // A button is held only while the host drags.
        public static bool GetMouseButton(int button)
        {
            // The button number is ignored, so every button reads as held at once; Unity tracks
            // each button on its own.
            return StandIn.s_Dragging;
        }
    }

    public static class GUI
    {
        // True when the host's tap names this label.
        public static bool Button(Rect position, string text)
        {
            // position plays no part and nothing is drawn; Unity draws the button and returns true
            // on a click inside it.
            return StandIn.s_GuiTap == text;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built from the contents the host registered, at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            StandIn.LoadScene(sceneName);
        }
    }
}
