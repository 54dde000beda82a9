/*
 * Holds the on/off state of a VFX Graph effect. Update plays it at double rate or stops it every
 * frame. toggle flips the state and copies it into general.isPulling and pull.isPulling on the
 * character.
 */
using UnityEngine;

public class pullEffect : MonoBehaviour
{
    public Camera camera;
    public Transform character;
    public float range = 20f;
    public float forceMultiplier = 3f;
    public Vector3 vector;
    [SerializeField] bool IsPlaying;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPlaying)
        {
            GetComponent<UnityEngine.VFX.VisualEffect>().Play();
            GetComponent<UnityEngine.VFX.VisualEffect>().playRate = 2f;
        }
        else
        {
            GetComponent<UnityEngine.VFX.VisualEffect>().Stop();
        }

    }

    public void toggle(){
        IsPlaying = !IsPlaying;
        character.GetComponent<general>().isPulling = IsPlaying;
        character.GetComponent<pull>().isPulling = IsPlaying;
    }
}
