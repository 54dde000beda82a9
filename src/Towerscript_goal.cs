/*
 * Ends the stage while the player rests on the goal tower with every star collected. It saves 1
 * under stageName in PlayerPrefs, shows the completion UI and loads the result scene 2 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Towerscript_goal : MonoBehaviour {
    Ray ray;
    RaycastHit hit;
    GameObject player;
    public string stageName;
    public GameObject completeUI;


    // Use this for initialization
    void Start () {

        player = GameObject.FindGameObjectWithTag("Player");

    }
	
	// Update is called once per frame
	void Update () {

		
	}

    public void OnCollisionStay(Collision other)
    {
        
        if (other.gameObject == player)
        {
 
            gameClear();
        }
       

    }

    public void gameClear()
    {
        bool allStarCollected = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        // Checks this object's tag rather than its name, so the goal tower must be tagged Goal.
        if (gameObject.tag == "Goal")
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
        SceneManager.LoadScene("Result scene world 1");
    }

}
