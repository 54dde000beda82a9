/*
 * Results screen for World 1: Start wires buttons that reload World1 or open the Start Menu, and
 * Update rewrites the label with the bridge count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ResultDisplayWorld1 : MonoBehaviour
{
    public Text Text;

    public RawImage backgroundPic;

    public Button stageButton;
    public Button startButton;

    private int result;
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
        SceneManager.LoadScene("World1");
    }

    void Update()
    {
        // Rebuilt each frame from a static getter, so the label follows that counter while this
        // scene runs.
        Text.text =
            "Number of Bridge: " + NumberOfBridgeBuilt.getNumber() ;
    }
}
