using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_5_3_5_4 : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    private GameObject player;
    private bool showPopUp2;
    private bool showPopUp3;
    public string stageName;
    //change between pull and push
    public static string mode; //only one variable for gameobject named tower1 and tower2
    private bool playerEnter;

    //game clear
    public GameObject completeUI;

    void OnGUI()
    {
        if (showPopUp2)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI2, "Warning");
        }

        if (showPopUp3)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI3, "Warning");
        }
    }

    void ShowGUI2(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of using push.\n Try to clear the stage without using push.");
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp2 = false;
            Time.timeScale = 1f;
        }
    }

    void ShowGUI3(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of using pull.\n Try to clear the stage without using pull.");
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp3 = false;
            Time.timeScale = 1f;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        //initialize the mode
        mode = "push";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("g") && playerEnter)
        {
            if (mode == "push")
            {
                mode = "pull";
                print(mode);
            }
            else if (mode == "pull")
            {
                mode = "push";
                print(mode);
            }
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == player)
        {
            playerEnter = true;
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject == player)
        {
            playerEnter = false;
        }
    }

    //first approach
    public void OnCollisionStay(Collision other) //when other collides with tower (with rigidbody component)
    {
        if (mode == "push")
        {
            if (!moveByClick.getMoving())
            {
                Push(this.name);
            }
            
        }
        else if (mode == "pull")
        {
            if (!moveByClick.getMoving())
            {
                Pull(this.name);
            }
        }

        Invoke("gameClear", 0f);
    }

    public void gameClear()
    {

        bool collected = GameObject.Find("Player").GetComponent<StarCollectWorld5>().AllStarCollect();
        if (this.gameObject.name == "Goal")
        {
            if (collected)
            {
                PlayerPrefs.SetInt(stageName, 1);
                completeUI.SetActive(true);
                Invoke("ResultScene", 2f);
            }
        }
    }

    public void ResultScene()
    {
        SceneManager.LoadScene("Result scene world 5_2");
    }

    public static string getMode()
    {
        return mode;
    }

    public void Push(string tower)
    {
        // following code to find the object we click
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButton(1) && hit.collider.gameObject.tag == "star" && playerEnter)
            {
                //check if the star-named "starname" can go through the puzzle (4 criteria)
                //1. If the starname contains tower name in the first or last name (because the name convention is starname_tower_firsttowername_lasttowername)
                //2. mode of the player has to be the same as the colorType of the starname
                //3. Number of Push is not exceed
                //4. the starname should not be pushed yet
                if ((hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name) || (hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name))
                {
                    if (hit.collider.gameObject.GetComponent<StarScipt_World5>().getColorType() == ModeDisplay.getMode())
                    {
                        if (NumberOfPushWorld5.pushCompare() && !hit.collider.gameObject.GetComponent<StarName2>().getPush()){

                            StarName2 starNameWithSplit = hit.collider.GetComponent<StarName2>();

                            //change the tower variable to the tower name in the hit.collider that contains in the starname
                            if (tower == starNameWithSplit.gettowername1())
                            {
                                tower = starNameWithSplit.gettowername2();
                            }
                            else if (tower == starNameWithSplit.gettowername2())
                            {
                                tower = starNameWithSplit.gettowername1();
                            }
                            else
                            {
                                tower = null;
                            }

                            //push the star (if the star distance is farther than 1)
                            if ((GameObject.Find(this.name).transform.position.x != hit.collider.transform.position.x) || (GameObject.Find(this.name).transform.position.z != hit.collider.transform.position.z))
                            {
                                hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                                hit.collider.gameObject.GetComponent<StarName2>().pushed();
                                NumberOfPushWorld5.updateNumber(); //number of Push
                                return;
                            }
                        }
                        else if (!NumberOfPushWorld5.pushCompare() && !hit.collider.gameObject.GetComponent<StarName2>().getPush())
                        {
                            showPopUp2 = true;
                            Time.timeScale = 0f;
                        }
                    }
                }
            }
        }
    }

    public void Pull(string tower)
    {
        // following code to find the object we click
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButton(1) && hit.collider.gameObject.tag == "star" && playerEnter)
            {
                //check if the star-named "starname" can go through the puzzle (4 criteria)
                //1. If the starname contains tower name in the first or last name (because the name convention is starname_tower_firsttowername_lasttowername)
                //2. mode of the player has to be the same as the colorType of the starname
                //3. Number of Pull is not exceed
                //4. the starname should not be pushed yet
                if ((hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name) || (hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name))
                {
                    if (hit.collider.gameObject.GetComponent<StarScipt_World5>().getColorType() == ModeDisplay.getMode())
                    {
                        if (NumberOfPullWorld5.pullCompare() && !hit.collider.gameObject.GetComponent<StarName2>().getPush())
                        {

                            StarName2 starNameWithSplit = hit.collider.GetComponent<StarName2>();

                            //change the tower variable to the tower name in the hit.collider that contains in the starname
                            if (tower == starNameWithSplit.gettowername1())
                            {
                                tower = starNameWithSplit.gettowername1();
                            }
                            else if (tower == starNameWithSplit.gettowername2())
                            {
                                tower = starNameWithSplit.gettowername2();
                            }
                            else
                            {
                                tower = null;
                            }

                            //pull the star (if the star distance is farther than 1)
                            if ((GameObject.Find(this.name).transform.position.x != hit.collider.transform.position.x) || (GameObject.Find(this.name).transform.position.z != hit.collider.transform.position.z))
                            {
                                hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                                NumberOfPullWorld5.updateNumber(); //number of Pull
                                return;
                            }
                        }
                        else if (!NumberOfPullWorld5.pullCompare())
                        {
                            showPopUp3 = true;
                            Time.timeScale = 0f;
                        }
                    }
                }
            }
        }
    }
}
