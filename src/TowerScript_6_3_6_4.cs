/*
 * Completes a stage at the goal: while anything stays in contact, it asks the player's
 * StarCollect2 whether every star is held. If so, it saves the stage name as cleared, shows the
 * completion window and loads the results scene two seconds later. Contact with the player is also
 * copied each frame into the static tempForPlayerEnter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class TowerScript_6_3_6_4 : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	GameObject player;
	bool showPopUp;
	bool playerEnter;
	public static bool tempForPlayerEnter;

	public string stageName;

	public GameObject completeUI;
	// Use this for initialization
	void Start()
	{
        player = GameObject.FindGameObjectWithTag("Player");
    }

	// Update is called once per frame
	void Update()
	{
		tempForPlayerEnter = playerEnter;
	}

	public void OnCollisionStay(Collision other)
	{
		Invoke("gameClear", 0);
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
        bool allStar = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        if (gameObject.name == "Goal")
		{	
			if(allStar == true){
		    	PlayerPrefs.SetInt(stageName,1);
		    	completeUI.SetActive(true);   //active complete window
		    	Invoke("ResultScene", 2);
			}
		}
	}

	public void ResultScene(){
      SceneManager.LoadScene("Result scene world 6_2");
	}
}
