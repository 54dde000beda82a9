// Stand-in for the Unity engine (not Unity's code): the host side. It does the engine's own part for the
// example and the tests: reset the world, keep prefab assets out of the scene, run frames (Start,
// FixedUpdate and a physics step, Update, due Invokes, LateUpdate, OnGUI, then destroys and scene loads),
// feed keys, axes and the mouse, and click UI and IMGUI buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static bool QuitRequested { get; internal set; }
        public static List<string> Log { get; } = new List<string>();
        public static List<Exception> Errors { get; } = new List<Exception>();
        // the scene list of the build settings, for loads by index
        public static List<string> BuildScenes { get; } = new List<string>();
        // called when a scene load takes effect, with the new scene's name: builds that scene's objects
        public static Action<string> SceneBuilder { get; set; }
        // IMGUI of the last frame: window titles and labels
        public static List<string> GuiWindows { get; } = new List<string>();
        public static List<string> GuiLabels { get; } = new List<string>();
        static readonly List<(string window, string text)> guiClicks = new List<(string, string)>();
        static readonly HashSet<KeyCode> pressNext = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
        static readonly bool[] mousePressNext = new bool[3], mouseReleaseNext = new bool[3];

        // a clean world: no objects, default time, input, screen, cursor, saved data and scene
        public static void Reset()
        {
            World.Reset();
            Physics.Reset();
            EventSystem.Reset();
            Time.timeScale = 1; Time.time = 0; Time.unscaledDeltaTime = 1f / 60;
            Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
            Array.Clear(Input.mouse, 0, 3); Array.Clear(Input.mouseDown, 0, 3);
            Input.mousePosition = Vector3.zero;
            pressNext.Clear(); releaseNext.Clear(); Array.Clear(mousePressNext, 0, 3); Array.Clear(mouseReleaseNext, 0, 3);
            PlayerPrefs.DeleteAll();
            Screen.Reset();
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1;
            RenderSettings.skybox = null;
            SceneManager.active = new SceneManagement.Scene { name = "", buildIndex = -1 };
            SceneManager.pending = null;
            QuitRequested = false;
            Log.Clear(); Errors.Clear(); BuildScenes.Clear();
            GuiWindows.Clear(); GuiLabels.Clear(); guiClicks.Clear();
            SceneBuilder = null;
        }

        // builds a scene as a load would: every object the build makes gets its Awake (and OnEnable) once the
        // whole scene stands, in the order made; the scene becomes the active one
        public static void LoadScene(string name, Action build)
        {
            World.loading = true;
            try { build(); }
            finally { World.loading = false; }
            SetScene(name);
            foreach (var g in World.objects.ToList())
                if (g.InScene && g.activeInHierarchy)
                    foreach (var c in g.components.ToList()) World.Wake(c);
        }

        public static void SetScene(string name) =>
            SceneManager.active = new SceneManagement.Scene { name = name, buildIndex = BuildScenes.IndexOf(name) };

        // a prefab asset: kept out of the scene, no life cycle; Instantiate makes scene clones of it
        public static GameObject Prefab(string name) => new GameObject(name, true);

        internal static void ReportError(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // the display modes the screen offers (a clean world has the stand-in's full list)
        public static void SetDisplayModes(params (int w, int h)[] modes) => Screen.modes = modes;

        // ---- input ----
        public static void Press(KeyCode k) { pressNext.Add(k); releaseNext.Remove(k); }
        public static void Release(KeyCode k) { releaseNext.Add(k); pressNext.Remove(k); }
        // down for one frame, then up
        public static void Tap(KeyCode k) { Press(k); Frame(); Release(k); Frame(); }
        public static void Tap(string key) => Tap(Input.Parse(key));
        public static void SetAxis(string name, float v) => Input.axes[name] = v;
        public static void SetMouse(Vector3 screenPosition) => Input.mousePosition = screenPosition;
        public static void MouseDown(int button) { mousePressNext[button] = true; mouseReleaseNext[button] = false; }
        public static void MouseUp(int button) { mouseReleaseNext[button] = true; mousePressNext[button] = false; }
        // a click of the mouse at a world point, as seen through the main camera: down one frame, then up
        public static void ClickAt(Vector3 world, int button = 0)
        {
            SetMouse(Camera.main.WorldToScreenPoint(world));
            MouseDown(button); Frame(); MouseUp(button); Frame();
        }

        // a click on a shown UI button: it becomes the selected object, then its onClick runs
        public static void Click(Button b)
        {
            if (!b.gameObject.activeInHierarchy) throw new InvalidOperationException("button " + b.name + " is not shown");
            EventSystem.current.SetSelectedGameObject(b.gameObject);
            b.onClick.Invoke();
        }
        public static void Click(string buttonName) => Click(GameObject.Find(buttonName).GetComponent<Button>());

        // the editor's wiring of a call into a scene or prefab (a persistent listener, kept by Instantiate)
        public static void Wire(UnityEngine.Events.UnityEvent e, UnityEngine.Events.UnityAction call) =>
            e.persistent.Add(((Object)call.Target, call.Method));

        // a click on an IMGUI button with this text (in the window with this title, or in any), seen at the
        // next OnGUI pass
        public static void ClickGUI(string text, string window = null) => guiClicks.Add((window, text));
        internal static bool GuiButton(string window, string text)
        {
            int i = guiClicks.FindIndex(c => c.text == text && (c.window == null || c.window == window));
            if (i < 0) return false;
            guiClicks.RemoveAt(i);
            return true;
        }

        // ---- frames ----
        public static void Frames(int n, float dt = 1f / 60) { for (int i = 0; i < n; i++) Frame(dt); }
        // frames of dt until this much unscaled time has passed
        public static void Run(float seconds, float dt = 1f / 60) { for (float t = 0; t < seconds - 1e-6f; t += dt) Frame(dt); }

        public static void Frame(float dt = 1f / 60)
        {
            Time.unscaledDeltaTime = dt;
            Time.time += dt * Time.timeScale;
            foreach (var k in pressNext) { if (!Input.held.Contains(k)) Input.down.Add(k); Input.held.Add(k); }
            foreach (var k in releaseNext) Input.held.Remove(k);
            pressNext.Clear(); releaseNext.Clear();
            for (int b = 0; b < 3; b++)
            {
                if (mousePressNext[b] && !Input.mouse[b]) { Input.mouse[b] = true; Input.mouseDown[b] = true; }
                if (mouseReleaseNext[b]) Input.mouse[b] = false;
                mousePressNext[b] = mouseReleaseNext[b] = false;
            }

            Starts();
            if (Time.timeScale > 0)
            {
                Time.fixedDeltaTime = dt * Time.timeScale;
                Time.inFixed = true;
                try
                {
                    Phase("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixed = false; }
            }
            Starts();
            Phase("Update");
            World.RunInvokes();
            Phase("LateUpdate");
            GuiWindows.Clear(); GuiLabels.Clear();
            Phase("OnGUI");
            guiClicks.Clear();

            Input.down.Clear();
            Array.Clear(Input.mouseDown, 0, 3);
            World.RunDestroys();
            if (SceneManager.pending is SceneManagement.Scene next)
            {
                SceneManager.pending = null;
                foreach (var g in World.objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) World.DestroyNow(g);
                World.invokes.RemoveAll(i => i.target == null);
                SceneManager.active = next;
                if (SceneBuilder != null) LoadScene(next.name, () => SceneBuilder(next.name));
            }
        }

        // each call goes only to a behaviour that is still enabled on an active object at that moment
        static void Phase(string message)
        {
            foreach (var b in World.LiveBehaviours())
                if (b.started && b && b.enabled && b.gameObject.activeInHierarchy) World.Call(b, message);
        }

        static void Starts()
        {
            foreach (var b in World.LiveBehaviours())
                if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; World.Call(b, "Start"); }
        }
    }
}
