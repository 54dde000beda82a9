/*
 * Runs the 2D stage-failure scripts and the two pause menus through simulated frames, key taps and
 * clicks, then checks the active scene, Time.timeScale and which panels are active. Each test
 * builds its objects with the Stage2D helpers on a CleanWorld base. Wire gives every empty
 * GameObject field an inactive object, so each panel starts hidden until a script shows it. Each
 * test runs at least one frame before its first input, so the behaviours have updated once before
 * they are driven.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Stage2D;

public class PauseMenu2DTests : CleanWorld
{
    // GameOver asks first (YES or NO); the terrain reloads at once. Another body touching does nothing.
    [Theory]
    [InlineData(typeof(GameOver), "YES", "Stage")]
    [InlineData(typeof(GameOver), "NO", "World selection")]
    [InlineData(typeof(terrainscript), null, "Stage")]
    public void T9_the_player_touching_the_deep_fails_the_stage(Type script, string answer, string scene)
    {
        // Starts in Stage with both target scenes listed, so the final scene name alone tells a
        // reload of the stage from a move to World selection.
        Host.BuildScenes.AddRange(new[] { "World selection", "Stage" });
        Host.SetScene("Stage");
        int loads = 0;
        // Counts every scene load. The final assert expects exactly one, so a missing load fails
        // the test, and so does a second one.
        Host.SceneBuilder = s => loads++;
        Camera();
        Tower("A", 0, 0);
        Ground(script).tag = "Untagged";
        // This cube at y -0.5 spans y -1 to 0. It rests on the ground's top at -1 from the start,
        // so the first assert shows that its contact triggers nothing.
        var box = GameObject.CreatePrimitive(PrimitiveType.Cube);
        box.transform.position = new Vector3(8, -0.5f, 8);
        box.AddComponent<Rigidbody>().isKinematic = true;
        var player = Player("A");
        Host.Frames(2);
        Assert.True(loads == 0 && Time.timeScale == 1 && !Window("Game Over"));

        // The player is 2 high, so at y 0 it spans -1 to 1 and its bottom meets the ground's top.
        player.transform.position = new Vector3(2, 0, 2);
        Host.Frame();
        // Only GameOver asks first. terrainscript has already reloaded by now, with no window and
        // no pause.
        if (answer != null)
        {
            Assert.True(loads == 0 && Time.timeScale == 0 && Window("Game Over"));
            Host.ClickGUI(answer);
            Host.Frame();
        }
        // In all three cases exactly one load happened and time runs again.
        Assert.Equal((scene, 1, 1f), (SceneManager.GetActiveScene().name, loads, Time.timeScale));
    }

    [Fact]
    public void T10_Esc_pauses_under_the_2D_menu_whose_buttons_resume_and_open_and_close_panels()
    {
        var m = Add<OptionMenu2DWorld>();
        m.topBar.SetActive(true);
        Host.Frame();
        Assert.False(m.menu.activeSelf);
        Host.Tap("escape");
        Assert.True(m.menu.activeSelf && !m.topBar.activeSelf && Time.timeScale == 0);
        Host.Click(m.resume);
        Assert.True(!m.menu.activeSelf && m.topBar.activeSelf && Time.timeScale == 1);

        // Reopens the pause menu, because the buttons below are clicked inside it.
        Host.Tap("escape");
        // The toggle is set opposite to the screen state, so the assert after opening Setting
        // shows that the panel reads its toggle from Screen.fullScreen.
        Screen.fullScreen = false;
        m.fullScreen.isOn = true;
        Host.Click(m.setting);
        Assert.True(m.Setting.activeSelf && !m.fullScreen.isOn);
        Host.Click(m.returnInSetting);
        Host.Click(m.control);
        Assert.True(m.Control.activeSelf && !m.Setting.activeSelf);
        Host.Click(m.returnInControl);
        Assert.False(m.Control.activeSelf);
        // Each popup's cancel button closes only that popup and leaves the pause menu open.
        foreach (var (open, popup, back) in new[] { (m.retry, m.RetryPopup, m.CancelinRetryPopup), (m.world, m.MainMenuPopup, m.CancelInMainmenupopup), (m.quit, m.exitPopup, m.NoInExitpopup) })
        {
            Host.Click(open);
            Assert.True(popup.activeSelf);
            Host.Click(back);
            Assert.True(!popup.activeSelf && m.menu.activeSelf);
        }
        Host.Click(m.quit);
        Host.Click(m.YesInExitpopup);
        Assert.True(Host.QuitRequested);
    }

    // the 2D menu retries this stage or goes to the scene its world button names; the other to the start menu
    [Theory]
    [InlineData(typeof(OptionMenu2DWorld), "retry", "OKinRetryPopup", "Stage")]
    [InlineData(typeof(OptionMenu2DWorld), "world", "OKInMainmenupopup", "World selection")]
    [InlineData(typeof(OptionMenuController), "mainmenu", "OKInMainmenupopup", "Start Menu")]
    public void T10_OK_in_a_menu_popup_leaves_the_stage(Type menu, string open, string ok, string scene)
    {
        Host.SetScene("Stage");
        var m = Wire(new GameObject("Menu").AddComponent(menu));
        Button Get(string field) => (Button)menu.GetField(field).GetValue(m);
        Get(open).name = "World selection"; // the world button names the scene it leads to
        Host.Frame();
        // The menu is opened first, so its buttons act as they would in play.
        Host.Tap("escape");
        Host.Click(Get(open));
        Host.Click(Get(ok));
        Host.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);   // the next scene runs
    }

    [Fact]
    public void T10_the_option_menu_waits_for_the_building_system_and_B_and_N_open_and_close_the_other_menu()
    {
        var m = Add<OptionMenuController>();
        // The other menu gets the option menu's panel, which lets it see when the option menu is
        // open.
        var other = Add<menuController>(c => c.optionMenu = m.menu);
        m.topBar.SetActive(true);
        m.minimap.SetActive(true);
        m.buildingSystem.SetActive(true);
        Host.Frame();
        Host.Tap("escape");
        Assert.True(!m.menu.activeSelf && Time.timeScale == 1);

        // B and N
        Host.Tap("b");
        Assert.True(other.menu.activeSelf && Time.timeScale == 0);
        Host.Tap("n");
        Assert.True(!other.menu.activeSelf && Time.timeScale == 1);

        // While the building system is active, Esc is ignored. Once it is inactive, Esc opens the
        // menu.
        m.buildingSystem.SetActive(false);
        Host.Tap("escape");
        Assert.True(m.menu.activeSelf && !m.topBar.activeSelf && !m.minimap.activeSelf && Time.timeScale == 0);
        // B does nothing over the option menu
        Host.Tap("b");
        Assert.False(other.menu.activeSelf);
        Host.Click(m.resume);
        Assert.True(!m.menu.activeSelf && m.topBar.activeSelf && m.minimap.activeSelf && Time.timeScale == 1);
        // Setting and the quit confirmation are clicked in a row, and both results are checked
        // together.
        Host.Click(m.setting);
        Host.Click(m.quit);
        Host.Click(m.YesInExitpopup);
        Assert.True(m.Setting.activeSelf && Host.QuitRequested);
    }
}
