using UnityEngine;

public class brokenBridge : MonoBehaviour
{
    public float destroyTime = 3f;

    float curTime = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        curTime += Time.deltaTime;

        if (curTime > destroyTime)
        {
            Destroy(gameObject);
        }
    }
}
