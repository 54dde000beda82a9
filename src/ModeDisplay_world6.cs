using UnityEngine;
using UnityEngine.UI;

public class ModeDisplay_world6 : MonoBehaviour
{
    public Text Text;
    public string mode;
    public static string tempVarForMode;
    private bool showPopUp;

    void OnGUI()
    {
        if (showPopUp)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI, "Warning");
        }
    }

    void ShowGUI(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of changing mode.\n Try to clear the stage without changing mode.");
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp = false;
            Time.timeScale = 1f;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = "Mode: " + mode;
      
      //only when player touch any tower then only mode can switch from red to blue and vice versa
        if (Input.GetKeyDown("e") && Player_world6.getTowerCollision() == true && moveByClick.getMoving() != true)
        {
            if (ModeChange_world6.numberCompare())
            {
                if (mode == "blue")
                {
                    mode = "red";
                    ModeChange_world6.updateNumber();
                }
                else if (mode == "red")
                {
                    mode = "blue";
                    ModeChange_world6.updateNumber();
                }
            }
            else
            {
                //show the warning that switching mode reaches limit
                showPopUp = true;
                //stop the game when switching mode reaches limit
                Time.timeScale = 0f;
            }
        }
        tempVarForMode = mode;

        changeColor();
    }

    public static string getMode()
    {
        return tempVarForMode;
    }

    public void changeColor()
    {
        if (mode == "blue")
        {
            Text.color = Color.blue;
        }
        else if (mode == "red")
        {
            Text.color = Color.red;
        }
    }
}
