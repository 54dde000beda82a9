/*
 * Keeps a static push counter with no limit: Start resets it to zero, Update shows it, and other
 * scripts raise and read it.
 */
using UnityEngine;

public class NumberOfPushInPortal : MonoBehaviour {

    public UnityEngine.UI.Text Text;
    public static int numofPush = 0;
    

    void Start()
    {
        numofPush = 0;
    }

    void Update()
    {
        Text.text = "Push used: " + numofPush;
    }


    public static void updateNumber()
    {
        numofPush = numofPush + 1;
    }


    public static int getNumber()
    {
        return numofPush;
    }
}
