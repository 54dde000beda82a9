/*
 * Tests the result screens that follow a stage: each one writes the static counters the stages
 * raise into its Text, and its buttons load a world scene, the start menu or, on the
 * random-generator screen, a new random stage. PlayedStage raises every counter a different number
 * of times, so each figure in a label shows which counter it came from.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : CleanWorld
{
    // counters as the stages leave them: 4 bridges, 3 pushes, 2 pulls, 5 portal pushes, 6 mode changes,
    // 7 pushes and 8 pulls in world 5, 9 mode changes in world 6
    static void PlayedStage()
    {
        // Each counter is raised only through its own updateNumber, so the counts depend on
        // CleanWorld having put the statics back to their loaded values first.
        foreach (var (count, add) in new (int, Action)[] { (4, NumberOfBridgeBuilt.updateNumber), (3, NumberOfPush.updateNumber),
            (2, NumberOfPull.updateNumber), (5, NumberOfPushInPortal.updateNumber), (6, ModeChange.updateNumber),
            (7, NumberOfPushWorld5.updateNumber), (8, NumberOfPullWorld5.updateNumber), (9, ModeChange_world6.updateNumber) })
            for (int i = 0; i < count; i++) add();
    }

    [Theory]
    [InlineData(typeof(ResultDisplayWorld1), "stageButton", "World1", "Number of Bridge: 4")]
    [InlineData(typeof(ResultDisplayWorld2), "stageButton", "World2", "Number of Bridge: 4 \nNumber of Pull: 2")]
    [InlineData(typeof(ResultDisplay), "stageButton", "World3", "Number of Bridge: 4 \nNumber of Push: 3")]
    [InlineData(typeof(ResultDisplayWorld4), "stageButton", "World4", "Number of Bridge: 4 \nNumber of Push: 5")]
    [InlineData(typeof(ResultDisplayWorld5), "worldButton", "World5", "Number of Bridge: 4\nNumber of Mode changed: 6")]
    [InlineData(typeof(ResultDisplayWorld5_2), "worldButton", "World5", "Number of Bridge: 4 \nNumber of Push: 7 \nNumber of Pull: 8\nNumber of Mode changed: 6")]
    [InlineData(typeof(ResultDisplayWorld6), "worldButton", "World6", "Number of Bridge: 4\nNumber of Push: 3\nNumber of Mode changed: 9")]
    [InlineData(typeof(ResultDIsplayWorld6_2), "worldButton", "World6", "Number of Bridge: 4\nNumber of Mode changed: 9")]
    public void M8_each_result_screen_shows_its_worlds_counters_and_leads_to_the_world_or_the_start_menu(Type screen, string worldButton, string world, string label)
    {
        PlayedStage();
        // Make(Type) goes through the generic Make, so the screen's public fields are filled
        // before it wakes.
        var ui = MenuScene.Make(screen);
        Host.Frame();
        Assert.Equal(label, MenuScene.Field<Text>(ui, "Text").text);
        Host.Click(MenuScene.Field<Button>(ui, worldButton));
        Host.Frame();
        Assert.Equal(world, MenuScene.Scene);

        // The first click has already moved the scene, so a second screen is made to test the
        // start button.
        ui = MenuScene.Make(screen);
        Host.Frame();
        Host.Click(MenuScene.Field<Button>(ui, "startButton"));
        Host.Frame();
        Assert.Equal("Start Menu", MenuScene.Scene);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("againButton", "TestStage 1-1")]
    [InlineData("worldButton", "World selection")]
    [InlineData("startButton", "Start Menu")]
    public void M8_the_random_stage_result_shows_the_seed_and_each_button_moves_on_to_a_new_seed(string button, string scene)
    {
        PlayedStage();
        // The saved seed 77 must appear in the label, and every button must replace it before
        // moving on.
        PlayerPrefs.SetInt("seed", 77);
        var ui = MenuScene.Make<ResultDisplayRandGen>();
        Host.Frame();
        Assert.Equal("Number of Bridge: 4 \nNumber of Push: 3 \nNumber of Pull: 2 \nSeed: 77", ui.Text.text);
        Host.Click(MenuScene.Field<Button>(ui, button));
        Host.Frame();
        Assert.Equal(scene, MenuScene.Scene);
        Assert.NotEqual(77, PlayerPrefs.GetInt("seed"));
    }
}
