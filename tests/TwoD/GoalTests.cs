using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Stage2D;

public class GoalTests : CleanWorld
{
    [Fact]
    public void T2_stars_touched_are_counted_and_the_goal_clears_only_with_every_star()
    {
        Camera();
        Tower("A", 0, 0); Tower("B", 8, 0);
        var goal = Tower("Goal", 4, 0, typeof(Towerscript_goal));
        goal.tag = "Goal";
        var ui = goal.GetComponent<Towerscript_goal>().completeUI;
        goal.GetComponent<Towerscript_goal>().stageName = "1-1";
        Bridge("A", "Goal", typeof(destroy)); Bridge("Goal", "B");
        GameObject s1 = Star("A", "Goal"), s2 = Star("Goal", "B");
        Player("A", typeof(StarCollect2));
        var count = Add<NumberOfStarCollected>();
        Host.Frame();
        Assert.Equal("0/2", count.Text.text);

        // at the goal with one star of two: nothing, however long
        Walk("Goal");
        Assert.True(s1 == null && s2 != null);
        Host.Run(2.5f);
        Assert.Equal(("1/2", false, ""), (count.Text.text, ui.activeSelf, SceneManager.GetActiveScene().name));

        // the other star, then the goal: cleared, saved, shown, and the results 2 s later
        Walk("B");
        Walk("Goal");
        Assert.Equal(("2/2", true, 1), (count.Text.text, ui.activeSelf, PlayerPrefs.GetInt("1-1")));
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(2);
        Assert.Equal("Result scene world 1", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    // the goals that ask: the star on the way (pushed onto the goal where the tower pushes), then OK
    [Theory]
    [InlineData(typeof(Towerscript_no_push), "Result scene world 1", 0)]
    [InlineData(typeof(TowerScript), "Result scene", 1)]
    public void T2_T4_a_goal_that_asks_pauses_with_every_star_and_OK_loads_the_results(Type script, string scene, int pushes)
    {
        Camera();
        Tower("A", 0, 0, script); Tower("Goal", 4, 0, script);
        Bridge("A", "Goal", typeof(destroy));
        var star = Star("A", "Goal");
        Player("A", typeof(StarCollect2));
        Add<NumberOfPush>(n => n.maxNumberOfPush = 1);
        Host.Frame();
        // a star of another link (not one to collect) stays where it is
        Tower("B", 8, 0);
        var other = Star("Goal", "B");
        RightClick(other);
        Assert.True(Flat(other.transform.position, new Vector3(6, 0, 0)) && Host.Errors.Count == 0);
        RightClick(star);
        // clicked again where it went, it stays and counts no more
        RightClick(star);
        Assert.Equal(pushes == 1, star && Flat(star.transform.position, At("Goal")));
        Walk("Goal");
        Assert.True(star == null && Window("Congratulation") && Time.timeScale == 0);
        Ok();
        Assert.Equal((scene, pushes), (SceneManager.GetActiveScene().name, NumberOfPush.getNumber()));
    }

    // every other goal: not from another tower; at the Goal with every star it saves the stage (the random
    // stage saves none), shows its complete UI and loads its results 2 s later
    [Theory]
    [InlineData(typeof(Towerscript_goal), "Result scene world 1", "Goal")]
    [InlineData(typeof(TowerScript_Pull), "Result scene world 2", "tower")]
    [InlineData(typeof(TowerScript_Push), "Result scene world 3", "tower")]
    [InlineData(typeof(TowerScript_portal), "Result scene world 4", "tower")]
    [InlineData(typeof(TowerScript_5_1_5_2), "Result scene world 5", "tower")]
    [InlineData(typeof(TowerScript_5_3_5_4), "Result scene world 5_2", "tower")]
    [InlineData(typeof(TowerScript_6_1_6_2), "Result scene world 6", "tower")]
    [InlineData(typeof(TowerScript_6_3_6_4), "Result scene world 6_2", "tower")]
    [InlineData(typeof(TowerScript_RandGen), "Result_RandGen", "Goal")]
    public void T2_to_T8_the_goal_saves_shows_and_loads_its_results(Type script, string scene, string tag)
    {
        Camera();
        Tower("A", 0, 0, script);
        var goal = Tower("Goal", 4, 0, script);
        goal.tag = tag;
        var c = goal.GetComponent(script);
        script.GetField("stageName").SetValue(c, "stage");
        var ui = (GameObject)script.GetField("completeUI").GetValue(c);
        Bridge("A", "Goal");
        Player("A", script.Name.StartsWith("TowerScript_5") ? typeof(StarCollectWorld5) : typeof(StarCollect2));
        Host.Run(3);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Walk("Goal");
        Assert.True(ui.activeSelf);
        Assert.Equal(script == typeof(TowerScript_RandGen) ? 0 : 1, PlayerPrefs.GetInt("stage"));
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(2);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
