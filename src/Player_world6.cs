using UnityEngine;

public class Player_world6 : MonoBehaviour
{
    public static bool towerCollision;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //when player touch any tower in the map then towerCollision == true
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tower")
        {
            towerCollision = true;
        }
    }

    //when player does not touch any tower in the map then towerCollision == false
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "tower")
        {
            towerCollision = false;
        }
    }

    public static bool getTowerCollision()
    {
        return towerCollision;
    }
}
