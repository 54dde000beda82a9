/*
 * Registers this object's transform with the Game Manager's mapManager on Awake, and unregisters
 * it on destroy if that object still exists.
 */
using UnityEngine;

public class node : MonoBehaviour
{
    void Awake()
    {
        GameObject.Find("Game Manager").GetComponent<mapManager>().addComponent(transform);
    }

    void OnDestroy()
    {
        if(GameObject.Find("Game Manager") != null) 
            GameObject.Find("Game Manager").GetComponent<mapManager>().deleteComponent(transform);

    }
}
