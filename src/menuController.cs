using UnityEngine;
using UnityEngine.UI;

public class menuController : MonoBehaviour
{
    public GameObject menu;
    public GameObject optionMenu;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        menu.SetActive(false);
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey("b") && optionMenu.activeSelf == false)
        {
            menu.SetActive(true);
            Time.timeScale = 0;
        }

        if (Input.GetKey("n") && menu.activeSelf == true)
        {
            menu.SetActive(false);
            Time.timeScale = 1;
        }
    }
}
