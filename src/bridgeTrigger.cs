/*
 * When a Player-tagged collider enters this trigger, the parent bridge is marked onBridge, its end
 * walls are set up through setUpWall, and the character's general component gets standingOnBridge;
 * a missing bridge component is only logged.
 */
using UnityEngine;

public class bridgeTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        bridge bridgeClass = transform.parent.GetComponent<bridge>();

        if (bridgeClass != null) 
        {
            bridgeClass.onBridge = true;
            bridgeClass.setUpWall();

            //Access character's bool

            general character = bridgeClass.character.GetComponent<general>();

            if (character != null)
                character.standingOnBridge = true;
        }

        else
        {
            Debug.Log("Missing Bridge Class(BridgeTrigger)");
        }
    }
}
