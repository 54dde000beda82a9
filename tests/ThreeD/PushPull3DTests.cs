/*
 * Checks F push and G pull on the items of link A-B. A key press locks the character and starts a
 * cast animation; CastEnds fires the animation event that starts the action, and once a push or
 * pull is counted the items are gone and control returns. Also checks refusals (wrong mode, no
 * item, at the max) and collecting items by walking over them. Free means both PlayerMovement and
 * MouseControl are enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PushPull3DTests : Stage3D
{
    Animator Model => Character.Find("character").GetComponent<Animator>();
    bool Free => s.character.GetComponent<PlayerMovement>().enabled && Character.GetChild(0).GetComponent<MouseControl>().enabled;
    GameObject Slider => GameObject.Find("Slider(Clone)");

    [Fact]
    public void D5_F_pushes_the_links_items_into_the_far_nodes_box()
    {
        Build(itemsAB: 2, itemsBC: 0);
        var items = Items(A, B);
        Press(KeyCode.F);
        Assert.False(Free);
        Assert.True(Model.GetBool("inAction"));
        // CastType 1 is the push cast; G sets 2.
        Assert.Equal(1, Model.GetInteger("CastType"));

        CastEnds();
        Assert.True(s.character.GetComponent<push>().isPushing);
        Assert.True(Character.Find("actionPosition/Sphere").GetComponent<UnityEngine.VFX.VisualEffect>().isPlaying);
        Host.Frames(30);
        Assert.NotNull(Slider);
        MoreStage.Until(() => G.curNumberOfPush > 0);

        Assert.All(items, i => Assert.True(i == null));
        // Pushed items land in B's first child itemBox and are not collected, so itemCollected
        // stays 0.
        Assert.Equal(2, B.transform.GetChild(0).GetComponent<itemBox>().itemCount);
        Assert.Equal(1, G.curNumberOfPush);
        Assert.True(Free);
        Assert.False(G.isPushing);
        Assert.False(Model.GetBool("inAction"));
        // The slider is gone one frame after the push finishes.
        Host.Frame();
        Assert.Null(Slider);
        Assert.Equal(0, G.itemCollected);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void D6_G_pulls_the_links_items_to_the_player_who_collects_them()
    {
        Build(itemsAB: 2, itemsBC: 0);
        var items = Items(A, B);
        Press(KeyCode.G);
        Assert.Equal(2, Model.GetInteger("CastType"));
        Assert.False(Free);
        CastEnds();
        Assert.True(G.isPulling);
        MoreStage.Until(() => G.curNumberOfPull > 0);

        Assert.All(items, i => Assert.True(i == null));
        Assert.Equal(2, G.itemCollected);
        // The score text follows itemCollected.
        Assert.Equal("2", G.scoreText.text);
        Assert.Equal(1, G.curNumberOfPull);
        Assert.True(Free);
        Assert.False(G.isPulling);
        // A pull leaves both boxes empty.
        Assert.Equal(0, A.transform.GetChild(0).GetComponent<itemBox>().itemCount + B.transform.GetChild(0).GetComponent<itemBox>().itemCount);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(KeyCode.F)]
    [InlineData(KeyCode.G)]
    public void D5_D6_no_item_items_of_the_other_mode_and_the_max_are_refused(KeyCode key)
    {
        // Both A-B items are blue while the character is red, and push and pull allow one use
        // each.
        Build(itemsAB: 2, itemsBC: 0, rules: g => { g.allowItemMode = true; g.maxNumberOfPush = g.maxNumberOfPull = 1; },
            linkA: a => a.item1Mode1 = a.item2Mode1 = general.Mode.Blue);
        Press(key);                                          // both items blue, the character red
        Assert.Contains(Host.Log, l => l.StartsWith("CAN'T"));
        StandAt(B, Vector3.right);                           // no item on B-C
        Host.Frame();
        Press(key);
        Assert.Contains("There is no item", Host.Log);
        // With the counters at the max and Q switching the mode to blue, the remaining refusal can
        // come only from the max.
        G.curNumberOfPush = G.curNumberOfPull = 1;           // at the max
        StandAt(A, Vector3.right);
        Press(KeyCode.Q);
        Press(key);
        Assert.Contains(key == KeyCode.F ? "Can not push anymore" : "Can not pull anymore", Host.Log);

        Assert.True(Free);
        Assert.False(G.isProcessing);
        // CastType 0 shows no cast began, and both items remain.
        Assert.Equal(0, Model.GetInteger("CastType"));
        Assert.Equal(2, Items(A, B).Length);
    }

    [Fact]
    public void D7_walking_collects_items_of_the_current_mode_and_a_filled_box()
    {
        // Only item 2 is blue; item 1 keeps the starting red mode.
        Build(itemsAB: 2, itemsBC: 0, rules: g => g.allowItemMode = true, linkA: a => a.item2Mode1 = general.Mode.Blue);
        var items = Items(A, B);
        Press(KeyCode.E);
        var box = B.transform.GetChild(0).GetComponent<itemBox>();
        // The box count is set by hand to 3.
        box.itemCount = 3;                                   // as a push left it
        Host.SetAxis("Vertical", 1);
        MoreStage.Until(() => Character.position.x > B.transform.position.x);
        Host.SetAxis("Vertical", 0);

        Assert.True(items[0] == null);
        Assert.True(items[1] != null, "the blue item stays");
        Assert.Equal(0, box.itemCount);
        // One red item plus the box's 3 makes 4.
        Assert.Equal(4, G.itemCollected);
        Assert.Equal("4", G.scoreText.text);
    }
}
