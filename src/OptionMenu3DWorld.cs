/*
 * Runs the in-game pause menu. Escape freezes time, hides the minimap and shows the cursor. Each
 * menu button opens a confirm popup or a panel, wired in Start, and OK in a popup reloads the
 * scene, goes to the main menu or quits. When Escape is pressed, the menu notes whether a portal
 * menu is open, so Resume can put the cursor back the way that menu needs it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionMenu3DWorld : MonoBehaviour
{

    public GameObject menu;
    public GameObject minimapCanvas;
    public Button resume;
    public Button control;
    public Button setting;
    public Button retry;
    public Button mainmenu;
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

    private GameObject portalMenu;

    /// <summary>
    /// True when "portalMenu(Clone)" existed at the moment the pause menu opened.
    /// </summary>
    private bool menuOn;

    public void ResumeOnClick()
    {
        menu.SetActive(false);
        minimapCanvas.SetActive(true);
        Time.timeScale = 1;
        // With a portal menu open, the cursor stays free for its clicks; otherwise it is hidden
        // and locked for play.
        if (menuOn)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }

    }
    public void ControlOnClick()
    {
        Control.SetActive(true);
    }
    public void SettingOnClick()
    {
        // The toggle is set to the current screen mode before the panel is shown.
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
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // The time scale must be restored, because it was 0 while paused and a loaded scene keeps
        // that value.
        Time.timeScale = 1;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
    public void CancelInRetrypopupOnClick()
    {
        menu.SetActive(true);
        RetryPopup.SetActive(false);
    }
    public void OKInMainmenuPopupOnClick()
    {
        // The scene to load is the main menu button's GameObject name, so renaming that object
        // changes the target.
        SceneManager.LoadScene(mainmenu.name);
        Time.timeScale = 1;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
    public void CancelInMainmenuPopupOnClick()
    {
        // Cancel returns to the pause menu and hides only its own popup.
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
    /// <summary>
    /// Every panel starts hidden and all listeners are added in code.
    /// </summary>
    void Start()
    {
        menu.SetActive(false);
        RetryPopup.SetActive(false);
        MainMenuPopup.SetActive(false);
        exitPopup.SetActive(false);
        Control.SetActive(false);
        Setting.SetActive(false);


        resume.onClick.AddListener(ResumeOnClick);
        control.onClick.AddListener(ControlOnClick);
        setting.onClick.AddListener(SettingOnClick);
        retry.onClick.AddListener(RetryOnClick);
        mainmenu.onClick.AddListener(MainmenuOnClick);
        quit.onClick.AddListener(QuitOnClick);

        OKinRetryPopup.onClick.AddListener(OkInRetrypopupOnClick);
        CancelinRetryPopup.onClick.AddListener(CancelInRetrypopupOnClick);
        OKInMainmenupopup.onClick.AddListener(OKInMainmenuPopupOnClick);
        CancelInMainmenupopup.onClick.AddListener(CancelInMainmenuPopupOnClick);
        YesInExitpopup.onClick.AddListener(YesInExitpopupOnClick);
        NoInExitpopup.onClick.AddListener(NoInExitpopupOnClick);

        returnInControl.onClick.AddListener(ReturnInControlOnClick);
        returnInSetting.onClick.AddListener(ReturnInSettingOnClick);

        Cursor.visible = false;
        menuOn = false;
    }

    // Update is called once per frame
    void Update()
    {

        portalMenu = GameObject.Find("portalMenu(Clone)");

        // Escape only opens the menu. Closing it happens through Resume, or when a scene loads.
        if (Input.GetKeyDown(KeyCode.Escape) && !menu.activeSelf)
        {
            menu.SetActive(true);
            minimapCanvas.SetActive(false);
            Time.timeScale = 0;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            if (portalMenu != null)
            {
                menuOn = true;
            }
            else
            {
                menuOn = false;
            }
        }


    }

}
