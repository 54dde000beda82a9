using UnityEngine;
using UnityEngine.SceneManagement;

public class Towerscript_no_push : MonoBehaviour {

    Ray ray;
    RaycastHit hit;
    GameObject player;

    private bool showPopUp = false;  // variable to check is true or not
    void OnGUI()  // function for displaying user message
    {  // Check is variable true
        if (showPopUp)
        {   // Display Window
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI, "Congratulation");
        }
    }

    void ShowGUI(int windowID)
    {
        // Set Label
        GUI.Label(new Rect(65, 40, 200, 30), "You have finished this stage.");
        //Set OK button
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {   // set variable false. to close the component.

            showPopUp = false;
            Time.timeScale = 1.0f;
            SceneManager.LoadScene("Result scene world 1");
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

        Invoke("gameClear", 0.0f);

    }

    public void gameClear()
    {
        bool allStarCollected = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        if (gameObject.name == "Goal")
        {
            if (allStarCollected == true)
            {
                
                Time.timeScale = 0;
                showPopUp = true;

            }
        }


    }



}
