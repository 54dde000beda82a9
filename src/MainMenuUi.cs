/*
 * Drives the main menu, where every button toggles a panel's active state. The main menu stays
 * active underneath, and the other panels are opened over it and hidden by their return buttons.
 * Quit opens a confirmation popup, and only its Yes button calls Application.Quit. Start hides the
 * option, control, credit and exit panels and wires every listener. The tutorial panel is left in
 * whatever state the scene gave it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuUi : MonoBehaviour
{
    public Button StartGame;
    public Button OptionButton;
    public Button ControlButton;
    public Button CreditButton;
    public Button QuitButton;
    public Button returnInOption;
    public Button returnInCredit;
    public Button YesInpopupForExit;
    public Button NoInpopupForExit;
    public Button returnInControl;
    public GameObject Mainmenu;
    public GameObject OptionMenu;
    public GameObject Control;
    public GameObject Credit;
    public GameObject popupForExit;
    public Toggle fullScreen;
    public Button TutorialButton;
    public GameObject Tutorial;
    public Button returnInTutorial;

    void Start()
    {
        // Re-applies the current width, height and full-screen state.
        Screen.SetResolution(Screen.width, Screen.height, Screen.fullScreen);
        Mainmenu.SetActive(true);
        OptionMenu.SetActive(false);
        Control.SetActive(false);
        Credit.SetActive(false);
        popupForExit.SetActive(false);
        StartGame.onClick.AddListener(StartGameOnClick);
        OptionButton.onClick.AddListener(OptionOnClick);
        ControlButton.onClick.AddListener(ControlOnClick);
        CreditButton.onClick.AddListener(CreditButtonOnClick);
        QuitButton.onClick.AddListener(QuitButtonOnClick);
        returnInOption.onClick.AddListener(returnInOptionOnClick);
        returnInCredit.onClick.AddListener(returnInCreditOnClick);
        returnInControl.onClick.AddListener(returnInControlOnClick);
        YesInpopupForExit.onClick.AddListener(YesInpopupForExitOnClick);
        NoInpopupForExit.onClick.AddListener(NoInpopupForExitOnClick);
        TutorialButton.onClick.AddListener(TutorialButtonOnClick);
        returnInTutorial.onClick.AddListener(returnInTutorialOnClick);
    }
    public void StartGameOnClick()
    {
        // Loads a scene by name, so a scene called "World selection" must be in the build.
        SceneManager.LoadScene("World selection");
    }
    public void OptionOnClick()
    {
        // Syncs the toggle with the real full-screen state before the panel shows, so it does not
        // display a stale value.
        if (Screen.fullScreen)
        {
            fullScreen.isOn = true;
        }
        else
        {
            fullScreen.isOn = false;
        }
        OptionMenu.SetActive(true);
    }
    public void ControlOnClick()
    {
        Control.SetActive(true);
    }
    public void QuitButtonOnClick()
    {
        popupForExit.SetActive(true);
    }
    public void CreditButtonOnClick()
    {
        Credit.SetActive(true);
    }
    public void returnInOptionOnClick()
    {
        OptionMenu.SetActive(false);
    }
    public void returnInControlOnClick()
    {
        Control.SetActive(false);
    }
    public void returnInCreditOnClick()
    {
        Credit.SetActive(false);
    }
    public void YesInpopupForExitOnClick()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    public void NoInpopupForExitOnClick()
    {
        popupForExit.SetActive(false);
    }
    public void TutorialButtonOnClick()
    {
        Tutorial.SetActive(true);
    }
    public void returnInTutorialOnClick()
    {
        Tutorial.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
