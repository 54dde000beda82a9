/*
 * Switches between two Cinemachine virtual cameras to follow the character Animator's inAction
 * flag, showing Cast Cam during actions and Main Cam otherwise. Once a blend back to Main Cam
 * finishes, it reinitialises the push and pull visual effects.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.VFX;

public class cameraSwitchControl : MonoBehaviour
{
    [SerializeField] GameObject mainCam;
    [SerializeField] GameObject castCam;
    Animator animator;

    public VisualEffect push, pull;

    public CinemachineBrain cinemachineBrain;

    bool wasBlending, isBlending;

    void Start()
    {

        mainCam = transform.Find("Main Cam").gameObject;
        castCam = transform.Find("Cast Cam").gameObject;
        animator = transform.Find("character").GetComponent<Animator>();
        cinemachineBrain = Camera.main.GetComponent<CinemachineBrain>();
    }

    void Update()
    {
        bool isAction = animator.GetBool("inAction");

        if ((isAction && mainCam.activeSelf) || (!isAction&&castCam.activeSelf))
        {
            changeCamera();
        }

        // Last frame's blending state is kept so that cutVFX fires once, on the frame blending
        // stops, rather than on every idle frame.
        wasBlending = isBlending;
        isBlending = cinemachineBrain.IsBlending;
        if (!isBlending && wasBlending && mainCam.activeSelf)
        {
            cutVFX();
        }
    }

    void changeCamera()
    {
        if (mainCam.activeSelf)
        {
            mainCam.SetActive(false);
            castCam.SetActive(true);
        }
        else
        {
            castCam.SetActive(false);
            mainCam.SetActive(true);
        }
    }

    void cutVFX()
    {
        push.Reinit();
        pull.Reinit();
    }

}
