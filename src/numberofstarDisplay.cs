using UnityEngine;
using UnityEngine.UI;


public class numberofstardisplay : MonoBehaviour
{
    public Text Text;
    private static int numofStar;
    // Start is called before the first frame update
    void Start()
    {
        numofStar = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Text.text = "Number of stars collected: " + numofStar + "/" + resourcesInStage.getNumberOfStar();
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
