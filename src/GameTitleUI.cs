/*
 * Title screen. It applies the saved resolution and full-screen setting, then on any key dims the
 * background and loads "New Game" one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameTitleUI : MonoBehaviour
{
    public RawImage backgroundPic;
    private void Start()
    {
        // Defaults to 1280 by 720 when no size is saved.
        int width = PlayerPrefs.GetInt("resolution_width", 1280);
        int height = PlayerPrefs.GetInt("resolution_height", 720);
        bool FullScreen;

        // A missing key reads as 0, so play starts windowed.
        if (PlayerPrefs.GetInt("fullScreen") == 1) { FullScreen = true; }
        else { FullScreen = false; }
        Screen.SetResolution(width, height, FullScreen);
    }
    void Update()
    {
        // 아무키나 누르면 게임 시작
        if (Input.anyKey)
        {
            // Alpha 100 out of 255 dims the picture while the scene load waits.
            backgroundPic.color = new Color32(255, 255, 255, 100);
            // Each frame a key is held queues another delayed load.
            Invoke("LoadScene", 1f);
        }
    }
    private void LoadScene()
    {
        SceneManager.LoadScene("New Game");
    }
}
