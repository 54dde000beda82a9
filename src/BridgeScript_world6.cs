using UnityEngine;

public class BridgeScript_world6 : MonoBehaviour
{
    //type of the bridge
    public string bridgeType;
    //player
    private GameObject player;
    //to copy original color (because the color gets changed when hit)
    private Color oldColor;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if (bridgeType == "blue")
        {
            Color colorTemp = new Color(3f / 255f, 3f / 255f, 200.000f / 255f, 0.3f);
            oldColor = colorTemp;
            this.GetComponent<MeshRenderer>().material.SetColor("_Color", colorTemp);
        }
        else if (bridgeType == "red")
        {
            Color colorTemp = new Color(200.000f / 255f, 3f / 255f, 3f / 255f, 0.3f);
            oldColor = colorTemp;
            this.GetComponent<MeshRenderer>().material.SetColor("_Color", colorTemp);
        }
        else
        {
            Color colorTemp = new Color(3f / 255f, 220.000f / 255f, 3f / 255f, 0.3f);
            oldColor = colorTemp;
            this.GetComponent<MeshRenderer>().material.SetColor("_Color", colorTemp);
        }

        //for the first time to cross the bridge when player's mode is the same as the type of the bridge 
        //(it is not visible for the first time and the player can cross the bridge to recover the bridges' colours)
        gameObject.GetComponent<BoxCollider>().isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        //if player cross the bridge (means the bridge trigger off)
        if (collision.gameObject == player)
        {
            //the type of the bridge and player mode are different
            if ((ModeDisplay_world6.getMode() == "blue" && bridgeType == "red") || (ModeDisplay_world6.getMode() == "red" && bridgeType == "blue"))
            {
                gameObject.GetComponent<BoxCollider>().isTrigger = true; //pass through the bridge will not set back to original because the bridge is always visible
            }
            else
            {
                gameObject.GetComponent<BoxCollider>().isTrigger = false; //pass through the bridge will set back to original that is when the bridge switches from invisible to visible
            }

            //let the player to pass through the bridge and then switch back to original condition
            Invoke("Trigger", 1f);
        }
    }

    private void OnCollisionExit(Collision other)
    {
        //for player with invivisble mode when entering blue bridge zone
        if (!(ModeDisplay_world6.getMode() == "blue" && bridgeType == "red"))
        {
            //for player with invivisble mode when entering red bridge zone
            if (!(ModeDisplay_world6.getMode() == "red" && bridgeType == "blue"))
            {
                //for the player entering the zone, will trigger the bridge to be visible 
                //and calling Destroy method to destory the bridge after player picks the star
                if (other.gameObject == player)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    public void Trigger() {
        //set back to original
        gameObject.GetComponent<BoxCollider>().isTrigger = false;
    }

    public void bridgeOnClick()
    {
        //change color when player click on the tower (rotate))
        Color colorTemp = new Color(oldColor.r, 100f / 255f, 30f / 255f, 0.3f); //red, green, blue, opacity
        this.GetComponent<MeshRenderer>().material.SetColor("_Color", colorTemp);
    }

    public void bridgeNotClick()
    {
        //set back to original color when player finish rotating the tower
        Color colorTemp = new Color(oldColor.r, oldColor.g, oldColor.b, 0.3f);
        this.GetComponent<MeshRenderer>().material.SetColor("_Color", colorTemp);
    }
}
