/*
 * Handles what happens while the player touches a tower. Each contact step collects listed stars
 * within 5 units of the player, flips pushmode, runs Push with this tower's name when pushmode
 * turns true, and schedules gameClear 2 seconds later. Push moves a right-clicked star under the
 * mouse to the other tower of its link and counts the move in NumberOfPushDisplay. On a
 * goal-tagged tower, gameClear freezes time and shows a popup once the collected stars match
 * resourcesInStage's total; its OK button loads Stage selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class towerMechanic : MonoBehaviour
{
    public List<GameObject> stars = new List<GameObject>();
    GameObject player;
    Ray ray;
    RaycastHit hit;
    bool pushmode;

    private bool showPopUp;
    void OnGUI()
    {
        if (showPopUp)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI, "Congratulation");
        }

    }
    void ShowGUI(int windowID)
    {
        GUI.Label(new Rect(65, 40, 200, 30), "You have finished this stage.");
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp = false;
            SceneManager.LoadScene("Stage selection", LoadSceneMode.Single);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("star"))
            {
                stars.Add(star);
            }
        player = GameObject.FindGameObjectWithTag("Player");
        pushmode = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnCollisionStay(Collision other)
    {
        if (other.gameObject == player)
        {
            CollectStar(other);
            // Because the flag toggles on every contact step, Push runs on every second step while
            // contact lasts, for example steps 1, 3 and 5.
            pushmode = !pushmode;

            if (pushmode == true)
                {
                    Push(name);
                }

            // A new Invoke is queued on every contact step, and each call waits 2 scaled seconds,
            // so pending calls stall once timeScale is 0.
            Invoke("gameClear", 2f);
        }   
    }


    public void gameClear()
    {
        // Reads the static counter in numberofstardisplay, so stars reported there by any
        // component count toward the total. Only a tower tagged goal can end the stage.
        if(numberofstardisplay.getNumber() == resourcesInStage.getNumberOfStar() && gameObject.tag == "goal")
        {
                    Time.timeScale = 0;
                    showPopUp = true;
        }
    }
    
    public void CollectStar(Collision other)
    {
        foreach(GameObject star in stars.ToList())
        {
            if (star != null)
            {
                if (Vector3.Distance(star.transform.position,other.transform.position)<5)
                {
                    Destroy(star);
                    stars.Remove(star);
                    numberofstardisplay.updateNumber();
                }
            }
        }
    }

    public void Push(string tower)
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if(Physics.Raycast(ray, out hit))
                {
                    if(Input.GetMouseButton(1))
                    {
                        if(hit.collider.gameObject.tag == "star")
                        {
                            starName star = hit.collider.GetComponent<starName>();
                            print(star.getstarname() + " " + star.gettowername1() + " " + star.gettowername2());
                            // The target is the other end of the star's link, so a star linking A
                            // and B pushed from A moves to B. Unlinked stars get a null target and
                            // stay where they are.
                            if (tower == star.gettowername1())
                            {
                                tower = star.gettowername2();
                            }
                            else if (tower == star.gettowername2())
                            {
                                tower = star.gettowername1();
                            }
                            else
                            {
                                tower = null;
                            }

                            // The star moves only if it is at neither tower's x/z position, and
                            // only x and z change, so its height is kept.
                            if (tower != null && (GameObject.Find(tower).transform.position.x != hit.collider.transform.position.x || GameObject.Find(tower).transform.position.z != hit.collider.transform.position.z)
                                && (GameObject.Find(name).transform.position.x != hit.collider.transform.position.x || GameObject.Find(name).transform.position.z != hit.collider.transform.position.z))
                            {
                                hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                                NumberOfPushDisplay.updateNumber();
                            }
                        }
                    }
                }

    }
    
}
