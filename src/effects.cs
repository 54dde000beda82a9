/*
 * Toggles the VisualEffect on the same object, which starts stopped, and copies the new on/off
 * state to the isPushing flags on the character's general and push components before playing or
 * stopping the effect.
 */
using Cinemachine;
using UnityEngine.VFX;
using UnityEngine;

public class effects : MonoBehaviour
{
    public float range = 20f;
    public float forceMultiplier = 3f;

    public new Camera camera;
    public Transform character;

    public Vector3 vector;
    [SerializeField] private bool IsPlaying;
    void Start()
    {
        GetComponent<VisualEffect>().Stop();
    }

    public void toggle()
    {
        IsPlaying = !IsPlaying;
        character.GetComponent<general>().isPushing = IsPlaying;
        character.GetComponent<push>().isPushing = IsPlaying;
        if (IsPlaying)
        {
            GetComponent<VisualEffect>().Play();
        }
        else
        {
            GetComponent<VisualEffect>().Stop();
        }
            
    }
}
