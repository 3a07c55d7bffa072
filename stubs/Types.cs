// Stand-in for the Unity engine (not Unity's code): value types, time, maths, logging, platform,
// assets and the components that play sound, particles and animations. No sound device and no
// renderer: a sound played is written to standard error as "sound: <clip>".
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        internal static void Set(double time, float delta) { now = time; deltaTime = delta; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        // Both ends can come out, as in Unity.
        public static float Range(float min, float max) { return min + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (max - min); }
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Only the UNITY_PLATFORM environment variable decides: Android when it reads Android,
            // otherwise WindowsPlayer and never WindowsEditor. Unity reports the platform it
            // actually runs on.
            get { return Environment.GetEnvironmentVariable("UNITY_PLATFORM") == "Android" ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer; }
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Font : Object { public Font(string name) { this.name = name; } }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    /// <summary>Assets from the folder Resources beside the program.</summary>
    public static class Resources
    {
        static readonly string[] images = { ".png", ".jpg", ".jpeg" };
        static string Folder(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path); }

        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.GetDirectoryName(Folder(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
            // Any matching file comes back as a TextAsset, whatever its kind, unlike Unity, which
            // returns the asset's own type.
            return file == null ? null : new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
        }

        public static Object[] LoadAll(string path, Type type)
        {
            if (type != typeof(Sprite) || !Directory.Exists(Folder(path))) return new Object[0];
            return Directory.GetFiles(Folder(path)).Where(f => images.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .Select(f => (Object)new Sprite(Path.GetFileNameWithoutExtension(f))).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active object with a Camera counts as main, unlike Unity, which looks for the
        /// MainCamera tag.
        /// </summary>
        public static Camera main { get { return (Camera)Engine.Active().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); } }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        float playingUntil = -1;

        public bool isPlaying { get { return Time.time < playingUntil; } }

        public void Play()
        {
            playingUntil = Time.time + (clip ? clip.length : 0);
            Report(clip);
        }

        public void PlayOneShot(AudioClip clip) { Report(clip); }
        static void Report(AudioClip clip) { Console.Error.WriteLine("sound: " + (clip ? clip.name : "none")); }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float firstAsked = -1;

        // Alive for its duration of game time after it is first asked.
        public bool IsAlive()
        {
            if (firstAsked < 0) firstAsked = Time.time;
            return Time.time < firstAsked + duration;
        }
    }

    /// <summary>An animator with no controller: triggers change nothing, Play sets the state.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        public void SetTrigger(string name) { }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Straight lines between the keyframes, flat past the ends.</summary>
    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        /// <summary>
        /// Unlike Unity, which follows the keys' tangents. For keys (0,0), (0.5,0.8) and (1,1),
        /// time 0.25 gives 0.4 here.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }
}
