using UnityEngine;

public class resourcesInStage : MonoBehaviour
{
    public static int numberOfStar;
    public static int numberOfBridge;
    public static int numberOfPush;

    // Start is called before the first frame update
    void Start()
    {
        numberOfStar = 2;
        numberOfBridge = 20;
        numberOfPush = 20;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static int getNumberOfStar()
    {
        return numberOfStar;
    }
    public static int getNumberOfBridge()
    {
        return numberOfBridge;
    }
    public static int getNumberOfPush()
    {
        return numberOfPush;
    }
}
