/*
 * Ends a run when the player touches this object. Time is paused and a window offers a retry of
 * the current scene or a return to the "World selection" scene.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    GameObject player;
    private bool showPopUp;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void OnCollisionEnter(Collision other)
    {
        if(other.gameObject == player)
        {
            // A time scale of 0 freezes physics and scaled movement while the window is up.
            Time.timeScale = 0f;
            showPopUp = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void OnGUI()
    { 
        if(showPopUp)
        {
            GUI.Window(0, new Rect(Screen.width / 2 -150 , Screen.height / 2 -75, 300, 250), ShowGUI, "Game Over");
        }
    }
    void ShowGUI(int windowID){
        GUI.Label(new Rect(65,40,200,30),"You fail this time. Try Again?" );
        if(GUI.Button(new Rect(50,150,75,30),"YES"))
        {
            // Time.timeScale is global and survives a scene load, so it must be reset to 1 before
            // loading.
            Time.timeScale = 1f;
            showPopUp = false;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        if(GUI.Button(new Rect(150,150,75,30),"NO"))
        {
            Time.timeScale = 1f;
            showPopUp = false;
            SceneManager.LoadScene("World selection");
        }
    }
}
