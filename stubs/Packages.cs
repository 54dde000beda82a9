// Stand-in for Unity's packages (not their code): TextMeshPro's text and dropdown, Cinemachine's brain
// and free-look camera, VFX Graph's VisualEffect, the render pipeline namespace, FormerlySerializedAs and
// Standard Assets' ThirdPersonUserControl, as plain state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        public string text { get => m_text; set => m_text = value ?? ""; }
    }
    public class TextMeshProUGUI : TMP_Text { }

    // the same state as uGUI's Dropdown
    public class TMP_Dropdown : UnityEngine.UI.Dropdown { }
}

namespace Cinemachine
{
    // IsBlending is true while a blend after a camera switch lasts
    public class CinemachineBrain : MonoBehaviour
    {
        public float blendTime = 2f;
        float blendUntil = -1;
        MonoBehaviour live;
        public bool IsBlending
        {
            get
            {
                var now = FindObjectsOfType<CinemachineVirtualCameraBase>().OrderByDescending(c => c.Priority).FirstOrDefault();
                if (now != live) { if (live != null && now != null) blendUntil = Time.time + blendTime; live = now; }
                return Time.time < blendUntil;
            }
        }
    }
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public int m_Priority = 10;
        public int Priority { get => m_Priority; set => m_Priority = value; }
    }
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase { }
    public class CinemachineFreeLook : CinemachineVirtualCameraBase { }
}

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        public float playRate { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        // restarts the effect: its systems reset, then it plays
        public void Reinit() => isPlaying = true;
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero, One, DstColor, SrcColor, OneMinusDstColor, SrcAlpha, OneMinusSrcColor, DstAlpha, OneMinusDstAlpha, SrcAlphaSaturate, OneMinusSrcAlpha }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour { }
}
