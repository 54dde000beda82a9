using UnityEngine;

public class itemModeManager : MonoBehaviour
{
    public GameObject[] items;
    public GameObject character;

    public bool allowItemModeChange = false;

    public general.Mode worldMode;

    // color setting
    public Material modeBlueColor;
    public Material modeRedColor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
