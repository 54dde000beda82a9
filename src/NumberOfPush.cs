/*
 * Counts pushes in a static counter that other scripts raise and test. Update shows the count
 * against the Inspector limit and copies that limit into static state, so the test is false until
 * that first copy.
 */
using UnityEngine;

public class NumberOfPush : MonoBehaviour {

    public UnityEngine.UI.Text Text;
    public static int numofPush = 0;
    public int maxNumberOfPush = 0;
    private static int tempNumber = 0;

    void Start()
    {
        numofPush = 0;
    }

    void Update()
    {
        Text.text = "Push used: " + numofPush + "/" + maxNumberOfPush;
        tempNumber = maxNumberOfPush;
    }


    public static void updateNumber()
    {
        numofPush = numofPush + 1;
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
