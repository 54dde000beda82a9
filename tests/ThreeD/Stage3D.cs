using System;
using System.Linq;
using UnityEngine;

// A designed 3D stage in a row along x: nodes A (x 0), B (x 30) and C (x 60), links A-B and B-C set on their
// nodes' generationManagers as the scene would, built with the example's builder.
public abstract class Stage3D : CleanWorld
{
    protected RandomStage s;
    protected GameObject A, B, C;
    protected general G => s.general;
    protected Transform Character => s.character.transform;

    protected void Build(int itemsAB = 1, int itemsBC = 1, Action<general> rules = null, Action<generationManager> linkA = null)
    {
        s = new RandomStage();
        Host.LoadScene("Stage 3d", () =>
        {
            s.BuildMap();
            s.BuildCharacter(false);
            rules?.Invoke(s.general);
            var parent = RandomStage.Make("Nodes").transform;
            var item = RandomStage.ItemPrefab(Character);
            var arrow = RandomStage.ArrowPrefab();
            A = s.Node(0, new Vector3(0, RandomStage.NodeTop, 0), parent, item, arrow);
            B = s.Node(1, new Vector3(RandomStage.Spacing, RandomStage.NodeTop, 0), parent, item, arrow);
            C = s.Node(2, new Vector3(2 * RandomStage.Spacing, RandomStage.NodeTop, 0), parent, item, arrow);
            Link(A.GetComponent<generationManager>(), B, itemsAB, null, 0);
            Link(B.GetComponent<generationManager>(), A, 0, C, itemsBC);
            Link(C.GetComponent<generationManager>(), B, 0, null, 0);
            linkA?.Invoke(A.GetComponent<generationManager>());
            var setting = s.gameManager.GetComponent<gameStartSetting>();
            setting.startNode = A.transform;
            setting.endNode = C.transform;
            StandAt(A, Vector3.right);
        });
        Host.Frames(2);
    }

    // a node's links as the scene sets them: each neighbour is a target on both nodes; the bridge and the items
    // of a link belong to the node of lower index (a missing target has no bridge)
    static void Link(generationManager g, GameObject first, int firstItems, GameObject second, int secondItems)
    {
        bool up(GameObject to) => to != null && string.CompareOrdinal(to.name, g.name) > 0;
        g.targetNode1 = first?.transform;
        g.numberOfItem1 = firstItems;
        g.needBridge1 = up(first);
        g.targetNode2 = second?.transform;
        g.numberOfItem2 = secondItems;
        g.needBridge2 = up(second);
        g.numberOfItem3 = 0;
        g.needBridge3 = g.needBridge4 = g.needBridge5 = g.needBridge6 = false;
    }

    // the character on a node's top, facing along a direction
    protected void StandAt(GameObject node, Vector3 facing)
    {
        Character.position = new Vector3(node.transform.position.x, RandomStage.NodeTop + 1.05f, node.transform.position.z);
        Character.rotation = Quaternion.LookRotation(facing);
    }

    protected GameObject Bridge(GameObject from, GameObject to) => from.GetComponent<generationManager>().bridgeEnquiry(to.transform);
    protected GameObject[] Items(GameObject from, GameObject to) =>
        from.GetComponent<generationManager>().itemEnquiry(to.transform).Where(i => i != null).ToArray();
    protected arrow Arrow(GameObject from, GameObject to) =>
        UnityEngine.Object.FindObjectsOfType<arrow>().Single(a => a.from == from.transform && a.to == to.transform);
    protected string[] Prompts(arrow a) => a.texts.Select(t => t.GetComponent<TMPro.TextMeshProUGUI>().text).ToArray();

    // the cast animation ends: the host calls its animation event on the character model
    protected void CastEnds() => Character.Find("character").GetComponent<animationEventHandler>().OnCastAnimationComplete();

    protected void Press(KeyCode k) { Host.Press(k); Host.Frame(); Host.Release(k); Host.Frame(); }
}
