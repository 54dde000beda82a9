/*
 * Loads the World selection scene when the assigned return button is clicked; the listener is
 * added in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReturnButtonStageSelection : MonoBehaviour
{
    public Button returnButton;
    void Start()
    {
        returnButton.onClick.AddListener(returnButtonOnclick);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void returnButtonOnclick()
    {
        SceneManager.LoadScene("World selection");
    }
}
