using UnityEngine;

public class destroy : MonoBehaviour
{
    public string connectTower1;
    public string connectTower2;
    
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject == player)
        {
            Destroy(gameObject);
        }
    }

    
}
