using System;
using UnityEngine;
using Xunit;
using static Stage2D;

public class ClickToMoveTests : CleanWorld
{
    [Fact]
    public void T1_clicks_walk_build_undo_and_limit_bridges_and_the_ground_returns_the_player()
    {
        Camera(); Ground();
        Tower("A", 0, 0); Tower("B", 4, 0); Tower("C", 4, 4);
        GameObject ab = Bridge("A", "B", typeof(BridgeScript)), bc = Bridge("B", "C", typeof(BridgeScript));
        var player = Player("A");
        var count = Add<NumberOfBridgeBuilt>(n => n.maxNumOfBridge = 1);
        Host.Frame();

        // the tower it stands on: no walk
        ClickTower("A");
        Assert.False(moveByClick.getMoving());

        // a see-through bridge clicked turns solid and counts; the next is over the limit: a window pauses until OK
        Assert.True(ab.GetComponent<Collider>().isTrigger);
        Host.ClickAt(ab.transform.position + Vector3.right / 2);
        Assert.False(ab.GetComponent<Collider>().isTrigger);
        Assert.Equal((1f, "1/1"), (Alpha(ab), count.Text.text));
        Host.ClickAt(bc.transform.position);
        Assert.True(Window("Warning") && Time.timeScale == 0 && bc.GetComponent<Collider>().isTrigger);
        ClickTower("B");
        Assert.False(moveByClick.getMoving());
        Ok();
        Assert.Equal(1, Time.timeScale);

        // a solid bridge clicked is undone (-1), then built again
        Host.ClickAt(ab.transform.position + Vector3.right / 2);
        Assert.True(ab.GetComponent<Collider>().isTrigger);
        Assert.Equal((0.5f, 0), (Alpha(ab), NumberOfBridgeBuilt.getNumber()));
        Host.ClickAt(ab.transform.position + Vector3.right / 2);

        // the walk over it, turned level towards B; it goes once left
        Walk("B");
        Assert.True(Flat(player.transform.position, At("B")) && System.Math.Abs(player.transform.forward.y) < 1e-4f);
        Assert.True(ab == null && bc != null);

        // fallen to the ground, it is put back over its last tower
        player.transform.position = new Vector3(2, 0, 2);
        Host.Frame();
        Assert.True(Flat(player.transform.position, At("B")));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(typeof(destroy))]
    [InlineData(typeof(DestroyExistingBridge))]
    public void T1_a_standing_bridge_goes_once_the_player_has_left_it(Type script)
    {
        Camera();
        Tower("A", 0, 0); Tower("B", 0, 4);
        var bridge = Bridge("A", "B", script);
        var player = Player("A");
        Host.Frame();
        Walk("B");
        Assert.True(Flat(player.transform.position, At("B")));
        Assert.True(bridge == null);
    }
}
