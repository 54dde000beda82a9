using UnityEngine;
using UnityEngine.UI;

public class NumberOfPullWorld5 : MonoBehaviour
{
    public Text Text;
    public static int numofPull;
    public int maxNumberOfPull;
    private static int tempNumber;

    // Start is called before the first frame update
    void Start()
    {
        //initialize
        numofPull = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //display
        Text.text = "Pull used: " + numofPull + "/" + maxNumberOfPull;
        tempNumber = maxNumberOfPull;

        string modeOfCase5 = TowerScript_5_3_5_4.getMode();

        if (modeOfCase5 == "pull")
        {
            //yellow color when pull in Case_5_2
            Text.color = Color.yellow;
        }
        else
        {
            //original color
            Text.color = Color.black;
        }
    }

    //use this method to update number of pull used
    //everytime the player pulls a star, this method is called
    public static void updateNumber()
    {
        numofPull += 1;
    }

    public static int getNumber()
    {
        return numofPull;
    }

    public static bool pullCompare()
    {
        if (numofPull < tempNumber)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
