// Stand-in for Unity's core types that the scripts use: vectors, colour, time, input, random,
// logging, the application, saved data (PlayerPrefs), resources, audio, animator and assets.
// Unity is not rebuilt; each member does what Unity does, plainly.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public override string ToString() => string.Format("({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);

        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);

        public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    /// Game time: each frame of the host adds the fixed step.
    public static class Time
    {
        public static float time => (float)Host.now;
        public static float deltaTime => Host.Step;
    }

    public enum KeyCode { Escape, F1, F2, F3, F4, F5, F7 }

    /// The keys down in this frame and the pointer's position, both set by the host.
    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// The console stands for Unity's log.
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
    }

    public static class Application
    {
        /// Raised by Quit; the host ends the program on it.
        public static event Action quitting;

        /// The phone's browser: prints the address it would open.
        public static void OpenURL(string url) => Debug.Log("Browser opens " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    /// The platform's sign-in and leaderboard service is not rebuilt.
    public static class Social
    {
        public static void ShowLeaderboardUI() => Debug.Log("The platform's leaderboard opens");
    }

    /// Saved data, kept in the JSON file PlayerPrefs.json in the working directory.
    public static class PlayerPrefs
    {
        const string FilePath = "PlayerPrefs.json";
        static Dictionary<string, object> data;

        static Dictionary<string, object> Data => data ??= File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
            : new Dictionary<string, object>();

        static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is long or int ? Convert.ToInt32(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }
    }

    /// Reads Resources/NAME.json beside the program into a new T; null when there is no such file.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            T asset = JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
            asset.name = path;
            return asset;
        }
    }

    public class ScriptableObject : Object { }

    /// Art is not shipped: a sprite is a blank placeholder known by its name.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// Prints the clip it plays; plays nothing while disabled.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled && gameObject.activeInHierarchy) Debug.Log("Sound: " + clip?.name);
        }
    }

    /// Keeps the name of the state it was told to play.
    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName) => currentState = stateName;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
