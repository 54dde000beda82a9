/*
 * Tests the pause menu that MoreStage.PauseMenu adds. Escape pauses play and frees the cursor, the
 * panels and popups open and cancel, and Resume restores play. Quit's Yes flags a quit, Retry
 * reloads the stage, and the main menu loads the scene its button names. A second test checks that
 * Resume keeps the cursor free while a portal menu is still open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseMenuTests : CleanWorld
{
    /// <summary>
    /// Builds the stage with a pause menu and the given portals, then lets two frames of start-up
    /// run.
    /// </summary>
    static MoreStage Stage(params (int, int)[] portals)
    {
        var m = MoreStage.Build(s => s.PauseMenu(), portals);
        Host.Frames(2);
        return m;
    }

    [Fact]
    public void D11_Esc_pauses_panels_open_and_close_Retry_reloads_Main_menu_loads_its_scene_Quit_quits()
    {
        // When Retry reloads the stage scene, this rebuilds the stage with a fresh pause menu; any
        // other scene name builds nothing.
        Host.SceneBuilder = name => { if (name == MoreStage.Scene) MoreStage.Build(s => s.PauseMenu()); };
        var o = Stage().pause;
        Assert.False(o.menu.activeSelf);
        Assert.False(Cursor.visible);

        // Esc: paused, cursor free, minimap gone; play waits
        Host.Tap(KeyCode.Escape);
        Assert.True(o.menu.activeSelf);
        Assert.False(o.minimapCanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        var c = GameObject.Find("Character").transform;
        var at = c.position;
        // With the time scale at 0, holding forward moves nothing.
        MoreStage.Hold("Vertical", 1, 10);
        Assert.Equal(at, c.position);

        // panels and popups open and return
        Screen.fullScreen = false;
        Host.Click(o.setting);
        Assert.True(o.Setting.activeSelf);
        Assert.False(o.fullScreen.isOn);
        Host.Click(o.returnInSetting);
        Host.Click(o.control);
        Assert.True(o.Control.activeSelf);
        Host.Click(o.returnInControl);
        Assert.False(o.Setting.activeSelf || o.Control.activeSelf);
        // Each popup is opened from its menu button and cancelled, and the main menu stays up
        // behind it.
        foreach (var (open, popup, cancel) in new[] { (o.retry, o.RetryPopup, o.CancelinRetryPopup),
            (o.mainmenu, o.MainMenuPopup, o.CancelInMainmenupopup), (o.quit, o.exitPopup, o.NoInExitpopup) })
        {
            Host.Click(open);
            Assert.True(popup.activeSelf);
            Host.Click(cancel);
            Assert.False(popup.activeSelf);
            Assert.True(o.menu.activeSelf);
        }

        // Resume: play again, cursor locked
        Host.Click(o.resume);
        Assert.False(o.menu.activeSelf);
        Assert.True(o.minimapCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        MoreStage.Hold("Vertical", 1, 10);
        Assert.NotEqual(at, c.position);

        // Quit asks, Yes quits; Retry's OK reloads the stage unpaused
        Host.Tap(KeyCode.Escape);
        Host.Click(o.quit);
        Host.Click(o.YesInExitpopup);
        // The quit request only sets a flag, so the same menu keeps working for Retry.
        Assert.True(Host.QuitRequested);
        Host.Click(o.retry);
        Host.Click(o.OKinRetryPopup);
        Host.Frames(2);
        // The reload destroyed the old menu, and a destroyed Unity object compares as false.
        Assert.False(o);
        Assert.Equal(MoreStage.Scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // in the new stage: Main menu's OK loads the scene its button names
        o = Object.FindObjectOfType<OptionMenu3DWorld>();
        Host.Tap(KeyCode.Escape);
        Host.Click(o.mainmenu);
        Host.Click(o.OKInMainmenupopup);
        Host.Frame();
        // The button is named "Start Menu", so that scene is loaded, and the scene builder adds
        // nothing to it.
        Assert.Equal("Start Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void D11_with_a_portal_menu_open_Resume_leaves_the_cursor_free()
    {
        // Both portals are in group 1, so walking 30 frames forward into N0's portal opens its
        // menu before Escape is pressed.
        var o = Stage((0, 1), (2, 1)).pause;
        MoreStage.Hold("Vertical", 1, 30);
        Host.Tap(KeyCode.Escape);
        Host.Click(o.resume);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(GameObject.Find("portalMenu(Clone)"));
    }
}
