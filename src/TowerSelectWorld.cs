/*
 * Marks a stage tower in the world-selection scene. The name tag turns green if PlayerPrefs
 * records stageName as 1, and yellow while something touches the tower. Holding E during contact
 * loads the scene named after this object.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TowerSelectWorld : MonoBehaviour
{
    private GameObject player;
    public Image nameTag;
    private Color nameTagcolor;
    public string stageName;

    void Start(){
        player = GameObject.FindGameObjectWithTag("Player");
        // The colour saved here is restored on exit, so a cleared stage returns to green.
        nameTagcolor = nameTag.GetComponent<Image>().color;
        if(PlayerPrefs.GetInt(stageName) == 1){
            nameTagcolor = new Color(0f,1f,0f);
            nameTag.GetComponent<Image>().color = nameTagcolor;
        }
    }

    public void OnCollisionStay(Collision other){
        // Checked on every contact frame. The object named "Endless mode" never loads a scene this
        // way.
        if(Input.GetKey(KeyCode.E) && gameObject.name != "Endless mode"){
            SceneManager.LoadScene(gameObject.name);
        }
    }
    public void OnCollisionEnter(Collision collision){
        nameTag.GetComponent<Image>().color = new Color(1f,1f,0f);
    }
    public void OnCollisionExit(Collision collision){
        nameTag.GetComponent<Image>().color = nameTagcolor;
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
