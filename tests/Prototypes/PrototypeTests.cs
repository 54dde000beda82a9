/*
 * Tests the prototype stages through Host: choosing tower pairs and building bridges, through the
 * building system or through typed tower names; collecting and pushing stars; freezing the player;
 * moving the camera with buttons; and placing items, arrows and a box around a map node. Proto
 * builds the seven towers at fixed spots, along with the player, the stars and the HUD counters.
 * Results are read from Host's GUI windows and labels, from object tags and names, from static
 * counters and from transforms. Many steps end with one or two Host.Frame calls so that the IMGUI
 * windows and Updates reacting to a click have run before the check.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class PrototypeTests : CleanWorld
{
    /// <summary>
    /// A pair button's colour records its state: red once chosen or built, white otherwise.
    /// </summary>
    static Color Colour(string button) => GameObject.Find(button).GetComponent<Image>().color;

    [Fact]
    public void P1_choose_a_pair_confirm_build_collect_on_the_bridge_and_it_goes_after_leaving()
    {
        var towers = Proto.Towers();
        var sys = Proto.BuildingSystem();
        var player = Proto.Player();
        Proto.StandOn(player, towers[0]);
        // The near star sits at (10,6,0), the midpoint of Tower1 (0,0,0) and Tower2 (20,0,0),
        // above the bridge to come; the far one sits at (30,6,0), over the Tower2–Tower3 gap.
        GameObject near = Proto.Star(new Vector3(10, 6, 0)), far = Proto.Star(new Vector3(30, 6, 0));
        Proto.Add<resourcesInStage>();
        var built = Proto.Counter<NumberOfBridgeDisplay>();
        Host.Frame();

        // Build with no pair chosen warns
        Host.Click(sys.buildButton); Host.Frame();
        Assert.Equal(new[] { "Warning" }, Host.GuiWindows);
        Assert.Contains("You have not chosen the bridge to build.", Host.GuiLabels);
        // OK followed by two frames gives the window time to close before the check that none is
        // left.
        Host.ClickGUI("OK"); Host.Frame(); Host.Frame();
        Assert.Empty(Host.GuiWindows);

        // a chosen pair turns red; Build asks; Yes builds a grey bridge and counts it
        Host.Click("Tower1 Tower2");
        Assert.Equal(Color.red, Colour("Tower1 Tower2"));
        Assert.Equal(Color.white, Colour("Tower2 Tower3"));
        Host.Click(sys.buildButton); Host.Frame();
        Assert.Contains("You choose to build bridge fronm Tower1 to Tower2", Host.GuiLabels);
        Host.ClickGUI("Yes", "Building system"); Host.Frame(); Host.Frame();
        // The bridge object is named after the pair button plus "bridge".
        var bridge = GameObject.Find("Tower1 Tower2bridge");
        Assert.Equal("bridge", bridge.tag);
        Assert.Equal(Color.grey, bridge.GetComponent<Renderer>().material.color);
        // The counter shows the count out of a cap of 20.
        Assert.Equal("Number of Bridge built: 1/20", built.text);

        // the same pair again warns and builds nothing
        Host.Click("Tower1 Tower2"); Host.Click(sys.buildButton); Host.ClickGUI("Yes"); Host.Frame();
        Assert.Contains("You have built a bridge here. Please select again.", Host.GuiLabels);
        Host.ClickGUI("OK"); Host.Frame(); Host.Frame();
        Assert.Empty(Host.GuiWindows);
        Assert.Single(GameObject.FindGameObjectsWithTag("bridge"));
        // The refused build leaves the static count at 1.
        Assert.Equal(1, NumberOfBridgeDisplay.numofBridge);

        // No drops the choice; the built pair stays red
        Host.Click("Tower2 Tower3"); Host.Click(sys.buildButton); Host.ClickGUI("No"); Host.Frame();
        Assert.Equal(Color.white, Colour("Tower2 Tower3"));
        Assert.Equal(Color.red, Colour("Tower1 Tower2"));
        Assert.Single(GameObject.FindGameObjectsWithTag("bridge"));

        // on the bridge the star nearby is collected, the far one stays
        Proto.StandOn(player, bridge); Host.Frames(3);
        Assert.False(near);
        Assert.True(far);
        Assert.Equal(1, numberofstardisplay.getNumber());

        // leaving it: the pair turns white and the bridge goes 3 s later
        Proto.StandOn(player, towers[1]); Host.Frame();
        Assert.Equal(Color.white, Colour("Tower1 Tower2"));
        // After the player leaves, the bridge still exists at 2.9 s and is gone by 3.1 s.
        Host.Run(2.9f);
        Assert.True(bridge);
        Host.Run(0.2f);
        Assert.False(bridge);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("Tower2 Tower5", 20, 10, 4, 20, 0)]     // straight in z
    [InlineData("Tower2 Tower6", 30, 10, 4, 24.2843f, 45)] // diagonal: turned, one tower width shorter
    public void P1_a_bridge_lies_on_top_between_its_towers(string pair, float x, float z, float width, float length, float yaw)
    {
        Proto.Towers();
        var sys = Proto.BuildingSystem();
        Host.Frame();
        Host.Click(pair); Host.Click(sys.buildButton); Host.ClickGUI("Yes"); Host.Frame();
        var bridge = GameObject.Find(pair + "bridge").transform;
        // Straight pair: Tower2 (20,0,0) and Tower5 (20,0,20) give midpoint (20,·,10) and length
        // 20, the centre distance. Diagonal pair: Tower2 and Tower6 (40,0,20) give midpoint
        // (30,·,10) and centre distance √800 ≈ 28.2843, less one tower width of 4, which is
        // 24.2843, turned 45°. Height 4.95 sits just under the tower tops at 5, half of 10.
        Assert.Equal(new Vector3(x, 4.95f, z), bridge.position);
        Assert.Equal(width, bridge.localScale.x, 3);
        Assert.Equal(length, bridge.localScale.z, 3);
        Assert.Equal(yaw, bridge.eulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P2_two_typed_tower_names_then_Build_put_a_cube_bridge_between_them()
    {
        Proto.Towers();
        var ui = Proto.Add<InputonClickButton>();
        // userInput and userInput2 hold the two tower names; buttonclick takes them and
        // buttonclick2 builds.
        ui.userInput = Proto.Add<InputField>(); ui.userInput2 = Proto.Add<InputField>();
        ui.buttonclick = Proto.Button("OK"); ui.buttonclick2 = Proto.Button("Build");
        Host.Frame();
        // Build before the points are taken, or with a name that no tower has: nothing is built
        Host.Click(ui.buttonclick2);
        ui.userInput.text = "Tower1"; ui.userInput2.text = "Tower9";
        Host.Click(ui.buttonclick); Host.Click(ui.buttonclick2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("bridge"));
        foreach (var (a, b) in new[] { ("Tower1", "Tower2"), ("Tower2", "Tower5"), ("Tower2", "Tower6") })
        {
            ui.userInput.text = a; ui.userInput2.text = b;
            Host.Click(ui.buttonclick); Host.Click(ui.buttonclick2);
        }
        var bridges = GameObject.FindGameObjectsWithTag("bridge").Select(g => g.transform).ToArray();
        Assert.Equal(3, NumberOfBridgeDisplay.numofBridge);
        Assert.All(bridges, t => Assert.NotNull(t.GetComponent<destroybridge>()));
        // The first two bridges are 21.5 long along the axis joining their towers (x, then z) and
        // 10 across. The diagonal Tower2–Tower6 bridge is √800 − 10 ≈ 18.28 long, 7 wide and
        // turned 45°. All three sit at height 9.8.
        Assert.Equal(new Vector3(10, 9.8f, 0), bridges[0].position);
        Assert.Equal(new Vector3(21.5f, 0.05f, 10), bridges[0].localScale);
        Assert.Equal(new Vector3(20, 9.8f, 10), bridges[1].position);
        Assert.Equal(new Vector3(10, 0.05f, 21.5f), bridges[1].localScale);
        Assert.Equal(new Vector3(30, 9.8f, 10), bridges[2].position);
        Assert.Equal(new Vector3(7, 0.05f, Mathf.Sqrt(800) - 10), bridges[2].localScale);
        Assert.Equal(45, bridges[2].eulerAngles.y, 3);
        // ten bridges at most
        for (int i = 0; i < 8; i++) Host.Click(ui.buttonclick2);
        Assert.Equal((10, 10), (NumberOfBridgeDisplay.numofBridge, GameObject.FindGameObjectsWithTag("bridge").Length));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P3_push_stars_to_their_other_tower_collect_them_there_and_clear_at_the_goal()
    {
        var t = Proto.Towers();
        // Tower5 is the goal. Towers 1, 2 and 5, the ones the player stands on, get towerMechanic.
        t[4].tag = "goal";
        foreach (int i in new[] { 0, 1, 4 }) t[i].AddComponent<towerMechanic>();
        var player = Proto.Player();
        Proto.StandOn(player, t[4]);
        // a lies on the Tower1–Tower2 link; b lies on Tower1–Tower5, whose midpoint between
        // (0,0,0) and (20,0,20) is (10,·,10).
        GameObject a = Proto.Star(new Vector3(10, 6, 0), "Tower1", "Tower2"), b = Proto.Star(new Vector3(10, 6, 10), "Tower1", "Tower5");
        Proto.TopCamera();
        Proto.Add<resourcesInStage>();
        Text stars = Proto.Counter<numberofstardisplay>(), pushes = Proto.Counter<NumberOfPushDisplay>();

        // on the goal without every star: no congratulation; a right-click pushes the diagonal link's star
        Host.Run(2.5f);
        Assert.Empty(Host.GuiWindows);
        Proto.RightClick(b.transform.position);
        // From the goal tower, the push sends b along its link to its other tower, Tower1, at x 0
        // and z 0; the height of 6 is kept.
        Assert.Equal(new Vector3(0, 6, 0), b.transform.position);

        // on Tower1 its star is collected, and the straight link's star is pushed on to Tower2
        Proto.StandOn(player, t[0]); Host.Run(2.5f);
        Assert.False(b);
        Proto.RightClick(a.transform.position);
        // From Tower1, a is pushed to Tower2 at x 20.
        Assert.Equal(new Vector3(20, 6, 0), a.transform.position);
        Proto.StandOn(player, t[1]); Host.Run(2.5f);
        Assert.False(a);
        Assert.Equal("Number of stars collected: 2/2", stars.text);
        // Two pushes have been used, out of a cap of 20.
        Assert.Equal("Number of Push used: 2/20", pushes.text);
        Assert.Empty(Host.GuiWindows);

        // the goal with every star congratulates; OK goes to the stage selection
        Proto.StandOn(player, t[4]); Host.Run(2.5f);
        Assert.Equal(new[] { "Congratulation" }, Host.GuiWindows);
        // The congratulation window pauses the game until OK is clicked.
        Assert.Equal(0, Time.timeScale);
        Host.ClickGUI("OK"); Host.Frame();
        Assert.Equal("Stage selection", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P3_a_right_click_off_a_star_or_on_another_links_star_moves_nothing_and_its_own_star_is_pushed_once()
    {
        var t = Proto.Towers();
        // Only Tower2 has the mechanic, and the player stands on it; other lies on a link Tower2
        // is not part of, while own lies on Tower2–Tower3.
        t[1].AddComponent<towerMechanic>();
        var player = Proto.Player();
        Proto.StandOn(player, t[1]);
        var other = Proto.Star(new Vector3(10, 6, 10), "Tower1", "Tower5");
        var own = Proto.Star(new Vector3(30, 6, 0), "Tower2", "Tower3");
        Proto.TopCamera();
        Host.Frames(2);
        // A click on Tower3 itself, off any star, must move nothing.
        Proto.RightClick(t[2].transform.position);
        Proto.RightClick(other.transform.position);
        Assert.Equal(new Vector3(10, 6, 10), other.transform.position);
        Assert.Equal(0, NumberOfPushDisplay.numofPush);
        // a star of its own link goes to the other tower once, clicked again there it stays
        Proto.RightClick(own.transform.position);
        Proto.RightClick(own.transform.position);
        Assert.Equal((new Vector3(40, 6, 0), 1), (own.transform.position, NumberOfPushDisplay.numofPush));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P3_StarCollect_takes_the_stars_closer_than_5()
    {
        Proto.Player().AddComponent<StarCollect>();
        // near is √18 ≈ 4.24 from the player at the origin and is taken; edge is exactly 5 away
        // and stays, so the distance must be strictly below 5.
        GameObject near = Proto.Star(new Vector3(3, 0, 3)), edge = Proto.Star(new Vector3(5, 0, 0));
        Host.Frames(2);
        Assert.False(near);
        Assert.True(edge);
        Assert.Equal(1, numberofstardisplay.getNumber());
    }

    [Fact]
    public void P4_J_freezes_the_player_and_the_free_look_camera_K_frees_them()
    {
        var control = Proto.Player().AddComponent<ThirdPersonUserControl>();
        var look = Proto.Add<CinemachineFreeLook>();
        look.tag = "secondCamera";
        Proto.Add<Freezeplayermovement>();
        var shown = Proto.Counter<freezemodeDisplay>();
        Host.Frame();
        // Tapping an unrelated key changes nothing: both stay enabled and the display reads Off.
        Host.Tap("l");
        Assert.True(control.enabled && look.enabled);
        Assert.Equal("Push mode: Off", shown.text);

        // J disables both the ThirdPersonUserControl and the camera tagged secondCamera, and the
        // display reads On.
        Host.Tap(KeyCode.J);
        Assert.False(control.enabled || look.enabled);
        Assert.Equal("Push mode: On", shown.text);
        Host.Press(KeyCode.K); Host.Press(KeyCode.J); Host.Frame(); // J held wins over K
        Assert.False(control.enabled);
        // Once J is up, the held K frees both and the display reads Off again.
        Host.Release(KeyCode.J); Host.Frame();
        Assert.True(control.enabled && look.enabled);
        Assert.Equal("Push mode: Off", shown.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P5_the_four_buttons_move_the_camera_2_units_and_Reset_restores_it()
    {
        var cam = Proto.TopCamera();
        var c = Proto.Add<ButtonControlCamera>();
        c.TargetCamera = cam;
        c.UpButton = Proto.Button("Up"); c.DownButton = Proto.Button("Down"); c.LeftButton = Proto.Button("Left");
        c.RightButton = Proto.Button("Right"); c.ResetButton = Proto.Button("Reset");
        Host.Frame();
        Vector3 start = cam.transform.position;
        Host.Click(c.UpButton); Host.Click(c.UpButton); Host.Click(c.RightButton);
        // Up adds 2 to z and Right adds 2 to x, so two Ups and one Right give (2,0,4); then one
        // Down and two Lefts bring it to (−2,0,2).
        Assert.Equal(start + new Vector3(2, 0, 4), cam.transform.position);
        Host.Click(c.DownButton); Host.Click(c.LeftButton); Host.Click(c.LeftButton);
        Assert.Equal(start + new Vector3(-2, 0, 2), cam.transform.position);
        // Reset also puts fieldOfView back to 60.
        cam.fieldOfView = 30;
        Host.Click(c.ResetButton);
        Assert.Equal(start, cam.transform.position);
        Assert.Equal(60, cam.fieldOfView);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void P6_items_on_link_midpoints_arrows_toward_targets_a_box_above_and_the_message_box_hidden()
    {
        // items register on the map as they wake; the map's own work is D9's
        var map = Proto.Add<mapManager>("Game Manager");
        map.enabled = false;
        // Node0 at the origin links to Node1 at (20,0,0) and Node5 at (0,0,20).
        Transform node = new GameObject("Node0").transform, a = new GameObject("Node1").transform, b = new GameObject("Node5").transform;
        a.position = new Vector3(20, 0, 0); b.position = new Vector3(0, 0, 20);
        Transform character = Proto.Player().transform;
        // the prefabs' own behaviours (D3, D5) stay off: only what the generators give them is looked at
        GameObject itemPrefab = Host.Prefab("item"), arrowPrefab = Host.Prefab("arrow"), boxPrefab = Host.Prefab("box");
        itemPrefab.tag = "Collectables";
        itemPrefab.AddComponent<item>().enabled = false;
        arrowPrefab.AddComponent<arrow>().enabled = false;
        var items = node.gameObject.AddComponent<itemGeneration>();
        (items.targetNode1, items.targetNode2, items.item, items.character) = (a, b, itemPrefab, character); // no third link
        items.numberOfItem3 = 2;
        var arrows = node.gameObject.AddComponent<arrowGeneration>();
        (arrows.targetNode1, arrows.targetNode2, arrows.arrow, arrows.player) = (a, b, arrowPrefab, character);
        node.gameObject.AddComponent<boxGeneration>().box = boxPrefab;
        var messageBox = new GameObject("Message box");
        Proto.Add<MessageBoxForWinAndFail>().messageBox = messageBox;
        Host.Frame();

        var made = GameObject.FindGameObjectsWithTag("Collectables").Select(g => g.GetComponent<item>()).ToArray();
        // The link to Node1 gets one item at its midpoint (10,34,0). The link to Node5 gets two,
        // at z 12.5 and 7.5, 2.5 either side of its midpoint at 10. All items sit at height 34 and
        // face along their link.
        Assert.Equal(new[] { new Vector3(10, 34, 0), new Vector3(0, 34, 12.5f), new Vector3(0, 34, 7.5f) }, made.Select(i => i.transform.position));
        Assert.Equal(new[] { a, b, b }, made.Select(i => i.node2));
        Assert.All(made, i => Assert.True(i.node1 == node && i.character == character && i.transform.forward == (i.node2.position - node.position).normalized));
        // Each item added itself to the map's itemList on waking, in the order of creation.
        Assert.Equal(made.Select(i => i.transform), map.itemList);

        var made2 = Object.FindObjectsOfType<Transform>().Where(t => t.name == "arrow(Clone)").Select(t => t.GetComponent<arrow>()).ToArray();
        // One arrow per link sits 7 from the node toward its target, at height 36.
        Assert.Equal(new[] { new Vector3(7, 36, 0), new Vector3(0, 36, 7) }, made2.Select(r => r.transform.position));
        Assert.Equal(new[] { a, b }, made2.Select(r => r.to));
        Assert.All(made2, r => Assert.True(r.from == node && r.character == character && r.transform.forward == (r.to.position - node.position).normalized));

        // The box goes straight above the node at height 32.
        Assert.Equal(new Vector3(0, 32, 0), GameObject.Find("box(Clone)").transform.position);
        Assert.False(messageBox.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
