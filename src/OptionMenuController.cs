/*
 * Runs the in-game pause menu. Escape opens it, hides the top bar and minimap and sets
 * Time.timeScale to 0, except while the building system object is active. Start hides every panel
 * and popup and wires each button to its handler. The handlers open or close the control and
 * setting panels, or confirm either a return to the Start Menu scene or quitting the application.
 * Resume and the main-menu confirm both set timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class OptionMenuController : MonoBehaviour
{
    public GameObject menu;
    public GameObject topBar;
    public GameObject minimap;
    public GameObject buildingSystem;
    //Button
    public Button resume;
    public Button control;
    public Button setting;
    public Button mainmenu;
    public Button quit;
    //Popup
    public GameObject MainMenuPopup;
    public Button OKInMainmenupopup;
    public Button CancelInMainmenupopup;
    public GameObject exitPopup;
    public Button YesInExitpopup;
    public Button NoInExitpopup;
    //Control panel
    public GameObject Control;
    public Button returnInControl;
    //Setting panel
    public GameObject Setting;
    public Button returnInSetting;
    public Toggle fullScreen;
    public void ResumeOnClick()
    {
        menu.SetActive(false);
        topBar.SetActive(true);
        minimap.SetActive(true);
        Time.timeScale = 1;
    }
    public void ControlOnClick()
    {
        Control.SetActive(true);
    }
    public void SettingOnClick()
    {
        // The toggle is set from the current screen mode each time the panel opens, so it matches
        // the mode at the moment the panel is shown.
        if(Screen.fullScreen)
        {
            fullScreen.isOn = true;
        }
        else
        {
            fullScreen.isOn = false;
        }
        Setting.SetActive(true);
    }
    public void MainmenuOnClick()
    {
        MainMenuPopup.SetActive(true);
    }
    public void QuitOnClick()
    {
        exitPopup.SetActive(true); 
    }
    public void OKInMainmenuPopupOnClick()
    {
        // timeScale is global and survives a scene load, so it is reset here or the loaded menu
        // would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("Start Menu", LoadSceneMode.Single);
    }
    public void CancelInMainmenuPopupOnClick()
    {
        menu.SetActive(true);
        MainMenuPopup.SetActive(false);
    }
    public void YesInExitpopupOnClick()
    {
        Application.Quit();
    }
    public void NoInExitpopupOnClick()
    {
        menu.SetActive(true);
        exitPopup.SetActive(false);
    }
    public void ReturnInControlOnClick()
    {
        Control.SetActive(false);
    }
    public void ReturnInSettingOnClick()
    {
        Setting.SetActive(false);
    }
    private void Start()
    {
        menu.SetActive(false);
        MainMenuPopup.SetActive(false);
        exitPopup.SetActive(false);
        Control.SetActive(false);
        Setting.SetActive(false);
        resume.onClick.AddListener(ResumeOnClick);
        control.onClick.AddListener(ControlOnClick);
        setting.onClick.AddListener(SettingOnClick);
        mainmenu.onClick.AddListener(MainmenuOnClick);
        quit.onClick.AddListener(QuitOnClick);
        OKInMainmenupopup.onClick.AddListener(OKInMainmenuPopupOnClick);
        CancelInMainmenupopup.onClick.AddListener(CancelInMainmenuPopupOnClick);
        YesInExitpopup.onClick.AddListener(YesInExitpopupOnClick);
        NoInExitpopup.onClick.AddListener(NoInExitpopupOnClick);
        returnInControl.onClick.AddListener(ReturnInControlOnClick);
        returnInSetting.onClick.AddListener(ReturnInSettingOnClick);
    }
    private void Update()
    {
        // GetKey is true on every frame Escape is held, so the paused state is reapplied each of
        // those frames.
        if(Input.GetKey(KeyCode.Escape) && buildingSystem.activeSelf == false)
        {
            menu.SetActive(true);
            topBar.SetActive(false);
            minimap.SetActive(false);
            Time.timeScale = 0;
        }
    }
}
