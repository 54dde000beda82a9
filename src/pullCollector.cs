/*
 * While the player's pull is active, destroys each "Collectables"-tagged collider that enters this
 * trigger and adds one to general's score. Outside a pull it ignores them.
 */
using UnityEngine;

public class pullCollector : MonoBehaviour
{
    public Transform character;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other) {
      if (!character.GetComponent<pull>().isPulling) {
        return;
      }
      if (other.gameObject.tag == "Collectables"){
        Destroy(other.gameObject);
        character.GetComponent<general>().updateScore(1);
      }
    }
}
