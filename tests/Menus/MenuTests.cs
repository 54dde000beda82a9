/*
 * Tests the menu scenes (title, new-game prompt, main menu, tutorial, settings, volume and music)
 * by building each behaviour with MenuScene, driving it through Host's frames, timers, keys and
 * clicks, and checking the screen mode, PlayerPrefs, AudioListener volume and active scene name.
 * Every test inherits CleanWorld, so Host and the game's static fields are reset before each one.
 * Values written before a behaviour is made are what it reads when it wakes. The order of Host
 * calls is the order in which the behaviours see events.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : CleanWorld
{
    /// <summary>
    /// Width, height and full-screen flag go in one tuple so that a single Assert.Equal compares
    /// all three, in the same order as the expected tuples below.
    /// </summary>
    static (int, int, bool) ScreenNow => (Screen.width, Screen.height, Screen.fullScreen);

    [Fact]
    public void M1_the_title_applies_the_saved_screen_and_any_key_dims_it_and_loads_New_Game_a_second_later()
    {
        // The saved choices differ from the 800x600 window set just after them, so the 1920x1080
        // full screen asserted later can only come from the title reading these keys.
        PlayerPrefs.SetInt("resolution_width", 1920);
        PlayerPrefs.SetInt("resolution_height", 1080);
        PlayerPrefs.SetInt("fullScreen", 1);
        Screen.SetResolution(800, 600, false);
        // The scene name is set so that the later check that it is still "Game Title" tells a
        // pending load apart from one already done.
        Host.SetScene("Game Title");
        var title = MenuScene.Make<GameTitleUI>();
        // Several frames pass before checking, so the result holds whether the saved screen is
        // applied in Awake, Start or a later Update.
        Host.Frames(30);
        Assert.Equal((1920, 1080, true), ScreenNow);
        Assert.Equal(1f, title.backgroundPic.color.a);

        Host.Tap(KeyCode.Space);
        // As Color32 the alpha is a byte; 100 of 255 is about 0.39, which a float comparison could
        // only match with a tolerance.
        Assert.Equal(100, ((Color32)title.backgroundPic.color).a);
        // The scene has not changed 0.9 s after the key but has changed after another 0.2 s (1.1 s
        // in all), which puts the delayed load at about one second.
        Host.Run(0.9f);
        Assert.Equal("Game Title", MenuScene.Scene);
        Host.Run(0.2f);
        Assert.Equal("New Game", MenuScene.Scene);
    }

    [Fact]
    public void M1_with_nothing_saved_the_title_opens_1280x720_windowed_and_a_held_key_loads_once()
    {
        // Starting full screen at 1920x1080 shows that, with no keys saved, the defaults replace
        // the current mode instead of keeping it.
        Screen.SetResolution(1920, 1080, true);
        MenuScene.Make<GameTitleUI>();
        var loads = new List<string>();
        // From here on the names of loaded scenes are collected; a second entry would mean the
        // held key started another load.
        Host.SceneBuilder = loads.Add;
        Host.Frame();
        Assert.Equal((1280, 720, false), ScreenNow);

        // Press keeps the key down through the whole 2 s, so a key that is still held on later
        // frames must not start a second load.
        Host.Press(KeyCode.Return);
        Host.Run(2f);
        Assert.Equal(new[] { "New Game" }, loads);
    }

    [Fact]
    public void M2_new_game_asks_and_Yes_wipes_saved_data_while_No_and_Load_keep_it()
    {
        // A saved stage key lets the test tell a wipe (key gone) from a keep (value still 1).
        PlayerPrefs.SetInt("Stage 1-1", 1);
        var menu = MenuScene.Make<NewGameScipt>();
        Host.Frame();
        Assert.False(menu.NewGamePopup.activeSelf);
        Host.Click(menu.NewGame);
        Assert.True(menu.NewGamePopup.activeSelf);
        Host.Click(menu.NoButton);
        Host.Frame();
        Assert.False(menu.NewGamePopup.activeSelf);
        // The scene name is still empty, so No neither loaded a scene nor touched the saved stage.
        Assert.Equal(("", 1), (MenuScene.Scene, PlayerPrefs.GetInt("Stage 1-1")));

        Host.Click(menu.NewGame);
        Host.Click(menu.YesButton);
        Host.Frame();
        Assert.Equal(("Start Menu", false), (MenuScene.Scene, PlayerPrefs.HasKey("Stage 1-1")));

        // A fresh menu and a re-saved key test Load on its own; the scene is set to "New Game"
        // first so that the "Start Menu" checked afterwards comes from the Load click and not from
        // the Yes above.
        PlayerPrefs.SetInt("Stage 1-1", 1);
        menu = MenuScene.Make<NewGameScipt>();
        Host.Frame();
        Host.SetScene("New Game");
        Host.Click(menu.LoadGame);
        Host.Frame();
        Assert.Equal(("Start Menu", 1), (MenuScene.Scene, PlayerPrefs.GetInt("Stage 1-1")));
    }

    [Fact]
    public void M3_main_menu_panels_open_and_close_Quit_asks_and_Start_goes_to_world_selection()
    {
        // Full screen is off now and turned on later, which shows that the option toggle reads
        // Screen.fullScreen each time the option panel opens, not only once at start.
        Screen.fullScreen = false;
        var m = MenuScene.Make<MainMenuUi>();
        var help = MenuScene.Make<Control_script>();
        Host.Frame();
        Assert.True(m.Mainmenu.activeSelf);
        Assert.All(new[] { m.OptionMenu, m.Control, m.Credit, m.popupForExit }, p => Assert.False(p.activeSelf));
        // The tutorial panel is not in the closed-panel check above, so it is switched off here;
        // its open click can then be seen to show it.
        m.Tutorial.SetActive(false);
        // Each tuple holds an open button, its close button and the panel they toggle; for Quit,
        // the close button is the No of the exit prompt.
        foreach (var (open, close, panel) in new[] { (m.OptionButton, m.returnInOption, m.OptionMenu), (m.ControlButton, m.returnInControl, m.Control),
            (m.CreditButton, m.returnInCredit, m.Credit), (m.TutorialButton, m.returnInTutorial, m.Tutorial), (m.QuitButton, m.NoInpopupForExit, m.popupForExit) })
        {
            Host.Click(open);
            Assert.True(panel.activeSelf, open.name);
            Host.Click(close);
            Assert.False(panel.activeSelf, close.name);
        }
        Assert.False(m.fullScreen.isOn);
        Screen.fullScreen = true;
        Host.Click(m.OptionButton);
        Assert.True(m.fullScreen.isOn);

        // The help behaviour's two buttons each show one of panel3D and panel2D and hide the
        // other.
        Host.Click(help.button3D);
        Assert.Equal((true, false), (help.panel3D.activeSelf, help.panel2D.activeSelf));
        Host.Click(help.button2D);
        Assert.Equal((false, true), (help.panel3D.activeSelf, help.panel2D.activeSelf));

        Host.Click(m.QuitButton);
        Host.Click(m.YesInpopupForExit);
        // Yes only records a quit request with Host, so the test can go on and press Start
        // afterwards.
        Assert.True(Host.QuitRequested);
        Host.Click(m.StartGame);
        Host.Frame();
        Assert.Equal("World selection", MenuScene.Scene);
    }

    [Theory]
    [InlineData("button2D", "buttonWorld1", "panel2dWorld1")]
    [InlineData("button3D", "buttonWorld2", "panel3dWorld2")]
    [InlineData("button2D", "buttonWorld3", "panel2dWorld3")]
    [InlineData("button3D", "buttonWorld4", "panel3dWorld4")]
    [InlineData("button2D", "buttonWorld5", "panel2dWorld5")]
    [InlineData("button3D", "buttonWorld6", "panel3dWorld6")]
    [InlineData("button3D", "buttonEndless", "panel3dEndless")]
    [InlineData("button2D", "buttonEndless", "panel2dEndless")]
    public void M3_the_tutorial_shows_only_the_panel_of_the_chosen_mode_and_world(string mode, string world, string panel)
    {
        var t = MenuScene.Make<Tutorial_script>();
        Host.Frame();
        // Before any click, the 2D world 1 panel is the one shown.
        Assert.True(t.panel2dWorld1.activeSelf);
        Host.Click(MenuScene.Field<UnityEngine.UI.Button>(t, mode));
        Host.Click(MenuScene.Field<UnityEngine.UI.Button>(t, world));
        Host.Frame();
        // This collects every public GameObject field that is active; expecting exactly one name
        // shows that all the others are hidden. The two Endless rows show that the mode clicked
        // first picks between panel3dEndless and panel2dEndless.
        var shown = typeof(Tutorial_script).GetFields().Where(f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(t)).activeSelf);
        Assert.Equal(new[] { panel }, shown.Select(f => f.Name));
    }

    [Fact]
    public void M4_settings_list_the_supported_sizes_with_the_current_one_and_apply_save_and_reset_choices()
    {
        // 1360x768 is the second of the three listed sizes, so the dropdown is expected to start
        // at index 1.
        Screen.SetResolution(1360, 768, false);
        PlayerPrefs.SetFloat("Volume", 0.3f);
        var s = MenuScene.Settings(out var full, out var volume);
        Host.Frame();
        Assert.Equal(new[] { "1280 x 720", "1360 x 768", "1920 x 1080" }, s.resolutionDropdown.options.Select(o => o.text));
        Assert.Equal((1, false, 0.3f), (s.resolutionDropdown.value, full.isOn, volume.value));

        // Setting the controls' values fires the listeners that MenuScene.Settings wired, so the
        // screen, PlayerPrefs and listener volume change without any click.
        s.resolutionDropdown.value = 2;
        full.isOn = true;
        volume.value = 0.8f;
        Assert.Equal((1920, 1080, true), ScreenNow);
        Assert.Equal((1920, 1080, 1, 0.8f), Saved());
        Assert.Equal(0.8f, AudioListener.volume);

        // Default goes back to 1280x720 windowed with volume 0.5, saves those values and sets the
        // controls to match: index 0, toggle off, slider 0.5.
        Host.Click(s.Default);
        Assert.Equal((1280, 720, false), ScreenNow);
        Assert.Equal((1280, 720, 0, 0.5f), Saved());
        Assert.Equal((0, false, 0.5f, 0.5f), (s.resolutionDropdown.value, full.isOn, volume.value, AudioListener.volume));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Reads the four saved settings in the same order as the expected tuples.
    /// </summary>
    static (int, int, int, float) Saved() => (PlayerPrefs.GetInt("resolution_width"), PlayerPrefs.GetInt("resolution_height"),
        PlayerPrefs.GetInt("fullScreen"), PlayerPrefs.GetFloat("Volume"));

    [Fact]
    public void M4_only_the_displays_sizes_are_listed_an_unlisted_size_leaves_the_first_chosen_and_a_saved_full_screen_ticks_the_toggle()
    {
        PlayerPrefs.SetInt("fullScreen", 1);
        // 1600x900 is a display mode the settings never list, and 1360x768 is not a display mode,
        // so only 1280x720 and 1920x1080 remain.
        Host.SetDisplayModes((1280, 720), (1600, 900), (1920, 1080));
        // With AdjustingResolution present the screen ends at 1600x900, which is not in the list,
        // so the dropdown shows index 0; the saved fullScreen 1 ticks the toggle.
        MenuScene.Make<AdjustingResolution>();
        var s = MenuScene.Settings(out var full, out _);
        Host.Frame();
        // only the sizes the display has
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080" }, s.resolutionDropdown.options.Select(o => o.text));
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        Assert.Equal((0, true, true), (s.resolutionDropdown.value, full.isOn, Screen.fullScreen));
        // No resolution keys are written, even though the dropdown shows an entry that differs
        // from the screen.
        Assert.False(PlayerPrefs.HasKey("resolution_width"));
    }

    [Fact]
    public void M5_one_volume_object_keeps_the_saved_volume_across_scene_loads_and_saves_a_change()
    {
        PlayerPrefs.SetFloat("Volume", 0.3f);
        // Each scene load through Host builds a new VolumeChange1, as the scene itself would, so
        // the test can check which copy survives.
        Host.SceneBuilder = _ => MenuScene.Make<VolumeChange1>();
        var v = MenuScene.Make<VolumeChange1>();
        Host.Frame();
        Assert.Equal(0.3f, AudioListener.volume);
        SceneManager.LoadScene("New Game");
        Host.Frames(2);
        // After New Game loads, the newly built copy is gone and the original v remains.
        Assert.Equal(new[] { v }, Object.FindObjectsOfType<VolumeChange1>());

        v.ChangeVol(0.8f);
        Assert.Equal((0.8f, 0.8f), (AudioListener.volume, PlayerPrefs.GetFloat("Volume")));
        SceneManager.LoadScene("World selection");
        Host.Frames(2);
        // In World selection no volume object survives; the next Start Menu load brings a fresh
        // one, which applies the saved 0.8.
        Assert.Empty(Object.FindObjectsOfType<VolumeChange1>());
        SceneManager.LoadScene("Start Menu");
        Host.Frames(2);
        Assert.Single(Object.FindObjectsOfType<VolumeChange1>());
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void M5_music_plays_only_in_the_menu_scenes_at_the_saved_or_default_volume()
    {
        Host.SetScene("Start Menu");
        // MenuScene.Make runs the set step while the object is still inactive, so BGM already
        // holds its AudioSource when the behaviour wakes.
        var m = MenuScene.Make<VolumeChanged>(set: x => x.BGM = x.gameObject.AddComponent<AudioSource>());
        Host.Frame();
        Assert.True(m.BGM.isPlaying);
        // With no saved volume, the default 0.5 is applied and also written to PlayerPrefs.
        Assert.Equal((0.5f, 0.5f), (AudioListener.volume, PlayerPrefs.GetFloat("Volume")));

        // A stage scene stops the music, and a menu scene such as World selection starts it again.
        SceneManager.LoadScene("Stage 1-1 2d");
        Host.Frames(2);
        Assert.False(m.BGM.isPlaying);
        SceneManager.LoadScene("World selection");
        Host.Frames(2);
        Assert.True(m.BGM.isPlaying);
        m.ChangeVol(0.2f);
        Assert.Equal((0.2f, 0.2f), (AudioListener.volume, PlayerPrefs.GetFloat("Volume")));

        // back in the scene that holds it: still the one music object
        Host.SceneBuilder = _ => MenuScene.Make<VolumeChanged>(set: x => x.BGM = x.gameObject.AddComponent<AudioSource>());
        // The fresh copy built for Start Menu must give way to the surviving m.
        SceneManager.LoadScene("Start Menu");
        Host.Frames(2);
        Assert.Equal(new[] { m }, Object.FindObjectsOfType<VolumeChanged>());
    }
}
