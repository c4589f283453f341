// Stand-in for Unity's plain types and services the app calls: vectors, colours, Mathf, Debug, Random,
// Time (the host's simulated clock), Screen, Input, PlayerPrefs (in memory), Application, Resources
// (placeholders), blank art, AudioSource, Canvas and the inspector attribute.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = t < 0f ? 0f : t > 1f ? 1f : t;
            return a + (b - a) * t;
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double r = angle * Math.PI / 360.0;
            float n = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z), k = (float)Math.Sin(r) / (n > 0f ? n : 1f);
            return new Quaternion(axis.x * k, axis.y * k, axis.z * k, (float)Math.Cos(r));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                                  a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Rect
    {
        // Only handed to Sprite.Create, which needs nothing of it.
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    // Log lines go to standard error (Unity's player log), keeping standard output to the host.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }
    }

    public static class Random
    {
        private static readonly System.Random rd = new System.Random();

        /// <summary>
        /// Gives values from min up to but not including max, because NextDouble stays below 1;
        /// Unity's float Range can also return max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)rd.NextDouble() * (max - min);
        }
    }

    // The host's simulated clock: StandIn.Frame advances it; realtimeSinceStartup is the same clock
    // plus the time the app spent paused (StandIn.Pause), when no frames ran.
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static int frameCount { get; set; }
        internal static float fPaused;

        public static float realtimeSinceStartup
        {
            get { return time + fPaused; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // A 750x1334 portrait phone screen.
    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Screen
    {
        public static int width = 750;
        public static int height = 1334;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // No keyboard or touch: a key is down only in the frame the host presses it (StandIn.Press), and
    // mousePosition is where the host puts it.
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    // In memory; StandIn.Reset clears it.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return prefs.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        WindowsPlayer = 2
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        private static string sDataPath;

        // The addresses OpenURL was asked to open (a phone would hand them to its browser).
        public static readonly List<string> OpenedURLs = new List<string>();

        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;

        // A temp folder made once per process.
        public static string persistentDataPath
        {
            get
            {
                if (sDataPath == null)
                {
                    sDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                    Directory.CreateDirectory(sDataPath);
                }
                return sDataPath;
            }
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    // The project's assets are not here: a GameObject path gives a prefab asset carrying the scripts
    // StandIn.ScriptsFor(null, path) names; art gives a blank placeholder. The same path gives the same asset.
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string sKey = systemTypeInstance.Name + ":" + path;
            Object o;
            if (StandIn.resources.TryGetValue(sKey, out o) && o) return o;
            if (systemTypeInstance == typeof(GameObject)) o = StandIn.NewAsset(Path.GetFileName(path), StandIn.ScriptsFor?.Invoke(null, path));
            else if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) o = new Texture2D(2, 2);
            else o = (Object)Activator.CreateInstance(systemTypeInstance);
            o.name = Path.GetFileName(path);
            StandIn.resources[sKey] = o;
            return o;
        }

        /// <summary>
        /// Frees nothing in this stub, unlike Unity, which unloads assets that are no longer
        /// referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // A texture keeps the image bytes it was made from (WWW, LoadImage) and encodes as those bytes; a
    // blank one has none. Width and height come from a PNG or JPEG header when there is one.
    public class Texture2D : Texture
    {
        internal byte[] bytes;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Always answers true, even for bytes that are no image, where Unity returns false for
        /// data it cannot decode. Unity also decodes and resizes the texture; this stub only stores
        /// the bytes, and its size changes only for a PNG or JPEG header.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            bytes = data;
            ReadSize(data);
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return bytes ?? new byte[0];
        }

        /// <summary>
        /// The quality argument is ignored and the stored bytes come back as they are, where Unity
        /// encodes the texture's pixels as JPEG at that quality.
        /// </summary>
        public byte[] EncodeToJPG(int quality)
        {
            return bytes ?? new byte[0];
        }

        private void ReadSize(byte[] b)
        {
            if (b == null) return;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P')
            {
                width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                return;
            }
            for (int i = 2; i + 9 < b.Length && b[0] == 0xFF && b[1] == 0xD8; )
            {
                if (b[i] != 0xFF) return;
                byte m = b[i + 1];
                if (m >= 0xC0 && m <= 0xC3)
                {
                    height = b[i + 5] << 8 | b[i + 6];
                    width = b[i + 7] << 8 | b[i + 8];
                    return;
                }
                i += 2 + (b[i + 2] << 8 | b[i + 3]);
            }
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Gives a sprite that only copies the texture's name and keeps neither the texture, the
        /// rect nor the pivot, which a Unity Sprite holds.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture ? texture.name : string.Empty };
        }
    }

    // Nothing to hear.
    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which rebuilds the layout of every canvas at
        /// once.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
