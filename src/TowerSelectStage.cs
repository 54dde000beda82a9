/*
 * Lets the player enter a stage from a tower whose GameObject name is the stage name. Holding E
 * while touching the tower pauses time and opens the gameplay menu. Choosing 2D or 3D plays the
 * panel animation, and two seconds later the menu closes and sets a flag. The next OnCollisionStay
 * with the player turns that flag into loading "<name> 2d" or "<name> 3d". The name tag turns
 * yellow on contact and goes back to its stored colour on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TowerSelectStage : MonoBehaviour
{
    GameObject player;
    public Image nameTag;
    Color nameTagcolor;

    public GameObject gameplayMenu;
    public Button gameplay2D;
    public Button gameplay3D;
    public Button returnButton;

    bool Click2D;
    bool Click3D;

    string stageName;

    public GameObject Panel;
    public Button returnButton2;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Stored colour that OnCollisionExit restores; Start replaces it with green when the stage
        // is finished.
        nameTagcolor = nameTag.GetComponent<Image>().color;

        gameplayMenu.SetActive(false);
        gameplay2D.onClick.AddListener(gameplay2DOnClick);
        gameplay3D.onClick.AddListener(gameplay3DOnClick);
        returnButton.onClick.AddListener(returnOnClick);

        Click2D = false;
        Click3D = false;

        stageName = this.name;


        // A value of 1 marks the stage finished; a tower named "Stage 1-1" checks that key and
        // later loads "Stage 1-1 2d".
        if (PlayerPrefs.GetInt(stageName) == 1)
        {
            nameTagcolor = new Color(0f,1f,0f);
            nameTag.GetComponent<Image>().color = nameTagcolor;
        }

        // Found by object name and disabled while the menu is open, so it cannot be pressed behind
        // it; returnOnClick enables it again.
        returnButton2 = GameObject.Find("Return button").GetComponent<Button>();
        returnButton2.enabled = true;


    }

    public void gameplay2DOnClick()
    {

        if (Panel != null)
        {
            Animator animator = Panel.GetComponent<Animator>();

            if (animator != null)
            {
                // The time scale goes back to 1 so the animator and the two-second Invoke, which
                // counts scaled time, can advance.
                Time.timeScale = 1;
                animator.SetBool("2D button", true);
            }
        }
        // Invoke calls by name, so this string must match the method name exactly.
        Invoke("closeGameplayMenu2D", 2f);


    }

    public void gameplay3DOnClick()
    {

        if (Panel != null)
        {
            Animator animator = Panel.GetComponent<Animator>();

            if (animator != null)
            {
                Time.timeScale = 1;
                animator.SetBool("3D button", true);
            }
        }
        Invoke("closeGameplayMenu3D", 2f);

    }

    public void closeGameplayMenu2D()
    {
        gameplayMenu.SetActive(false);
        Click2D = true;

    }

    public void closeGameplayMenu3D()
    {
        gameplayMenu.SetActive(false);
        Click3D = true;
    }

    public void returnOnClick()
    {
        Time.timeScale = 1;
        gameplayMenu.SetActive(false);
        returnButton2.enabled = true;

    }

    public void OnCollisionStay(Collision other)
    {

        if (Input.GetKey(KeyCode.E) && other.gameObject == player)
        {
            Time.timeScale = 0;
            gameplayMenu.SetActive(true);
            returnButton2.enabled = false;
        }
        // The flag is cleared after LoadScene, which takes effect later in the frame, so a
        // reloaded tower does not load again.
        if (other.gameObject == player)
        {
            if (Click2D)
            {
                SceneManager.LoadScene(gameObject.name + " 2d");
                Click2D = false;
            }
            else if (Click3D)
            {
                SceneManager.LoadScene(gameObject.name + " 3d");
                Click3D = false;
            }
        }


    }

    public void OnCollisionEnter(Collision collision)
    {
        nameTag.GetComponent<Image>().color = new Color(1f, 1f, 0f);
    }

    public void OnCollisionExit(Collision collision)
    {
        nameTag.GetComponent<Image>().color = nameTagcolor;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
