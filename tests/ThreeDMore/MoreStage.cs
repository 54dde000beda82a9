// Builder shared by the D8-D11 tests: a designed stage made with the example's builder (map, character, nodes
// N0 (start), N1, N2 (end) along x, each naming both neighbours; the lower one makes the link's bridge and
// items: one item on N0-N1, two on N1-N2), plus what these jobs add: the background trigger under the nodes,
// the character's camera switch, portals with their menu prefab and the pause menu, wired as a scene would.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;
using Xunit;

public class MoreStage
{
    public const string Scene = "Stage 3d";
    public RandomStage s = new RandomStage();
    public mapManager map;
    public OptionMenu3DWorld pause;
    public List<GameObject> portals = new List<GameObject>();
    public Transform character => s.character.transform;
    public generationManager Gen(int i) => s.nodes[i].GetComponent<generationManager>();

    // portals: (node, group), the first on a node 5 ahead (+z) of its centre, the next 5 behind, facing +z
    public static MoreStage Build(Action<MoreStage> setup = null, params (int node, int group)[] portals)
    {
        var m = new MoreStage();
        Host.LoadScene(Scene, () =>
        {
            var s = m.s;
            s.BuildMap();
            s.BuildCharacter(false);
            m.map = s.gameManager.GetComponent<mapManager>();
            m.map.mapCamera.orthographicSize = 60;
            var c = s.character;
            c.layer = 8;
            c.GetComponent<PlayerMovement>().groundMask = ~(1 << 8);
            var cams = c.AddComponent<cameraSwitchControl>();
            cams.push = c.transform.Find("actionPosition/Sphere").GetComponent<VisualEffect>();
            cams.pull = c.transform.Find("actionPosition/attraction").GetComponent<VisualEffect>();
            c.transform.position = new Vector3(0, RandomStage.NodeTop + 1.05f, 0);

            var item = RandomStage.ItemPrefab(c.transform);
            var arrow = RandomStage.ArrowPrefab();
            for (int i = 0; i < 3; i++)
                s.Node(i, new Vector3(i * RandomStage.Spacing, RandomStage.NodeTop, 0), null, item, arrow);
            for (int i = 0; i < 3; i++)
            {
                var g = m.Gen(i);
                g.targetNode1 = i < 2 ? s.nodes[i + 1].transform : null;
                g.targetNode2 = i > 0 ? s.nodes[i - 1].transform : null;
                g.numberOfItem1 = (i + 1) % 3;
                g.numberOfItem2 = g.numberOfItem3 = 0;
                g.needBridge1 = i < 2;
                g.needBridge2 = g.needBridge3 = g.needBridge4 = g.needBridge5 = g.needBridge6 = false;
            }
            var setting = s.gameManager.GetComponent<gameStartSetting>();
            setting.startNode = s.nodes[0].transform;
            setting.endNode = s.nodes[2].transform;

            var bg = RandomStage.Make("Background Trigger");
            bg.AddComponent<BoxCollider>().isTrigger = true;
            bg.AddComponent<backgroundTrigger>();
            bg.transform.position = new Vector3(30, 10, 0);
            bg.transform.localScale = new Vector3(300, 2, 300);

            var menu = PortalMenu();
            foreach (var (node, group) in portals)
            {
                int k = portals.Take(m.portals.Count).Count(p => p.node == node);
                var p = RandomStage.Make("Portal" + m.portals.Count, null, "Portal");
                p.transform.position = s.nodes[node].transform.position + new Vector3(0, RandomStage.NodeTop + 2, 5 - 10 * k);
                p.transform.localScale = new Vector3(4, 4, 0.2f);
                p.AddComponent<BoxCollider>().isTrigger = true;
                var pt = p.AddComponent<portal>();
                pt.groupNumber = group;
                pt.manager = m.map;
                pt.mapCamera = m.map.mapCamera;
                pt.canvas = s.canvas.GetComponent<Canvas>();
                pt.portalMenuObject = menu;
                m.portals.Add(p);
            }
            setup?.Invoke(m);
        });
        return m;
    }

    // the portal menu prefab: a dropdown of the group's portals, Teleport and Leave wired as in the editor
    static GameObject PortalMenu()
    {
        var menu = Host.Prefab("portalMenu");
        menu.AddComponent<portalInfo>();
        var list = RandomStage.Ui<TMP_Dropdown>("Dropdown", menu.transform).gameObject.AddComponent<portalDropdownHandler>();
        Host.Wire(RandomStage.Ui<Button>("Teleport", menu.transform).onClick, list.onClickTeleport);
        var leave = RandomStage.Ui<Button>("Leave", menu.transform);
        Host.Wire(leave.onClick, leave.gameObject.AddComponent<leaveButtonHandler>().onClick);
        return menu;
    }

    // the pause menu on the HUD canvas; its main menu button is named after the scene it loads
    public void PauseMenu()
    {
        var ui = s.canvas.transform;
        GameObject Panel(string name) => RandomStage.Make(name, ui);
        Button B(GameObject panel, string name) => RandomStage.Ui<Button>(name, panel.transform);
        var o = pause = RandomStage.Make("Option Menu", ui).AddComponent<OptionMenu3DWorld>();
        o.menu = map.optionMenu = Panel("Menu");
        o.resume = B(o.menu, "Resume"); o.control = B(o.menu, "Control"); o.setting = B(o.menu, "Setting");
        o.retry = B(o.menu, "Retry"); o.mainmenu = B(o.menu, "Start Menu"); o.quit = B(o.menu, "Quit");
        o.RetryPopup = Panel("Retry Popup"); o.OKinRetryPopup = B(o.RetryPopup, "OK"); o.CancelinRetryPopup = B(o.RetryPopup, "Cancel");
        o.MainMenuPopup = Panel("Main Menu Popup"); o.OKInMainmenupopup = B(o.MainMenuPopup, "OK"); o.CancelInMainmenupopup = B(o.MainMenuPopup, "Cancel");
        o.exitPopup = Panel("Exit Popup"); o.YesInExitpopup = B(o.exitPopup, "Yes"); o.NoInExitpopup = B(o.exitPopup, "No");
        o.Control = Panel("Control Panel"); o.returnInControl = B(o.Control, "Return");
        o.Setting = Panel("Setting Panel"); o.returnInSetting = B(o.Setting, "Return");
        o.fullScreen = RandomStage.Ui<Toggle>("Full Screen", o.Setting.transform);
        o.minimapCanvas = Panel("Minimap Canvas");
    }

    // input a player gives: an axis held for some frames, a mouse turn of some degrees (MouseControl's 500/s)
    public static void Hold(string axis, float v, int frames)
    {
        Host.SetAxis(axis, v);
        Host.Frames(frames);
        Host.SetAxis(axis, 0);
        Host.Frame();
    }
    public static void Mouse(string axis, float degrees) => Hold(axis, degrees * 60 / 500f, 1);
    // frames until the condition holds (at most this many seconds)
    public static void Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 60) Host.Frame();
        Assert.True(done());
    }
    public static void Near(Vector3 want, Vector3 got, float by = 0.05f) => Assert.True(Vector3.Distance(want, got) < by, want + " != " + got);
}
