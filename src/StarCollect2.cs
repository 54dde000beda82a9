/*
 * Records every object tagged "star" at Start. Each frame it destroys and counts any listed star
 * within 2 units of this object and reports each pickup to NumberOfStarCollected. AllStarCollect
 * becomes true once its own count equals the number found at Start.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StarCollect2 : MonoBehaviour
{
    private List<GameObject> stars = new List<GameObject>();
    private int StarToCollect;
    private int StarCollected;
    // Start is called before the first frame update
    void Start()
    {
        StarCollected = 0;
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            stars.Add(star);
        }
        StarToCollect = stars.Count;
    }

    // Update is called once per frame
    void Update()
    {

        foreach (GameObject star in stars.ToList())
        {
            if (star != null)
            {
                if (Vector3.Distance(star.transform.position, transform.position) < 2)
                {
                    Destroy(star);
                    stars.Remove(star);
                    StarCollected++;
                    NumberOfStarCollected.updateNumber();
                }
            }
        }
    }

    public bool AllStarCollect()
    {
        // If no stars were tagged at Start, both values are 0 and this is true from the first
        // frame.
        if (StarCollected == StarToCollect)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
