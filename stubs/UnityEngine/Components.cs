// Stand-in for Unity's built-in components and assets (SpriteRenderer, TextMesh, Collider2D,
// AudioSource, Animator, Camera, Sprite, Texture2D, AudioClip, GUISkin, GUIStyle): they keep
// what they are told, for the host's screen; nothing is drawn or played.
namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    /// <summary>
    /// Every texture reports 64 by 64 here, whatever it was made from, where Unity reports the size
    /// of the image it holds.
    /// </summary>
    public class Texture : Object { public int width = 64, height = 64; }
    public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public string name;
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class TextMesh : Component { public string text = ""; }
    public class Collider2D : Behaviour { public bool isTrigger; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;
        public void Play() => lastPlayed = clip;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    /// <summary>The main camera: screen and world points are the same here.</summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public float aspect = 1;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
    }

    public enum RuntimePlatform { LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// The address is only logged; nothing is opened, where Unity hands it to the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Resources
    {
        internal static readonly System.Collections.Generic.Dictionary<string, Object> registered = new System.Collections.Generic.Dictionary<string, Object>();
        public static void Register(string path, Object asset) => registered[path] = asset;
        public static Object Load(string path) => registered.TryGetValue(path, out var o) ? o : null;
    }

    public class WaitForSeconds
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame { }
}
