using UnityEngine;
using UnityEngine.UI;


public class NumberOfPushDisplay : MonoBehaviour
{
    public Text Text;
    public static int numofPush;
    // Start is called before the first frame update
    void Start()
    {
        numofPush = 0;
    }

    // Update is called once per frame
    void Update()
    {
       Text.text = "Number of Push used: " + numofPush + "/" + resourcesInStage.getNumberOfPush(); 
       
    }

    public static void updateNumber()
    {
        numofPush++;
    }
}
