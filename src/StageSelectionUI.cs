/*
 * Wires the stage selection buttons to handlers that each load one named scene. The stage and
 * testing handlers set the time scale back to 1 first, because Time.timeScale carries over into
 * the next scene and other screens pause by setting it to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageSelectionUI : MonoBehaviour
{
	public Button returnButton;

	public Button Stage1_1;
	public Button Stage1_2;


    public Button testingStage;

    public Button testingStage2;

	public void returnButtonOnClick()
	{
		SceneManager.LoadScene("Start Menu");
	}

    public void testingStageOnClick()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("testing");
    }

    public void testingStage2OnClick()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("testing2");
    }
    public void Stage1_1OnClick()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Stage 1-1 2d");
	}

	public void Stage1_2OnClick()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Stage 1-2 2d");
	}

	// Start is called before the first frame update
	void Start()
	{
		// Listeners are added only here. An unassigned button field stops Start at that call and
		// leaves the buttons after it unwired.
		returnButton.onClick.AddListener(returnButtonOnClick);

        testingStage.onClick.AddListener(testingStageOnClick);

        testingStage2.onClick.AddListener(testingStage2OnClick);

        Stage1_1.onClick.AddListener(Stage1_1OnClick);

        Stage1_2.onClick.AddListener(Stage1_2OnClick);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
