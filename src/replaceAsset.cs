/*
 * In Awake, gives the Game Manager's mapManager this scene's bridge icon prefabs. When a
 * "Directional Light" exists, it also sets the skybox material and turns the light to a fixed
 * angle.
 */
using UnityEngine;

public class replaceAsset : MonoBehaviour
{
    public GameObject aBridge;
    public GameObject Bridge;
    public Material skyboxMat;

    private void Awake() {
        mapManager manager = GameObject.Find("Game Manager").GetComponent<mapManager>();
        manager.availableBridgeIcon = aBridge;
        manager.bridgeIcon = Bridge;

        GameObject sunObject = GameObject.Find("Directional Light");
        if (sunObject) {
          Transform sun = sunObject.transform;
          RenderSettings.skybox = skyboxMat;
          sun.rotation = Quaternion.Euler(50, -5, 0);
        }

    }
}
