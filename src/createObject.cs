/*
 * Spawns the background prefab at the given x and z at height y, keeping the latest instance in
 * backgroundObj.
 */
using Cinemachine;
using UnityEngine;

public class createObject : MonoBehaviour
{
    public GameObject background;

    [SerializeField] private GameObject backgroundObj;

    public float y = 50;

    void start()
    {
     
    }

    public void createBackground(float x, float z)
    {
        backgroundObj = Instantiate(background, new Vector3(x,y,z), Quaternion.identity);
    }
}
