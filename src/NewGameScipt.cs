/*
 * New/load choice screen. Load goes straight to the start menu. New asks for confirmation first,
 * and Yes clears all saved data before going to the start menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewGameScipt : MonoBehaviour
{
    public Button NewGame;
    public Button LoadGame;
    public GameObject NewGamePopup;
    public Button YesButton;
    public Button NoButton;

    public void NewGameOnClick()
    {
        NewGamePopup.SetActive(true);
    }
    public void LoadGameOnClick()
    {
        SceneManager.LoadScene("Start Menu");
    }
    public void YesButtonOnClick()
    {
        // This removes every PlayerPrefs key, including the volume and resolution settings read
        // elsewhere.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Start Menu");
    }
    
    public void NoButtonOnClick()
    {
        NewGamePopup.SetActive(false);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        NewGame.onClick.AddListener(NewGameOnClick);
        LoadGame.onClick.AddListener(LoadGameOnClick);

        // The popup is hidden at start, so it only appears after New Game is clicked.
        NewGamePopup.SetActive(false);
        YesButton.onClick.AddListener(YesButtonOnClick);
        NoButton.onClick.AddListener(NoButtonOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
