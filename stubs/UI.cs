// Stand-in for the Unity engine (not Unity's code): UnityEvent, the uGUI components (UnityEngine.UI) as
// plain state, the EventSystem's selected object, and IMGUI (GUI.Window, Label, Button) whose clicks the
// host feeds (Host.ClickGUI). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events, uGUI controls and IMGUI kept as plain state: a UnityEvent runs its scene-wired calls
    /// and then its added listeners over copies of both lists, a control fires onValueChanged only
    /// when its setter changes the stored value, and GUI calls record windows and labels with the
    /// host and ask it whether a button was clicked.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // calls wired in a scene or prefab (target and method): Instantiate keeps them, pointed at the clone's parts
        internal readonly List<(Object target, System.Reflection.MethodInfo method)> persistent = new List<(Object, System.Reflection.MethodInfo)>();
        internal void InvokePersistent(object[] args)
        {
            foreach (var (t, m) in persistent.ToList()) if (t) m.Invoke(t, m.GetParameters().Length == 0 ? null : args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => listeners.Add(a);
        public void Invoke() { InvokePersistent(null); foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => listeners.Add(a);
        public void Invoke(T0 v) { InvokePersistent(new object[] { v }); foreach (var l in listeners.ToList()) l(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour, IRectComponent { }

    public class EventSystem : UIBehaviour
    {
        static GameObject selected;
        // the stand-in keeps one current event system, whether or not the scene holds one
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject g) => selected = g;
        internal static void Reset() => selected = null;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;


    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic { }
    public class RawImage : MaskableGraphic { }
    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float maxValue = 1f;
        [SerializeField] float m_Value;
        public float value
        {
            get => m_Value;
            set
            {
                // The lower bound is always 0 in this stub, which has no minValue, while Unity's
                // Slider clamps between minValue and maxValue.
                float v = Mathf.Clamp(value, 0, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        [SerializeField] int m_Value;
        public int value
        {
            get => m_Value;
            set { int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
        public void ClearOptions() { options.Clear(); m_Value = 0; }
        public void AddOptions(List<string> o) => options.AddRange(o.Select(s => new OptionData(s)));
        /// <summary>
        /// Does nothing in this stub, while Unity's Dropdown copies the selected option's text and
        /// image into its caption.
        /// </summary>
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour, IRectComponent
    {
    }

    // IMGUI: windows run their function at once; labels are recorded; a button reports the host's click
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        internal static string window;
        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            string outer = window;
            window = title;
            Host.GuiWindows.Add(title);
            try { func(id); } finally { window = outer; }
            return r;
        }
        public static void Label(Rect r, string text) => Host.GuiLabels.Add(text);
        public static bool Button(Rect r, string text) => Host.GuiButton(window, text);
    }
}
