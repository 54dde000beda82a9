using UnityEngine;

public class leaveButtonHandler : MonoBehaviour
{
    public Transform curPortal;
    private portalInfo info;
    // Start is called before the first frame update
    void Start()
    {
        info = GetComponentInParent<portalInfo>();
        curPortal = info.curPortal;
    }

    public void onClick() {
        curPortal.GetComponent<portal>().resume(true);
    }
}
