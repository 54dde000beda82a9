using UnityEngine;

public class itemBox : MonoBehaviour
{
    public int itemCount;

    //count how many item will touch the item box
    public int incomingItem;

    public Transform character;

    // check the pushing animation has complete
    private bool pushingComplete;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (itemCount != 0)
        {
            makeVisible();
        }
        else
        {
            makeInvisible();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Collectables")
        {
            //coin destory without emmiting
            Destroy(other.gameObject);
            itemCount++;
        }

        if (other.gameObject.tag == "Player" && itemCount > 0)
        {
            other.GetComponent<general>().updateScore(itemCount);

            itemCount = 0;
        }
    }

    // item box invisible
    private void makeInvisible()
    {
        Material mat = GetComponent<Renderer>().material;
        
        // make item box transparent
        Color color = mat.color;
        Color newColor = new Color(color.r, color.g, color.b, 0f); // Alpha为0表示完全透明
        mat.color = newColor;

        // Set up the material for transparency
        mat.SetOverrideTag("RenderType", "Transparent");
        mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        mat.SetInt("_ZWrite", 0);
        mat.DisableKeyword("_ALPHATEST_ON");
        mat.EnableKeyword("_ALPHABLEND_ON");
        mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
        mat.renderQueue = 3000;
    }

    // item box visible
    private void makeVisible()
    {
        Material mat = GetComponent<Renderer>().material;

        // make item box opaque
        Color color = mat.color;
        Color newColor = new Color(color.r, color.g, color.b, 1f); // Alpha为1表示完全不透明
        mat.color = newColor;

        // Set up the material for opacity
        mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
        mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
        mat.SetInt("_ZWrite", 1);
        mat.DisableKeyword("_ALPHATEST_ON");
        mat.DisableKeyword("_ALPHABLEND_ON");
        mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
        mat.renderQueue = -1; // DefaultGeometry queue

        transform.localScale = new Vector3(2f, 2f, 2f);
    }

}
