using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Stage3DTests : Stage3D
{
    static string Text(GameObject row, string path) => row.transform.Find(path).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void D1_designed_stage_sets_up_rows_items_arrows_bridges_and_the_map()
    {
        Build(itemsAB: 2, itemsBC: 1, rules: g => { g.allowItemMode = g.allowBridgeMode = true; g.maxNumberOfItem = 3; g.maxNumberOfItemMode = 4; },
            linkA: a => { a.item1Mode1 = general.Mode.Blue; a.item2Mode1 = general.Mode.Red; a.bridgeMode1 = general.Mode.Blue;
                          a.numberOfItem2 = 2; a.needBridge2 = true; });    // no second link, its defaults kept
        Assert.Empty(Host.Errors);

        // HUD: item and bridge rows with their mode rows shown in red, then push and pull
        Assert.Equal(4, G.texts.Count);
        Assert.Equal("3", Text(G.texts[0], "MaxText"));
        Assert.Equal("4", Text(G.texts[0], "Mode/MaxTextMode"));
        Assert.True(G.texts[0].transform.Find("Mode").gameObject.activeSelf);
        Assert.Equal(Color.red, G.itemModeColor.color);
        Assert.Equal(Color.red, G.bridgeModeColor.color);

        // items per link with their modes; the link's far end knows none, and the arrows ask both ends
        var ab = Items(A, B);
        Assert.Equal(new[] { general.Mode.Blue, general.Mode.Red }, ab.Select(i => i.GetComponent<item>().mode));
        Assert.Empty(Items(B, A));
        Assert.Single(Items(B, C));
        Assert.NotNull(Bridge(A, B));
        Assert.Null(Bridge(B, A));
        Assert.Equal(general.Mode.Blue, Bridge(A, B).GetComponent<bridge>().mode);
        Assert.Equal(4, Object.FindObjectsOfType<arrow>().Length);
        Assert.Equal(2, Arrow(A, B).itemNumber);
        StandAt(B, Vector3.left);
        Host.Frame();
        Assert.Equal(new[] { "G: pull", "F: push" }, Prompts(Arrow(B, A)));    // red item, but the bridge is blue

        // bridge colours by mode
        var plank = Bridge(A, B).transform.Find("Main Body").GetChild(0).GetComponent<Renderer>().material;
        Assert.Equal(new Color(0.157f, 0.314f, 1f, 1), plank.GetColor("_EmissionColor"));

        // the map knows the nodes, items and bridges
        var map = s.gameManager.GetComponent<mapManager>();
        Assert.Equal(3, map.nodeList.Count);
        Assert.Equal(3, map.itemList.Count);
        Assert.Equal(2, map.bridgeList.Count);
    }

    [Fact]
    public void D2_Q_and_R_switch_modes_up_to_their_max()
    {
        Build(itemsAB: 2, rules: g => { g.allowItemMode = g.allowBridgeMode = true; g.maxNumberOfItemMode = 1; g.maxNumberOfBridgeMode = 2; },
            linkA: a => a.item2Mode1 = general.Mode.Blue);
        var ab = Items(A, B);
        Assert.Equal(new[] { "Red", "Blue" }, ab.Select(i => i.GetComponent<Renderer>().material.name));
        Assert.Equal(3, Arrow(A, B).texts.Count);

        Press(KeyCode.Q);
        Assert.Equal(general.Mode.Blue, G.curItemMode);
        Assert.Equal(1, G.curNumberOfItemMode);
        Assert.Equal(new Color(0, 0.5f, 1, 1), G.itemModeColor.color);
        Assert.Equal(3, Arrow(A, B).texts.Count);     // dropped on the switch, shown again at once
        Press(KeyCode.Q);                              // past the max: refused
        Assert.Equal(general.Mode.Blue, G.curItemMode);
        Assert.Equal(1, G.curNumberOfItemMode);

        Press(KeyCode.R);
        Assert.Equal(general.Mode.Blue, G.curBridgeMode);
        G.standingOnBridge = true;
        Press(KeyCode.R);                              // refused on a bridge
        Assert.Equal(general.Mode.Blue, G.curBridgeMode);
        Assert.Equal(1, G.curNumberOfBridgeMode);
        Assert.Equal(new[] { "Red", "Blue" }, ab.Select(i => i.GetComponent<Renderer>().material.name));
    }
}
