using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using TMPro;

public class arrow : MonoBehaviour
{
    public float frequency = 3f;  // How fast the arrow oscillates
    public float heightOffset = 0.01f; // The height of oscillation
    public float spacing = 37.8f; // Space between stacked texts
    public float Offset=25f; //Base height from the arrow
    private float alphaValue = 0.5f;
    private float offset; // The current phase of the oscillation



    //REFERENCES
    public Transform character; // The reference to the player character
    public GameObject bridgeText; // The reference to the UI prompt displayed on the screen when  the bridge can be built
    public GameObject pushText; // The reference to the UI prompt displayed on the screen when  the bridge can be pushed
    public GameObject pullText; // The reference to the UI prompt displayed on the screen when  the bridge can be pulled
    public GameObject notificationText; // The generic reference to the UI prompt displayed on the screen
    public Canvas canvas; // The reference to the screen-space overlay canvas
    public float notificationRange=0.5f; // The distance to the bridge that activates the notification
    public float angleLimit=30f; // The acceptable direction that activates the notification
    public Transform from; // The departure node of the arrow
    public Transform to; // The arrival node of the arrow
    public GameObject item1; // The reference to the star item collectable on that bridge
    public GameObject item2; // The reference to the triangle item collectable on that bridge
    [SerializeField]private bool notified= false; // The flag for notification
    [SerializeField]private GameObject bridgeObject= null; // The reference for the bridge game object, either from or to the bridge game object with a prioritization of from
    private GameObject text; // The generic text object to be instantiated
    private float disappearDistance=10f;
    private float rigidDistance=4f;
    private float multiplier=0.8590512f; //conversion factor from world space distance to canvas space distance


    //BRIDGE HEIGHT
    private float nodeRadius; // The radius of the node the bridge originates from
    private float originalBridgeLength; // The default length of the bridge
    public float bridgeHeight; // The height of the bridge which is exposable to level designer
    public List<GameObject> texts=new List<GameObject>();


    //allow other scripts to call
    public GameObject pointedBridge=null; // The reference to the bridge game object
    public Transform effectPlayer; // The reference to the player character's GameObject effect container transform
    
    //item
    public int itemNumber; // The itemType number: 0 is star, 1 is triangle.

    //state check
    private bool isPushing;
    private bool isPulling;

    //game mode
    private bool allowBridgeMode;
    private bool allowItemMode;
    private general.Mode curItemMode;
    private general.Mode curBridgeMode;



    void Start()
    {
        //get reference values from component general
        nodeRadius=character.GetComponent<general>().nodeRadius;
        originalBridgeLength=character.GetComponent<general>().originalBridgeLength;
        bridgeHeight= character.GetComponent<general>().bridgeHeight;
        allowBridgeMode=character.GetComponent<general>().allowBridgeMode;
        allowItemMode=character.GetComponent<general>().allowItemMode;
        curItemMode=character.GetComponent<general>().curItemMode;
        curBridgeMode=character.GetComponent<general>().curBridgeMode;
    }
    
