using UnityEngine;
using UnityEngine.UI;


public class freezemodeDisplay : MonoBehaviour
{
    public Text Text;
    private static bool enable;
    // Start is called before the first frame update
    void Start()
    {
        enable = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (enable == true)
        {
            Text.text = "Push mode: Off";
        }
        else
        {
            Text.text = "Push mode: On";
        }
    }

    public static void updateenable(bool update)
    {
        enable = update;
    }
}
