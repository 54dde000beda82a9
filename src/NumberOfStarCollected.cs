using UnityEngine;
using UnityEngine.UI;


public class NumberOfStarCollected : MonoBehaviour
{
    public Text Text;
    private static int numofStar;
    private int numOfTotalStar;

    // Start is called before the first frame update
    void Start()
    {
        numofStar = 0;
        numOfTotalStar = GameObject.FindGameObjectsWithTag("star").Length;
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = numofStar + "/" + numOfTotalStar;
    }

    public static void updateNumber()
    {
        numofStar++;
    }

    public static int getNumber()
    {
        return numofStar;
    }
}
