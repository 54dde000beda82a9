/*
 * Links towers into teleport groups that share a group string. When the player stands on a portal
 * and holds E, the game pauses, the portal menu opens and every portal in the group is
 * highlighted. While the menu is open, a left click on a tower in the same group moves the player
 * onto it. That click, the cancel button or Escape each unpause the game, close the menu and
 * restore the tags. The portalMenuOn flag carries this state across frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortalScript : MonoBehaviour {
    GameObject player;
    public Image nameTag;
    /// <summary>
    /// Captured once in Start. It restores this portal's tag and the tag of every member of its
    /// group.
    /// </summary>
    Color nameTagcolor;
    public GameObject portalMenu;
    public Button cancelButtonInPortalMenu;
    public GameObject TopUI;
    public string portalGroup;
    private bool portalMenuOn;
    public void cancelButtonOnClick()
    {
        Time.timeScale = 1;
        portalMenu.SetActive(false);
        TopUI.SetActive(true);
        changeColorReverse();
        portalMenuOn = false;
    }

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        nameTagcolor = nameTag.GetComponent<Image>().color;
        portalMenu.SetActive(false);
        cancelButtonInPortalMenu.onClick.AddListener(cancelButtonOnClick);
        portalMenuOn = false;
    }
    public void OnCollisionEnter(Collision collision)
    {
        nameTag.GetComponent<Image>().color = new Color(1f, 1f, 0f);
    }
    public void OnCollisionExit(Collision collision)
    {
        nameTag.GetComponent<Image>().color = nameTagcolor;
    }

    // Update is called once per frame
    void Update () {
        // Update keeps running while Time.timeScale is 0, so the teleport click and Escape still
        // work after the menu has paused the game.
        Portal();
        if (Input.GetKeyDown(KeyCode.Escape) && portalMenuOn)
        {
           
                Time.timeScale = 1;
                changeColorReverse();
                portalMenuOn = false;
                portalMenu.SetActive(false);
                TopUI.SetActive(true);
            
            
        }
    }

    //change color in other portals to indicate to player 
    //where he will be teleported to
    public void changeColor()
    {
        PortalScript[] towerObject = FindObjectsOfType<PortalScript>();
        for (int i = 0; i < towerObject.Length; i++)
        {
            if (towerObject[i].getPortalGroup() == portalGroup)
            {
                // Each group member, this portal included, has the first Image in its hierarchy
                // turned yellow.
                towerObject[i].GetComponentInChildren<Image>().color = new Color(1f, 1f, 0f);
            }
            
        }
       
    }

    //change back color in other portal after go to the portal
    public void changeColorReverse()
    {
        PortalScript[] towerObject = FindObjectsOfType<PortalScript>();
        for (int i = 0; i < towerObject.Length; i++)
        {
            if (towerObject[i].getPortalGroup() == portalGroup)
            {
                // Every member gets this portal's saved colour, not its own.
                towerObject[i].GetComponentInChildren<Image>().color = nameTagcolor;
            }

        }
    }

    public string getPortalGroup()
    {

        return portalGroup;
    }

    public void OnCollisionStay(Collision collision)
    {
        if(collision.gameObject == player)
        {
            if (Input.GetKey(KeyCode.E))
            {
                Time.timeScale = 0;
                portalMenu.SetActive(true);
                TopUI.SetActive(false);
                portalMenuOn = true;
                changeColor();
            }
        }

        // Runs for any colliding object, not only the player, and keeps the tag yellow while
        // contact lasts. OnCollisionExit restores the colour.
        nameTag.GetComponent<Image>().color = new Color(1f, 1f, 0f);
    }

    public void Portal()
    {
        //left click to teleport to other color highlighted portal
        if (portalMenuOn == true)
        {
           
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 1000))
            {   
                GameObject hitObject = (hit.collider.gameObject);
                if ((hitObject.tag == "tower")&&(hitObject.GetComponent<PortalScript>()!=null) && (hitObject.GetComponent<PortalScript>().getPortalGroup() == portalGroup))
                {
                    // The player lands 2 units above the target tower's pivot, so a tower at (6,
                    // 0, 3) gives (6, 2, 3). This portal matches its own group, so clicking it
                    // places the player above it again.
                    player.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y+2, hit.collider.transform.position.z);
                    Time.timeScale = 1;
                    portalMenu.SetActive(false);
                    TopUI.SetActive(true);
                    changeColorReverse();
                    portalMenuOn = false;
                }

            }
        }
    }
}
