/*
 * Turns mouse motion into first-person look. Horizontal motion yaws Body every frame. Vertical
 * motion builds up a pitch that is clamped to ±45 degrees and is applied to the "Main Cam" sibling
 * only while that camera is active.
 */
using UnityEngine;

public class MouseControl : MonoBehaviour
{
    public float MouseSensitivity = 500f;
    public Transform Body;
    GameObject mainCam;
    GameObject castCam;
    float xRot;
    float angleLimit = 45f; 

    void Start()
    {
        //Keeping the cursor in the game window
        Cursor.lockState = CursorLockMode.Locked;
        mainCam = transform.parent.Find("Main Cam").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: an axis value of 0.1 with sensitivity 500 and deltaTime 0.02 gives 1 degree.
        float scaledX = Input.GetAxis("Mouse X") * MouseSensitivity * Time.deltaTime;
        float scaledY = Input.GetAxis("Mouse Y") * MouseSensitivity * Time.deltaTime;

        xRot -= scaledY;
        xRot = Mathf.Clamp(xRot, -angleLimit, angleLimit);

        if (mainCam.activeSelf) {
          mainCam.transform.localRotation = Quaternion.Euler(xRot, 0 ,0);
        }

        Body.Rotate(Vector3.up * scaledX);
    }
}
