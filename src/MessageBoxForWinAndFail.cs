using UnityEngine;

public class MessageBoxForWinAndFail : MonoBehaviour
{
    public GameObject messageBox;
    // Start is called before the first frame update
    void Start()
    {
        messageBox.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
