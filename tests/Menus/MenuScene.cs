using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the objects of the menu scenes as the scenes hold them: each public object field set in the
// inspector to an object of its own named after the field, strings empty, all before Awake.
static class MenuScene
{
    public static string Scene => SceneManager.GetActiveScene().name;

    public static T Make<T>(string name = null, Action<T> set = null) where T : MonoBehaviour
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        var b = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(string)) f.SetValue(b, "");
            else if (f.FieldType == typeof(GameObject)) f.SetValue(b, new GameObject(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(b, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        set?.Invoke(b);
        go.SetActive(true);
        return b;
    }

    public static object Make(Type type) =>
        typeof(MenuScene).GetMethods().First(m => m.IsGenericMethod && m.Name == "Make").MakeGenericMethod(type).Invoke(null, new object[] { null, null });

    public static T Field<T>(object b, string field) => (T)b.GetType().GetField(field).GetValue(b);

    // the option panel: its dropdown, the "FullScreen" toggle and the "Volume" slider wired as in the inspector
    public static SettingOfGame Settings(out Toggle full, out Slider volume)
    {
        var vol = Make<VolumeChange1>();
        var toggle = full = new GameObject("FullScreen").AddComponent<Toggle>();
        var s = Make<SettingOfGame>(set: x => x.AudioSlider.name = "Volume");
        s.resolutionDropdown.onValueChanged.AddListener(s.SetResolution);
        toggle.onValueChanged.AddListener(s.SetFullscreen);
        (volume = s.AudioSlider).onValueChanged.AddListener(vol.ChangeVol);
        return s;
    }

    // a 2x2x2 tower at x, and the player resting on one
    public static T Tower<T>(string name, float x, Action<T> set = null) where T : MonoBehaviour => Make<T>(name, t =>
    {
        t.gameObject.AddComponent<BoxCollider>();
        t.transform.position = new Vector3(x, 0, 0);
        t.transform.localScale = Vector3.one * 2;
        set?.Invoke(t);
    });
    public static GameObject Player(string name = "Player")
    {
        var p = new GameObject(name) { tag = name };
        p.transform.position = Vector3.up * 50;
        p.AddComponent<CharacterController>();
        return p;
    }
    public static void StandOn(GameObject who, Component tower) => who.transform.position = tower.transform.position + Vector3.up * 2;

    // a brown bridge deck at x, under a camera looking down
    public static BridgeConnectWorld Bridge(float x, string stage, string stage2 = "") => Make<BridgeConnectWorld>("Bridge", b =>
    {
        b.gameObject.AddComponent<MeshRenderer>().material.color = Brown;
        b.gameObject.AddComponent<BoxCollider>();
        b.transform.position = new Vector3(x, 0, 0);
        b.transform.localScale = new Vector3(6, 0.5f, 2);
        (b.stageName, b.stageName2) = (stage, stage2);
        b.SelectionMenu.SetActive(false);
    });
    public static readonly Color Brown = new Color(0.5f, 0.3f, 0.1f);
    public static void TopCamera()
    {
        var c = new GameObject("Main Camera") { tag = "MainCamera" };
        c.transform.position = new Vector3(10, 20, 0);
        c.transform.rotation = Quaternion.Euler(90, 0, 0);
        c.AddComponent<Camera>().orthographicSize = 20;
    }
}
