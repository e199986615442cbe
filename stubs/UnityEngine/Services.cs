// Stand-in for Unity's services that the game's files call: Time, Input, the touch keyboard,
// IMGUI (GUI), PlayerPrefs, WWW/WWWForm and Debug. The host or a test drives the input side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static int frameCount;
    }

    public enum KeyCode { A, S }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount => touches.Length;
        public static Touch[] touches = new Touch[0];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
        internal static void Reset() { down.Clear(); mousePosition = new Vector3(); }
    }

    public enum TouchScreenKeyboardType { Default }

    /// <summary>The on-screen keyboard: the host types into the one opened last, then closes it.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard current;
        public string text;
        public bool active = true, done;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) =>
            current = new TouchScreenKeyboard { text = text };
        public void Close() { active = false; done = true; }
    }

    /// <summary>IMGUI: what a frame drew is kept for the host; Button answers a press by text or style.</summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static Matrix4x4 matrix;
        public static Color color = Color.white;
        public static List<string> drawn = new List<string>();
        static List<string> drawing = new List<string>();
        static string pressed;
        static int pressCount;
        /// <summary>True once the pending press has found its button.</summary>
        public static bool pressTaken;

        /// <summary>Presses the nth button (from 1) drawn with that text or style in the next OnGUI.</summary>
        public static void Press(string label, int nth = 1) { pressed = label; pressCount = nth; pressTaken = false; }
        internal static void Reset() { drawn = new List<string>(); drawing = new List<string>(); pressed = null; skin = null; }
        internal static void BeginFrame() => drawing = new List<string>();
        internal static void EndFrame() { drawn = drawing; pressed = null; }

        public static void Label(Rect position, string text) => drawing.Add("label: " + text);
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
        public static void DrawTexture(Rect position, Texture image) => drawing.Add("image: " + image?.name);
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawing.Add("button: " + (string.IsNullOrEmpty(text) ? style?.name : text + " (" + style?.name + ")"));
            if (pressed == null || (pressed != text && pressed != style?.name) || --pressCount > 0) return false;
            pressed = null;
            pressTaken = true;
            return true;
        }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) => scrollPosition;
        public static void EndScrollView() { }
    }

    /// <summary>Saved data, kept in the file that the host names (in memory when none is named).</summary>
    public static class PlayerPrefs
    {
        class Data { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Data data = new Data();
        static string file;

        public static void Open(string path)
        {
            file = path;
            data = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) : new Data();
        }
        static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(data)); }

        public static bool HasKey(string key) => data.ints.ContainsKey(key) || data.strings.ContainsKey(key);
        public static int GetInt(string key) => data.ints.TryGetValue(key, out var v) ? v : 0;
        public static string GetString(string key) => data.strings.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) { data.strings.Remove(key); data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { data.ints.Remove(key); data.strings[key] = value; Save(); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int value) => AddField(fieldName, value.ToString());
    }

    /// <summary>A real HTTP POST of the form; the request is finished when the constructor returns.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = "", error;
        public bool isDone = true;
        public string data => text;

        public WWW(string url, WWWForm form)
        {
            try
            {
                var response = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
                using (var reader = new StreamReader(response.Content.ReadAsStream())) text = reader.ReadToEnd();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public static class Debug
    {
        /// <summary>Where Debug.Log writes; nothing is written when it is null.</summary>
        public static TextWriter log;
        /// <summary>Errors and exceptions logged so far, as Unity's console would show them.</summary>
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) => log?.WriteLine(message);
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            log?.WriteLine("Error: " + message);
        }
        public static void LogException(Exception e) => LogError(e.ToString());
    }
}
