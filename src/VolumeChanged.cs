/*
 * Keeps one background-music object alive across scenes and applies a stored master volume. Awake
 * keeps the first instance and destroys later copies. Start reads the saved Volume, 0.5 if none,
 * and writes it back so the key exists. Update stops the AudioSource in any scene other than the
 * four named ones and restarts it in Start Menu or World selection. ChangeVol sets and saves a new
 * volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class VolumeChanged : MonoBehaviour
{
    float newVol;
    public AudioSource BGM;
    private static VolumeChanged kept; //the one music object kept across scenes
    // Start is called before the first frame update
    void Start()
    {
        newVol = PlayerPrefs.GetFloat("Volume", 0.5f);
        PlayerPrefs.SetFloat("Volume", newVol);
        AudioListener.volume = newVol;
    }

    private void Awake()
    {
        //a scene shown again brings another copy: the kept one plays on
        if (kept != null)
        {
            Destroy(gameObject);
        }
        else
        {
            kept = this;
            // DontDestroyOnLoad is passed the AudioSource component, and Unity applies it to that
            // component's root GameObject.
            DontDestroyOnLoad(BGM);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(SceneManager.GetActiveScene().name != "World selection")
        {
            if (SceneManager.GetActiveScene().name != "Start Menu")
            {
                if (SceneManager.GetActiveScene().name != "Game Title")
                {
                    if (SceneManager.GetActiveScene().name != "New Game")
                    {
                        GetComponent<AudioSource>().Stop();
                    }
                }
            }
        }
        if (SceneManager.GetActiveScene().name == "Start Menu" && GetComponent<AudioSource>().isPlaying == false)
        {
            GetComponent<AudioSource>().Play();
        }

        if (SceneManager.GetActiveScene().name == "World selection" && GetComponent<AudioSource>().isPlaying == false)
        {
            GetComponent<AudioSource>().Play();
        }
    }
    public void ChangeVol(float newValue)
    {
            newVol = newValue;
            AudioListener.volume = newVol;
            PlayerPrefs.SetFloat("Volume", newVol);

    }

}
