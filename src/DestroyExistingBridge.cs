/*
 * Destroys its own GameObject when the object tagged Player ends contact with it, so it supports
 * the player only once.
 */
using UnityEngine;

public class DestroyExistingBridge : MonoBehaviour
{
    private GameObject bridge;
    private GameObject player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject == player){
            Destroy(this.gameObject);
        }
    }
}
