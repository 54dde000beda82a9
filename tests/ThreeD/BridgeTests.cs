/*
 * Exercises bridge building on the three-node Stage3D row. It covers the E prompt and building
 * once up to maxNumberOfBridge, bridge mode limiting building to the current colour, and crossing
 * a built bridge. On a crossing, the walls switch between trigger and solid, and the bridge breaks
 * into parts that vanish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BridgeTests : Stage3D
{
    /// <summary>
    /// A bridge counts as solid only when its BoxCollider and isBuilt are on and every Main Body
    /// part has an enabled collider and alpha exactly 1.
    /// </summary>
    static bool Solid(GameObject bridge) =>
        bridge.GetComponent<BoxCollider>().enabled && bridge.GetComponent<bridge>().isBuilt &&
        bridge.transform.Find("Main Body").Cast<Transform>().All(p => p.GetComponent<Collider>().enabled && p.GetComponent<Renderer>().material.color.a == 1);

    [Fact]
    public void D3_E_at_an_arrow_builds_its_bridge_once_and_up_to_the_max()
    {
        Build(itemsAB: 1, itemsBC: 0, rules: g => g.maxNumberOfBridge = 2);
        // With one item on A-B, pull and push prompts come before the build prompt; once built,
        // only the build prompt is dropped.
        Assert.Equal(new[] { "G: pull", "F: push", "E: build the bridge" }, Prompts(Arrow(A, B)));
        var ab = Bridge(A, B);
        Assert.False(Solid(ab));

        Press(KeyCode.E);
        Assert.True(Solid(ab));
        Assert.Equal(1, G.curNumberOfBridge);
        Assert.Equal(new[] { "G: pull", "F: push" }, Prompts(Arrow(A, B)));
        // A second E only logs; the count stays 1.
        Press(KeyCode.E);                                   // built already
        Assert.Equal(1, G.curNumberOfBridge);
        Assert.Contains("BRIDGE IS ALREADY BUILT", Host.Log);

        // curNumberOfBridge is already 1, so lowering the max to 1 makes the B-C build go past it.
        G.maxNumberOfBridge = 1;
        StandAt(B, Vector3.right);                          // no item on B-C: only the build prompt
        Host.Frame();
        Assert.Equal(new[] { "E: build the bridge" }, Prompts(Arrow(B, C)));
        Press(KeyCode.E);                                   // past the max
        Assert.False(Solid(Bridge(B, C)));
        Assert.Contains("Can not build bridge anymore", Host.Log);

        // Facing +z, away from the +x arrow, clears its prompts.
        StandAt(B, Vector3.forward);                        // turned away: no prompt
        Host.Frame();
        Assert.Empty(Arrow(B, C).texts);
        Assert.False(G.isProcessing);
    }

    [Fact]
    public void D3_in_bridge_mode_only_a_bridge_of_the_current_mode_is_offered_and_built()
    {
        // The A-B bridge is blue while the character starts red, so there is no prompt and E
        // builds nothing.
        Build(itemsAB: 0, itemsBC: 0, rules: g => { g.allowBridgeMode = true; g.maxNumberOfBridgeMode = 1; },
            linkA: a => a.bridgeMode1 = general.Mode.Blue);
        Assert.Empty(Arrow(A, B).texts);
        Press(KeyCode.E);
        Assert.False(Bridge(A, B).GetComponent<bridge>().isBuilt);

        Press(KeyCode.R);                                   // red -> blue
        Assert.Equal(new[] { "E: build the bridge" }, Prompts(Arrow(A, B)));
        Press(KeyCode.E);
        Assert.True(Solid(Bridge(A, B)));
        var plank = Bridge(A, B).transform.Find("Main Body").GetChild(0).GetComponent<Renderer>().material;
        Assert.Equal(new Color(0, 0.25f, 0.5f, 1), plank.GetColor("_EmissionColor"));
    }

    [Fact]
    public void D4_crossing_a_built_bridge_closes_the_wall_behind_and_breaks_it_on_the_far_node()
    {
        Build(itemsAB: 0, itemsBC: 0);
        Press(KeyCode.E);
        var ab = Bridge(A, B);
        var deck = ab.GetComponent<bridge>();
        Host.SetAxis("Vertical", 1);
        // The character walks forward for up to 600 frames until it is on the deck.
        for (int i = 0; i < 600 && !deck.onBridge; i++) Host.Frame();
        Assert.True(G.standingOnBridge);
        // WallA, on the A side, turns solid behind the character; WallB stays a trigger.
        Assert.False(ab.transform.Find("WallA").GetComponent<Collider>().isTrigger);    // behind: solid
        Assert.True(ab.transform.Find("WallB").GetComponent<Collider>().isTrigger);
        var wallA = ab.transform.Find("WallA");
        // Past is the signed distance beyond WallA along A→B; staying within 0.45 to 1 after 60
        // frames of walking back shows the solid wall stops it.
        float Past() => Vector3.Dot(Character.position - wallA.position, (B.transform.position - A.transform.position).normalized);
        Host.SetAxis("Vertical", -1);                       // turning back at once: the closed wall holds
        for (int i = 0; i < 60; i++) Host.Frame();
        Assert.InRange(Past(), 0.45f, 1f);
        Host.SetAxis("Vertical", 1);

        for (int i = 0; i < 600 && ab != null; i++) Host.Frame();
        Host.SetAxis("Vertical", 0);
        Assert.True(ab == null, "the bridge breaks once the character stands on the far node");
        Assert.Equal(B.transform, G.currentNode);
        Assert.Equal(A.transform, G.previousNode);
        var broken = GameObject.Find("Broken Bridge");
        Assert.True(broken.transform.childCount > 0);
        Assert.All(broken.transform.Cast<Transform>(), p => Assert.StartsWith("BrokenWoodPart", p.name));
        // The Broken Bridge object is destroyed after 3 s.
        Host.Run(3.1f);
        Assert.True(broken == null, "the broken parts vanish after 3 s");
        Assert.Empty(Host.Errors);
    }
}
