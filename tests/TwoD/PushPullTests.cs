/*
 * Exercises right-click push and pull of stars for each tower script, the on-screen counters, the
 * limit warning window, and the portal menu opened with E. Towers get letters in order at the
 * given grid points, 4 apart, and each star sits over the middle of its link. RightClick aims at
 * the star's current position, so a moved star is clicked where it now is. Flat compares only x
 * and z, because a moved star keeps its height.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Stage2D;

public class PushPullTests : CleanWorld
{
    [Fact]
    public void T3_a_right_click_pulls_a_star_of_this_towers_link_onto_it_until_the_limit()
    {
        Camera();
        // A is at (0,0), B at (4,0) and C at (4,4). The player stands on A, so the links AB and AC
        // touch A and BC does not.
        Towers(new[] { typeof(TowerScript_Pull) }, (0, 0), (4, 0), (4, 4));
        GameObject ab = Star("A", "B"), ac = Star("A", "C"), bc = Star("B", "C");
        Player("A", typeof(StarCollect2));
        var count = Add<NumberOfPull>(n => n.maxNumberOfPull = 1);
        Host.Frame();

        // BC is not a link of A's tower, so the click changes nothing and the pull count stays 0.
        RightClick(bc);
        Assert.True(bc && NumberOfPull.getNumber() == 0);
        // onto this tower, where the player collects it
        RightClick(ab);
        // A destroyed star compares equal to null, which shows it was collected.
        Assert.True(ab == null);
        Assert.Equal("Pull used: 1/1", count.Text.text);
        // The single pull is already used, so this click warns, pauses the game and leaves the
        // star in place.
        RightClick(ac);
        Assert.True(Limit("using pull") && Time.timeScale == 0 && ac);
        Ok();
        Assert.True(Time.timeScale == 1 && !Window("Warning"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void T4_a_right_click_pushes_a_star_once_to_its_links_other_tower_until_the_limit()
    {
        Camera();
        Towers(new[] { typeof(TowerScript_Push) }, (0, 0), (4, 0), (4, 4));
        GameObject ab = Star("A", "B"), ac = Star("A", "C"), bc = Star("B", "C");
        // Keeps the exact start position, to prove a click on a star outside A's links moves it
        // not at all.
        var bcAt = bc.transform.position;
        Player("A", typeof(StarCollect2));
        var count = Add<NumberOfPush>(n => n.maxNumberOfPush = 1);
        Host.Frame();

        RightClick(bc);
        Assert.Equal(bcAt, bc.transform.position);
        RightClick(ab);
        Assert.True(Flat(ab.transform.position, At("B")));
        Assert.Equal("Push used: 1/1", count.Text.text);
        // pushed once: no more, and no window
        RightClick(ab);
        Assert.True(Flat(ab.transform.position, At("B")) && !Window("Warning"));
        RightClick(ac);
        // Over the limit, AC stays where it was and does not reach C.
        Assert.True(Limit("using push") && Time.timeScale == 0 && !Flat(ac.transform.position, At("C")));
        Ok();
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void T5_pushes_count_without_limit_and_E_at_a_portal_opens_its_group_to_a_click()
    {
        Camera();
        // A is at (0,0), B at (4,0) and C at (0,4). A and B share group 1, and C is alone in group
        // 2.
        Towers(new[] { typeof(TowerScript_portal) }, (0, 0), (4, 0), (0, 4));
        PortalScript first = null;
        foreach (var (tower, group) in new[] { ("A", "1"), ("B", "1"), ("C", "2") })
        {
            var p = GameObject.Find(tower).AddComponent<PortalScript>();
            p.portalGroup = group;
            p.nameTag = new GameObject(tower + " name").AddComponent<Image>();
            p.nameTag.transform.SetParent(p.transform);
            // one menu, cancel button and top bar for all
            if (first) (p.portalMenu, p.cancelButtonInPortalMenu, p.TopUI) = (first.portalMenu, first.cancelButtonInPortalMenu, first.TopUI);
            else first = (PortalScript)Wire(p);
        }
        Color Tag(string t) => GameObject.Find(t).GetComponent<PortalScript>().nameTag.color;
        GameObject ab = Star("A", "B"), ac = Star("A", "C");
        Player("A", typeof(StarCollect2));
        var count = Add<NumberOfPushInPortal>();
        first.TopUI.SetActive(true);
        Host.Frame();

        RightClick(ab);
        RightClick(ac);
        Assert.True(Flat(ab.transform.position, At("B")) && Flat(ac.transform.position, At("C")));
        // The counter shows a plain total with no maximum, so pushes never reach a limit here.
        Assert.Equal("Push used: 2", count.Text.text);

        // E: paused, the menu over the top bar, the group lit
        Host.Tap("e");
        Assert.True(first.portalMenu.activeSelf && !first.TopUI.activeSelf && Time.timeScale == 0);
        // Yellow marks the portals of the player's group. Every other portal keeps white.
        var lit = new Color(1, 1, 0);
        Assert.Equal((lit, lit, Color.white), (Tag("A"), Tag("B"), Tag("C")));
        // a portal of another group: nothing; one of its own: the player is there
        ClickTower("C");
        Assert.True(first.portalMenu.activeSelf);
        ClickTower("B");
        var player = GameObject.Find("Player").transform.position;
        Assert.True(Flat(player, At("B")) && !first.portalMenu.activeSelf && first.TopUI.activeSelf && Time.timeScale == 1);
        Assert.Equal(Color.white, Tag("A"));

        // cancel closes, and so does Esc
        Host.Tap("e");
        Host.Click(first.cancelButtonInPortalMenu);
        Assert.True(!first.portalMenu.activeSelf && Time.timeScale == 1 && Tag("A") == Color.white);
        Host.Frame();
        Host.Tap("e");
        Assert.True(first.portalMenu.activeSelf);
        Host.Tap("escape");
        Assert.True(!first.portalMenu.activeSelf && Tag("A") == Color.white && first.TopUI.activeSelf && Time.timeScale == 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void T8_random_stage_towers_push_and_pull_with_limits_and_G_switches_once()
    {
        Camera();
        // A is at (0,0), B at (4,0), C at (4,4) and D at (0,4). The player on A is linked to B, C
        // and D.
        Towers(new[] { typeof(TowerScript_RandGen) }, (0, 0), (4, 0), (4, 4), (0, 4));
        GameObject ab = Star("A", "B"), ac = Star("A", "C"), ad = Star("A", "D"), bc = Star("B", "C");
        var bcAt = bc.transform.position;
        Player("A", typeof(StarCollect2));
        // Each limit is 1, so the second push and the second pull each raise the warning.
        Add<NumberOfPush>(n => n.maxNumberOfPush = 1);
        Add<NumberOfPull>(n => n.maxNumberOfPull = 1);
        Host.Frame();

        RightClick(bc);
        RightClick(ab);
        Assert.True(bc.transform.position == bcAt && Flat(ab.transform.position, At("B")));
        RightClick(ac);
        Assert.True(Limit("using push") && Time.timeScale == 0);
        Ok();
        // G at the tower the player touches: pull, however many towers
        Host.Tap("g");
        Assert.Equal("pull", TowerScript_RandGen.getMode());
        // AC was refused as a push earlier. In pull mode the same star comes onto A and is
        // collected.
        RightClick(ac);
        Assert.True(ac == null && NumberOfPull.getNumber() == 1);
        // The one pull is used up, so AD stays where it is.
        RightClick(ad);
        Assert.True(Limit("using pull") && ad);
        Ok();
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Host.Errors);
    }
}