    void Update()
    {
        isPushing=character.GetComponent<push>().isPushing;
        isPulling=character.GetComponent<pull>().isPulling;
        


        //destroy on mode change
        if (allowItemMode && curItemMode != character.GetComponent<general>().curItemMode || allowBridgeMode && curBridgeMode != character.GetComponent<general>().curBridgeMode)
        {
            destroyText();
            notified = false;
            // Update current modes
            curItemMode = character.GetComponent<general>().curItemMode;
            curBridgeMode = character.GetComponent<general>().curBridgeMode;
        }

        if(character!=null){
            effectPlayer=character.GetChild(3).GetChild(0);
        }
        
        oscillateArrow();
        changeTransparency();

        float distance=Mathf.Sqrt(Mathf.Pow(character.position.x-transform.position.x,2)+Mathf.Pow(character.position.z-transform.position.z,2));


        Vector3 direction;
        float angle;
        
        Vector3 bridgeVector=to.position-from.position;
        direction=bridgeVector.normalized;
        angle = Mathf.Acos(Vector3.Dot(character.forward, direction)) * 180 / Mathf.PI;

        //check if player near and in direction
        if(distance<=notificationRange && angle < angleLimit && !character.GetComponent<general>().isProcessing){
            //UI interaction
            if(texts.Count==0 && notified==false && isPushing==false && isPulling==false){
                notify();
                notified=true;
            }
            //clear bridge and item prompt
            if(isPushing ==true || isPulling==true  ){
                if(texts.Count>0){
                    foreach(GameObject text in texts){
                        Destroy(text);
                    }
                    texts.Clear();
                    notified=false;
                }
            }

            //Input interaction
            if(Input.GetKeyDown(KeyCode.E) && isPulling==false && isPushing==false){
                GameObject ifbridge;
                if(character.GetComponent<general>().Endless){
                    ifbridge=pointedBridge;
                }else{
                    ifbridge=from.GetComponent<generationManager>().bridgeEnquiry(to);
                    if(ifbridge==null){
                        ifbridge=to.GetComponent<generationManager>().bridgeEnquiry(from);
                    }
                }
                if(ifbridge!=null){
                    if(allowBridgeMode && curBridgeMode != ifbridge.GetComponent<bridge>().mode && ifbridge.GetComponent<bridge>().mode != general.Mode.BOTH){
                        return;
                    }
                    if(!character.GetComponent<general>().canBuild()){
                        Debug.Log("Can not build bridge anymore");
                    }else{
                        character.GetComponent<general>().isProcessing =true;
                        buildBridge();
                    }
                }
            }

            if(Input.GetKeyDown(KeyCode.F) && isPulling==false && isPushing==false){
                if(!character.GetComponent<general>().canPush()){
                    Debug.Log("Can not push anymore");
                }else if(effectPlayer!=null){
                    GameObject bridge =from.GetComponent<generationManager>().bridgeEnquiry(to);
                    if(bridge==null){
                        bridge=to.GetComponent<generationManager>().bridgeEnquiry(from);
                    }
                    if(bridge !=null){
                        character.GetComponent<general>().isProcessing =true;
                        character.GetComponent<push>().setupForPush(from,to,bridge.GetComponent<bridge>().bridgeLength);
                    }else{
                        character.GetComponent<general>().isProcessing =true;
                        character.GetComponent<push>().setupForPush(from,to,Vector3.Magnitude(from.position-to.position)-2*nodeRadius);
                    }
                }
            }

            if(Input.GetKeyDown(KeyCode.G) && isPulling==false && isPushing==false){
                if(!character.GetComponent<general>().canPull()){
                    Debug.Log("Can not pull anymore");
                    return;
                }
                if(effectPlayer!=null){
                    character.GetComponent<general>().isProcessing =true;
                    character.GetComponent<pull>().setupForPull(from,to);
                }
            }

        }else{//clear the prompts
            if(texts.Count>0){
                foreach(GameObject text in texts){
                    Destroy(text);
                }
                texts.Clear();
                notified=false;
            }
        }
    }


