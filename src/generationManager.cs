/*
 * Places the pickup items, direction arrows and bridges that link this node to its neighbouring
 * nodes, using spacing values read from the general component on the object named "Character". In
 * fixed mode, Awake does all of the work for up to six target nodes. It creates items first, then
 * arrows that hold references to those items, then bridges that it hands to the bridgeModeManager
 * on the same object. In endless mode, Awake only parses a node number from this object's name.
 * The public build methods then add one [bridge, item] row per call to objectList_endless.
 * itemEnquiry and bridgeEnquiry look up the objects on a link by its target node, in either mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class generationManager : MonoBehaviour
{
    /// <summary>
    /// These spacing values are copied once from the character's general component in Awake, so
    /// later changes there are not seen by this component.
    /// </summary>
    float nodeRadius;
    float distance;
    float height;
    float itemHeight;
    float itemSpace;
    float bridgeHeight;
    float originalBridgeLength;
    public Transform character;
    public Transform targetNode1;
    public Transform targetNode2;
    public Transform targetNode3;
    public Transform targetNode4;
    public Transform targetNode5;
    public Transform targetNode6;
    public List<int> itemList = new List<int>();
    float multiplier = 0.8590512f;
    /// <summary>
    /// Per-link item count: 0 places nothing, 1 places one item at the link midpoint, and any other
    /// value (negatives included) takes the default branch and places exactly two.
    /// </summary>
    public int numberOfItem1 = 1;
    public int numberOfItem2 = 2;
    public int numberOfItem3 = 1;
    public int numberOfItem4 = 0;
    public int numberOfItem5 = 0;
    public int numberOfItem6 = 0;
    /// <summary>
    /// A bridge is built for a link only when its flag is true and the matching targetNode is
    /// assigned.
    /// </summary>
    public bool needBridge1 = true;
    public bool needBridge2 = true;
    public bool needBridge3 = true;
    public bool needBridge4 = true;
    public bool needBridge5 = true;
    public bool needBridge6 = true;
    /// <summary>
    /// Item modes are applied only when allowItemMode is true; the item2 modes are read only on
    /// links that get two items.
    /// </summary>
    public general.Mode item1Mode1;
    public general.Mode item1Mode2;
    public general.Mode item1Mode3;
    public general.Mode item1Mode4;
    public general.Mode item1Mode5;
    public general.Mode item1Mode6;
    public general.Mode item2Mode1;
    public general.Mode item2Mode2;
    public general.Mode item2Mode3;
    public general.Mode item2Mode4;
    public general.Mode item2Mode5;
    public general.Mode item2Mode6;

    /// <summary>
    /// Bridge modes are applied only when allowBridgeMode is true; otherwise each bridge keeps the
    /// mode it was instantiated with.
    /// </summary>
    public general.Mode bridgeMode1;
    public general.Mode bridgeMode2;
    public general.Mode bridgeMode3;
    public general.Mode bridgeMode4;
    public general.Mode bridgeMode5;
    public general.Mode bridgeMode6;

    public GameObject arrow;
    public GameObject item;
    public GameObject box;
    public GameObject bridge;
    public Canvas canvas;
    GameObject arrow1;
    GameObject arrow2;
    GameObject arrow3;
    GameObject arrow4;
    GameObject arrow5;
    GameObject arrow6;
    /// <summary>
    /// These stay null when a link's count is 0 or its target node is unassigned; itemEnquiry
    /// returns them in pairs.
    /// </summary>
    GameObject item1_node1;
    GameObject item2_node1;
    GameObject item1_node2;
    GameObject item2_node2;
    GameObject item1_node3;
    GameObject item2_node3;
    GameObject item1_node4;
    GameObject item2_node4;
    GameObject item1_node5;
    GameObject item2_node5;
    GameObject item1_node6;
    GameObject item2_node6;
    GameObject bridge1;
    GameObject bridge2;
    GameObject bridge3;
    GameObject bridge4;
    GameObject bridge5;
    GameObject bridge6;
    public bool allowItemMode;
    public bool allowBridgeMode;
    public GameObject destroyedBridge;

    /// <summary>
    /// Filled only by generateArrow_Endless.
    /// </summary>
    public List<GameObject> arrows_endless = new List<GameObject>();
    /// <summary>
    /// Each row is [bridge, item], added by the build methods; the enquiry methods read index 0 for
    /// bridges and index 1 for items.
    /// </summary>
    public List<List<GameObject>> objectList_endless = new List<List<GameObject>>();
    /// <summary>
    /// Set only in endless mode: the integer after the first four characters of this object's name,
    /// or -1 when that text is not a number.
    /// </summary>
    int nodeNumber;

    void Awake()
    {
        // Requires an active object named Character carrying a general component; otherwise Find
        // returns null and reading transform throws.
        character = GameObject.Find("Character").transform;
        allowItemMode = character.GetComponent<general>().allowItemMode;
        allowBridgeMode = character.GetComponent<general>().allowBridgeMode;
        nodeRadius = character.GetComponent<general>().nodeRadius;
        distance = character.GetComponent<general>().distance;
        height = character.GetComponent<general>().height;
        itemHeight = character.GetComponent<general>().itemHeight;
        itemSpace = character.GetComponent<general>().itemSpace;
        bridgeHeight = character.GetComponent<general>().bridgeHeight;
        originalBridgeLength = character.GetComponent<general>().originalBridgeLength;
        // This node's first child must carry an itemBox component.
        this.transform.GetChild(0).GetComponent<itemBox>().character = character;

        if (character.GetComponent<general>().Endless)
        {
            int number;
            // For example, a name such as "Node12" yields "12" and so 12. A name shorter than four
            // characters makes Substring throw instead of falling through to -1.
            if (int.TryParse(this.transform.name.Substring(4), out number))
            {
                nodeNumber = number;
            }
            else
            {
                nodeNumber = -1;
            }

            // Endless nodes skip all fixed generation below.
            return;
        }

        // Items must exist before the arrows are generated, because each arrow receives references
        // to its link's items.
        switch (numberOfItem1)
        {
            case 0:
                break;
            case 1:
                item1_node1 = generateItem(targetNode1, item1Mode1);
                break;
            default:
                List<GameObject> items_1 = generateItem(targetNode1, numberOfItem1, item1Mode1, item2Mode1);
                // The null-conditional access covers a null list, which the two-item generateItem
                // returns when targetNode1 is unassigned.
                item1_node1 = items_1?[0];
                item2_node1 = items_1?[1];
                break;
        }

        switch (numberOfItem2)
        {
            case 0:
                break;
            case 1:
                item1_node2 = generateItem(targetNode2, item1Mode2);
                break;
            default:
                List<GameObject> items_2 = generateItem(targetNode2, numberOfItem2, item1Mode2, item2Mode2);
                item1_node2 = items_2?[0];
                item2_node2 = items_2?[1];
                break;
        }

        switch (numberOfItem3)
        {
            case 0:
                break;
            case 1:
                item1_node3 = generateItem(targetNode3, item1Mode3);
                break;
            default:
                List<GameObject> items_3 = generateItem(targetNode3, numberOfItem3, item1Mode3, item2Mode3);
                item1_node3 = items_3?[0];
                item2_node3 = items_3?[1];
                break;
        }

        switch (numberOfItem4)
        {
            case 0:
                break;
            case 1:
                item1_node4 = generateItem(targetNode4, item1Mode4);
                break;
            default:
                List<GameObject> items_4 = generateItem(targetNode4, numberOfItem4, item1Mode4, item2Mode4);
                item1_node4 = items_4?[0];
                item2_node4 = items_4?[1];
                break;
        }

        switch (numberOfItem5)
        {
            case 0:
                break;
            case 1:
                item1_node5 = generateItem(targetNode5, item1Mode5);
                break;
            default:
                List<GameObject> items_5 = generateItem(targetNode5, numberOfItem5, item1Mode5, item2Mode5);
                item1_node5 = items_5?[0];
                item2_node5 = items_5?[1];
                break;
        }

        switch (numberOfItem6)
        {
            case 0:
                break;
            case 1:
                item1_node6 = generateItem(targetNode6, item1Mode6);
                break;
            default:
                List<GameObject> items_6 = generateItem(targetNode6, numberOfItem6, item1Mode6, item2Mode6);
                item1_node6 = items_6?[0];
                item2_node6 = items_6?[1];
                break;
        }

        // Arrows are made only for assigned targets, since generateArrow reads targetNode.position
        // without a null check.
        if (targetNode1 != null)
        {
            arrow1 = generateArrow(targetNode1, numberOfItem1, item1_node1, item2_node1);
        }
        if (targetNode2 != null)
        {
            arrow2 = generateArrow(targetNode2, numberOfItem2, item1_node2, item2_node2);
        }
        if (targetNode3 != null)
        {
            arrow3 = generateArrow(targetNode3, numberOfItem3, item1_node3, item2_node3);
        }
        if (targetNode4 != null)
        {
            arrow4 = generateArrow(targetNode4, numberOfItem4, item1_node4, item2_node4);
        }
        if (targetNode5 != null)
        {
            arrow5 = generateArrow(targetNode5, numberOfItem5, item1_node5, item2_node5);
        }
        if (targetNode6 != null)
        {
            arrow6 = generateArrow(targetNode6, numberOfItem6, item1_node6, item2_node6);
        }

        // Collects the bridges that were actually built so that bridgeModeManager receives only
        // non-null entries.
        List<GameObject> bridges = new List<GameObject>();

        if (needBridge1 && targetNode1 != null)
        {
            bridge1 = generateBridge(this.transform, targetNode1, bridgeMode1);
            bridges.Add(bridge1);
        }
        if (needBridge2 && targetNode2 != null)
        {
            bridge2 = generateBridge(this.transform, targetNode2, bridgeMode2);
            bridges.Add(bridge2);
        }
        if (needBridge3 && targetNode3 != null)
        {
            bridge3 = generateBridge(this.transform, targetNode3, bridgeMode3);
            bridges.Add(bridge3);
        }
        if (needBridge4 && targetNode4 != null)
        {
            bridge4 = generateBridge(this.transform, targetNode4, bridgeMode4);
            bridges.Add(bridge4);
        }
        if (needBridge5 && targetNode5 != null)
        {
            bridge5 = generateBridge(this.transform, targetNode5, bridgeMode5);
            bridges.Add(bridge5);
        }
        if (needBridge6 && targetNode6 != null)
        {
            bridge6 = generateBridge(this.transform, targetNode6, bridgeMode6);
            bridges.Add(bridge6);
        }

        // Requires a bridgeModeManager component on this same object.
        this.GetComponent<bridgeModeManager>().allowBridgeMode = allowBridgeMode;
        this.GetComponent<bridgeModeManager>().bridges = bridges;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Places an arrow `distance` units from this node toward the target and raises it by `height`.
    /// For example, with the node at the origin, the target at (10,0,0), distance 2 and height 1,
    /// the arrow sits at (2,1,0). Its rotation is the prefab's own rotation combined with a look
    /// rotation along the link. The arrow receives the link's item count and both item references.
    /// </summary>
    GameObject generateArrow(Transform targetNode, int itemNumber, GameObject item1, GameObject item2)
    {
        Vector3 pos1 = this.transform.position;
        Vector3 diff = targetNode.position - pos1;
        Vector3 heading = diff.normalized;
        Vector3 pos2 = pos1 + distance * heading + height * new Vector3(0, 1, 0);

        Quaternion rotation = Quaternion.LookRotation(heading, Vector3.up);

        GameObject arrowObj = Instantiate(arrow, pos2, arrow.transform.rotation * rotation);
        arrowObj.GetComponent<arrow>().character = character;
        arrowObj.GetComponent<arrow>().canvas = canvas;
        arrowObj.GetComponent<arrow>().from = this.transform;
        arrowObj.GetComponent<arrow>().to = targetNode.transform;
        arrowObj.GetComponent<arrow>().itemNumber = itemNumber;
        arrowObj.GetComponent<arrow>().item1 = item1;
        arrowObj.GetComponent<arrow>().item2 = item2;
        return arrowObj;
    }

    /// <summary>
    /// Creates one item at the link midpoint, raised by itemHeight and facing the target. For
    /// example, a link from the origin to (10,0,0) with itemHeight 0.5 gives (5,0.5,0). It returns
    /// null for an unassigned target. When item modes are off, the prefab's mode is left as it is.
    /// </summary>
    GameObject generateItem(Transform targetNode, general.Mode itemMode = general.Mode.Red)
    {
        if (targetNode == null)
        {
            return null;
        }

        Vector3 pos1 = this.transform.position;
        Vector3 diff = targetNode.position - pos1;
        Quaternion rotation = Quaternion.LookRotation(diff.normalized, Vector3.up);
        Vector3 pos2 = pos1 + diff / 2 + itemHeight * Vector3.up;

        GameObject itemObj = Instantiate(item, pos2, rotation);
        itemObj.GetComponent<item>().character = character;
        itemObj.GetComponent<item>().setNode(this.transform, targetNode);
        if (allowItemMode)
        {
            itemObj.GetComponent<item>().mode = itemMode;
        }

        return itemObj;
    }

    /// <summary>
    /// Always creates exactly two items, offset by half of itemSpace on either side of the midpoint
    /// along the link. With the origin to (10,0,0) and itemSpace 2, they are placed at x=6 (index
    /// 0, nearer the target) and x=4 (index 1). It returns null when the target is unassigned.
    /// </summary>
    List<GameObject> generateItem(Transform targetNode, int NumberOfItem, general.Mode itemMode1, general.Mode itemMode2)
    {
        if (targetNode == null)
        {
            return null;
        }

        Vector3 pos1 = this.transform.position;
        Vector3 diff = targetNode.position - pos1;
        Vector3 heading = diff.normalized;
        Quaternion rotation = Quaternion.LookRotation(heading, Vector3.up);
        Vector3 pos2_1 = pos1 + diff / 2 + heading * itemSpace / 2 + itemHeight * Vector3.up;
        Vector3 pos2_2 = pos1 + diff / 2 - heading * itemSpace / 2 + itemHeight * Vector3.up;

        GameObject itemObj_1 = Instantiate(item, pos2_1, rotation);
        GameObject itemObj_2 = Instantiate(item, pos2_2, rotation);
        item item_1 = itemObj_1.GetComponent<item>();
        item item_2 = itemObj_2.GetComponent<item>();
        item_1.character = character;
        item_2.character = character;
        item_1.setNode(this.transform, targetNode);
        item_2.setNode(this.transform, targetNode);
        if (allowItemMode)
        {
            item_1.mode = itemMode1;
            item_2.mode = itemMode2;
        }

        List<GameObject> items = new List<GameObject>();
        items.Add(itemObj_1);
        items.Add(itemObj_2);

        return items;
    }

    /// <summary>
    /// The bridge geometry comes from the buildBridge component on this object, built between the
    /// two node positions. The bridge component then records both ends, the character and the
    /// destroyed-bridge prefab.
    /// </summary>
    GameObject generateBridge(Transform node1, Transform node2, general.Mode bridgeMode = general.Mode.Red)
    {
        //generate bridge
        Vector3 distance = node1.position - node2.position;
        Vector3 heading = distance.normalized;
        Vector3 pos = (node1.position + node2.position) / 2 + bridgeHeight * new Vector3(0, 1, 0);

        Quaternion rotation = Quaternion.LookRotation(heading, Vector3.up);

        // These are assigned before build is called, so the values are in place when the bridge is
        // built.
        GetComponent<buildBridge>().nodeRadius = nodeRadius;
        GetComponent<buildBridge>().bridgeOffset = bridgeHeight;
        GameObject bridgeObj = GetComponent<buildBridge>().build(node1.position, node2.position);
        bridgeObj.GetComponent<bridge>().from = node1;
        bridgeObj.GetComponent<bridge>().to = node2;
        bridgeObj.GetComponent<bridge>().character = character;
        // Here `distance` is the local node1-minus-node2 vector, not the arrow offset field. For
        // nodes 10 apart with nodeRadius 1, radius is 10/2-1 = 4 and bridgeLength is 10-2 = 8, the
        // span outside both node radii.
        bridgeObj.GetComponent<bridge>().radius = distance.magnitude / 2 - nodeRadius;
        bridgeObj.GetComponent<bridge>().bridgeLength = Vector3.Distance(node1.position, node2.position) - nodeRadius * 2;
        bridgeObj.GetComponent<bridge>().destroyedBridge = destroyedBridge;
        if (allowBridgeMode)
        {
            bridgeObj.GetComponent<bridge>().mode = bridgeMode;
        }

        return bridgeObj;
    }

    /// <summary>
    /// In fixed mode, this returns the two item fields of the first target that matches, either of
    /// which may be null, or an empty list when no target matches. In endless mode, it collects
    /// active items linking this node and the target in either direction. It adds a null when none
    /// are found, then always appends one more null. One match therefore gives [item, null], and
    /// none gives [null, null].
    /// </summary>
    public List<GameObject> itemEnquiry(Transform targetNode)
    {
        List<GameObject> item = new List<GameObject>();

        if (character.GetComponent<general>().Endless)
        {
            foreach (List<GameObject> row in objectList_endless)
            {
                GameObject currentItem = row[1];
                // Destroyed items compare equal to null in Unity and are skipped, as are inactive
                // ones.
                if (currentItem == null) continue;
                if (!currentItem.activeSelf) continue;
                if ((currentItem.GetComponent<item>().node1 == this.transform && currentItem.GetComponent<item>().node2 == targetNode) || (currentItem.GetComponent<item>().node2 == this.transform && currentItem.GetComponent<item>().node1 == targetNode))
                {
                    item.Add(row[1]);
                }
            }

            if (item.Count < 1)
            {
                item.Add(null);
            }

            item.Add(null);

            return item;
        }

        if (targetNode == targetNode1)
        {
            item.Add(item1_node1);
            item.Add(item2_node1);
        }
        else if (targetNode == targetNode2)
        {
            item.Add(item1_node2);
            item.Add(item2_node2);
        }
        else if (targetNode == targetNode3)
        {
            item.Add(item1_node3);
            item.Add(item2_node3);
        }
        else if (targetNode == targetNode4)
        {
            item.Add(item1_node4);
            item.Add(item2_node4);
        }
        else if (targetNode == targetNode5)
        {
            item.Add(item1_node5);
            item.Add(item2_node5);
        }
        else if (targetNode == targetNode6)
        {
            item.Add(item1_node6);
            item.Add(item2_node6);
        }

        return item;
    }

    /// <summary>
    /// In endless mode, only the bridge's to end is compared; rows added by the build methods here
    /// always use this node as the from end. In fixed mode, it returns the bridge field of the
    /// first matching target, which is null when that link's needBridge was false.
    /// </summary>
    public GameObject bridgeEnquiry(Transform targetNode)
    {
        if (character.GetComponent<general>().Endless)
        {
            foreach (List<GameObject> row in objectList_endless)
            {
                GameObject currentBridge = row[0];
                if (currentBridge == null) continue;
                if (currentBridge.GetComponent<bridge>().to == targetNode)
                {
                    return currentBridge;
                }
            }

            return null;
        }

        if (targetNode == targetNode1)
        {
            return bridge1;
        }
        else if (targetNode == targetNode2)
        {
            return bridge2;
        }
        else if (targetNode == targetNode3)
        {
            return bridge3;
        }
        else if (targetNode == targetNode4)
        {
            return bridge4;
        }
        else if (targetNode == targetNode5)
        {
            return bridge5;
        }
        else if (targetNode == targetNode6)
        {
            return bridge6;
        }

        return null;
    }

    /// <summary>
    /// Links this node to nodeList[nodeNumber + 1] with a Red bridge and a Red item. The label is n
    /// - n/5 with integer division; for example, n=7 gives 7-1 = 6, so the objects are named
    /// "Bridge6" and "Item6". This needs a valid nodeNumber, and the index must be inside nodeList.
    /// </summary>
    public List<GameObject> buildVertical(List<Transform> nodeList)
    {
        List<GameObject> row = new List<GameObject>();
        GameObject vertical_bridge = generateBridge(this.transform, nodeList[nodeNumber + 1], general.Mode.Red);
        GameObject vertical_item = generateItem(nodeList[nodeNumber + 1], general.Mode.Red);
        int H_number = nodeNumber - Mathf.FloorToInt(nodeNumber / 5);
        vertical_bridge.name = "Bridge" + H_number.ToString();
        vertical_item.name = "Item" + H_number.ToString();
        row.Add(vertical_bridge);
        row.Add(vertical_item);
        objectList_endless.Add(row);

        return row;
    }

    /// <summary>
    /// Links this node to nodeList[nodeNumber + 5] and labels both objects n+20; for example, n=7
    /// gives "Bridge27" and "Item27".
    /// </summary>
    public List<GameObject> buildHorizontal(List<Transform> nodeList)
    {
        List<GameObject> row = new List<GameObject>();
        GameObject vertical_bridge = generateBridge(this.transform, nodeList[nodeNumber + 5], general.Mode.Red);
        GameObject vertical_item = generateItem(nodeList[nodeNumber + 5], general.Mode.Red);
        int V_number = nodeNumber + 20;
        vertical_bridge.name = "Bridge" + V_number.ToString();
        vertical_item.name = "Item" + V_number.ToString();
        row.Add(vertical_bridge);
        row.Add(vertical_item);
        objectList_endless.Add(row);

        return row;
    }

    /// <summary>
    /// Links this node to nodeList[nodeNumber + 6] and labels both objects n + 56 - n/5; for
    /// example, n=7 gives 7+56-1 = 62.
    /// </summary>
    public List<GameObject> buildRightDiagonal(List<Transform> nodeList)
    {
        List<GameObject> row = new List<GameObject>();
        GameObject right_bridge = generateBridge(this.transform, nodeList[nodeNumber + 6], general.Mode.Red);
        GameObject right_item = generateItem(nodeList[nodeNumber + 6], general.Mode.Red);
        int RD_number = nodeNumber + 56 - Mathf.FloorToInt(nodeNumber / 5);
        right_bridge.name = "Bridge" + RD_number.ToString();
        right_item.name = "Item" + RD_number.ToString();
        row.Add(right_bridge);
        row.Add(right_item);
        objectList_endless.Add(row);

        return row;
    }

    /// <summary>
    /// Links this node to nodeList[nodeNumber - 4] and labels both objects n + 35 - (n-5)/5 with
    /// integer division. For example, n=7 gives 42 and n=12 gives 46. For n below 5, nodeNumber - 4
    /// is below 1, so the index must still fall inside nodeList.
    /// </summary>
    public List<GameObject> buildLeftDiagonal(List<Transform> nodeList)
    {
        List<GameObject> row = new List<GameObject>();
        GameObject left_bridge = generateBridge(this.transform, nodeList[nodeNumber - 4], general.Mode.Red);
        GameObject left_item = generateItem(nodeList[nodeNumber - 4], general.Mode.Red);
        int LD_number = nodeNumber + 40 - 5 - Mathf.FloorToInt((nodeNumber - 5) / 5);
        left_bridge.name = "Bridge" + LD_number.ToString();
        left_item.name = "Item" + LD_number.ToString();
        row.Add(left_bridge);
        row.Add(left_item);
        objectList_endless.Add(row);

        return row;
    }

    /// <summary>
    /// Uses the same placement as generateArrow but carries a single item with item2 cleared, and
    /// records the arrow in arrows_endless.
    /// </summary>
    public GameObject generateArrow_Endless(Transform targetNode, int itemNumber, GameObject item)
    {
        Vector3 pos1 = this.transform.position;
        Vector3 diff = targetNode.position - pos1;
        Vector3 heading = diff.normalized;
        Vector3 pos2 = pos1 + distance * heading + height * new Vector3(0, 1, 0);

        Quaternion rotation = Quaternion.LookRotation(heading, Vector3.up);

        GameObject arrowObj = Instantiate(arrow, pos2, arrow.transform.rotation * rotation);
        arrowObj.GetComponent<arrow>().character = character;
        arrowObj.GetComponent<arrow>().canvas = canvas;
        arrowObj.GetComponent<arrow>().from = this.transform;
        arrowObj.GetComponent<arrow>().to = targetNode.transform;
        arrowObj.GetComponent<arrow>().itemNumber = itemNumber;
        arrowObj.GetComponent<arrow>().item1 = item;
        arrowObj.GetComponent<arrow>().item2 = null;
        arrows_endless.Add(arrowObj);

        return arrowObj;
    }
}
