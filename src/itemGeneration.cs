/*
 * In Start, spawns item prefab instances floating above the midpoint between this object and each
 * of up to three target nodes. A count of 0 spawns nothing, 1 spawns one instance at the midpoint,
 * and any larger count spawns two instances spaced along the link. Each instance faces the target,
 * is given the character, and receives this object and the target through setNode; the spawned
 * objects are kept in the private fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class itemGeneration : MonoBehaviour
{
    public float itemHeight = 34f;
    public float itemSpace = 5f;
    public Transform targetNode1;
    public Transform targetNode2;
    public Transform targetNode3;
    
    public int numberOfItem1 = 1;
    public int numberOfItem2 = 2;
    public int numberOfItem3 = 1;


    public Transform character;
    public GameObject item;
    private GameObject item1_node1;
    private GameObject item2_node1;
    private GameObject item1_node2;
    private GameObject item2_node2;
    private GameObject item1_node3;
    private GameObject item2_node3;

    // Start is called before the first frame update
    void Start()
    {
        // Counts above 2 still yield exactly two items, because the list overload always builds
        // two.
        switch (numberOfItem1)
        {
            case 0 :
                break;
            case 1 :
                item1_node1 = generateItem(targetNode1);
                break;
            default :
                List<GameObject> items1 = generateItem(targetNode1, numberOfItem1);
                // The null-conditional covers a missing target, for which the overload returns
                // null and both fields stay null.
                item1_node1 = items1?[0];
                item2_node1 = items1?[1];
                break;
        }

        switch (numberOfItem2)
        {
            case 0 :
                break;
            case 1 :
                item1_node2 = generateItem(targetNode2);
                break;
            default :
                List<GameObject> items2 = generateItem(targetNode2, numberOfItem2);
                item1_node2 = items2?[0];
                item2_node2 = items2?[1];
                break;
        }

        switch (numberOfItem3)
        {
            case 0 :
                break;
            case 1 :
                item1_node3 = generateItem(targetNode3);
                break;
            default :
                List<GameObject> items3 = generateItem(targetNode3, numberOfItem3);
                item1_node3 = items3?[0];
                item2_node3 = items3?[1];
                break;
        }   
    }

    GameObject generateItem(Transform targetNode)
    {
        // A missing target skips spawning instead of reading a position from it.
        if (targetNode == null)
        {
            return null;
        }

        Vector3 startPos = transform.position; // node1
        Vector3 endPos = targetNode.position; // node2

        Vector3 direction = endPos - startPos;
        // Items face from this object toward the target, kept upright by Vector3.up.
        Quaternion cubeRotation = Quaternion.LookRotation(direction.normalized, Vector3.up);

        // Example: this object at (0,0,0), target at (10,0,0) and itemHeight 34 put the item at
        // (5,34,0).
        Vector3 cubePosition = startPos + direction / 2 + itemHeight * Vector3.up;

        // create item object (red or blue)
        GameObject curItem = Instantiate(item, cubePosition, cubeRotation);

        // pass the character to the item
        curItem.GetComponent<item>().character = character;

        // Passes this object and the target, so the item knows both ends of the link it floats
        // over.
        curItem.GetComponent<item>().setNode(transform, targetNode);

        return curItem;
    }
    
    List<GameObject> generateItem(Transform targetNode, int NumberOfItem)
    {
        if (targetNode == null)
        {
            return null;
        }

        Vector3 startPos = transform.position; // node1
        Vector3 endPos = targetNode.position; // node2

        Vector3 direction = endPos - startPos;
        Vector3 directionNormalized = direction.normalized;
        Quaternion cubeRotation = Quaternion.LookRotation(directionNormalized, Vector3.up);

        // The pair straddles the midpoint by itemSpace / 2 each way: with the example above and
        // itemSpace 5 they sit at x 7.5 and x 2.5, both at height 34.
        Vector3 cubePosition1 = startPos + direction / 2 + directionNormalized * itemSpace / 2 + itemHeight * Vector3.up;
        Vector3 cubePosition2 = startPos + direction / 2 - directionNormalized * itemSpace / 2 + itemHeight * Vector3.up;

        // create item object (red or blue)
        GameObject curItem1 = Instantiate(item, cubePosition1, cubeRotation);
        GameObject curItem2 = Instantiate(item, cubePosition2, cubeRotation);

        // pass the character to the item
        curItem1.GetComponent<item>().character = character;
        curItem2.GetComponent<item>().character = character;

        curItem1.GetComponent<item>().setNode(transform, targetNode);
        curItem2.GetComponent<item>().setNode(transform, targetNode);
        
        // Index 0 holds the item nearer the target and index 1 the one nearer this object.
        List<GameObject> items = new List<GameObject>();
        items.Add(curItem1);
        items.Add(curItem2);
        
        return items;
    }
}
