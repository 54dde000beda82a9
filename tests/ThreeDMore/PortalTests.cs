using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PortalTests : CleanWorld
{
    static GameObject Menu() => GameObject.Find("portalMenu(Clone)");
    static void Click(string button) => Host.Click(Menu().transform.Find(button).GetComponent<Button>());

    [Fact]
    public void D10_a_portal_offers_the_others_of_its_group_on_the_map_then_teleports_or_leaves()
    {
        // portals A on N0, B on N1, C on N2 (group 1) and D on N1 (group 2), each 5 ahead of its node; A's map
        // manager is not set in the inspector
        var m = MoreStage.Build(s => s.portals[0].GetComponent<portal>().manager = null, (0, 1), (1, 1), (2, 1), (1, 2));
        Host.Frames(2);
        var c = m.character;
        var icons = m.map.getPortals();
        Color Icon(int i) => icons[i].GetGameObject().GetComponent<Renderer>().material.color;

        // walking into A opens the map and the menu: B and C offered, A yellow, the choice black, D hidden
        MoreStage.Hold("Vertical", 1, 30);
        Host.Frame();
        Assert.True(m.map.mapCameraOnCanvas.activeSelf);
        Assert.False(c.GetComponent<PlayerMovement>().enabled);
        Assert.False(c.GetComponentInChildren<MouseControl>().enabled);
        var list = Menu().GetComponentInChildren<TMP_Dropdown>();
        Assert.Equal(new[] { "Portal1", "Portal2" }, list.options.Select(o => o.text));
        Assert.Equal(new[] { Color.yellow, Color.black, Color.white }, new[] { Icon(0), Icon(1), Icon(2) });
        Assert.False(icons[3].GetGameObject().activeSelf);
        list.value = 1;
        Assert.Equal(new[] { Color.white, Color.black }, new[] { Icon(1), Icon(2) });

        // Leave: back out of A, facing away; the map closes and every portal shows in its group's colour
        Click("Leave");
        MoreStage.Near(new Vector3(0, 34, 4), c.position);
        MoreStage.Near(Vector3.back, c.forward);
        Host.Frame();
        Assert.False(Menu());
        Assert.False(m.map.mapCameraOnCanvas.activeSelf);
        Assert.True(c.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(new[] { Color.red, Color.red, Color.red, Color.yellow }, Enumerable.Range(0, 4).Select(Icon));
        Assert.True(icons[3].GetGameObject().activeSelf);

        // backing into A again: Teleport to the second choice, C, and out of its front onto N2
        MoreStage.Hold("Vertical", -1, 20);
        Host.Frame();
        Menu().GetComponentInChildren<TMP_Dropdown>().value = 1;
        Click("Teleport");
        Host.Run(1);
        Assert.False(Menu());
        Assert.False(m.map.mapCameraOnCanvas.activeSelf);
        MoreStage.Near(new Vector3(60, 33, 6), c.position);
        MoreStage.Near(Vector3.forward, c.forward);
        Assert.Equal(m.s.nodes[2].transform, c.GetComponent<general>().currentNode);

        // from C the first choice is A and the second B
        MoreStage.Hold("Vertical", -1, 20);
        Host.Frame();
        Assert.Equal(new[] { Color.black, Color.white, Color.yellow }, new[] { Icon(0), Icon(1), Icon(2) });
        Menu().GetComponentInChildren<TMP_Dropdown>().value = 1;
        Click("Teleport");
        MoreStage.Near(new Vector3(30, 34, 6), c.position);
        Assert.Empty(Host.Errors);
    }
}
