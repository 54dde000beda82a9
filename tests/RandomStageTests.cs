/*
 * Checks a randomly generated stage against a Graph built from the same seed: which nodes,
 * bridges, items and arrows are active, the HUD maxima and rows, E at an arrow whose link the
 * graph dropped, saving a fresh seed when none is stored, and the seed popup's refuse, accept and
 * random paths. Stage writes the seed to PlayerPrefs before building, so the stage and new
 * Graph(seed) share one seed. It also points Host.SceneBuilder at RandomStage.Build, so a reload
 * from the popup builds the random stage again. Tests read state only after two frames.
 */
using System.Linq;
using RandomGen;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RandomStageTests : CleanWorld
{
    /// <summary>
    /// The seed goes into PlayerPrefs first because Build reads the stored seed; the SceneBuilder
    /// hook is set so that later scene reloads rebuild the random stage the same way.
    /// </summary>
    static RandomStage Stage(int seed)
    {
        PlayerPrefs.SetInt("seed", seed);
        Host.SceneBuilder = name => RandomStage.Build();
        var s = RandomStage.Build();
        Host.Frames(2);
        return s;
    }

    /// <summary>
    /// The number shown in a HUD row's MaxText label.
    /// </summary>
    static string Max(GameObject row) => row.transform.Find("MaxText").GetComponent<TextMeshProUGUI>().text;

    [Theory]
    [InlineData(12345)]     // no push: its row goes
    [InlineData(23757)]     // one push and one pull: both rows stay
    public void R1_stage_shows_the_graph_of_its_seed(int seed)
    {
        var s = Stage(seed);
        var g = new Graph(seed);
        Assert.Empty(Host.Errors);
        // Assert.Equal compares sequences in order, so GetNodes must list the active node indices
        // in ascending order, as Select/Where yields them.
        Assert.Equal(g.GetNodes(), s.nodes.Select((n, i) => (n, i)).Where(p => p.n.activeSelf).Select(p => p.i));
        var bridges = s.generator.Bridges;
        var items = s.generator.Items;
        // There are 72 candidate links, each with one Bridge and one Item child named by edge
        // index; each is active only when the graph keeps that edge or star.
        Assert.Equal(72, bridges.childCount);
        Assert.Equal(72, items.childCount);
        for (int e = 0; e < 72; e++)
        {
            Assert.Equal(g.GetEdges().Contains(e), bridges.Find("Bridge" + e).gameObject.activeSelf);
            Assert.Equal(g.GetStars().Contains(e), items.Find("Item" + e).gameObject.activeSelf);
        }

        // two arrows a bridge; the item arrow where the star is live
        var arrows = s.generator.arrows.Select(a => a.GetComponent<arrow>()).ToList();
        Assert.Equal(144, arrows.Count);
        for (int e = 0; e < 72; e++)
        {
            var pair = arrows.Where(a => a.pointedBridge.name == "Bridge" + e).ToList();
            Assert.Equal(2, pair.Count);
            bool star = g.GetStars().Contains(e);
            // Of the two arrows on bridge e, exactly one carries Item e as item 1 when e is a
            // star, and none does otherwise.
            Assert.Equal(star ? 1 : 0, pair.Count(a => a.itemNumber == 1 && a.item1.name == "Item" + e));
        }

        // HUD maxima; a zero push or pull row is removed
        var hud = s.general;
        Assert.Equal(g.GetStars().Count, hud.maxNumberOfItem);
        Assert.Equal(g.GetSolLen(), hud.maxNumberOfBridge);
        Assert.Equal(g.GetPushCount(), hud.maxNumberOfPush);
        Assert.Equal(g.GetPullCount(), hud.maxNumberOfPull);
        var shown = hud.texts.Select(Max).ToList();
        // The item and bridge rows always stay, while push and pull rows stay only when above
        // zero; with seed 12345 (no push), three values are expected.
        var expected = new[] { g.GetStars().Count, g.GetSolLen(), g.GetPushCount(), g.GetPullCount() }
            .Where((v, i) => i < 2 || v > 0).Select(v => v.ToString());
        Assert.Equal(expected, shown);
        Assert.Equal(g.GetPushCount() > 0, hud.allowPush);
        Assert.Equal(g.GetPullCount() > 0, hud.allowPull);
    }

    [Fact]
    public void R1_E_at_an_arrow_along_a_link_the_graph_removed_builds_nothing()
    {
        var s = Stage(12345);       // nodes 18 and 19 stand, their link (edge 15) does not
        // The character is set on a node top facing +x; one frame passes before the tap so the
        // arrow sees it.
        s.character.transform.position = new Vector3(3 * RandomStage.Spacing, RandomStage.NodeTop + 1.05f, 3 * RandomStage.Spacing);
        s.character.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Host.Frame();
        Host.Tap(KeyCode.E);
        Assert.False(s.generator.Bridges.Find("Bridge15").GetComponent<bridge>().isBuilt);
        // Nothing is counted and no action is left running.
        Assert.Equal((0, false), (s.general.curNumberOfBridge, s.general.isProcessing));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void R1_without_a_seed_a_new_one_is_saved()
    {
        // No seed is set here; after Build, a nonzero seed must be stored and shown in the Seed
        // text.
        RandomStage.Build();
        Host.Frames(2);
        int seed = PlayerPrefs.GetInt("seed");
        Assert.NotEqual(0, seed);
        Assert.Equal("Current Seed: \n" + seed, GameObject.Find("Seed").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void R1_seed_popup_takes_a_good_seed_and_warns_of_bad_ones()
    {
        var s = Stage(12345);
        var gen = s.generator;
        Host.Click(gen.reGenerateButton);
        Assert.True(gen.newSeedPopup.activeSelf);

        // The inputs are zero, negative, non-numeric, and too large for an int. Each one swaps the
        // seed popup for the warning, and Okay swaps it back, so every round starts from the seed
        // popup.
        foreach (var bad in new[] { "0", "-4", "abc", "99999999999" })
        {
            gen.input.text = bad;
            Host.Click(gen.inputButton);
            Assert.True(gen.warningPopup.activeSelf, bad);
            Assert.False(gen.newSeedPopup.activeSelf, bad);
            Host.Click(gen.OkayButton);
            Assert.False(gen.warningPopup.activeSelf);
            Assert.True(gen.newSeedPopup.activeSelf);
        }
        Host.Frame();
        Assert.Equal(12345, PlayerPrefs.GetInt("seed"));
        Assert.True(gen != null, "a refused seed reloads nothing");

        gen.input.text = "777";
        Host.Click(gen.inputButton);
        Host.Frames(2);
        // Unity's == reports a destroyed object as null, so this shows the old generator was
        // destroyed by the reload.
        Assert.True(gen == null, "the scene was reloaded");
        Assert.Equal(RandomStage.SceneName, SceneManager.GetActiveScene().name);
        var reloaded = Object.FindObjectOfType<RendomGen3D>();
        Assert.Equal(new Graph(777).GetStars(), reloaded.activeItems);
        Assert.Equal("Current Seed: \n777", reloaded.SeedDisplay.text);

        // Return closes the popup without a reload; random generate then stores a seed other than
        // 777 and reloads.
        Host.Click(reloaded.reGenerateButton);
        Host.Click(reloaded.returnButton);
        Assert.False(reloaded.newSeedPopup.activeSelf);
        Host.Click(reloaded.reGenerateButton);
        Host.Click(reloaded.randomGenerate);
        Host.Frames(2);
        int next = PlayerPrefs.GetInt("seed");
        Assert.NotEqual(777, next);
        Assert.True(reloaded == null, "the scene was reloaded");
        Assert.Equal("Current Seed: \n" + next, Object.FindObjectOfType<RendomGen3D>().SeedDisplay.text);
    }
}
