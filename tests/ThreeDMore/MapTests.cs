/*
 * Builds the three-node stage and checks its map. The first test checks the icons placed at start.
 * It then uses M to open the map, drags, zooms and recentres the map camera, closes the map again,
 * and watches the icons follow walking, a built bridge and a push. The second test gives the stage
 * blue and both-colour modes plus an asset swap, and checks the icon colours, the skybox and the
 * light. Icons matches spawned copies by their "(Clone)" name, and the sequence assertions depend
 * on the order those copies are found in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : CleanWorld
{
    static GameObject[] Icons(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
        .Where(g => g.name == name + "(Clone)").ToArray();
    static Color Colour(GameObject g) => g.GetComponent<Renderer>().material.color;

    [Fact]
    public void D9_the_map_shows_the_stage_opens_with_M_follows_play_and_drags_zooms_and_focuses()
    {
        // Portals on N0 and N2 are in group 1, and the one on N1 is in group 3. The node links
        // make one item on N0-N1 and two on N1-N2.
        var m = MoreStage.Build(null, (0, 1), (2, 1), (1, 3));
        Host.Frames(2);
        var c = m.character;
        var map = m.map;
        Camera cam = map.mapCamera;

        // icons around the middle node N1: start green, end red; bridges, items, portals by group, the character
        var nodes = Icons("Node Icon");
        // Node icons are shifted 30 left of their nodes, which stand 30 apart from x 0, so N1's
        // icon lands at the origin.
        Assert.Equal(new[] { -30f, 0, 30 }, nodes.Select(n => n.transform.position.x));
        Assert.Equal(new[] { Color.green, Color.white, Color.red }, nodes.Select(Colour));
        var bridges = Icons("Available Bridge Icon");
        Assert.Equal(new[] { -15f, 15 }, bridges.Select(b => b.transform.position.x));
        Assert.Equal(new Vector3(3, 1, 14.6f), bridges[0].transform.localScale);
        // One item from N0's link plus two from N1's gives three.
        Assert.Equal(3, Icons("Item Icon").Length);
        // Groups 1, 1 and 3 show as red, red and green.
        Assert.Equal(new[] { Color.red, Color.red, Color.green }, Icons("Portal Icon").Select(Colour));
        // The character stands over N0, so its icon takes the same 30 shift at the character's own
        // height.
        MoreStage.Near(new Vector3(-30, 33.05f, 0), Icons("Character Icon")[0].transform.position);
        MoreStage.Near(new Vector3(30, 50, 0), GameObject.Find("Background(Clone)").transform.position);
        MoreStage.Near(new Vector3(0, 200, 0), cam.transform.position);

        // M opens the map: drag with the left button, zoom by wheel (not past 30) and keys, U back to the character
        Host.Tap(KeyCode.M);
        Assert.True(map.mapCameraOnCanvas.activeSelf);
        Assert.False(GameObject.FindGameObjectWithTag("Minimap"));
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Host.MouseDown(0);
        Host.SetAxis("Mouse Y", 0.6f);
        Host.Frames(5);
        Host.SetAxis("Mouse Y", 0);
        Host.MouseUp(0);
        Host.Frame();
        // Dragging the mouse up moved the camera 10 back along z, and its height stays 200.
        MoreStage.Near(new Vector3(0, 200, -10), cam.transform.position);
        // The size starts at 60 from the builder and each wheel step takes 20 off; the third step
        // leaves 20, so that is the floor.
        foreach (var size in new[] { 40f, 20, 20 })
        {
            MoreStage.Hold("Mouse ScrollWheel", 0.5f, 1);
            Assert.Equal(size, cam.orthographicSize, 3);
        }
        Host.Press(KeyCode.Minus);
        Host.Frames(30);
        Host.Release(KeyCode.Minus);
        Assert.Equal(60, cam.orthographicSize, 3);
        Host.Tap(KeyCode.U);
        // U centres the camera on the character's icon at x -30 and drops the drag's z offset.
        MoreStage.Near(new Vector3(-30, 200, 0), cam.transform.position);

        // M closes it; U and drags leave the camera then
        Host.Tap(KeyCode.M);
        Assert.False(map.mapCameraOnCanvas.activeSelf);
        Assert.True(GameObject.FindGameObjectWithTag("Minimap"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // With the map closed, walking and then U leave the camera where it was.
        MoreStage.Hold("Horizontal", 1, 10);
        Host.Tap(KeyCode.U);
        MoreStage.Near(new Vector3(-30, 200, 0), cam.transform.position);

        // icons follow: the character; E builds N0-N1 (its icon turns solid); a push fills N1's box, its item is gone
        MoreStage.Near(c.position - new Vector3(30, 0, 0), Icons("Character Icon")[0].transform.position);
        MoreStage.Hold("Horizontal", -1, 10);
        MoreStage.Mouse("Mouse X", 90);
        Host.Tap(KeyCode.E);
        var built = Icons("Bridge Icon").Single();
        MoreStage.Near(new Vector3(-15, 0, 0), built.transform.position);
        Assert.Equal(new[] { 15f }, Icons("Available Bridge Icon").Select(b => b.transform.position.x));
        // The test signals the end of the cast animation by hand, then runs frames until the push
        // is over.
        Host.Tap(KeyCode.F);
        c.Find("character").GetComponent<animationEventHandler>().OnCastAnimationComplete();
        MoreStage.Until(() => !c.GetComponent<push>().isPushing);
        Host.Frame();
        // Each node icon's first child is its box, and only N1's box turns opaque.
        Assert.Equal(new[] { 0f, 1, 0 }, nodes.Select(n => Colour(n.transform.GetChild(0).gameObject).a));
        Assert.Equal(2, Icons("Item Icon").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void D9_icons_take_mode_and_group_colours_and_a_stage_can_swap_the_bridge_icons_and_sky()
    {
        // The material is only compared by identity, so it needs no shader.
        var sky = new Material((Shader)null);
        var m = MoreStage.Build(s =>
        {
            s.s.general.allowItemMode = s.s.general.allowBridgeMode = true;
            s.Gen(0).bridgeMode1 = s.Gen(0).item1Mode1 = s.Gen(1).item2Mode1 = general.Mode.Blue;
            s.Gen(1).bridgeMode1 = general.Mode.BOTH;
            // The replaceAsset component swaps in the Rope prefab for available bridges and the
            // Plank prefab for built ones, so their icons are found under those names.
            var swap = RandomStage.Make("Stage Assets").AddComponent<replaceAsset>();
            swap.aBridge = Host.Prefab("Rope");
            swap.aBridge.AddComponent<MeshRenderer>();
            swap.aBridge.tag = "AvailableBridge";
            swap.Bridge = Host.Prefab("Plank");
            swap.Bridge.AddComponent<MeshRenderer>();
            swap.skyboxMat = sky;
            RandomStage.Make("Directional Light");
        }, (0, 1), (0, 2), (0, 3), (1, 4), (1, 5), (2, 6), (2, -1));
        Host.Frames(2);
        Assert.Same(sky, RenderSettings.skybox);
        MoreStage.Near(new Vector3(50, 355, 0), GameObject.Find("Directional Light").transform.eulerAngles);
        // The blue-mode link N0-N1 shows light blue and the BOTH link N1-N2 shows green.
        Assert.Equal(new[] { new Color(0, 0.5f, 1), Color.green }, Icons("Rope").Select(Colour));
        // N0's first item and N1's second item are set blue; the remaining item shows red.
        Assert.Equal(new[] { Color.blue, Color.red, Color.blue }, Icons("Item Icon").Select(Colour));
        var groups = new[] { Color.red, Color.yellow, Color.green, Color.cyan, Color.blue, new Color(1, 0, 1), Color.white };
        Assert.Equal(groups, Icons("Portal Icon").Select(Colour));

        // in blue bridge mode, E builds the blue bridge: its icon becomes the stage's own
        MoreStage.Mouse("Mouse X", 90);
        Host.Tap(KeyCode.R);
        Host.Tap(KeyCode.E);
        // The built N0-N1 bridge now shows as a Plank, and only the N1-N2 Rope remains.
        MoreStage.Near(new Vector3(-15, 0, 0), Icons("Plank").Single().transform.position);
        Assert.Single(Icons("Rope"));
        Assert.Empty(Host.Errors);
    }
}
