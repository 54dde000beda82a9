/*
 * Component whose Start and Update methods both have empty bodies.
 */
using UnityEngine;

public class testing : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    { 

    }
}
