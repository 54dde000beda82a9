using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_portal : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    private GameObject player;
    public string stageName;
    private bool playerEnter;

    public GameObject completeUI;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerEnter = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    //first approach
    public void OnCollisionStay(Collision other) //when other collides with tower (with rigidbody component)
    {
        //when player is not moving and the method Push is called
        //the second parameter of the script is tower name to call the method's name
        if(!moveByClick.getMoving()) {
            Push(this.name);
        }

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
        SceneManager.LoadScene("Result scene world 4");
    }

    public void Push(string tower)
    {
        // following code to find the object we click
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButton(1) && hit.collider.gameObject.tag == "star" && playerEnter)
            {
                //check if the star-named "starname" can go through the puzzle (2 criteria)
                //1. If the starname contains tower name in the first or last name (because the name convention is starname_tower_firsttowername_lasttowername)
                //2. the starname should not be pushed yet
                if ((hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name) || (hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name))
                {
                    if (!hit.collider.gameObject.GetComponent<StarName2>().getPush())
                    {
                        StarName2 starNameWithSplit = hit.collider.GetComponent<StarName2>();

                        print(starNameWithSplit.getstarname() + " " + starNameWithSplit.gettowername1() + " " + starNameWithSplit.gettowername2());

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
                        if((GameObject.Find(this.name).transform.position.x != hit.collider.transform.position.x) || (GameObject.Find(this.name).transform.position.z != hit.collider.transform.position.z))
                        {
                            hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                            hit.collider.gameObject.GetComponent<StarName2>().pushed();
                            NumberOfPushInPortal.updateNumber(); //number of Push
                        }
                    }
                }
            }
        }
    }

}
