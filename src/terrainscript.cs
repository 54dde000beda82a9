/*
 * Restarts the current scene by reloading its build index whenever the object tagged Player
 * collides with this object.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

public class terrainscript : MonoBehaviour
{
    private GameObject player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void OnCollisionEnter(Collision other){
        if(other.gameObject == player){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
