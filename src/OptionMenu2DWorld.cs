/*
 * Drives the in-game pause menu. Holding Escape shows the menu, hides the top bar and freezes game
 * time. The buttons resume, open the controls or settings panels, or raise a confirmation popup
 * for retrying, leaving for the world scene or quitting. Cancelling a popup brings the menu back.
 * Resume and both scene-loading confirmations set the time scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionMenu2DWorld : MonoBehaviour {

    public GameObject menu;
    public GameObject topBar;

    public Button resume;
    public Button control;
    public Button setting;
    public Button retry;
    public Button world;
    public Button quit;

    public GameObject RetryPopup;
    public Button OKinRetryPopup;
    public Button CancelinRetryPopup;

    public GameObject MainMenuPopup;
    public Button OKInMainmenupopup;
    public Button CancelInMainmenupopup;

    public GameObject exitPopup;
    public Button YesInExitpopup;
    public Button NoInExitpopup;

    public GameObject Control;
    public Button returnInControl;

    public GameObject Setting;
    public Button returnInSetting;
    public Toggle fullScreen;


   public void ResumeOnClick()
    {
        menu.SetActive(false);
        topBar.SetActive(true);
        Time.timeScale = 1.0f;
    }

    public void ControlOnClick()
    {
        Control.SetActive(true);
    }


    public void SettingOnClick()
    {
        // Syncs the toggle with the actual screen mode before showing the panel, so the panel
        // opens on the current mode rather than the toggle's last state.
        if (Screen.fullScreen)
        {
            fullScreen.isOn = true;
           
        }
        else
        {
            fullScreen.isOn = false;
        }

        Setting.SetActive(true);
    }

    public void RetryOnClick()
    {
        RetryPopup.SetActive(true);
    }

    public void MainmenuOnClick()
    {   
        MainMenuPopup.SetActive(true);
    }

    public void QuitOnClick()
    {
        exitPopup.SetActive(true);
    }

    public void OkInRetrypopupOnClick()
    {
        // Reloads the current scene by name. The time scale is reset here because Time.timeScale
        // is global and would otherwise stay at 0 in the reloaded scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1.0f;
        
    }

    public void CancelInRetrypopupOnClick()
    {
        menu.SetActive(true);
        RetryPopup.SetActive(false);
       
    }

    public void OKInMainmenuPopupOnClick()
    {
        // Loads the scene whose name matches the world button's GameObject name, so that object
        // must be named exactly like a scene in the build.
        SceneManager.LoadScene(world.name);
        Time.timeScale = 1.0f;
        
    }

    public void CancelInMainmenuPopupOnClick()
    {
        menu.SetActive(true);
        MainMenuPopup.SetActive(false);
        
    }

    public void YesInExitpopupOnClick()
    {
        // Application.Quit does nothing inside the Unity Editor, so this only closes a built
        // player.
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

    // Use this for initialization
    void Start () {


        // Hides the menu and each popup and panel. The top bar is left as it is.
        menu.SetActive(false);
        RetryPopup.SetActive(false);
        MainMenuPopup.SetActive(false);
        exitPopup.SetActive (false);
        Control.SetActive (false);
        Setting.SetActive (false);

        // Listeners are added at runtime, so the buttons need no OnClick entries in the Inspector.
        resume.onClick.AddListener(ResumeOnClick);
        control.onClick.AddListener(ControlOnClick);
        setting.onClick.AddListener(SettingOnClick);
        retry.onClick.AddListener(RetryOnClick);
        world.onClick.AddListener(MainmenuOnClick);
        quit.onClick.AddListener(QuitOnClick);

       
        OKinRetryPopup.onClick.AddListener(OkInRetrypopupOnClick);
        CancelinRetryPopup.onClick.AddListener(CancelInRetrypopupOnClick);
        OKInMainmenupopup.onClick.AddListener(OKInMainmenuPopupOnClick);
        CancelInMainmenupopup.onClick.AddListener(CancelInMainmenuPopupOnClick);
        YesInExitpopup.onClick.AddListener(YesInExitpopupOnClick);
        NoInExitpopup.onClick.AddListener(NoInExitpopupOnClick);


        returnInControl.onClick.AddListener(ReturnInControlOnClick); 
       
        returnInSetting.onClick.AddListener(ReturnInSettingOnClick);

        
    }

   



    // Update is called once per frame
    void Update () {

        // GetKey is true on every frame the key is held, so the pause is reapplied each frame.
        // Time stays frozen until a button resets it.
        if (Input.GetKey(KeyCode.Escape))
        {
            menu.SetActive(true);
            topBar.SetActive(false);
            Time.timeScale = 0.0f;
        }

    }
}
