using UnityEngine;
using UnityEngine.UI;

// Builds the objects of the prototype stages (P jobs) as their scenes hold them.
static class Proto
{
    // Tower1..Tower7: cubes 4 wide and 10 high, 20 apart
    static readonly Vector3[] spots = { new(0, 0, 0), new(20, 0, 0), new(40, 0, 0), new(0, 0, -20), new(20, 0, 20), new(40, 0, 20), new(20, 0, -20) };

    public static GameObject[] Towers()
    {
        var towers = new GameObject[spots.Length];
        for (int i = 0; i < spots.Length; i++)
        {
            var t = towers[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
            t.name = "Tower" + (i + 1);
            t.transform.position = spots[i];
            t.transform.localScale = new Vector3(4, 10, 4);
        }
        return towers;
    }

    // the player: a unit box on a kinematic body, moved by the test
    public static GameObject Player()
    {
        var p = GameObject.CreatePrimitive(PrimitiveType.Cube);
        p.name = p.tag = "Player";
        p.AddComponent<Rigidbody>().isKinematic = true;
        return p;
    }

    // puts the player on top of a tower or a bridge
    public static void StandOn(GameObject player, GameObject on) =>
        player.transform.position = on.transform.position + Vector3.up * (on.transform.lossyScale.y / 2 + 0.5f);

    public static GameObject Star(Vector3 at, string tower1 = null, string tower2 = null)
    {
        var s = GameObject.CreatePrimitive(PrimitiveType.Cube);
        s.name = "Star";
        s.tag = "star";
        s.transform.position = at;
        var n = s.AddComponent<starName>();
        n.connecttower1 = tower1;
        n.connecttower2 = tower2;
        return s;
    }

    public static T Add<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    public static Button Button(string name)
    {
        var b = Add<Button>(name);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    // a HUD counter: its display behaviour writing into the Text beside it
    public static Text Counter<T>() where T : MonoBehaviour
    {
        var text = Add<Text>();
        typeof(T).GetField("Text").SetValue(text.gameObject.AddComponent<T>(), text);
        return text;
    }

    // the main camera, looking straight down on the towers
    public static Camera TopCamera()
    {
        var c = Add<Camera>("Main Camera");
        c.tag = "MainCamera";
        c.transform.position = new Vector3(20, 50, 0);
        c.transform.rotation = Quaternion.Euler(90, 0, 0);
        c.orthographicSize = 40;
        return c;
    }

    // the right mouse button held over a world point for two frames
    public static void RightClick(Vector3 at)
    {
        Host.SetMouse(Camera.main.WorldToScreenPoint(at));
        Host.MouseDown(1); Host.Frames(2); Host.MouseUp(1); Host.Frame();
    }

    // the building system with its Build button and its six pair buttons, named by their towers
    public static BuildingSystem BuildingSystem()
    {
        var s = Add<BuildingSystem>();
        s.mat = new Material((Shader)null);
        s.buildButton = Button("Build");
        s.Tower1to2 = Button("Tower1 Tower2"); s.Tower1to4 = Button("Tower1 Tower4"); s.Tower2to3 = Button("Tower2 Tower3");
        s.Tower2to5 = Button("Tower2 Tower5"); s.Tower2to6 = Button("Tower2 Tower6"); s.Tower2to7 = Button("Tower2 Tower7");
        return s;
    }
}
