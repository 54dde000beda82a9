/*
 * Switches between two control-help panels so that only the 3D or the 2D panel is visible at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control_script : MonoBehaviour
{
    public Button button3D;
    public Button button2D;
    public GameObject panel3D;
    public GameObject panel2D;
    /// <summary>
    /// Each handler shows one panel and hides the other.
    /// </summary>
    public void button3DOnClick()
    {
        panel3D.SetActive(true);
        panel2D.SetActive(false);
    }
    public void button2DOnClick()
    {
        panel3D.SetActive(false);
        panel2D.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        button3D.onClick.AddListener(button3DOnClick);
        button2D.onClick.AddListener(button2DOnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
