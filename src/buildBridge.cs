/*
 * Builds a bridge GameObject between two points. build works out the direction, rotation and
 * usable span, then fills the object with spaced wood pieces, two side colliders, two end walls
 * and a trigger, all laid out around the world origin along +Z. Only after that is the bridge
 * moved to the midpoint and rotated, so every child keeps its layout relative to it. Every
 * collider starts disabled, and the bridge component, the broken-part list and the mapManager
 * registration are attached last.
 */
using System.Collections.Generic;
using UnityEngine;

public class buildBridge : MonoBehaviour
{

    public List<GameObject> woodParts = new List<GameObject>();
    public List<GameObject> brokenWoodParts = new List<GameObject>();

    public float offset, bridgeOffset, airWallOffset;
    float lengthRatio = 0.6f, widthRatio = 0.6f;
    public float woodLength = 2f, woodWidth = 6f, gapLength = 1f;
    public Quaternion rotation;
    public GameObject bridge;
    public Vector3 directionVec, node1 = new Vector3(10f, 0, 0), node2 = new Vector3(10f, 0, 10f);

    float dist;
    public float triggerOffset = 2f;
    public float nodeRadius = 8.7f;

    float sideWallOffset = 1.5f;


    public GameObject build(Vector3 node1, Vector3 node2)
    {
        directionVec = Vector3.Normalize(node2 - node1);
        rotation = Quaternion.LookRotation(directionVec, Vector3.up);
        // The span leaves out one node radius at each end: nodes 40 apart with nodeRadius 8.7
        // leave dist 22.6, the length every builder method below uses.
        dist = Vector3.Distance(node1, node2) - nodeRadius*2;



        //Calculate Offset
        offset = woodLength + gapLength;

        bridge = new GameObject("Bridge");
        GameObject mainBody = new GameObject("Main Body");

        mainBody.transform.parent = bridge.transform;

        buildMainBody(mainBody.transform);
        buildSideWall(bridge.transform);
        buildAirWall(bridge.transform);
        buildTrigger(bridge.transform);

        // A box of zero height, woodWidth*widthRatio wide and dist long, left disabled.
        bridge.AddComponent<BoxCollider>();
        bridge.GetComponent<BoxCollider>().center = new Vector3(0, 0.2f, 0);
        bridge.GetComponent<BoxCollider>().size = new Vector3(woodWidth * widthRatio, 0, dist);
        bridge.GetComponent<BoxCollider>().enabled = false;

        bridge.AddComponent<bridge>();
        // Children were placed while the bridge sat at the origin with no rotation, so moving and
        // rotating it here carries them to the midpoint, raised by bridgeOffset.
        bridge.transform.position = (node1 + node2) / 2f + new Vector3(0, bridgeOffset, 0);
        bridge.transform.rotation = rotation;

        bridge.tag = "Bridges";

        // The bridge component picks from this list when it breaks, using a digit in each wood
        // piece's name.
        bridge.GetComponent<bridge>().brokenWoodParts = brokenWoodParts;

        GameObject.Find("Game Manager").GetComponent<mapManager>().addComponent(bridge.transform);

        return bridge;
    }

    public void buildMainBody(Transform parent)
    {
        //Wood scale
        float scaledWoodLength = woodLength * lengthRatio;
        float scaledWoodWidth = woodWidth * widthRatio;

        //calculate scaled value
        float scaledGapLength = gapLength * lengthRatio;

        // Fits as many plank-and-gap steps as the span allows, then stretches them to fill it
        // exactly. With dist 22.6, plank 1.2 and gap 0.6: floor(22.0/1.8)+1 gives 13 pieces, the
        // nominal length is 13*1.2+12*0.6 = 22.8, and scaleMultiplier is about 0.991.
        int numOfParts = Mathf.FloorToInt(((dist - scaledWoodLength * 0.5f) / (scaledWoodLength + scaledGapLength))) +1;
        float curDist = (numOfParts) * scaledWoodLength + (numOfParts-1)*scaledGapLength;

        float scaleMultiplier = dist / curDist;

        // Overwrites the offset set in build with the stretched step, about 1.784 in the example.
        offset = (scaledWoodLength + scaledGapLength)*scaleMultiplier;

        

        float curLength = 0;

        int curIndex = 0;


        // Pieces start half a stretched plank in from -dist/2 and advance by offset; in the
        // example they run from about z -10.705 to +10.705, centred on the origin. Prefabs cycle
        // through woodParts in order, and an empty list makes the modulo throw.
        for (int i = 0; i < numOfParts; i++)
        {
            float scaledOffset = scaledWoodLength * 0.5f * scaleMultiplier;

            //Determine Which wood parts to use
            int j = curIndex % woodParts.Count;


            GameObject woodPart = Instantiate(woodParts[j], ((scaledOffset + curLength - dist / 2) * new Vector3(0, 0, 1)), Quaternion.identity);
            curIndex++;

            woodPart.transform.localScale = new Vector3(widthRatio, 1f, scaleMultiplier * lengthRatio);
            woodPart.transform.parent = parent;

            curLength += offset;
        }
    }

