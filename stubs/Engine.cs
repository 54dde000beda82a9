// Stand-in for the Unity engine (not Unity's code): time, input, screen, cursor, application, saved
// preferences, logging, cameras, renderers and materials, animator and audio as plain state. No rendering,
// sound or animation playback. The host feeds input and time (Host.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60;
        public static float deltaTime => inFixed ? fixedDeltaTime : unscaledDeltaTime * timeScale;
        /// <summary>
        /// Defaults to 1/60 here; Unity's default fixed timestep is 0.02.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1f / 60;
        public static float time { get; internal set; }
        internal static bool inFixed;
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45, Equals = 61, Underscore = 95,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, KeypadMinus = 269, KeypadPlus
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static bool[] mouse = new bool[3], mouseDown = new bool[3];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKey => held.Count > 0 || mouse.Any(m => m);

        internal static KeyCode Parse(string name)
        {
            name = name.ToLowerInvariant();
            // Only single letters and "escape" are known here. Unity also accepts key names such
            // as "space" and "return".
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            if (name == "escape") return KeyCode.Escape;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKey(string k) => held.Contains(Parse(k));
        public static bool GetKeyDown(string k) => down.Contains(Parse(k));
        public static bool GetMouseButton(int b) => mouse[b];
        public static bool GetMouseButtonDown(int b) => mouseDown[b];
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0 ? 1 : v < 0 ? -1 : 0; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static readonly (int w, int h)[] allModes = { (800, 600), (1024, 768), (1280, 720), (1280, 1024), (1360, 768), (1366, 768), (1600, 900), (1920, 1080) };
        internal static (int w, int h)[] modes = allModes;
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool fullScreen { get; set; } = true;
        public static Resolution[] resolutions => modes.Select(m => new Resolution { width = m.w, height = m.h }).ToArray();
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void Reset() { width = 1280; height = 720; fullScreen = true; modes = allModes; }
    }

    public static class Application
    {
        /// <summary>
        /// This only raises a flag for the host, while Unity closes the player.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    // saved data, in memory
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data = new Dictionary<string, object>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int d) => data.TryGetValue(key, out var v) && v is int i ? i : d;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float d) => data.TryGetValue(key, out var v) && v is float f ? f : d;
        public static void SetInt(string key, int v) => data[key] = v;
        public static void SetFloat(string key, float v) => data[key] = v;
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteAll() => data.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); Host.Log.Add(message?.ToString()); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public static Camera main => World.ActiveObjects().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // a plain orthographic projection of a screen point
        public Ray ScreenPointToRay(Vector3 p)
        {
            // fieldOfView is ignored, although Unity cameras are perspective by default.
            float nx = (p.x - Screen.width / 2f) / (Screen.height / 2f), ny = (p.y - Screen.height / 2f) / (Screen.height / 2f);
            var t = transform;
            return new Ray(t.position + t.right * nx * orthographicSize + t.up * ny * orthographicSize, t.forward);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var t = transform;
            Vector3 l = t.InverseTransformDirection(w - t.position);
            float half = Screen.height / 2f;
            return new Vector3(Screen.width / 2f + l.x / orthographicSize * half, half + l.y / orthographicSize * half, l.z);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class MeshFilter : Component { }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public int renderQueue { get; set; } = 2000;
        public Material(Shader s) { name = s?.name ?? ""; }
        public Material(Material m)
        {
            name = m.name; renderQueue = m.renderQueue;
            foreach (var kv in m.props) props[kv.Key] = kv.Value;
            keywords.UnionWith(m.keywords);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetInt(string n, int v) => props[n] = v;
        public void SetOverrideTag(string tag, string value) => props["tag:" + tag] = value;
        public void EnableKeyword(string k) => keywords.Add(k);
        public void DisableKeyword(string k) => keywords.Remove(k);
    }

    public class Renderer : Component, ICloneAware
    {
        internal Material shared, own;
        public Material sharedMaterial { get => shared; set { shared = value; own = null; } }
        // the renderer's own copy, made on first use
        public Material material
        {
            get { if (own == null) { own = shared != null ? new Material(shared) : new Material((Shader)null) { name = "Default-Material" }; shared = own; } return own; }
            set { shared = value; own = value; }
        }
        void ICloneAware.Cloned(Component clone) => ((Renderer)clone).own = null;
    }
    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    // animation parameters as state; clips are not played (the host calls animation events)
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Any parameter name is stored here, whereas Unity warns about parameters the controller
        /// does not declare.
        /// </summary>
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    // src/ names the namespace only
    public class AudioMixer : Object { }
}