    //activated functions
    private void oscillateArrow(){
        //The offset states where the arrow start in the wave cycle.
        offset += frequency * Time.deltaTime;

        // Oscillate between the original height and original height + heightOffset
        transform.position += heightOffset * Mathf.Sin(offset) * new Vector3(0,1f,0);
    }
    private void changeTransparency(){
        Vector3 vectorToPlayer = transform.position - character.position;
        float distanceToPlayer = vectorToPlayer.magnitude;

        distanceToPlayer = Mathf.Clamp(distanceToPlayer, rigidDistance, disappearDistance);

        alphaValue = (distanceToPlayer - rigidDistance) / (disappearDistance - rigidDistance);

        Material arrowMaterial = GetComponent<Renderer>().material;
        Color currentColor = arrowMaterial.color;
        Color newColor = new Color(currentColor.r, currentColor.g, currentColor.b, alphaValue);
        arrowMaterial.color = newColor;
    }
    private void notify(){
        float Scaler;
        general CharacterState=character.GetComponent<general>();


        bool eItem=checkValidItemExist(from,to);
        bool eBridge=checkValidBridgeExist(from,to);

        if(eItem){
        //The amical pull and push must be display together as the ability to either do the behaviour is determined by 
        //the arrow pointing which makes it unpredictable. 
            if(CharacterState.allowPull){
                GameObject pullInteractionText=Instantiate(pullText, canvas.transform);
                Scaler=pullInteractionText.GetComponent<RectTransform>().localScale.x;
                pullInteractionText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,Offset*(Scaler/0.5f), 0);
                texts.Add(pullInteractionText);
            }

            if(CharacterState.allowPush){
                GameObject pushInteractionText=Instantiate(pushText, canvas.transform);
                Scaler=pushInteractionText.GetComponent<RectTransform>().localScale.x;
                pushInteractionText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, (texts.Count * spacing+Offset)*(Scaler/0.5f), 0);
                texts.Add(pushInteractionText);
            }
        }


        
        if(allowBridgeMode){//in this case the existance of the bridge only depends on the mode status
            GameObject ifbridge=from.GetComponent<generationManager>().bridgeEnquiry(to);
            if(ifbridge==null){
                ifbridge=to.GetComponent<generationManager>().bridgeEnquiry(from);
            }
            general.Mode bodyMode=CharacterState.curBridgeMode;
            if(ifbridge!=null &&(bodyMode == ifbridge.GetComponent<bridge>().mode || ifbridge.GetComponent<bridge>().mode == general.Mode.BOTH) ){
                
            }else{
                return;
            }
        }


        if(eBridge){
            GameObject buildInteractionText=Instantiate(bridgeText, canvas.transform);
            Scaler=buildInteractionText.GetComponent<RectTransform>().localScale.x;
            buildInteractionText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, (texts.Count * spacing+Offset)*(Scaler/0.5f), 0);
            texts.Add(buildInteractionText);
        }

        
    }
    private void buildBridge(){
        GameObject bridgeObject;
        if(character.GetComponent<general>().Endless){
            bridgeObject=pointedBridge;
        }else{
            bridgeObject=from.GetComponent<generationManager>().bridgeEnquiry(to);
            if(bridgeObject==null){
                bridgeObject=to.GetComponent<generationManager>().bridgeEnquiry(from);
            }
        }
        
        
        if(bridgeObject==null || !bridgeObject.activeSelf){
            print("There is no bridge");
            character.GetComponent<general>().isProcessing=false;
            return;
        }
        if(bridgeObject.GetComponent<bridge>().isBuilt){
            print("BRIDGE IS ALREADY BUILT");
            character.GetComponent<general>().isProcessing=false;
            return;
        }
        
        bridgeObject.GetComponent<BoxCollider>().enabled=true;
        
        foreach (Transform child in bridgeObject.transform)
        {
            // Check if the child's tag is "Wall"
            if (!child.CompareTag("Wall"))
            {
                if(child.childCount!=0){
                    foreach ( Transform piece in child.transform){
                            Renderer renderer=piece.GetComponent<Renderer>();
                            if(renderer==null)
                            {
                                continue;
                            }

                            // Enable the collider
                            Collider collider = piece.GetComponent<Collider>();
                            if (collider != null)
                            {
                                collider.enabled = true;  // Enable Collider
                            }

                            // CHange the color of the cube to non-Transparency
                            Material material = renderer.material;
                            Color color = material.color;
                            Color newColor = new Color(color.r, color.g, color.b, 1f);
                            material.color = newColor;
                            material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                            material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                            material.SetInt("_ZWrite", 1);
                            material.DisableKeyword("_ALPHATEST_ON");
                            material.DisableKeyword("_ALPHABLEND_ON");
                            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                            material.renderQueue = -1;  // Default render queue
                    }
                }else{
                    child.GetComponent<Collider>().enabled = true;  // Enable Collider    
                }
            }
        }


        bridgeObject.GetComponent<bridge>().isBuilt=true;
        if(allowBridgeMode){
            bridgeObject.GetComponent<bridge>().updateModeColor();
        }
        character.GetComponent<general>().curNumberOfBridge++;
        GameObject text=texts[texts.Count-1];
        texts.RemoveAt(texts.Count-1);
        Destroy(text);
        if(texts.Count==0){
            notified=false;
        }
        character.GetComponent<general>().isProcessing = false;
    }

    private bool checkValidItemExist(Transform node1, Transform node2){
        if( node1!=null && node2 !=null){
            List<GameObject> Items;
            if(allowItemMode){
                Items=node1.GetComponent<generationManager>().itemEnquiry(node2);

                if(Items[0]==null && Items[1]==null){
                    Items=node2.GetComponent<generationManager>().itemEnquiry(node1);
                }
                general.Mode bodyMode=character.GetComponent<general>().curItemMode;
                foreach(GameObject item in Items){
                    if(item!=null && item.GetComponent<item>().mode == bodyMode){
                        return true;
                    }
                }
                return false;

            }
            
            Items=node1.GetComponent<generationManager>().itemEnquiry(node2);

            if(Items[0]==null){
                Items=node2.GetComponent<generationManager>().itemEnquiry(node1);
            }
            if(Items[0]==null){
                return false;
            }else{
                return true;
            }
        }else{
            return false;
        }
    }
    private bool checkValidBridgeExist(Transform node1, Transform node2){
        if(node1!=null && node2 !=null){
            GameObject bridgeObject= node1.GetComponent<generationManager>().bridgeEnquiry(node2);
                if(bridgeObject==null){
                    bridgeObject=node2.GetComponent<generationManager>().bridgeEnquiry(node1);
                }
                if(bridgeObject!=null ){
                    if(bridgeObject.activeSelf && !bridgeObject.GetComponent<bridge>().isBuilt){
                        return true;
                    }
                }
                return false;
        }else{
            return false;
        }
    }

    public void destroyText() {
        if (texts.Count > 0) {
            foreach (GameObject text in texts) {
                Destroy(text);
            }
            texts.Clear();
            notified = false;
        }
    }
}
