/*
 * When a Player-tagged collider exits an end wall, the parent bridge's leaveBridge is set, which
 * starts its per-frame node checks for self-destruction.
 */
using UnityEngine;

public class bridgeWallTrigger : MonoBehaviour
{
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            bridge bridgeClass = transform.parent.GetComponent<bridge>();

            if (bridgeClass != null)
                bridgeClass.leaveBridge = true;
            else
                Debug.Log("Missing Bridge Class(AirWall)");
        }
    }
}
