/*
 * Each frame, checks the player's distance to two arrow transforms. Within notificationRange of
 * one, it records that arrow in curArrow, calls notify, and calls buildBridge when E is pressed.
 */
using UnityEngine;

public class buildNotification : MonoBehaviour
{
    public Transform player, arrow1, arrow2;

    public float notificationRange = 1.5f;

    int curArrow = -1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 diff1, diff2;

        diff1 = player.position - arrow1.position;
        diff2 = player.position - arrow2.position;

        if (diff1.magnitude <= notificationRange)
        {
            curArrow = 1;
            notify();
            if (Input.GetKeyDown(KeyCode.E))
            {
                buildBridge();
            }
        }

        // This is checked after arrow 1, so when both arrows are in range curArrow ends at 2 and
        // one E press calls buildBridge twice.
        if (diff2.magnitude <= notificationRange)
        {
            curArrow = 2;
            notify();
            if (Input.GetKeyDown(KeyCode.E))
            {
                buildBridge();
            }
        }
    }

    void notify()
    {

    }

    void buildBridge()
    {
        var a = arrow1.GetComponent<arrow>();
    }
}
