// A stand-in for the Unity engine, not the engine: values, input, screen, saved preferences and
// the other small services that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to
        /// 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // Equal when they differ by less than a very small distance, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        /// <summary>
        /// Equals uses the approximate == here, unlike Unity, where Equals compares the three
        /// components exactly.
        /// </summary>
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 1, and Launch reseeds it with 1, so each run repeats the
        /// same numbers; Unity seeds its generator differently on each run.
        /// </summary>
        internal static System.Random state = new System.Random(1);

        /// <summary>From min up to max, max left out; with max below min, from max (left out) up to min.</summary>
        public static int Range(int min, int max) => min <= max ? state.Next(min, max) : max + 1 + state.Next(min - max);

        public static Quaternion rotation
        {
            get
            {
                float x = (float)state.NextDouble() - .5f, y = (float)state.NextDouble() - .5f, z = (float)state.NextDouble() - .5f, w = (float)state.NextDouble() - .5f;
                float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return new Quaternion { x = x / n, y = y / n, z = z / n, w = w / n };
            }
        }
    }

    /// <summary>
    /// Only these keys exist, numbered in this order, unlike Unity's KeyCode, which has many more
    /// keys with other numbers (Backspace is 8 there).
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    /// <summary>The host presses and releases keys; a key is "down" on its first frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);

        public static void Press(KeyCode key) { if (held.Add(key)) pressed.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);

        internal static void Clear() { held.Clear(); down.Clear(); pressed.Clear(); }
        internal static void NextFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        /// <summary>
        /// One event is made per frame, carrying one of the keys pressed that frame and never a
        /// mouse button. Unity instead calls OnGUI once for each input event and again for layout
        /// and repaint.
        /// </summary>
        internal static Event FrameEvent()
        {
            var keys = down.Where(k => k < KeyCode.Mouse0).ToList();
            return new Event { isKey = keys.Count > 0, keyCode = keys.FirstOrDefault() };
        }
    }

    public class Event
    {
        public static Event current { get; internal set; }
        public bool isKey { get; internal set; }
        public KeyCode keyCode { get; internal set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 },
        };
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        /// <summary>Saves PlayerPrefs and tells the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a file whose path the host gives; written by Save and Application.Quit.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
        static string path;

        public static IEnumerable<KeyValuePair<string, object>> All => prefs;

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);

        public static void Save() =>
            File.WriteAllLines(path, prefs.Select(p => $"{p.Key}\t{p.Value.GetType().Name}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));

        internal static void Load(string file)
        {
            path = file;
            prefs.Clear();
            if (!File.Exists(file)) return;
            foreach (var fields in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                prefs[fields[0]] = fields[1] == "Int32" ? int.Parse(fields[2], CultureInfo.InvariantCulture)
                    : fields[1] == "Single" ? float.Parse(fields[2], CultureInfo.InvariantCulture) : (object)fields[2];
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}
