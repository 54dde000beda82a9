/*
 * Calls PlayerMovement.teleport on any object tagged Player that enters this trigger.
 */
using UnityEngine;

public class backgroundTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player")){
            other.gameObject.GetComponent<PlayerMovement>().teleport();
        }
    }
}
