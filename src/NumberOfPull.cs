/*
 * Counts pulls in a static counter that other scripts raise and test. Update shows the count
 * against the Inspector limit and copies that limit into static state, so the test returns false
 * until Update first runs.
 */
using UnityEngine;

public class NumberOfPull : MonoBehaviour {

    public UnityEngine.UI.Text Text;
    public static int numofPull = 0;
    public int maxNumberOfPull = 0;
    private static int tempNumber = 0;

    void Start()
    {
        // The counter is static, so resetting it here starts every scene that has this component
        // at zero.
        numofPull = 0;
    }

    void Update()
    {
        Text.text = "Pull used: " + numofPull+"/" +maxNumberOfPull;
        tempNumber = maxNumberOfPull;
    }


    public static void updateNumber()
    {
        numofPull = numofPull + 1;
    }


    public static int getNumber()
    {
        return numofPull;
    }

    public static bool pullCompare()
    {

        if (numofPull<tempNumber)
        {

            return true;
        }
        else
        {

            return false;
        }
    }


}
