/*
 * Results screen: Start wires buttons that reload World3 or open the Start Menu, and Update
 * rewrites the label with the bridge and push counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultDisplay : MonoBehaviour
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
        SceneManager.LoadScene("World3");
    }

    void Update()
    {
        // Rebuilt each frame from static getters, so the label follows those counters while this
        // scene runs.
        Text.text =
            "Number of Bridge: " + NumberOfBridgeBuilt.getNumber() + 
             " \nNumber of Push: " + NumberOfPush.getNumber();
    }
}
