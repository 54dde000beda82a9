using UnityEngine;

//this script is used to store the star label
//set the star label in the corresponding star

public class StarScipt_World5 : MonoBehaviour
{
    public string colorType;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public string getColorType()
    {
        //return the name/star label
        return colorType;
    }
}
