/*
 * Makes this block see-through at start and sets its collider to a trigger. It removes the block
 * once the player's collision with it ends. Two public methods switch its material colour between
 * a tinted version and the original colour at half alpha.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BridgeScript : MonoBehaviour
{
    GameObject player;
    Color oldColor;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        // The colour is read once, before the transparency is applied, so bridgeOnClick and
        // bridgeNotClick rebuild their tints from the untouched original.
        oldColor = GetComponent<MeshRenderer>().material.color;
        Color transparentColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0.3f);
        GetComponent<MeshRenderer>().material.SetColor("_Color", transparentColor);
        gameObject.GetComponent<BoxCollider>().isTrigger = true;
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


    public void bridgeOnClick()
    {
        Color transparentColor = new Color(oldColor.r, 100, 30, 0.5f);
        GetComponent<MeshRenderer>().material.SetColor("_Color", transparentColor);
    }

    public void bridgeNotClick()
    {
        Color transparentColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0.5f);
        GetComponent<MeshRenderer>().material.SetColor("_Color", transparentColor);
    }
}
