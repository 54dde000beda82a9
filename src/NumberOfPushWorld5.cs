using UnityEngine;
using UnityEngine.UI;

public class NumberOfPushWorld5 : MonoBehaviour
{
    public Text Text;
    public static int numofPush;
    public int maxNumberOfPush;
    private static int tempNumber;

    // Start is called before the first frame update
    void Start()
    {
        //initialize
        numofPush = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //display
        Text.text = "Push used: " + numofPush + "/" + maxNumberOfPush;
        tempNumber = maxNumberOfPush;

        string modeOfCase5 = TowerScript_5_3_5_4.getMode();

        if (modeOfCase5 == "push")
        {
            //yellow color when push in Case_5_2
            Text.color = Color.yellow;
        }
        else
        {
            //original color
            Text.color = Color.black;
        }
    }

    //use this method to update number of push used
    //everytime the player pushes a star, this method is called
    public static void updateNumber()
    {
        numofPush += 1;
    }

    public static int getNumber()
    {
        return numofPush;
    }

    public static bool pushCompare()
    {
        if (numofPush < tempNumber)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
