/*
 * Keeps the player's counts of push, pull, bridge and item uses and of the two mode switches,
 * builds their on-screen counter rows, and tracks which tagged node lies below the object. Awake
 * copies one row prefab under the canvas for each counter and keeps the text that shows the
 * current count; Update then writes the live counts into those texts every frame and follows the
 * node underfoot. The can-methods and mode switches read and change the same counters. Awake
 * always adds the score row and then the bridge row, then push and pull only if allowed, so
 * removeRedundantOption can find rows in texts by their position.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class general : MonoBehaviour
{
    [Header("White cubes (number owned / max)")]
    public bool allowPush = true;
    public bool allowPull = true;
    public bool Endless = false;
    public int maxNumberOfPush = 99;
    public int maxNumberOfPull = 99;
    public int maxNumberOfBridge = 99;
    public int maxNumberOfItem = 99;
    /// <summary>
    /// A use is allowed only while its cur count is below its max; see canBuild, canPush and
    /// canPull.
    /// </summary>
    public int curNumberOfPush = 0;
    public int curNumberOfPull = 0;
    public int curNumberOfBridge = 0;

    [Header("Mode")]
    public bool allowItemMode = false;
    public bool allowBridgeMode = false;
    public int maxNumberOfBridgeMode = 99;
    /// <summary>
    /// Each successful changeBridgeMode call adds one here, and switching stops once this reaches
    /// maxNumberOfBridgeMode.
    /// </summary>
    public int curNumberOfBridgeMode = 0;
    public int maxNumberOfItemMode = 99;
    public int curNumberOfItemMode = 0;

    [Header("Slider Details")]
    public float maxDist = 0f;
    public float curDist = 0f;
    public Canvas canvas;
    public GameObject slider;
    GameObject sliderObject;
    public int itemCollected = 0;
    public bool isProcessing = false, isPushing=false, isPulling=false;
    public Mode curItemMode = Mode.Red;
    public Mode curBridgeMode = Mode.Red;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI pushText;
    public TextMeshProUGUI pullText;
    public TextMeshProUGUI bridgeText;
    public TextMeshProUGUI itemModeText;
    public TextMeshProUGUI bridgeModeText;
    public Image itemModeColor;
    public Image bridgeModeColor;
    public GameObject scoreTextObject;
    public GameObject pushTextObject;
    public GameObject pullTextObject;
    public GameObject bridgeTexObjectt;
    public GameObject itemModeTextObject;
    public GameObject bridgeModeTexObjectt;

    public enum Mode
    {
        Red,
        Blue,
        BOTH
    }
    /// <summary>
    /// Each row's y is originalOffset + texts.Count * textSpacing + extraOffset, so rows stack
    /// downward 30 units apart, starting at -120.
    /// </summary>
    float textSpacing = -30f;
    float originalOffset = -120f;
    float extraOffset = 0f;
    /// <summary>
    /// Holds the counter rows in the order Awake creates them, which removeRedundantOption relies
    /// on.
    /// </summary>
    public List<GameObject> texts = new List<GameObject>();
    // Nodal Effect Value
    public float nodeRadius = 8.7f;
    public float distance = 7f;
    public float height = 36f;
    public float itemHeight = 34f;
    public float itemSpace = 5f;
    public float bridgeHeight = 32f;
    public float originalBridgeLength = 16f;  // find how much infront of ball

    public Transform currentNode;
    public Transform previousNode;
    public float teleportThreshold = 70f;

    public bool standingOnBridge = false;
    public bool showCursor = false;

    void Awake()
    {
        if (allowItemMode)
        {
            List<TextMeshProUGUI> listOfText = setMaxWithMode(scoreTextObject, maxNumberOfItem, maxNumberOfItemMode, 200f);
            scoreText = listOfText[0];
            itemModeText = listOfText[1];
            // The colour swatch is the second child of the mode text's parent, the "Mode" node set
            // up by setMaxWithMode.
            itemModeColor = itemModeText.transform.parent.GetChild(1).GetComponent<Image>();
            if (curItemMode == Mode.Red)
            {
                itemModeColor.color = Color.red;
            }
            else
            {
                // Any mode other than Red shows the same light blue that the mode switches use for
                // Blue.
                itemModeColor.color = new Color(0,0.5f,1,1);
            }
        }
        else
        {
            // This row is created before the bridge row whether or not modes are on, so it always
            // sits at texts index 0.
            scoreText = setMax(scoreTextObject, maxNumberOfItem, 200f);         //it will also initialize score text
        }
        if (allowBridgeMode)
        {
            List<TextMeshProUGUI> listOfText = setMaxWithMode(bridgeTexObjectt, maxNumberOfBridge, maxNumberOfBridgeMode, 200f);
            bridgeText = listOfText[0];
            bridgeModeText = listOfText[1];
            bridgeModeColor = bridgeModeText.transform.parent.GetChild(1).GetComponent<Image>();
            if (curBridgeMode == Mode.Red)
            {
                bridgeModeColor.color = Color.red;
            }
            else
            {
                bridgeModeColor.color = new Color(0, 0.5f, 1, 1);
            }

        }
        else
        {
            bridgeText = setMax(bridgeTexObjectt, maxNumberOfBridge, 200f);
        }
        // Push is added third, so when allowed it is texts index 2 and pull comes after it.
        if (allowPush) 
        {
            pushText = setMax(pushTextObject, maxNumberOfPush, 200f);        //it will also initialize push text
        }
        if (allowPull)
        {
            pullText = setMax(pullTextObject, maxNumberOfPull, 200f);
        }
    }

    public Transform getCurrentNode()
    {
        RaycastHit hit;
        // Casts 5 units straight down from this object's own down direction; only a hit tagged
        // "Nodes" counts, and anything else, or no hit at all, returns null.
        if (Physics.Raycast(transform.position, -1 * transform.up, out hit, 5f))
        {
            if (hit.transform.CompareTag("Nodes"))
            {
                return hit.transform;
            }
            else
                return null;
        }
        else
        {
            return null;
        }
    }

    //full text
    TextMeshProUGUI setMax(GameObject GO, int maxNumber, float posX = 200f)
    {
        GameObject typeText = Instantiate(GO, canvas.transform);
        // With no earlier rows this gives y = -120; the next row gives -150, or -162 if a mode row
        // came before it.
        typeText.GetComponent<RectTransform>().anchoredPosition = new Vector3(posX, originalOffset + texts.Count * textSpacing+extraOffset, 0);
        // The copied prefab must have children named "MaxText" and "CurText", because Find returns
        // null otherwise and the GetComponent call would then fail.
        typeText.transform.Find("MaxText").GetComponent<TextMeshProUGUI>().text = maxNumber.ToString();
        TextMeshProUGUI curText = typeText.transform.Find("CurText").GetComponent<TextMeshProUGUI>();
        texts.Add(typeText);
        return curText;
    }

    //full text with mode
    List<TextMeshProUGUI> setMaxWithMode(GameObject GO, int maxNumber,int maxMode, float posX = 200f)
    {
        List<TextMeshProUGUI> pair = new List<TextMeshProUGUI>();
        GameObject textRoot = Instantiate(GO, canvas.transform);
        textRoot.GetComponent<RectTransform>().anchoredPosition = new Vector3(posX, originalOffset + texts.Count * textSpacing + extraOffset, 0);
        textRoot.transform.Find("MaxText").GetComponent<TextMeshProUGUI>().text = maxNumber.ToString();
        TextMeshProUGUI curText = textRoot.transform.Find("CurText").GetComponent<TextMeshProUGUI>();
        texts.Add(textRoot);
        pair.Add(curText);

        Transform modeRoot = textRoot.transform.Find("Mode");
        // The "Mode" child is switched on only here, so rows built by setMax keep it in whatever
        // state the prefab has.
        modeRoot.gameObject.SetActive(true);
        modeRoot.Find("MaxTextMode").GetComponent<TextMeshProUGUI>().text = maxMode.ToString();
        TextMeshProUGUI subModeText = modeRoot.Find("CurTextMode").GetComponent<TextMeshProUGUI>(); 
        pair.Add(subModeText);

        //make extra offset
        extraOffset -= 12f;
        return pair;
    }

    /// <summary>
    /// Adds to a running total rather than setting it, and shows the result right away through the
    /// itemScore component on the score text.
    /// </summary>
    public void updateScore(int score)
    {
        itemCollected += score;
        scoreText.GetComponent<itemScore>().updateScoreText(itemCollected);
    }


    void Update()
    {
        // The null checks skip counters whose rows were never created, such as push when allowPush
        // was off at Awake.
        if (pushText != null)
        {
            pushText.GetComponent<itemScore>().updateScoreText(curNumberOfPush);
        }
        if (bridgeText != null)
        {
            bridgeText.GetComponent<itemScore>().updateScoreText(curNumberOfBridge);
        }
        if (pullText != null)
        {
            pullText.GetComponent<itemScore>().updateScoreText(curNumberOfPull);
        }
        // modes
        if (itemModeText != null)
        {
            itemModeText.GetComponent<itemScore>().updateScoreText(curNumberOfItemMode);
        }
        if (bridgeModeText != null)
        {
            bridgeModeText.GetComponent<itemScore>().updateScoreText(curNumberOfBridgeMode);
        }

        //get current node
        RaycastHit hit;
        // node tag set as "Nodes"
        if (Physics.Raycast(transform.position, -1 * transform.up, out hit, 5f) && hit.transform.CompareTag("Nodes"))
        {

            // The previous node changes only when a different node is hit, so standing still or
            // stepping off onto nothing keeps both references as they are.
            if (hit.transform != currentNode)
            {
                previousNode = currentNode;
                currentNode = hit.transform;
                // Landing on a new node clears the bridge flag, which lets changeBridgeMode work
                // again.
                standingOnBridge = false;
            }
        }
    }


    public bool canBuild()
    {
        // Unlike push and pull, this checks only the count, not an allow flag.
        if (maxNumberOfBridge > curNumberOfBridge)
        {
            return true;
        }
        else
            return false;
    }

    public bool canPush()
    {
        if (allowPush && maxNumberOfPush > curNumberOfPush)
        {
            return true;
        }
        else
            return false;
    }

    public bool canPull()
    {
        if (allowPull && maxNumberOfPull > curNumberOfPull)
        {
            return true;
        }

        else
            return false;
    }

    public void changeItemMode()
    {
        // The limit is checked before switching, so with a max of 2 the third call prints the
        // message and changes nothing.
        if (maxNumberOfItemMode <= curNumberOfItemMode)
        {
            print("CAN NOT SWITCH ITEM MODE");
            return;
        }

        // Only Red and Blue are swapped, and the swatch colour follows the new mode.
        if (curItemMode == Mode.Red)
        {
            curItemMode = Mode.Blue;
            itemModeColor.color = new Color(0, 0.5f, 1, 1);
        }
        else if (curItemMode == Mode.Blue)
        {
            curItemMode = Mode.Red;
            itemModeColor.color = Color.red;
        }

        curNumberOfItemMode++;

    }

    public void changeBridgeMode()
    {
        if (maxNumberOfBridgeMode <= curNumberOfBridgeMode)
        {
            print("can not switch anymore");
            return;
        }
        // Switching is refused while standingOnBridge is set; Update clears that flag only when a
        // new node is reached.
        if (standingOnBridge)
        {
            print("Can not switch when standing on bridge");
            return; 
        }

        if (curBridgeMode == Mode.Red)
        {
            curBridgeMode = Mode.Blue;
            bridgeModeColor.color = new Color(0, 0.5f, 1, 1);
        }
        else if (curBridgeMode == Mode.Blue)
        {
            curBridgeMode = Mode.Red;
            bridgeModeColor.color = Color.red;
        }

        curNumberOfBridgeMode++;
    }

    /// <summary>
    /// Takes away the push or pull row when its max is zero, and sets the matching allow flag to
    /// false so canPush or canPull then return false.
    /// </summary>
    public void removeRedundantOption()
    {
        // Pull is handled first because it is the last row; if both maxes are zero, pull is
        // already gone and no row needs moving after push is removed.
        if (maxNumberOfPull == 0 && allowPull)
        {
            GameObject removedUI = texts[texts.Count - 1];
            texts.RemoveAt(texts.Count - 1);
            Destroy(removedUI);
            allowPull = false;
        }
        if (maxNumberOfPush == 0 && allowPush)
        {
            // Index 2 is the push row because score and bridge always come first and allowPush is
            // still true here.
            GameObject removedUI = texts[2];
            texts.RemoveAt(2);
            Destroy(removedUI);
            allowPush = false;
            if (allowPull)
            {
                // After removal the pull row moves down into index 2. Subtracting the negative
                // spacing raises it 30 units into the empty slot.
                texts[2].GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, textSpacing);
            }
        }
    }
}
