/*
 * Fills a resolution dropdown and restores the full-screen and volume controls saved in
 * PlayerPrefs. It also applies and saves the player's choices. The dropdown only offers 1280x720,
 * 1360x768 and 1920x1080, and only those the display reports. SetResolution indexes the same array
 * the dropdown was built from, so their orders must match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingOfGame : MonoBehaviour
{
    public Dropdown resolutionDropdown;
    Resolution[] resolutions;
    /// <summary>
    /// Holds at most three entries, and count in Start says how many are filled.
    /// </summary>
    Resolution[] supportedResolutions = new Resolution[3];
    public Slider AudioSlider;
    public Button Default;
    // Start is called before the first frame update
    void Start()
    {
        bool isfullscreen;
        // GetInt returns 0 for a missing key, so a first launch reads as windowed.
        if(PlayerPrefs.GetInt("fullScreen") == 1){isfullscreen = true;}else{isfullscreen = false;}
        resolutions = Screen.resolutions;
        int count = 0;
        for(int i = 0 ; i <resolutions.Length; i++)
        {
            // Screen.resolutions lists each refresh rate separately, so one size offered at
            // several rates takes several of the three slots.
            if(count < supportedResolutions.Length &&
            ((resolutions[i].width == 1280 && resolutions[i].height == 720) || 
            (resolutions[i].width == 1360 && resolutions[i].height == 768) || 
            (resolutions[i].width == 1920 && resolutions[i].height == 1080)))
            {
                supportedResolutions[count] = resolutions[i];
                count +=1;
            }
        }
        resolutionDropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for(int i = 0; i < count; i++)
        {
            string option = supportedResolutions[i].width + " x " + supportedResolutions[i].height;
            options.Add(option);

            // If several entries match the screen, the last one wins. With no match, the first
            // option stays selected.
            if (supportedResolutions[i].width == Screen.width && supportedResolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }

        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
        Default.onClick.AddListener(DefaultOnClick);
        Toggle fullscreen = GameObject.Find("FullScreen").GetComponent<Toggle>();
        if(isfullscreen == true){fullscreen.isOn = true;}
        else if(isfullscreen == false){fullscreen.isOn = false;}
        Slider audio = GameObject.Find("Volume").GetComponent<Slider>();
        // GetFloat returns 0 for a missing key, so the slider starts at 0 before any volume is
        // saved.
        audio.value = PlayerPrefs.GetFloat("Volume");
    }
    public void SetResolution(int resolutionIndex)
    {
        // The index is the dropdown position, which maps straight into supportedResolutions.
        Resolution resolution = supportedResolutions[resolutionIndex];
        // Keeps the current full-screen state and only changes the size.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        PlayerPrefs.SetInt("resolution_width", resolution.width);
        PlayerPrefs.SetInt("resolution_height", resolution.height);
    }
    public void SetFullscreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
        if(isFullscreen){PlayerPrefs.SetInt("fullScreen",1);}else{PlayerPrefs.SetInt("fullScreen",0);}
    }
    public void DefaultOnClick()
    {
        // Defaults are 1280x720, windowed, at volume 0.5. Each default is applied, saved to
        // PlayerPrefs and shown in its control.
        Screen.SetResolution(1280, 720, false);
        PlayerPrefs.SetInt("resolution_width", 1280);
        PlayerPrefs.SetInt("resolution_height", 720);
        PlayerPrefs.SetInt("fullScreen",0);
        AudioListener.volume = 0.5f;
        PlayerPrefs.SetFloat("Volume", 0.5f);
        resolutionDropdown.value = 0;
        resolutionDropdown.RefreshShownValue();
        Toggle fullscreen = GameObject.Find("FullScreen").GetComponent<Toggle>();
        if(fullscreen != null)fullscreen.isOn = false;
        Slider audio = GameObject.Find("Volume").GetComponent<Slider>();
        audio.value = 0.5f;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
