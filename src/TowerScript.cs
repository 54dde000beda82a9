/*
 * Lets a tower move stars onto other towers and ends the stage at a tower named Goal. On each
 * physics step that anything touches the tower, Push runs with the tower's name and gameClear is
 * scheduled. Push raycasts from the mouse and, while the right button is held over a star, moves
 * that star onto the other tower of its link. At Goal, gameClear freezes time and shows a popup
 * whose OK button loads the Result scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class TowerScript : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    private GameObject player;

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
            SceneManager.LoadScene("Result scene", LoadSceneMode.Single);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

 
    public void OnCollisionStay(Collision other)
    {
            Push(name);
            Invoke("gameClear", 0f);
    }


    public void gameClear()
    {
        // The Player object is found by name rather than by tag, and this query runs on every
        // tower before the Goal check.
        bool winning = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        if(name == "Goal")
        {
            if (winning)
                {
                    Time.timeScale = 0;
                    showPopUp = true;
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
                            StarName2 star = hit.collider.GetComponent<StarName2>();
                            print(star.getstarname() + " " + star.gettowername1() + " " + star.gettowername2());
                            // The star's two tower names form its link, and the target is the end
                            // that is not this tower. A star linking A and B pushed from B goes to
                            // A; a star not linked to this tower gets no target.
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

                            // The move happens only if the star is at neither the target's x/z nor
                            // this tower's x/z, and y is left unchanged.
                            if (tower != null && (GameObject.Find(tower).transform.position.x != hit.collider.transform.position.x || GameObject.Find(tower).transform.position.z != hit.collider.transform.position.z)
                                && (GameObject.Find(name).transform.position.x != hit.collider.transform.position.x || GameObject.Find(name).transform.position.z != hit.collider.transform.position.z))
                            {
                                hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                                NumberOfPush.updateNumber();
                            }
                        }
                    }
                }

    }
}
