/*
 * Locks a bridge until one or two named stages are marked finished in PlayerPrefs, and explains
 * why when it is clicked. Start reads both results once and fades a locked bridge. It also turns
 * the box collider into a trigger, and that trigger flag is the only lock state the click check
 * reads later. A left click on the locked bridge while the selection menu is hidden pauses time
 * and raises one of two flags. OnGUI draws the matching window until its OK button clears the
 * flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BridgeConnectWorld : MonoBehaviour
{
    public String stageName;
    public String stageName2;

    /// <summary>
    /// Colour taken from the material in Start; the faded copy keeps its RGB and sets alpha to 0.3.
    /// </summary>
    Color oldColor;

    bool showPopUp;
    bool showPopUp2;

    public GameObject SelectionMenu;

    void OnGUI()
    {
        if (showPopUp)
        {
            // The 300 by 250 window starts 150 left of and 75 above screen centre; at 1920 by 1080
            // its corner is (810, 465).
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI, "Tips");
        }

        if (showPopUp2)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI2, "Tips");
        }

    }


    void ShowGUI(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You need to finish " + stageName + " to activate this bridge.");

        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp = false;
            Time.timeScale = 1f;
        }
    }

    void ShowGUI2(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You need to finish " + stageName + " and " + stageName2 + " to activate this bridge.");

        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp2 = false;
            Time.timeScale = 1f;
        }
    }

    void Start()
    {
        oldColor = GetComponent<MeshRenderer>().material.color;
        // GetInt gives 0 for a key never stored, so a stage with no saved result counts as
        // unfinished.
        int result = PlayerPrefs.GetInt(stageName);
        int result2 = PlayerPrefs.GetInt(stageName2);

        // With no second stage named, only the first must be finished; otherwise either unfinished
        // stage keeps the bridge locked.
        if (stageName2 == "")
        {
            if (result == 0)
            {
                Color hintColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0.3f);

                GetComponent<MeshRenderer>().material.SetColor("_Color", hintColor);
                // A trigger collider no longer blocks physical contact, and popupMessage treats
                // this flag as locked.
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
            }
        }
        else
        {
            if (result == 0 || result2 == 0)
            {
                Color hintColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0.3f);

                GetComponent<MeshRenderer>().material.SetColor("_Color", hintColor);
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
            }
        }
    }
    void Update()
    {
        popupMessage();
    }

    void popupMessage()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Input.GetMouseButtonDown(0))
        {
            // The ray reaches 1000 units, and only a hit on this bridge's own collider counts.
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    if (gameObject.GetComponent<BoxCollider>().isTrigger && SelectionMenu.activeSelf == false)
                    {
                        if (stageName2 == "")
                        {
                            showPopUp = true;
                            // Time scale 0 pauses play while the window shows; the OK handler sets
                            // it back to 1.
                            Time.timeScale = 0f;
                        }
                        else
                        {
                            showPopUp2 = true;
                            Time.timeScale = 0f;
                        }
                    }
                    
                }
            }
        }
    }

}
