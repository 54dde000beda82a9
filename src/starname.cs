using UnityEngine;

public class starName : MonoBehaviour
{
    public string nameofstar;

    public string connecttower1;
    public string connecttower2;
    // Start is called before the first frame update
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public string getstarname()
    {
        return nameofstar;
    }
    public string gettowername1()
    {
        return connecttower1;
    }
    public string gettowername2()
    {
        return connecttower2;
    }
    public void destoryStar()
    {
            Destroy(gameObject);
    }
}
