/*
 * Results screen for World 6: Start wires buttons that reload World6 or open the Start Menu, and
 * Update rewrites the label with the bridge, push and mode change counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultDisplayWorld6 : MonoBehaviour
{
    public Text Text;
    public RawImage backgroundPic;
    public Button worldButton;
    public Button startButton;

    void Start()
    {
        worldButton.onClick.AddListener(worldButtonOnClick);
        startButton.onClick.AddListener(startButtonOnClick);
    }

    public void startButtonOnClick()
    {
        SceneManager.LoadScene("Start Menu");
    }
    public void worldButtonOnClick()
    {
        SceneManager.LoadScene("World6");
    }

    void Update()
    {
        // Rebuilt each frame from static getters, so all three lines follow their counters while
        // this scene runs.
        Text.text =
            "Number of Bridge: " + NumberOfBridgeBuilt.getNumber() + 
            "\nNumber of Push: " + NumberOfPush.getNumber() + 
            "\nNumber of Mode changed: " + ModeChange_world6.getModeChangeUsed();
    }
}
