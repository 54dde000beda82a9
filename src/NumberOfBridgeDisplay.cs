using UnityEngine;
using UnityEngine.UI;


public class NumberOfBridgeDisplay : MonoBehaviour
{
    public Text Text;
    public static int numofBridge;
    // Start is called before the first frame update
    void Start()
    {
        numofBridge = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = "Number of Bridge built: " + numofBridge + "/" + resourcesInStage.getNumberOfBridge(); 
       
    }

    public static void updateNumber()
    {
        numofBridge++;
    }
}
