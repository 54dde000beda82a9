/*
 * Replaces a built bridge with broken wood pieces once the character has left it, and manages its
 * end walls and emission tint. Start copies bridge settings from the character's general
 * component. Once bridgeWallTrigger sets leaveBridge, each Update compares the character's
 * previous and current nodes with this bridge's from and to ends. On a match, destroyBridge spawns
 * broken copies of every wood piece, pushes nearby rigidbodies outward and destroys the bridge.
 * bridgeTrigger calls setUpWall when the player enters, and the two color methods tint every piece
 * by mode.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

public class bridge : MonoBehaviour
{
    public float radius = 8.5f;

    public float explosionForce = 50;

    public GameObject destroyedBridge;

    public general.Mode mode;

    public Transform character;
    public Transform from;
    public Transform to;
    public bool isBuilt = false;
    /// <summary>
    /// Start fills these from the character's general component, and curBridgeLength starts equal
    /// to originalBridgeLength.
    /// </summary>
    float originalBridgeLength, multiplier = 0.8590512f, nodeRadius, curBridgeLength, bridgeHeight;
    public bool onBridge = false;
    public bool leaveBridge = false;
    public float bridgeLength;

    public List<GameObject> brokenWoodParts;

    bool endless = false;

    // Start is called before the first frame update
    void Start()
    {
        nodeRadius = character.GetComponent<general>().nodeRadius;
        originalBridgeLength = character.GetComponent<general>().originalBridgeLength;
        curBridgeLength = originalBridgeLength;
        bridgeHeight = character.GetComponent<general>().bridgeHeight;
    }

    // Update is called once per frame
    void Update()
    {
        // The character's general component supplies the node it is on and the one before it; both
        // destroy checks below compare these with this bridge's from and to ends.
        Transform currentNode = character.GetComponent<general>().currentNode;
        Transform previousNode = character.GetComponent<general>().previousNode;

        if (leaveBridge)
        {
            // Crossing case: the last step went from one end node to the other, in either
            // direction.
            if ((previousNode == from && currentNode == to) || (previousNode == to && currentNode == from))
            {
                destroyBridge();
            }
        }
            
        if (leaveBridge)
        {
            // Same-end case: both recorded nodes are the same end node of this bridge.
            if ((previousNode == to && currentNode == to) || (previousNode == from && currentNode == from))
            {

                destroyBridge();
            }
        }
    }

    void destroyBridge()
    {
        //Logic: Instaniate wood parts that are destory + explode

        GameObject brokenBridge = new GameObject("Broken Bridge");

        brokenBridge.transform.position = transform.position;
        brokenBridge.transform.rotation = transform.rotation;

        // Each child of Main Body is a wood piece. The ninth character of its name is read as a
        // digit counted from 1, so '3' picks brokenWoodParts[2]. A name shorter than nine
        // characters throws, and a digit past the list's count is out of range.
        Transform mainBody = transform.Find("Main Body");

        foreach(Transform child in mainBody.transform)
        {
            string name = child.name;
            int index = name[8] - '1';

            GameObject part = Instantiate(brokenWoodParts[index], child.transform.position, child.transform.rotation);

            part.transform.localScale = child.transform.localScale;
            // Parts go under a separate object so they outlive the Destroy call at the end; the
            // added brokenBridge component removes that whole object after its destroyTime.
            part.transform.parent = brokenBridge.transform;
        }

        //Add script that removes the broken parts after a while
        brokenBridge.AddComponent<brokenBridge>();

        //Add explosion force to nearby rigidbodies
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);

        foreach (Collider collider in colliders)
        {
            Rigidbody rb = collider.GetComponent<Rigidbody>();
            // Only colliders with a Rigidbody get force. The centre sits radius/3 below the
            // bridge, so pieces are thrown upward and outward: with radius 8.5 and force 50, the
            // centre is about 2.83 units down and the applied force is 25.
            if (rb != null)
                rb.AddExplosionForce(explosionForce / 2, (transform.position - new Vector3(0, radius/3, 0)), radius);
        }
        Destroy(gameObject);
    }

    public void setUpWall()
    {
        Transform wallA = transform.Find("WallA");
        Transform wallB = transform.Find("WallB");

        // Both end walls become solid colliders, then the one farther from the character is turned
        // into a trigger. The near side then blocks, while the far side can be walked through and
        // reports its OnTriggerExit to bridgeWallTrigger.
        Transform closerWall = findCloserWall(wallA, wallB);

        wallA.GetComponent<Collider>().enabled = true;
        wallB.GetComponent<Collider>().enabled = true;

        if (closerWall == wallA)
            wallB.GetComponent<Collider>().isTrigger = true;
        else
            wallA.GetComponent<Collider>().isTrigger = true;
    }

    Transform findCloserWall(Transform wallA, Transform wallB)
    {
        // Distances use only x and z, so height differences are ignored; on a tie wallB is
        // returned.
        float distToA = (Vector3.Distance(new Vector3(character.position.x, 0, character.position.z), new Vector3(wallA.position.x, 0, wallA.position.z)));
        float distToB = (Vector3.Distance(new Vector3(character.position.x, 0, character.position.z), new Vector3(wallB.position.x, 0, wallB.position.z)));

        if (distToA < distToB)
            return wallA;
        else
            return wallB;
    }

    public void initializeModeColor()
    {

        // Nothing is recolored unless the character's general component allows bridge mode.
        if (!character.GetComponent<general>().allowBridgeMode)
            return;

        // Child 0 is Main Body, the first child buildBridge attaches. Reading .material gives each
        // renderer its own material instance, so pieces are tinted independently.
        Transform mainBody = transform.GetChild(0);

        // Red and Blue get their own bright emission tints, and every other mode falls to the
        // green branch.
        if (mode == general.Mode.Red)
        {
            
            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1f, 0.157f, 0.157f, 1));
            }
                                       

        } else if(mode == general.Mode.Blue)
        {
            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.157f, 0.314f, 1f, 1));
            }
                                       
        } else
        {
            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.157f, 1f, 0.314f, 1));
            }
                           
        }
    }


public void updateModeColor()
    {
        if (!character.GetComponent<general>().allowBridgeMode)
            return;

        Transform mainBody = transform.GetChild(0);

        // These are the same mode branches as initializeModeColor but with dimmer emission values;
        // red, for example, drops from (1, 0.157, 0.157) to (0.5, 0, 0).
        if (mode == general.Mode.Red)
        {

            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0.5f, 0, 0, 1));
            }


        }
        else if (mode == general.Mode.Blue)
        {
            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0, 0.25f, 0.5f, 1));
            }

        }
        else
        {
            foreach (Transform child in mainBody)
            {
                child.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                child.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(0f, 0.5f, 0f, 1));
            }

        }
    }
}
