/*
 * Lets the player push a star from the tower they stand on to the star's other tower, once per
 * star, and finishes the stage at the goal. On each contact step, while the player is not walking,
 * Push looks for a right-mouse hold over a star that names this tower. Within the push limit it
 * moves the star, marks it pushed and counts the push; at the limit it shows a warning window and
 * pauses. Contact also schedules gameClear for an object named Goal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_Push : MonoBehaviour {

    Ray ray;
    RaycastHit hit;
    GameObject player;

    private bool showPopUp2 = false;  // variable to check is true or not

    public string stageName;
    /// <summary>
    /// Set only by the player's collision enter and exit. It starts false, so Push waits until the
    /// player steps onto this tower.
    /// </summary>
    private bool playerEnter;

    public GameObject completeUI;
    // Function for displaying user message
    void OnGUI()  
    {  // Check is variable true
        if (showPopUp2)
        {   // Display Window
            // OnGUI keeps drawing while the game is paused, so the OK button can restore the time
            // scale.
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI2, "Warning");
        }
    }

    void ShowGUI2(int windowID)
    {
        // Set Label
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of using push.\n Try to clear the stage without using push.");
        //Set OK button
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {   // set variable false. to close the component.

            showPopUp2 = false;
            Time.timeScale = 1.0f;
        }
    }

    // Use this for initialization
    void Start () {

        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
		
	}



    public void OnCollisionStay(Collision other)
    {

       
            if (moveByClick.getMoving() == false)
            {
                Push(gameObject.name);
           
            }
        
        Invoke("gameClear", 0.0f);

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
        bool allStarCollected = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        if (gameObject.name == "Goal")
        {
            if (allStarCollected == true)
            {
                PlayerPrefs.SetInt(stageName, 1);
                completeUI.SetActive(true);
                Invoke("ResultScene", 2f);
               

            }
        }


    }

    public void ResultScene()
    {
        SceneManager.LoadScene("Result scene world 3");
    }

    public void Push(string tower)
    {



        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButton(1) && (hit.collider.gameObject.tag == "star") && playerEnter)
        {
            
            if ((hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == gameObject.name) || (hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == gameObject.name))
            {
                // Stars that have already been pushed are skipped, so each star can be pushed at
                // most once.
                if ((NumberOfPush.pushCompare() == true)&&(hit.collider.gameObject.GetComponent<StarName2>().getPush()==false))
                {

                    StarName2 tempStar = hit.collider.GetComponent<StarName2>();

                    //will obtain the other tower opposite to targeted tower
                    if (tower == tempStar.gettowername1()) 
                    {
                        // Swaps to the star's other tower. A star between towers A and B, pushed
                        // from A, goes to B.
                        tower = tempStar.gettowername2();
                    }
                    else if (tower == tempStar.gettowername2())
                    {
                        tower = tempStar.gettowername1();
                    }
                    else { tower = null; }

                    //will push if targeted tower is not occupied 
                    if ((GameObject.Find(gameObject.name).transform.position.x != hit.collider.transform.position.x) || (GameObject.Find(gameObject.name).transform.position.z != hit.collider.transform.position.z))
                    {

                        // Shifts only x and z to the other tower and keeps the star's height. The
                        // move happens only when the star is not already at this tower's x and z.
                        hit.collider.transform.position+= new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x,0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                        // Marking the star makes the getPush check refuse it from now on.
                        hit.collider.gameObject.GetComponent<StarName2>().pushed();
                        NumberOfPush.updateNumber();
                    }

                }
                else if ((NumberOfPush.pushCompare() == false)&&(hit.collider.gameObject.GetComponent<StarName2>().getPush()==false))
                {
                    showPopUp2 = true;
                    Time.timeScale = 0.0f;
                   
                }

            }
        }
    }

   
}
