using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds what a 2D tower stage holds: 2x2x2 towers (tops at y 1) on a grid 4 apart, seen by an orthographic
// camera from above; the player (a 1x2x1 body) rests on a tower; a star floats over the middle of its link,
// close enough to be collected from a tower it is moved onto, not from the link's ends.
static class Stage2D
{
    public static Camera Camera()
    {
        var g = new GameObject("Main Camera") { tag = "MainCamera" };
        g.transform.position = new Vector3(4, 20, 4);
        g.transform.rotation = Quaternion.Euler(90, 0, 0);
        var c = g.AddComponent<Camera>();
        c.orthographicSize = 10;
        return c;
    }

    static GameObject Box(string name, string tag, Vector3 at, Vector3 size, Type[] scripts)
    {
        var g = GameObject.CreatePrimitive(PrimitiveType.Cube);
        g.name = name; g.tag = tag;
        g.transform.position = at; g.transform.localScale = size;
        foreach (var t in scripts) Wire(g.AddComponent(t));
        return g;
    }

    public static GameObject Tower(string name, float x, float z, params Type[] scripts) =>
        Box(name, "tower", new Vector3(x, 0, z), new Vector3(2, 2, 2), scripts);

    // the ground under the towers (top at y -1), with what lies there
    public static GameObject Ground(params Type[] scripts) =>
        Box("Ground", "ground", new Vector3(4, -1.5f, 4), new Vector3(40, 1, 40), scripts);

    // its body is kinematic: the stand-in lands no falling body on a collider, so the player stays where put
    // (a test puts a fall to the ground by hand)
    public static GameObject Player(string on, params Type[] scripts)
    {
        var p = Box("Player", "Player", At(on) + new Vector3(0, 2, 0), new Vector3(1, 2, 1), new Type[0]);
        p.AddComponent<Rigidbody>().isKinematic = true;
        p.AddComponent<Animator>();
        foreach (var t in scripts.Prepend(typeof(moveByClick))) p.AddComponent(t);
        return p;
    }

    // a star over the middle of the link between two towers
    public static GameObject Star(string t1, string t2, params Type[] scripts)
    {
        var s = Box("Star " + t1 + t2, "star", (At(t1) + At(t2)) / 2 + new Vector3(0, 3.5f, 0), Vector3.one / 2, scripts);
        var n = s.AddComponent<StarName2>();
        n.connecttower1 = t1; n.connecttower2 = t2;
        return s;
    }

    // a bridge between two towers of one row or column, its top level with theirs
    public static GameObject Bridge(string t1, string t2, params Type[] scripts)
    {
        Vector3 a = At(t1), b = At(t2);
        var size = a.z == b.z ? new Vector3(2, 0.2f, 1) : new Vector3(1, 0.2f, 2);
        return Box("Bridge " + t1 + t2, "bridge", (a + b) / 2 + new Vector3(0, 0.9f, 0), size, scripts);
    }

    // towers named A, B, C, ... at these (x, z), each with these scripts
    public static void Towers(Type[] scripts, params (int x, int z)[] at)
    {
        for (int i = 0; i < at.Length; i++) Tower(((char)('A' + i)).ToString(), at[i].x, at[i].z, scripts);
    }

    public static Vector3 At(string name) => GameObject.Find(name).transform.position;

    // a behaviour on its own object, its UI fields wired
    public static T Add<T>(Action<T> set = null) where T : Component
    {
        var c = new GameObject(typeof(T).Name).AddComponent<T>();
        set?.Invoke(c);
        return (T)Wire(c);
    }

    // fills the public UI fields left empty with objects named after them (a GameObject starts inactive)
    public static Component Wire(Component c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null || f.GetValue(c).Equals(null)))
        {
            if (f.FieldType == typeof(GameObject)) { var g = new GameObject(f.Name); g.SetActive(false); f.SetValue(c, g); }
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Namespace == "UnityEngine.UI")
                f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        return c;
    }

    // a click of the left button on a tower, beside anything standing on it; a walk gives it time to get there
    public static void ClickTower(string tower) => Host.ClickAt(At(tower) + new Vector3(0.7f, 0, 0.7f));
    public static void Walk(string tower)
    {
        ClickTower(tower);
        Host.Run(1);
    }

    public static void RightClick(GameObject star) => Host.ClickAt(star.transform.position, 1);

    public static bool Window(string title) => Host.GuiWindows.Contains(title);
    // the warning window, telling of this limit
    public static bool Limit(string what) => Window("Warning") && Host.GuiLabels.Exists(l => l.Contains("limit of " + what));

    // OK in the open window, then a frame without it
    public static void Ok()
    {
        Host.ClickGUI("OK");
        Host.Frames(2);
    }

    public static float Alpha(GameObject g) => g.GetComponent<MeshRenderer>().material.color.a;
    public static bool Flat(Vector3 a, Vector3 b) => a.x == b.x && a.z == b.z;
}
