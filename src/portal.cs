/*
 * Lets a trigger volume act as a portal. Any collider entering it opens the map, freezes the
 * player's movement and look scripts, and spawns a portal menu that receives this portal and the
 * manager's portal list. The menu later calls teleport with a chosen target, or resume to cancel.
 * Both paths restore control and ask the manager to close the map, recolor the portals and show
 * them again.
 */
using UnityEngine;
using TMPro;

public class portal : MonoBehaviour
{

    public Camera mapCamera;
    public GameObject portalMenuObject;
    public Canvas canvas;
    public GameObject minimap;
    public Transform character;
    public GameObject portalMenu;
    public Vector3 forward;
    public mapManager manager;

    /// <summary>
    /// Portals sharing a number form one group; the dropdown offers only portals whose number
    /// matches the entered one.
    /// </summary>
    public int groupNumber = -1;  //-1 means no groupNumber

    // Start is called before the first frame update
    void Start()
    {
        forward = transform.forward;
        character = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        openSelectionMap();
    }

    void openSelectionMap()
    {
        manager = GameObject.Find("Game Manager").GetComponent<mapManager>();
        manager.openMap();
        disableControl();
        resetAnimation();
        portalMenu = Instantiate(portalMenuObject, canvas.transform);
        portalMenu.GetComponent<portalInfo>().curPortal = this.transform;
        portalMenu.GetComponent<portalInfo>().portalList = manager.getPortals();
        manager.portalMenuExist = true;
        manager.hidePortals(groupNumber);
    }


    public void teleport(Transform targetPortal) {
      // The player lands one unit in front of the target portal, facing the same way it does.
      character.position = targetPortal.position + targetPortal.forward;
      character.forward = targetPortal.forward;
      resume(false);
    }

    public void resume(bool noTeleport = true) {
      if (portalMenu != null) { 
      Destroy (portalMenu); // delete the portal menu
      }
      if (noTeleport) {
        // Without a teleport, the player is set one unit against this portal's forward and turned
        // to face that way.
        character.position = transform.position - transform.forward;
        character.forward = transform.forward * -1;
      }
    
      enableControl();
      manager.closeMap(); // close the map
      manager.recolorPortals();
      manager.showPortals();
      manager.portalMenuExist = false;
    }

    void disableControl() {
      character.GetComponent<PlayerMovement>().enabled = false;
      // The look script is expected on the player's first child.
      character.transform.GetChild(0).GetComponent<MouseControl>().enabled = false;
    }

    void enableControl() {
      character.GetComponent<PlayerMovement>().enabled = true;
      character.transform.GetChild(0).GetComponent<MouseControl>().enabled = true;
    }

    void resetAnimation() {
      Transform character = this.character.Find("character");

      if (character)
      {
        character.GetComponent<Animator>().SetBool("isWalking", false);
      }
    }
}