    public void buildSideWall(Transform parent)
    {
        // Two thin, disabled colliders sit at x = ±half the scaled width (±1.8 with the defaults),
        // each 2 high and 1.5 longer than the span.
        float scaledWidth = woodWidth * widthRatio;
        //Left
        GameObject sideA = new GameObject("SideA");

        //Position at edge
        sideA.transform.position = scaledWidth / 2 * (new Vector3(1, 0, 0));

        sideA.AddComponent<BoxCollider>();

        BoxCollider sideColliderA = sideA.GetComponent<BoxCollider>();

        sideColliderA.center = new Vector3(0, 1, 0);
        sideColliderA.size = new Vector3(0.01f, 2, dist + sideWallOffset);
        sideColliderA.enabled = false;

        sideA.transform.parent = parent;

        //Right
        GameObject sideB = new GameObject("SideB");

        //Position at edge
        sideB.transform.position = scaledWidth / 2 * (new Vector3(-1, 0, 0));

        sideB.AddComponent<BoxCollider>();

        BoxCollider sideColliderB = sideB.GetComponent<BoxCollider>();

        sideColliderB.center = new Vector3(0, 1, 0);
        sideColliderB.size = new Vector3(0.01f, 2, dist + sideWallOffset);
        sideColliderB.enabled = false;

        sideB.transform.parent = parent;


    }

    public void buildAirWall(Transform parent)
    {


        //Front
        GameObject frontTrigger = new GameObject("WallA");

        frontTrigger.tag = "Wall";

        // WallA sits on the -Z end and WallB on the +Z end, each airWallOffset inside the span and
        // 2.5 up. parent.position is still the origin here because build moves the bridge
        // afterward. Their disabled colliders are switched on by bridge.setUpWall.
        frontTrigger.transform.position = parent.position - (dist / 2 - airWallOffset) * new Vector3(0, 0, 1) + new Vector3(0, 2.5f, 0);
        frontTrigger.transform.parent = parent;

        //Back
        GameObject backTrigger = new GameObject("WallB");

        backTrigger.tag = "Wall";

        backTrigger.transform.position = parent.position + (dist / 2 - airWallOffset) * new Vector3(0, 0, 1) + new Vector3(0, 2.5f, 0);

        backTrigger.transform.parent = parent;

        frontTrigger.AddComponent<BoxCollider>();
        backTrigger.AddComponent<BoxCollider>();

        Vector3 airWallSize = new Vector3(5 * widthRatio, 5, 0.1f);

        frontTrigger.GetComponent<BoxCollider>().size = airWallSize;
        backTrigger.GetComponent<BoxCollider>().size = airWallSize;


        frontTrigger.GetComponent<BoxCollider>().enabled = false;
        backTrigger.GetComponent<BoxCollider>().enabled = false;

        frontTrigger.AddComponent<bridgeWallTrigger>();
        backTrigger.AddComponent<bridgeWallTrigger>();
    }

    public void buildTrigger(Transform parent)
    {
        float scaledWidth = woodWidth * widthRatio;
        GameObject triggerCollider = new GameObject("ColliderTrigger");

        triggerCollider.AddComponent<BoxCollider>();

        BoxCollider triggerCollide = triggerCollider.GetComponent<BoxCollider>();

        triggerCollide.isTrigger = true;

        triggerCollide.enabled = false;

        triggerCollide.center = new Vector3(0, 1, 0);
        // The trigger is triggerOffset shorter than the span, with its centre one unit up, and
        // starts disabled.
        triggerCollide.size = new Vector3(scaledWidth, 0.01f, dist - triggerOffset);

        triggerCollider.AddComponent<bridgeTrigger>();

        triggerCollider.transform.position = parent.position;
        triggerCollider.transform.parent = parent;
    }
}
