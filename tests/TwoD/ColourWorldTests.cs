/*
 * Covers the coloured worlds five and six on two-dimensional tower stages. Only stars of the
 * current colour move when right-clicked, and E spends mode-change chances. In world five, G
 * switches every tower to pull at once, and the push and pull limits raise a warning window. In
 * world six, E works only while the player stands on a tower, and a bridge of the other colour
 * lets the player fall through until they are put back.
 */
using UnityEngine;
using Xunit;
using static Stage2D;

public class ColourWorldTests : CleanWorld
{
    /// <summary>
    /// World five's star keeps its colour in colorType and world six's in starType.
    /// </summary>
    static GameObject Coloured(string t1, string t2, string colour, bool world6 = false)
    {
        var s = Star(t1, t2, world6 ? typeof(Star_world6) : typeof(StarScipt_World5));
        if (world6) s.GetComponent<Star_world6>().starType = colour;
        else s.GetComponent<StarScipt_World5>().colorType = colour;
        return s;
    }

    [Fact]
    public void T6_E_switches_colour_to_the_chance_only_that_colour_moves_and_is_collected_and_G_switches_once()
    {
        Camera();
        // Four corner towers, named A to D by the later calls.
        Towers(new[] { typeof(TowerScript_5_3_5_4) }, (0, 0), (4, 0), (4, 4), (0, 4));
        GameObject onA = Coloured("A", "B", "red"), ab = Coloured("A", "B", "red"), ac = Coloured("A", "C", "blue"), ad = Coloured("A", "D", "blue");
        // This star sits on A, where the player stands, so it is collected once the mode turns
        // red.
        onA.transform.position = At("A") + new Vector3(0, 3.5f, 0);
        Player("A", typeof(StarCollectWorld5));
        var mode = Add<ModeDisplay>(m => m.mode = "blue");
        var chance = Add<ModeChange>(m => m.modeChangeChance = 1);
        var push = Add<NumberOfPushWorld5>(n => n.maxNumberOfPush = 1);
        var pull = Add<NumberOfPullWorld5>(n => n.maxNumberOfPull = 1);
        Host.Frames(2);
        // Push starts as the highlighted action, shown yellow, and pull is black.
        Assert.True(onA && push.Text.color == Color.yellow && pull.Text.color == Color.black);

        // blue: the red star stays, the blue one goes
        RightClick(ab);
        RightClick(ac);
        // In blue mode the red star stays put and the blue one is pushed onto C.
        Assert.True(!Flat(ab.transform.position, At("B")) && Flat(ac.transform.position, At("C")));
        // G: pull, once for all the towers
        Host.Tap("g");
        Assert.True(TowerScript_5_3_5_4.getMode() == "pull" && pull.Text.color == Color.yellow && push.Text.color == Color.black);
        RightClick(ad);
        // The pulled star is collected and uses up the single pull.
        Assert.True(ad == null && NumberOfPullWorld5.getNumber() == 1);

        // E: red, and the red star on this tower is collected
        Host.Tap("e");
        Assert.True(onA == null && mode.Text.color == Color.red);
        // The count of 2 is the pulled star plus the one on A.
        Assert.Equal(("Mode: red", "Mode Change chance: 1/1", 2), (mode.Text.text, chance.Text.text, NumberOfStarCollected.getNumber()));
        RightClick(ab);
        // Pull was already used once out of 1, so the warning window opens.
        Assert.True(Limit("using pull"));
        Ok();
        Host.Tap("e");
        // The second E exceeds the single chance: the game pauses and the mode stays red.
        Assert.True(Limit("changing mode") && Time.timeScale == 0 && mode.mode == "red");
        Ok();
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void T7_mode_switches_on_a_tower_and_a_bridge_of_the_other_colour_lets_the_player_through()
    {
        Camera(); Ground();
        Towers(new[] { typeof(TowerScript_6_1_6_2) }, (0, 0), (4, 0), (0, 4));
        GameObject red = Bridge("A", "B", typeof(BridgeScript_world6)), blue = Bridge("A", "C", typeof(BridgeScript_world6));
        (red.GetComponent<BridgeScript_world6>().bridgeType, blue.GetComponent<BridgeScript_world6>().bridgeType) = ("red", "blue");
        GameObject ab = Coloured("A", "B", "red", true), ac = Coloured("A", "C", "blue", true);
        var player = Player("A", typeof(Player_world6), typeof(StarCollect2));
        var mode = Add<ModeDisplay_world6>(m => m.mode = "red");
        var chance = Add<ModeChange_world6>(m => m.modeChangeChance = 2);
        Add<NumberOfPush>(n => n.maxNumberOfPush = 2);
        Add<NumberOfBridgeBuilt>(n => n.maxNumOfBridge = 2);

        // still above the tower: E switches nothing; on it, E does
        player.transform.position += Vector3.up / 2;
        Host.Tap("e");
        Assert.Equal("red", mode.mode);
        player.transform.position -= Vector3.up / 2;
        Host.Frame();
        Host.Tap("e");
        // One of the two chances is spent.
        Assert.Equal(("blue", "Mode Change chance: 1/2"), (mode.mode, chance.Text.text));

        // only a star of the current type moves
        RightClick(ab);
        RightClick(ac);
        Assert.True(!Flat(ab.transform.position, At("B")) && Flat(ac.transform.position, At("C")));
        Host.Tap("e");
        RightClick(ab);
        // Switching back to red uses the second chance, and the red star now moves; the push count
        // of 2 is this star plus the blue one.
        Assert.True(Flat(ab.transform.position, At("B")) && NumberOfPush.getNumber() == 2);

        // both bridges built; the blue one turns see-through under a red player, who falls and is put back
        Host.ClickAt(red.transform.position + Vector3.right / 2);
        Host.ClickAt(blue.transform.position + Vector3.forward / 2);
        // Both bridges turn solid in their own colours.
        Assert.False(red.GetComponent<Collider>().isTrigger || blue.GetComponent<Collider>().isTrigger);
        Assert.Equal((new Color(200f / 255, 3f / 255, 3f / 255), new Color(3f / 255, 3f / 255, 200f / 255)),
            (red.GetComponent<MeshRenderer>().material.color, blue.GetComponent<MeshRenderer>().material.color));
        ClickTower("C");
        Host.Frames(10);
        // Ten frames into the walk towards C, the blue bridge turns see-through under the red
        // player.
        Assert.True(blue.GetComponent<Collider>().isTrigger);
        player.transform.position = new Vector3(2, 0, 2);
        Host.Run(1);
        // Dropped onto the ground, the player is put back over A, the last tower, and the blue
        // bridge is solid again.
        Assert.True(Flat(player.transform.position, At("A")) && blue && !blue.GetComponent<Collider>().isTrigger);

        // the red one holds, and goes once left
        Walk("B");
        // Reaching B collects the red star pushed there, and the red bridge goes once the player
        // leaves it.
        Assert.True(Flat(player.transform.position, At("B")) && ab == null && red == null && blue);
        Assert.Empty(Host.Errors);
    }
}
