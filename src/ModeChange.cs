using UnityEngine;
using UnityEngine.UI;

public class ModeChange : MonoBehaviour
{
    public Text Text;
    public static int modeChangeUsed;
    public int modeChangeChance; //original number (after detecting the ray)
    public static int tempNumber; //duplicate number (when needed)

    // Start is called before the first frame update
    void Start()
    {
        //initialize
        modeChangeUsed = 0;
        tempNumber = modeChangeChance;
    }

    // Update is called once per frame
    void Update()
    {
        //display
        Text.text = "Mode Change chance: " + modeChangeUsed + "/" + modeChangeChance;
    }

    public static void updateNumber()
    {
        modeChangeUsed++;
    }

    public static bool numberCompare()
    {
        if (modeChangeUsed < tempNumber)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int getModeChangeUsed()
    {
        return modeChangeUsed;
    }
}
