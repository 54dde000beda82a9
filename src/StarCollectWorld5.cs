using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StarCollectWorld5 : MonoBehaviour
{
    private List<GameObject> stars = new List<GameObject>();
    private int StarToCollect;
    private int StarCollected;

    // Start is called before the first frame update
    void Start()
    {
        //initialize values
        StarCollected = 0;

        //add all the stars in the game into the list named stars
        foreach (var star in GameObject.FindGameObjectsWithTag("star"))
        {
            stars.Add(star);
        }

        //stars.Count == number of stars in the game
        StarToCollect = stars.Count;
    }

    // Update is called once per frame
    void Update()
    {
        //check star collect (collect one by one)
        starCollect();
    }

    public bool AllStarCollect()
    {
        if (StarCollected == StarToCollect)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //check the star is collected by the player
    public void starCollect()
    {
        foreach (GameObject star in stars.ToList())
        {
            if (star != null && Vector3.Distance(star.transform.position, transform.position) < 2)
            {
                if(star.GetComponent<StarScipt_World5>().getColorType() == ModeDisplay.getMode())
                {
                    Object.Destroy(star);
                    stars.Remove(star);
                    StarCollected++;

                    NumberOfStarCollected.updateNumber(); //update the number of star collected
                }
            }
        }
    }
}
