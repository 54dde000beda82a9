/*
 * Shows the end-of-stage results and offers three exits. Each frame the label is rebuilt from the
 * static bridge, push and pull counters and the current seed. Each button advances the seed before
 * loading its scene, so the next stage is generated from a new seed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ResultDisplayRandGen : MonoBehaviour
{
    public Text Text;

    public RawImage backgroundPic;
    public Button worldButton;
    public Button startButton;
    public Button againButton;
    /// <summary>
    /// Button listeners are wired here in code, so these handlers need no hookup in the Inspector.
    /// </summary>
    void Start()
    {
        worldButton.onClick.AddListener(worldButtonOnClick);
        startButton.onClick.AddListener(startButtonOnClick);
        againButton.onClick.AddListener(againButtonOnClick);
    }

    public void startButtonOnClick()
    {
        RendomGen3D.generateNextSeed();
        SceneManager.LoadScene("Start Menu");
    }
    public void againButtonOnClick()
    {
        RendomGen3D.generateNextSeed();
        // Replays the stage scene with the newly advanced seed, not the seed shown on screen.
        SceneManager.LoadScene("TestStage 1-1");
    }
    public void worldButtonOnClick()
    {
        RendomGen3D.generateNextSeed();
        SceneManager.LoadScene("World selection");
    }

    // Update is called once per frame
    void Update()
    {
        // The label is rebuilt every frame, so it always shows the live static values.
        Text.text = "Number of Bridge: " + NumberOfBridgeBuilt.getNumber() + " \nNumber of Push: " + NumberOfPush.getNumber() + " \nNumber of Pull: " + NumberOfPull.getNumber() + " \nSeed: " + RendomGen3D.getCurrentSeed();
    }
}
