/*
 * Shows a built count over a limit on a UI Text each frame and offers static helpers to raise,
 * lower, read and compare that count. The inspector limit is replaced by any nonzero value passed
 * to updateMaxNumOfBridge.
 */
using UnityEngine;
using UnityEngine.UI;


public class NumberOfBridgeBuilt : MonoBehaviour
{
    public Text Text;
    public static int numofBridge;
    public int maxNumOfBridge;
    private static int tempNumber;
    public static int maxNumofBridge2 = 0;
    // Start is called before the first frame update
    void Start()
    {
        numofBridge = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = numofBridge + "/" + maxNumOfBridge;
        // tempNumber is copied before this frame's override is applied, so bridgeCompare sees a
        // new limit one frame late.
        tempNumber = maxNumOfBridge;
        if (maxNumofBridge2 != 0)
        {
            maxNumOfBridge = maxNumofBridge2;
        }
    }

    public static void updateNumber()
    {
        numofBridge++;
    }

    public static void updateNumberReverse()
    {
        numofBridge--;
    }

    public static int getNumber()
    {
        return numofBridge;
    }

    public static bool bridgeCompare()
    {
        if(numofBridge < tempNumber)
        {
            return true;
        }
        return false;
    }

    public static void updateMaxNumOfBridge(int x)
    {
        maxNumofBridge2 = x;
    }
}
