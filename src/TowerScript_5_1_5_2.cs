using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_5_1_5_2 : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    private GameObject player;
    public string stageName;

    public GameObject completeUI;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //first approach
    public void OnCollisionStay(Collision other) //when other collides with tower (with rigidbody component)
    {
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
        SceneManager.LoadScene("Result scene world 5");
    }
}
