/*
 * Results screen for World 2: Start wires buttons that reload World2 or open the Start Menu, and
 * Update rewrites the label with the bridge and pull counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultDisplayWorld2 : MonoBehaviour
{
    public Text Text;

    public RawImage backgroundPic;

    public Button stageButton;
    public Button startButton;
    void Start()
    {
        stageButton.onClick.AddListener(stageButtonOnClick);
        startButton.onClick.AddListener(startButtonOnClick);
    }

    public void startButtonOnClick()
    {
        SceneManager.LoadScene("Start Menu");
    }

    public void stageButtonOnClick()
    {
        SceneManager.LoadScene("World2");
    }

    void Update()
    {
        // Rebuilt each frame from static getters, so the label follows those counters while this
        // scene runs.
        Text.text =
            "Number of Bridge: " + NumberOfBridgeBuilt.getNumber() +
            " \nNumber of Pull: " + NumberOfPull.getNumber();
    }
}
