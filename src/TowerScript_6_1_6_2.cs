using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_6_1_6_2 : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    private GameObject player;
    private bool showPopUp;
    private bool showPopUp2;
    public string stageName;
    private bool playerEnter;
    public static bool tempForPlayerEnter;

    //game clear
    public GameObject completeUI;

    void OnGUI()
    {
        if (showPopUp2)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI2, "Warning");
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

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        tempForPlayerEnter = playerEnter;
    }

    //first approach
    public void OnCollisionStay(Collision other) //when other collides with tower (with rigidbody component)
    {
        Push(this.name);

        Invoke("gameClear", 0f);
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

    public void gameClear()
    {

        bool collected = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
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
        SceneManager.LoadScene("Result scene world 6");
    }

    public void Push(string tower)
    {
        // following code to find the object we click
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButton(1) && hit.collider.gameObject.tag == "star" && hit.collider.gameObject.GetComponent<Star_world6>().getStarType() == ModeDisplay_world6.getMode() && playerEnter)
            {
                //check if the star-named "starname" can go through the puzzle (4 criteria)
                //1. If the starname contains tower name in the first or last name (because the name convention is starname_tower_firsttowername_lasttowername)
                //2. mode of the player has to be the same as the colorType of the starname
                //3. Number of Push is not exceed
                //4. the starname should not be pushed yet
                if ((hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name) || (hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name))
                {
                    if (NumberOfPush.pushCompare() && !hit.collider.gameObject.GetComponent<StarName2>().getPush()){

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

                        //push the star (if it is not over this tower already)
                        if ((GameObject.Find(this.name).transform.position.x != hit.collider.transform.position.x) || (GameObject.Find(this.name).transform.position.z != hit.collider.transform.position.z))
                        {
                            hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                            hit.collider.gameObject.GetComponent<StarName2>().pushed();
                            NumberOfPush.updateNumber(); //number of Push
                            return;
                        }
                    }
                    else if (!NumberOfPush.pushCompare() && !hit.collider.gameObject.GetComponent<StarName2>().getPush())
                    {
                        showPopUp2 = true;
                        Time.timeScale = 0f;
                    }
                }
            }
        }
    }

}
