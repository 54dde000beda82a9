/*
 * At start, spawns one unrotated copy of the box prefab heightOffset units above this object and
 * keeps the instance; Update does nothing.
 */
using UnityEngine;

public class boxGeneration : MonoBehaviour
{
    public float heightOffset = 32f;
    public Vector3 boxPosition;
    public GameObject box;
    private GameObject boxObject;

    void Start()
    {
        boxPosition = transform.position + Vector3.up*heightOffset;
        boxObject = Instantiate(box, boxPosition, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
