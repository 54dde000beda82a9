/*
 * Pans and zooms the orthographic map camera in LateUpdate, only while onScreen is true, which
 * mapManager's openMap and closeMap set. Left-drag moves it over the XZ plane, U recentres it on
 * the character icon, and the wheel or the minus and plus keys change the orthographic size toward
 * its limits.
 */
using UnityEngine;

public class cameraDrag : MonoBehaviour
{
    public bool onScreen;
    public bool canDrag;

    public float dragSpeed = 200;
    public float maxOrthoSize = 100f; // Maximum orthographic size
    public float minOrthoSize = 30f;  // Minimum orthographic size
    public float changeSpeedByWheel = 40;
    public float changeSpeedByKey = 80;

    [SerializeField]
    private GameObject characterOnMap;

    public float xmin;
    public float xmax;
    public float zmin;
    public float zmax;

    // Start is called before the first frame update
    void Start()
    {
        // The reference is copied once, so mapManager's Start must already have created the icon
        // by the time this runs.
        characterOnMap = GameObject.Find("Game Manager").GetComponent<mapManager>().characterOnMap;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (onScreen)
        {
        if (Input.GetMouseButton(0))
        {
            // Subtracting the mouse delta makes the map follow the cursor: moving the mouse right
            // moves the camera toward -X, so the content slides right.
            float newX = transform.position.x - Input.GetAxis("Mouse X") * dragSpeed * Time.deltaTime;
            float newZ = transform.position.z - Input.GetAxis("Mouse Y") * dragSpeed * Time.deltaTime;

            transform.position = new Vector3(newX, transform.position.y, newZ);
        }

        // focus on character on map
        if (Input.GetKeyDown(KeyCode.U))
        {
            transform.position = new Vector3(characterOnMap.transform.position.x, transform.position.y, characterOnMap.transform.position.z);
        }

        // zoom by wheel
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // Get the current orthographic size
            float currentOrthoSize = GetComponent<Camera>().orthographicSize;
            // The limit is tested before the step, so one step can pass it: size 31, min 30 and a
            // wheel value of 0.1 give 31 - 0.1 * 40 = 27. Positive wheel values shrink the size,
            // which zooms in.
            if((currentOrthoSize > minOrthoSize && Input.GetAxis("Mouse ScrollWheel") > 0) || (currentOrthoSize < maxOrthoSize && Input.GetAxis("Mouse ScrollWheel") < 0)) {
                GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * changeSpeedByWheel; // Adjust zoom speed as needed
            }
        }

        if (Input.GetKey(KeyCode.Underscore) || Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus))
        {
            if(GetComponent<Camera>().orthographicSize < maxOrthoSize) {
                // Frame-rate independent: holding minus grows the size by changeSpeedByKey, 80 by
                // default, per second.
                GetComponent<Camera>().orthographicSize += Time.deltaTime * changeSpeedByKey;  
            }
        }

        if (Input.GetKey(KeyCode.Equals) || Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.KeypadPlus))
        {
            if(GetComponent<Camera>().orthographicSize > minOrthoSize) {
                GetComponent<Camera>().orthographicSize -= Time.deltaTime * changeSpeedByKey;  
            }
        }
            
        }
    }
}
