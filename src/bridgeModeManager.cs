using System.Collections.Generic;
using UnityEngine;

public class bridgeModeManager : MonoBehaviour
{
    public bool allowBridgeMode;

    public List<GameObject> bridges = new List<GameObject>();

    public Transform character;
    // Start is called before the first frame update
    void Start()
    {
        character = GetComponent<generationManager>().character;
        if (allowBridgeMode)
        {
            general.Mode mode = character.GetComponent<general>().curBridgeMode;

            foreach (GameObject bridge in bridges)
            {
                bridge.GetComponent<bridge>().initializeModeColor();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
