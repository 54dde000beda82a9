using UnityEngine;

public class Star_world6 : MonoBehaviour
{    
    public string starType;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public string getStarType()
    {
        //return the name/star label
        return starType;
    }
}
