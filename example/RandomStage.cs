// Builds in code the objects the random 3D stage's scene holds and its scripts look up, as plain objects
// with blank art (no scene file): the Game Manager with its map, the Character, the HUD canvas, the 25
// nodes on a 5x5 grid, the prefabs, and RendomGen3D with its seed popup.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// Holds the objects Build creates so the caller can read them afterwards. The fields are filled
/// inside the callback that Build hands to Host.LoadScene, not in a constructor, so they stay null
/// and the list stays empty until that callback has run.
/// </summary>
public class RandomStage
{
    public const string SceneName = "TestStage 1-1";     // the scene ResultDisplayRandGen replays
    public const float Spacing = 30f;       // between neighbouring nodes
    /// <summary>
    /// A node cube's centre sits NodeTop below the point Node is given, and its collider is 2 *
    /// NodeTop tall. With y = 32, the centre is at y = 0 and the collider spans -32 to 32, so its
    /// top face is at y = 32.
    /// </summary>
    public const float NodeTop = 32f;       // the nodes' top face, where bridges lie

    public GameObject gameManager, character, canvas;
    public general general;
    public RendomGen3D generator;
    public List<GameObject> nodes = new List<GameObject>();

    // makes an object under parent (or at the root)
    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var g = new GameObject(name);
        // worldPositionStays is false, so the new object keeps its zero local position and sits at
        // the parent's origin instead of holding its own world origin.
        if (parent != null) g.transform.SetParent(parent, false);
        // With no tag given, the object keeps the default "Untagged".
        if (tag != null) g.tag = tag;
        return g;
    }

    // a blank cube: renderer and box collider
    public static GameObject Cube(string name, Transform parent = null)
    {
        var g = Make(name, parent);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>
    /// Returns the component, not the GameObject; callers reach the object through .gameObject or
    /// .transform.
    /// </summary>
    public static T Ui<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

    // a HUD row: "MaxText", "CurText" (with itemScore) and a hidden "Mode" row of the same shape with a colour
    public static GameObject HudRow()
    {
        var row = Host.Prefab("HUD Row");
        row.AddComponent<RectTransform>();
        // Program finds this child by the name "MaxText" and reads its TextMeshProUGUI text, so
        // renaming it breaks that lookup.
        var max = Ui<TextMeshProUGUI>("MaxText", row.transform);
        var cur = Ui<TextMeshProUGUI>("CurText", row.transform);
        var score = cur.gameObject.AddComponent<itemScore>();
        // The current-value text is wired as scoreText and the max text as maxScoreText on the
        // same itemScore.
        score.scoreText = cur; score.maxScoreText = max;
        var mode = Make("Mode", row.transform);
        // Mode starts inactive, so everything under it is inactive in the hierarchy until Mode is
        // switched on.
        mode.SetActive(false);
        var curMode = Ui<TextMeshProUGUI>("CurTextMode", mode.transform);
        Ui<Image>("Color", mode.transform);
        var maxMode = Ui<TextMeshProUGUI>("MaxTextMode", mode.transform);
        var modeScore = curMode.gameObject.AddComponent<itemScore>();
        modeScore.scoreText = curMode; modeScore.maxScoreText = maxMode;
        return row;
    }

    // the push/pull progress bar: a Slider with loadingBar; its third child shows the percentage
    public static GameObject LoadingBar()
    {
        var bar = Host.Prefab("Slider");
        var slider = bar.AddComponent<Slider>();
        bar.AddComponent<loadingBar>().slider = slider;
        Ui<Image>("Background", bar.transform);
        Ui<Image>("Fill Area", bar.transform);
        // Background, Fill Area and Percentage are added in this order, so Percentage is at child
        // index 2. Adding another child before it moves the percentage text to a different index.
        Ui<TextMeshProUGUI>("Percentage", bar.transform);
        return bar;
    }

    public static GameObject Prompt(string name, string text)
    {
        var p = Host.Prefab(name);
        p.AddComponent<TextMeshProUGUI>().text = text;
        // Every prompt is scaled to half size on each axis.
        p.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        return p;
    }

    // the Game Manager (mapManager with map camera, plane and icon prefabs), "End" and the minimap
    public void BuildMap()
    {
        gameManager = Make("Game Manager");
        var map = gameManager.AddComponent<mapManager>();
        gameManager.AddComponent<gameStartSetting>();
        var mapCam = Make("Map Camera");
        // Euler(90, 0, 0) turns the camera's forward from +z to straight down. From height 200 it
        // looks down onto the grid of nodes at y = 32.
        mapCam.transform.position = new Vector3(0, 200, 0);
        mapCam.transform.rotation = Quaternion.Euler(90, 0, 0);
        map.mapCamera = mapCam.AddComponent<Camera>();
        map.drag = mapCam.AddComponent<cameraDrag>();
        map.plane = Make("Plane").transform;
        map.mapCameraOnCanvas = Make("Map On Canvas");
        // The on-canvas map view starts hidden.
        map.mapCameraOnCanvas.SetActive(false);
        var nodeIcon = Host.Prefab("Node Icon");
        nodeIcon.AddComponent<MeshRenderer>();
        // The box icon becomes a child of the node icon prefab at its origin, because
        // worldPositionStays is false.
        var box = Make("Box Icon"); box.AddComponent<MeshRenderer>(); box.transform.SetParent(nodeIcon.transform, false);
        map.nodeIcon = nodeIcon;
        map.bridgeIcon = IconPrefab("Bridge Icon", null);
        // Of the icon prefabs, only the available-bridge icon gets a tag, "AvailableBridge".
        map.availableBridgeIcon = IconPrefab("Available Bridge Icon", "AvailableBridge");
        map.itemIcon = IconPrefab("Item Icon", null);
        map.characterIcon = IconPrefab("Character Icon", null);
        map.portalIcon = IconPrefab("Portal Icon", null);
        var end = Make("End");
        end.AddComponent<createObject>().background = IconPrefab("Background", null);
        // The minimap is a root object found only by its "Minimap" tag; nothing here keeps a
        // reference to it.
        Make("Minimap", null, "Minimap");
    }

    static GameObject IconPrefab(string name, string tag)
    {
        var p = Host.Prefab(name);
        p.AddComponent<MeshRenderer>();
        if (tag != null) p.tag = tag;
        return p;
    }

    // the Character: children "Main Cam", "Cast Cam", the "character" model, "actionPosition" (Sphere and attraction)
    public void BuildCharacter(bool endless)
    {
        // The canvas is made here, and Node later reads its Canvas component. BuildCharacter must
        // therefore run before any Node call, or canvas is null and Node throws a
        // NullReferenceException.
        canvas = Make("Canvas");
        var screen = canvas.AddComponent<Canvas>();
        // Tagged "MainCamera" so that Camera.main can find it.
        var main = Make("Main Camera", null, "MainCamera");
        main.AddComponent<Camera>();
        main.AddComponent<Cinemachine.CinemachineBrain>();

        character = Make("Character", null, "Player");
        var controller = character.AddComponent<CharacterController>();
        general = character.AddComponent<general>();
        var pushing = character.AddComponent<push>();
        var pulling = character.AddComponent<pull>();
        var movement = character.AddComponent<PlayerMovement>();
        movement.controller = controller;
        // ~0 sets every bit, so the ground mask covers all layers.
        movement.groundMask = ~0;

        var mainCam = Make("Main Cam", character.transform);
        mainCam.AddComponent<Cinemachine.CinemachineFreeLook>();
        mainCam.AddComponent<MouseControl>().Body = character.transform;
        Make("Cast Cam", character.transform).AddComponent<Cinemachine.CinemachineVirtualCamera>();
        // Cast Cam is made and then switched off at once, so it starts inactive.
        character.transform.Find("Cast Cam").gameObject.SetActive(false);
        var model = Make("character", character.transform);
        model.AddComponent<Animator>();
        model.AddComponent<animationEventHandler>();
        var action = Make("actionPosition", character.transform);
        // One unit up and two units forward of the character's origin, in the character's local
        // space.
        action.transform.localPosition = new Vector3(0, 1, 2);
        var sphere = Make("Sphere", action.transform);
        sphere.AddComponent<VisualEffect>();
        var fx = sphere.AddComponent<effects>();
        fx.character = character.transform;
        var attraction = Make("attraction", action.transform);
        attraction.AddComponent<VisualEffect>();
        // A trigger sphere: it reports overlaps without blocking movement.
        attraction.AddComponent<SphereCollider>().isTrigger = true;
        attraction.AddComponent<pullEffect>().character = character.transform;
        attraction.AddComponent<pullCollector>().character = character.transform;
        var ground = Make("GroundCheck", character.transform);
        // One unit below the character's origin, used as the movement script's ground check point.
        ground.transform.localPosition = new Vector3(0, -1, 0);
        movement.groundchk = ground.transform;

        var row = HudRow();
        var bar = LoadingBar();
        // Build always passes true.
        general.Endless = endless;
        general.canvas = screen;
        general.slider = bar;
        // A single HudRow prefab is shared by all four text-object fields here and the two mode
        // fields below, so every one of them refers to the same object.
        general.scoreTextObject = general.pushTextObject = general.pullTextObject = general.bridgeTexObjectt = row;
        general.itemModeTextObject = general.bridgeModeTexObjectt = row;
        pushing.character = pulling.character = character.transform;
        pushing.effectPlayer = sphere.transform;
        // Pull uses the attraction object both as its effect player and as its collector, while
        // push uses the Sphere.
        pulling.effectPlayer = pulling.collector = attraction.transform;
        // Push, pull and general all share the one loading bar.
        pushing.slider = pulling.slider = bar;
        pushing.canvas = pulling.canvas = screen;
    }

    // a node: tagged "Nodes", with its item box as first child and the scripts that build its links
    public GameObject Node(int i, Vector3 position, Transform parent, GameObject itemPrefab, GameObject arrowPrefab)
    {
        var n = Cube("Node" + i, parent);
        n.tag = "Nodes";
        // For a point at height NodeTop the cube's centre drops to y = 0. For example, Node7 given
        // (60, 32, 30) is centred at (60, 0, 30).
        n.transform.position = position - new Vector3(0, NodeTop, 0);
        // The collider is 17.4 wide on x and z. With Spacing 30, neighbouring nodes leave a 30 -
        // 17.4 = 12.6 gap between their faces.
        n.GetComponent<BoxCollider>().size = new Vector3(17.4f, 2 * NodeTop, 17.4f);
        var box = Make("itemBox", n.transform);
        // Set after parenting as a world position, so the item box floats 2 above the node's top
        // face. For Node0 that is y = 34.
        box.transform.position = position + new Vector3(0, 2, 0);
        box.AddComponent<MeshRenderer>();
        box.AddComponent<BoxCollider>().isTrigger = true;
        box.AddComponent<itemBox>();
        n.AddComponent<node>();
        var gen = n.AddComponent<generationManager>();
        gen.item = itemPrefab;
        gen.arrow = arrowPrefab;
        // This needs the canvas made by BuildCharacter.
        gen.canvas = canvas.GetComponent<Canvas>();
        var builder = n.AddComponent<buildBridge>();
        // Each node gets its own new wood-part prefabs, two whole and two broken. The 25 nodes in
        // Build therefore make 100 wood-part prefabs.
        builder.woodParts = new List<GameObject> { WoodPart("WoodPart1", false), WoodPart("WoodPart2", false) };
        builder.brokenWoodParts = new List<GameObject> { WoodPart("BrokenWoodPart1", true), WoodPart("BrokenWoodPart2", true) };
        n.AddComponent<bridgeModeManager>();
        // A node's index in this list equals i only while nodes are added in order to an empty
        // list, as Build does. Build relies on that when it reads nodes[0] and nodes[24].
        nodes.Add(n);
        return n;
    }

    // a wood part of a bridge: see-through, collider off until built; broken ones fall
    static GameObject WoodPart(string name, bool broken)
    {
        var p = Host.Prefab(name);
        // Whole parts are 30% opaque; broken parts are fully opaque.
        p.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { color = new Color(0.6f, 0.4f, 0.2f, broken ? 1 : 0.3f) };
        var plank = p.AddComponent<BoxCollider>();     // a plank woodWidth by woodLength, its top at the bridge's level
        plank.size = new Vector3(6f, 0.4f, 2f);
        // With a height of 0.4 and its centre at -0.2, the collider spans -0.4 to 0 on y.
        plank.center = new Vector3(0, -0.2f, 0);
        // Only broken parts start with the collider on; whole parts get theirs only once built.
        plank.enabled = broken;
        if (broken) p.AddComponent<Rigidbody>();
        return p;
    }

    public static GameObject ItemPrefab(Transform character)
    {
        var p = Host.Prefab("Item");
        p.tag = "Collectables";
        p.AddComponent<MeshRenderer>();
        p.AddComponent<BoxCollider>().isTrigger = true;
        var body = p.AddComponent<Rigidbody>();
        // Kinematic with gravity off, the item neither falls nor is moved by physics. The
        // Rigidbody still lets its trigger collider report overlaps.
        body.isKinematic = true; body.useGravity = false;
        var it = p.AddComponent<item>();
        it.character = character;
        // Each item prefab gets its own red and blue materials, named "Red" and "Blue".
        it.redMat = new Material((Shader)null) { name = "Red", color = Color.red };
        it.blueMat = new Material((Shader)null) { name = "Blue", color = Color.blue };
        return p;
    }

    public static GameObject ArrowPrefab()
    {
        var p = Host.Prefab("Arrow");
        p.AddComponent<MeshRenderer>();
        var a = p.AddComponent<arrow>();
        a.bridgeText = Prompt("Build Prompt", "E: build the bridge");
        a.pushText = Prompt("Push Prompt", "F: push");
        a.pullText = Prompt("Pull Prompt", "G: pull");
        // The arrow gets the three key prompts and a notification range of 8 units.
        a.notificationRange = 8f;
        return p;
    }

    // the whole random stage; RendomGen3D builds the level at its Start
    public static RandomStage Build()
    {
        var s = new RandomStage();
        // The stage is built inside the callback for the scene named SceneName. Build returns s
        // whether or not that callback has run yet.
        Host.LoadScene(SceneName, () =>
        {
            // The order matters: BuildMap makes gameManager, read below. BuildCharacter makes the
            // canvas that Node needs and the character that ItemPrefab needs.
            s.BuildMap();
            s.BuildCharacter(true);
            var nodesParent = Make("Nodes");
            var bridges = Make("Bridges");
            var items = Make("Items");
            var itemPrefab = ItemPrefab(s.character.transform);
            var arrowPrefab = ArrowPrefab();
            for (int i = 0; i < 25; i++)
                s.Node(i, new Vector3(i % 5 * Spacing, NodeTop, i / 5 * Spacing), nodesParent.transform, itemPrefab, arrowPrefab);
            var setting = s.gameManager.GetComponent<gameStartSetting>();
            setting.startNode = s.nodes[0].transform;
            // Start and end are opposite corners of the grid, at (0, 32, 0) and (120, 32, 120).
            setting.endNode = s.nodes[24].transform;
            // The character starts 1.05 above Node0's top face.
            s.character.transform.position = new Vector3(0, NodeTop + 1.05f, 0);

            // The generator is made last, after every node, prefab and UI object it is handed
            // already exists.
            var gen = Make("RandomGen").AddComponent<RendomGen3D>();
            gen.general = s.general;
            gen.Nodes = nodesParent.transform;
            gen.Bridges = bridges.transform;
            gen.Items = items.transform;
            var ui = s.canvas.transform;
            gen.reGenerateButton = Ui<Button>("Regenerate", ui);
            gen.SeedDisplay = Ui<Text>("Seed", ui);
            gen.newSeedPopup = Make("New Seed Popup", ui);
            gen.returnButton = Ui<Button>("Return", gen.newSeedPopup.transform);
            gen.randomGenerate = Ui<Button>("Random", gen.newSeedPopup.transform);
            gen.input = Ui<InputField>("Seed Input", gen.newSeedPopup.transform);
            gen.inputButton = Ui<Button>("Enter", gen.newSeedPopup.transform);
            gen.warningPopup = Make("Warning Popup", ui);
            gen.OkayButton = Ui<Button>("Okay", gen.warningPopup.transform);
            gen.newSeedPopup.SetActive(false);
            // Both popups are hidden only after their buttons and input are in place, so they
            // start closed.
            gen.warningPopup.SetActive(false);
            s.generator = gen;
        });
        return s;
    }
}
