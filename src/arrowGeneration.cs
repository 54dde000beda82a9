/*
 * Spawns at start one arrow for each assigned target node, up to three, and wires each arrow to
 * the player, canvas and its from and to nodes.
 */
using UnityEngine;

public class arrowGeneration : MonoBehaviour
{
    public float nodeRadius=8.7f;
    public Transform player;
    public float distance=7f;
    public float height=36f;
    public Transform targetNode1;
    public Transform targetNode2;
    public Transform targetNode3;
    public GameObject arrow;
    public Canvas canvas;


    private GameObject arrow1;
    private GameObject arrow2;
    private GameObject arrow3;
    void Start()
    {
        if(targetNode1 !=null){
            arrow1=generateArrow(targetNode1);
        }
        if(targetNode2 !=null){
            arrow2=generateArrow(targetNode2);
        }
        if(targetNode3 !=null){
            arrow3=generateArrow(targetNode3);
        }
    }

     GameObject generateArrow(Transform targetNode){
        // Places the arrow distance units from this node along the unit vector toward the target,
        // then height units up; with 7 and 36 it sits 7 toward the target and 36 above.
        Vector3 spawnPos=transform.position + distance*(targetNode.transform.position-transform.position).normalized + height * new Vector3(0,1,0);
        Quaternion spawnRotation=Quaternion.LookRotation((targetNode.transform.position-transform.position).normalized,Vector3.up);
        GameObject arrow_t = GameObject.Instantiate(arrow, spawnPos, this.arrow.transform.rotation * spawnRotation);
        arrow_t.GetComponent<arrow>().character=player;
            arrow_t.GetComponent<arrow>().canvas=canvas;
            arrow_t.GetComponent<arrow>().from=transform;
            arrow_t.GetComponent<arrow>().to=targetNode.transform;

        return arrow_t;
        
    }
}
