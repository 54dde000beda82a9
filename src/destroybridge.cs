/*
 * Added to each built bridge slab; it collects stars while the player stands on it and removes it
 * after the player leaves. Start lists every star-tagged object. Each contact step with the player
 * destroys any listed star within 2 units of the player and counts it in numberofstardisplay. When
 * contact ends, the slab is destroyed after 3 seconds and BuildingSystem.ColorToWhite is called
 * with its name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class destroybridge : MonoBehaviour
{
    GameObject player;

    public List<GameObject> stars = new List<GameObject>();
    public static int numofstar;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            stars.Add(star);
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject == player)
        {
            // The delay leaves the slab in place for 3 seconds after the player steps off.
            Destroy(gameObject, 3);
            BuildingSystem.ColorToWhite(name);
        }
    }

    public void OnCollisionStay(Collision other)
    {
        if (other.gameObject == player)
        {
            CollectStar(other);
        }
    }


    public void CollectStar(Collision other)
    {
        foreach (GameObject star in stars.ToList())
        {
            if (star != null)
            {
                if (Vector3.Distance(star.transform.position, other.transform.position) < 2)
                {
                    Destroy(star);
                    stars.Remove(star);
                    numberofstardisplay.updateNumber();
                }
            }
        }
    }
}
