/*
 * Moves a camera with on-screen buttons: up and down shift it 2 units along world z, and left and
 * right shift it 2 units along world x. The height never changes. Reset returns the camera to the
 * position and field of view it had when Start ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControlCamera : MonoBehaviour
{
    public Button UpButton;
    public Button DownButton;
    public Button RightButton;
    public Button LeftButton;
    public Button ResetButton;
    public Camera TargetCamera;
    /// <summary>
    /// Snapshot taken in Start, before any button can move the camera.
    /// </summary>
    Vector3 Camerapos;
    float CameraField;
    public void UpButtonOnClick()
    {
        TargetCamera.transform.position = new Vector3(TargetCamera.transform.position.x , TargetCamera.transform.position.y, TargetCamera.transform.position.z + 2f);
    }
    public void DownButtonOnClick()
    {
        TargetCamera.transform.position = new Vector3(TargetCamera.transform.position.x , TargetCamera.transform.position.y, TargetCamera.transform.position.z - 2f);
    }
    public void LeftButtonOnClick()
    {
        TargetCamera.transform.position = new Vector3(TargetCamera.transform.position.x - 2f, TargetCamera.transform.position.y, TargetCamera.transform.position.z);
    }
     public void RightButtonOnClick()
    {
        TargetCamera.transform.position = new Vector3(TargetCamera.transform.position.x + 2f, TargetCamera.transform.position.y, TargetCamera.transform.position.z);
    }
    public void ResetButtonOnClick()
    {
        // Reset restores the field of view as well as the position, so both return to their Start
        // values.
        TargetCamera.transform.position = Camerapos;
        TargetCamera.fieldOfView = CameraField;
    }
    /// <summary>
    /// The snapshot is taken before the listeners are attached, so no click can run before the
    /// values are stored.
    /// </summary>
    void Start()
    {
        Camerapos = TargetCamera.transform.position;
        CameraField = TargetCamera.fieldOfView;
        UpButton.onClick.AddListener(UpButtonOnClick);
        DownButton.onClick.AddListener(DownButtonOnClick);
        LeftButton.onClick.AddListener(LeftButtonOnClick);
        RightButton.onClick.AddListener(RightButtonOnClick);
        ResetButton.onClick.AddListener(ResetButtonOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
