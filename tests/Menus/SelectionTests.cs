/*
 * Tests the world and stage selection scenes: towers that colour their name tags and respond to E
 * by loading a world or opening a 2D/3D menu, click-to-walk, bridges locked until their named
 * stages are cleared, and the list and return buttons. On a tag, white means idle, Lit (yellow)
 * means the player stands on that tower, and Cleared (green) means the tower's stage key is saved.
 * The stage towers share one menu, built by StageTowers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : CleanWorld
{
    static readonly Color Lit = new Color(1, 1, 0), Cleared = new Color(0, 1, 0);

    [Fact]
    public void M6_touching_a_world_tower_lights_its_tag_and_E_loads_that_world_but_not_endless_mode()
    {
        Host.SetScene("World selection");
        // Only World1's stage is saved, so its tag turns green once the player leaves, while
        // World2's tag stays white.
        PlayerPrefs.SetInt("Stage 1-4", 1);
        var w1 = MenuScene.Tower<TowerSelectWorld>("World1", 0, t => t.stageName = "Stage 1-4");
        var w2 = MenuScene.Tower<TowerSelectWorld>("World2", 10, t => t.stageName = "Stage 2-4");
        // The endless tower has no stageName, and E on it must leave the scene unchanged.
        var endless = MenuScene.Tower<TowerSelectWorld>("Endless mode", 20);
        var player = MenuScene.Player();
        MenuScene.StandOn(player, w1);
        Host.Frame();
        Assert.Equal((Lit, Color.white), (w1.nameTag.color, w2.nameTag.color));

        MenuScene.StandOn(player, endless);
        // E stays held from here on; stepping onto World2 with it still down is enough to load
        // that world.
        Host.Press(KeyCode.E);
        Host.Frames(3);
        Assert.Equal((Cleared, Lit), (w1.nameTag.color, endless.nameTag.color));
        Assert.Equal("World selection", MenuScene.Scene);

        MenuScene.StandOn(player, w2);
        Host.Frames(2);
        Assert.Equal("World2", MenuScene.Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void M6_a_click_on_a_tower_walks_the_player_there_turned_level_towards_it()
    {
        Stage2D.Camera();
        Stage2D.Tower("A", 0, 0); Stage2D.Tower("B", 4, 0); Stage2D.Bridge("A", "B");
        var player = Stage2D.Player("A", typeof(movebyClickStage));
        UnityEngine.Object.Destroy(player.GetComponent<moveByClick>());    // the stage-selection player walks by this one alone
        Host.Frame();
        Stage2D.Walk("B");
        // A forward vector with a y near zero means the player faces B level, not tilted up or
        // down.
        Assert.True(Stage2D.Flat(player.transform.position, Stage2D.At("B")) && Math.Abs(player.transform.forward.y) < 1e-4f);
    }

    [Fact]
    public void M6_a_bridge_to_a_world_whose_stages_are_not_cleared_is_see_through_and_a_click_tells_which_until_OK()
    {
        // Stage 1-4 is cleared but 2-4 and 3-4 are not: open needs only 1-4, one needs 2-4, and
        // two needs both 1-4 and 3-4.
        PlayerPrefs.SetInt("Stage 1-4", 1);
        MenuScene.TopCamera();
        var open = MenuScene.Bridge(0, "Stage 1-4");
        var one = MenuScene.Bridge(10, "Stage 2-4");
        var two = MenuScene.Bridge(20, "Stage 1-4", "Stage 3-4");
        Host.Frame();
        Assert.Equal((false, MenuScene.Brown), (open.GetComponent<BoxCollider>().isTrigger, open.GetComponent<MeshRenderer>().material.color));
        // The locked bridge has the same brown with alpha 0.3, and its collider becomes a trigger,
        // so it no longer blocks anything.
        var seeThrough = new Color(0.5f, 0.3f, 0.1f, 0.3f);
        Assert.Equal((true, seeThrough), (two.GetComponent<BoxCollider>().isTrigger, two.GetComponent<MeshRenderer>().material.color));

        Host.ClickAt(open.transform.position);
        Assert.Empty(Host.GuiWindows);
        Host.ClickAt(one.transform.position);
        // The window names the missing stage, and time scale stays at 0 until OK is clicked.
        Assert.Equal((0f, "You need to finish Stage 2-4 to activate this bridge."), (Time.timeScale, Assert.Single(Host.GuiLabels)));
        Host.ClickGUI("OK", "Tips");
        Host.Frames(2);
        Assert.Equal((1f, 0), (Time.timeScale, Host.GuiWindows.Count));

        Host.ClickAt(two.transform.position);
        // With two stages named, the message lists both of them, joined by "and".
        Assert.Equal("You need to finish Stage 1-4 and Stage 3-4 to activate this bridge.", Assert.Single(Host.GuiLabels));
        Host.ClickGUI("OK");
        Host.Frame();
        // When its SelectionMenu is active, a click on the locked bridge opens no window.
        two.SelectionMenu.SetActive(true);
        Host.ClickAt(two.transform.position);
        Assert.Empty(Host.GuiWindows);
        Assert.Empty(Host.Errors);
    }

    // the stage towers share one 2D/3D menu, as the scene holds it
    static TowerSelectStage[] StageTowers()
    {
        // Stage 1-1 is saved, so the first tower shows as cleared. The second tower takes every
        // menu object of the first, so one menu serves both.
        PlayerPrefs.SetInt("Stage 1-1", 1);
        MenuScene.Make<ReturnButtonStageSelection>(set: r => r.returnButton.name = "Return button");
        // The Panel gets an Animator so that the 3D choice can set its "3D button" bool.
        var first = MenuScene.Tower<TowerSelectStage>("Stage 1-1", 0, t => t.Panel.AddComponent<Animator>());
        var second = MenuScene.Tower<TowerSelectStage>("Stage 1-2", 10, t =>
            (t.gameplayMenu, t.gameplay2D, t.gameplay3D, t.returnButton, t.Panel) = (first.gameplayMenu, first.gameplay2D, first.gameplay3D, first.returnButton, first.Panel));
        return new[] { first, second };
    }

    [Fact]
    public void M7_E_at_a_stage_tower_pauses_and_offers_2D_or_3D_and_3D_loads_that_stage_after_its_animation()
    {
        var towers = StageTowers();
        var player = MenuScene.Player();
        MenuScene.StandOn(player, towers[1]);
        Host.Frame();
        Assert.Equal((Cleared, Lit), (towers[0].nameTag.color, towers[1].nameTag.color));
        Host.Tap(KeyCode.E);
        // A tap of E pauses the game, opens the shared menu and disables returnButton2.
        Assert.Equal((0f, true, false), (Time.timeScale, towers[1].gameplayMenu.activeSelf, towers[1].returnButton2.enabled));

        Host.Click(towers[1].gameplay3D);
        Assert.Equal((1f, true), (Time.timeScale, towers[1].Panel.GetComponent<Animator>().GetBool("3D button")));
        // The stage loads between 1.9 s and 2.1 s after the 3D choice, and the menu stays open
        // until then.
        Host.Run(1.9f);
        Assert.Equal(("", true), (MenuScene.Scene, towers[1].gameplayMenu.activeSelf));
        Host.Run(0.2f);
        Assert.Equal("Stage 1-2 3d", MenuScene.Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void M7_Return_closes_the_menu_E_only_counts_for_the_player_and_2D_loads_the_2d_stage()
    {
        var towers = StageTowers();
        var player = MenuScene.Player();
        // An object tagged "Box" stands on the first tower with E held; the menu must stay shut,
        // because only the Player tag counts.
        MenuScene.StandOn(MenuScene.Player("Box"), towers[0]);
        Host.Press(KeyCode.E);
        Host.Frames(2);
        Assert.False(towers[0].gameplayMenu.activeSelf);

        // With E still held, moving the real player onto the tower opens the menu.
        MenuScene.StandOn(player, towers[0]);
        Host.Frames(2);
        Assert.True(towers[0].gameplayMenu.activeSelf);
        // E is released so that the later Tap is a fresh press.
        Host.Release(KeyCode.E);
        Host.Click(towers[0].returnButton);
        Host.Frames(2);
        Assert.Equal((1f, false, true), (Time.timeScale, towers[0].gameplayMenu.activeSelf, towers[0].returnButton2.enabled));

        Host.Tap(KeyCode.E);
        Host.Click(towers[0].gameplay2D);
        // 2.1 s covers the same delay the 3D path needed before the stage loads.
        Host.Run(2.1f);
        Assert.Equal("Stage 1-1 2d", MenuScene.Scene);
    }

    [Theory]
    [InlineData(typeof(StageSelectionUI), "Stage1_1", "Stage 1-1 2d")]
    [InlineData(typeof(StageSelectionUI), "Stage1_2", "Stage 1-2 2d")]
    [InlineData(typeof(StageSelectionUI), "testingStage", "testing")]
    [InlineData(typeof(StageSelectionUI), "testingStage2", "testing2")]
    [InlineData(typeof(StageSelectionUI), "returnButton", "Start Menu")]
    [InlineData(typeof(ReturnButtonStageSelection), "returnButton", "World selection")]
    [InlineData(typeof(ReturnButonMainmenu), "returnButton", "Start Menu")]
    public void M6_M7_list_and_return_buttons_load_their_scenes(Type screen, string button, string scene)
    {
        // Each row names a screen type and one of its Button fields, which is read by name after
        // Make has filled it.
        var ui = MenuScene.Make(screen);
        Host.Frame();
        Host.Click(MenuScene.Field<Button>(ui, button));
        Host.Frame();
        Assert.Equal(scene, MenuScene.Scene);
    }
}
