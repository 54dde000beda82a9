/*
 * Collects stars near this object. Start gathers every object tagged "star". Each frame, any
 * listed star still alive within 5 units is destroyed, dropped from the list and counted through
 * numberofstardisplay.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StarCollect : MonoBehaviour
{
    public List<GameObject> stars = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            stars.Add(star);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // ToList iterates over a copy, so removing from stars inside the loop does not break the
        // enumeration.
        foreach(GameObject star in stars.ToList())
        {
            if (star != null)
            {
                if (Vector3.Distance(star.transform.position,transform.position)<5)
                {
                    Destroy(star);
                    stars.Remove(star);
                    numberofstardisplay.updateNumber();
                }
            }
        }
    }
}
