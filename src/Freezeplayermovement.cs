/*
 * Freezes or unfreezes the player each frame from the keyboard: J disables, K re-enables. The
 * state lives in the static enable field and is pushed to freezemodeDisplay. It also switches the
 * player's ThirdPersonUserControl and the FreeLook camera tagged secondCamera.
 */
using UnityEngine;
using Cinemachine;
using UnityStandardAssets.Characters.ThirdPerson;

public class Freezeplayermovement : MonoBehaviour
{
    private GameObject player;
    public static bool enable;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        enable = true;
    }

    // Update is called once per frame
    void Update()
    {
        // J is checked first, so it wins when both keys are held. With neither key held, the last
        // state is kept.
        if(Input.GetKey(KeyCode.J))
        {
            enable = false;
        }
        else if(Input.GetKey(KeyCode.K))
        {
            enable = true;
        }
        freezemodeDisplay.updateenable(enable);
        player.GetComponent<ThirdPersonUserControl>().enabled = enable;
        GameObject.FindGameObjectWithTag("secondCamera").GetComponent<CinemachineFreeLook>().enabled = enable;
    }
}
