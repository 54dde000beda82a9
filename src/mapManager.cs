/*
 * Builds and maintains a top-down map of the level from node, bridge, item and portal transforms
 * that are registered with it or found by tag. Node scripts register through addComponent in
 * Awake; Start then sorts the nodes, picks a center node, spawns one icon per object offset by
 * that center, and sizes the map camera, background plane and cameraDrag pan bounds from the node
 * extents. Update keeps each icon in step with its source, destroying icons whose source is gone
 * or inactive, and toggles the full-screen map with M. TransformToMap pairs each source with its
 * icon and a center-relative position.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapManager : MonoBehaviour
{
    public cameraDrag drag;
    /// <summary>
    /// Filled through addComponent from node scripts' Awake, which for objects present at scene
    /// load runs before this Start reads the list.
    /// </summary>
    public List<Transform> nodeList = new List<Transform>();
    public List<Transform> bridgeList = new List<Transform>();
    public List<Transform> itemList = new List<Transform>();
    public List<Transform> portalList = new List<Transform>();

    public GameObject mapCameraOnCanvas;
    public Transform character;
    private Transform centerNode;
    private GameObject mapParent;

    // for map camera
    public Camera mapCamera;
    public Transform plane;
    public GameObject nodeIcon;
    public GameObject bridgeIcon;
    public GameObject availableBridgeIcon;
    public GameObject itemIcon;
    public GameObject characterIcon;
    public GameObject portalIcon;
    public GameObject minimap;
    public Material originalPortalMat;
    public float margin = 5f;
    /// <summary>
    /// Fixed X and Z scale that Update gives every active item icon each frame, whatever scale
    /// createIconOnMap copied.
    /// </summary>
    private float itemScale = 6f;
    /// <summary>
    /// X scale of every bridge icon; its Z scale comes from the bridge's length.
    /// </summary>
    private float bridgeScale_Width = 3f;
    /// <summary>
    /// These lists mirror the public ones but hold center-relative positions and the icon made for
    /// each source.
    /// </summary>
    private List<TransformToMap> newNodeList = new List<TransformToMap>();
    private List<TransformToMap> newBridgeList = new List<TransformToMap>();
    private List<TransformToMap> newItemList = new List<TransformToMap>();
    private List<TransformToMap> newPortalList = new List<TransformToMap>();
    [SerializeField]
    private Transform startNode;
    [SerializeField]
    private Transform endNode;
    public GameObject characterOnMap;
    public GameObject optionMenu;
    public bool portalMenuExist = false;
    // Start is called before the first frame update
    void Start()
    {
        character = GameObject.Find("Character").transform;

        startNode = GetComponent<gameStartSetting>().startNode;
        endNode = GetComponent<gameStartSetting>().endNode;

        minimap = GameObject.FindGameObjectWithTag("Minimap");

        // Sorting by x + z orders nodes along the diagonal, and the middle index gives the center:
        // sums 0, 10 and 40 pick the node at 10; with four nodes Count / 2 picks the upper-middle
        // one. At least one node must be registered before Start.
        nodeList.Sort((node1, node2) =>
        {
            return (node1.position.x + node1.position.z).CompareTo(node2.position.x + node2.position.z);
        });

        centerNode = nodeList[nodeList.Count / 2];

        // find node avg to create background
        float avgx = 0;
        float avgz = 0;
        foreach(Transform node in nodeList) {
            avgx += node.position.x;
            avgz += node.position.z;
        }
        // A plain mean of world positions, used only to place the background.
        avgx /= nodeList.Count;
        avgz /= nodeList.Count;

        GameObject.Find("End").GetComponent<createObject>().createBackground(avgx, avgz);

        // Add all portals to portallist

        foreach(GameObject portals in GameObject.FindGameObjectsWithTag("Portal"))
        {
            portalList.Add(portals.transform);
        }

        // Every icon is parented under this object so the map's pieces stay grouped in one place
        // in the scene.
        mapParent = new GameObject("Map Components");

        
        // Must run after mapParent exists and after portalList is filled, since it parents icons
        // and reads all four lists.
        createIconOnMap(centerNode);

        characterOnMap = Instantiate(characterIcon, character.position, character.rotation);
        characterOnMap.transform.parent = mapParent.transform;

        // find the plane that cove the item,node,bridge
        (float minx, float minz, float maxx, float maxz) = getMinMax(newNodeList);

        // find the center of all nodes and set camere to this position
        float x_cor = (minx + maxx) / 2;
        float z_cor = (minz + maxz) / 2;

        mapCamera.transform.position = new Vector3(x_cor, mapCamera.transform.position.y, z_cor);
        plane.position = new Vector3(x_cor, plane.position.y, z_cor);

        // X bounds shrink by two margins while Z bounds grow by margin / 1.5: with margin 5, nodes
        // spanning x -40..40 and z -20..20 give x -30..30 and z about -23.3..23.3. An X span
        // narrower than 20 inverts the range, which is then collapsed to 0..0.
        drag.xmin = minx + margin * 2;
        drag.xmax = maxx - margin * 2;
        if(drag.xmin > drag.xmax) {
            drag.xmin = 0;
            drag.xmax = 0;
        }

        drag.zmin = minz - margin / 1.5f;
        drag.zmax = maxz + margin / 1.5f;
        if(drag.zmin > drag.zmax) {
            drag.zmin = 0;
            drag.zmax = 0;
        }

        float width = maxx - minx;
        float height = maxz - minz;

        // Each axis scale is the span divided by 10 plus margin: a 200 by 100 extent with margin 5
        // gives 25 by 15.
        plane.localScale = new Vector3(width / 10 + margin, plane.localScale.y ,height / 10 + margin);
    }

    // Update is called once per frame
    void Update()
    {
        foreach (TransformToMap node in newNodeList)
        {
            // An inactive node loses its icon for good, since nothing here recreates it.
            if (!node.getTransform().gameObject.activeSelf)
            {
                GameObject icon = node.GetGameObject();
                if (icon != null)
                {

                    // Dereference the GameObject from the TransformToMap object
                    node.setGameObject(null);

                    Destroy(icon);
                }
            }
            else
            {   
                // Each node's first child must carry an itemBox and its icon's first child a
                // Renderer; that icon part is shown while the box holds items and made transparent
                // when it is empty.
                Transform originalNode = node.getTransform().GetChild(0);
                Renderer icon = node.GetGameObject().transform.GetChild(0).GetComponent<Renderer>();
                if (originalNode.GetComponent<itemBox>().itemCount != 0)
                {
                    makeVisible(icon);
                }
                else
                {
                    makeInvisible(icon);
                }
            }
        }

        foreach (TransformToMap bridge in newBridgeList)
        {
            // Unity's overloaded null check makes a destroyed bridge compare as null, which routes
            // it to the icon cleanup branch.
            if (bridge.getTransform() != null)
            {
                GameObject icon = bridge.GetGameObject();

                // create available bridge of a built bridge
                if(bridge.getTransform().GetComponent<global::bridge>().isBuilt && icon.CompareTag("AvailableBridge")) {
                    GameObject newicon = Instantiate(bridgeIcon, icon.transform.position, icon.transform.rotation);
                    newicon.transform.parent = mapParent.transform;
                    float bridgeLength = bridge.getTransform().GetComponent<global::bridge>().bridgeLength;

                    newicon.transform.localScale = new Vector3(bridgeScale_Width, 1, bridgeLength + 2);

                    bridge.setGameObject(newicon);
                    Destroy(icon);
                }

                // Runs every frame, so hiding or showing a bridge object is mirrored on the map.
                bridge.GetGameObject().SetActive(bridge.getTransform().gameObject.activeSelf);
            }
            else
            {

                GameObject icon = bridge.GetGameObject();
                if (icon != null)
                {
                    // Dereference the GameObject from the TransformToMap object
                    bridge.setGameObject(null);
                    // Destroy the icon
                    Destroy(icon);
                }
            }
        }

        foreach (TransformToMap item in newItemList)
        {
            if (item.getTransform() != null)
            {
                Transform tempItem = item.getTransform();

                if (!tempItem.gameObject.activeSelf)
                {
                    GameObject icon = item.GetGameObject();
                    if (icon != null)
                    {
                        // Dereference the GameObject from the TransformToMap object
                        item.setGameObject(null);
                        // Destroy the icon
                        Destroy(icon);
                    }
                }
                else
                {
                    GameObject icon = item.GetGameObject();
                    // Items can move, so their icons are repositioned each frame in the same
                    // centerNode-relative frame used at creation.
                    icon.transform.position = tempItem.transform.position - centerNode.position;
                    icon.transform.rotation = tempItem.transform.rotation;

                    icon.transform.localScale = new Vector3(itemScale, 1, itemScale);
                }
            }
            else
            {

                GameObject icon = item.GetGameObject();
                if (icon != null)
                {
                    // Dereference the GameObject from the TransformToMap object
                    item.setGameObject(null);
                    // Destroy the icon
                    Destroy(icon);
                }

            }
        }

        // The character icon follows in the relative frame too; its forward is reversed, so it
        // faces opposite to the character.
        characterOnMap.transform.position = character.position - centerNode.position;
        characterOnMap.transform.forward = character.forward * (-1);

        // toggle portal map
        if (Input.GetKeyDown(KeyCode.M) )
        {
            // M toggles the map unless an option menu is assigned and open; with no option menu
            // assigned it always toggles.
            if(optionMenu != null && !optionMenu.activeSelf) {
                if(mapCameraOnCanvas.activeSelf) {
                    closeMap();
                }
                else if(!optionMenu.activeSelf){
                    openMap();
                }
            }
            else if(optionMenu == null){
                if(mapCameraOnCanvas.activeSelf) {
                    closeMap();
                }
                else{
                    openMap();
                }
            }
        }
    }

    public void openMap()
    {
        // The guard makes repeated calls harmless; opening enables camera dragging, hides the
        // minimap and shows a confined cursor.
        if (mapCameraOnCanvas.activeSelf) return;

        mapCameraOnCanvas.SetActive(true);
        drag.onScreen = true;
        drag.canDrag = true;
        minimap.SetActive(false);

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Confined;
    }

    public void closeMap()
    {
        // Mirror of openMap: restores the minimap and hides and locks the cursor.
        if (!mapCameraOnCanvas.activeSelf) return;
        
        mapCameraOnCanvas.SetActive(false);
        drag.onScreen = false;
        drag.canDrag = false;

        minimap.SetActive(true);

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void addComponent(Transform target)
    {
        // Routing is by tag, so other tags are ignored; duplicates are not checked, so registering
        // twice lists an object twice.
        switch(target.tag)
        {
            case "Collectables":
                itemList.Add(target);
                break;
            case "Nodes":
                nodeList.Add(target);
                break;
            case "Bridges":
                bridgeList.Add(target);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// List.Remove drops only the first matching entry and leaves the list unchanged if there is
    /// none.
    /// </summary>
    public void deleteComponent(Transform target) {
        switch(target.tag)
        {
            case "Collectables":
                itemList.Remove(target);
                break;
            case "Nodes":
                nodeList.Remove(target);
                break;
            case "Bridges":
                bridgeList.Remove(target);
                break;
            default:
                break;
        }   
    }

    private void createIconOnMap(Transform center) {
        // create node icon
        foreach(Transform t in nodeList)
        {
            TransformToMap newNode = new TransformToMap(t);

            // Subtracting the center puts centerNode's icon at the origin, and every other icon
            // keeps its offset from it.
            newNode.setPosition(newNode.position - center.position);

            GameObject newIconNode = Instantiate(nodeIcon, newNode.position, t.rotation);

            // The start node is marked green and the end node red; if one node is both, red wins
            // because it is applied second.
            if(t == startNode) {
                newIconNode.GetComponent<Renderer>().material.color = Color.green;
            }
            if(t == endNode) {
                newIconNode.GetComponent<Renderer>().material.color = Color.red;
            }

            newIconNode.transform.localScale = t.localScale;
            newIconNode.transform.parent = mapParent.transform;

            newNode.setGameObject(newIconNode);
            newNodeList.Add(newNode);
        }

        // create available bridge icon
        foreach(Transform t in bridgeList)
        {
            TransformToMap newBridge = new TransformToMap(t);

            newBridge.setPosition(newBridge.position - center.position);
            // Bridge icons are flattened to y = 0 after the offset, while node, item and portal
            // icons keep their relative heights.
            newBridge.position.y = 0;

            GameObject newIconBridge = Instantiate(availableBridgeIcon, newBridge.position, t.rotation);

            // Mode colours apply only when the character allows bridge mode; otherwise the
            // prefab's own colour stays. Any mode other than Red or Blue shows green.
            if(character.GetComponent<general>().allowBridgeMode) {
                switch(t.GetComponent<bridge>().mode)
                {
                    case general.Mode.Red:
                        // Mode Red
                        newIconBridge.GetComponent<Renderer>().material.color = Color.red;
                        break;
                    case general.Mode.Blue:
                        // Mode Blue
                        newIconBridge.GetComponent<Renderer>().material.color = new Color(0f, 0.5f, 1f, 1.0f);
                        break;
                    default:
                        newIconBridge.GetComponent<Renderer>().material.color = Color.green;
                        break;
                }
            }

            

            float bridgeLength = t.GetComponent<bridge>().bridgeLength;
            

            // Length along Z is the bridge length plus 2, so a 10-unit bridge gives a 12-unit
            // icon; Update applies the same rule when it swaps in a built icon.
            newIconBridge.transform.localScale = new Vector3(bridgeScale_Width, 1, bridgeLength + 2);
            newIconBridge.transform.parent = mapParent.transform;

            

            newBridge.setGameObject(newIconBridge);
            newBridgeList.Add(newBridge);
        }

        // create item icon
        foreach(Transform t in itemList)
        {
            TransformToMap newItem = new TransformToMap(t);

            newItem.setPosition(newItem.position - center.position);

            GameObject newIconItem = Instantiate(itemIcon, newItem.position, t.rotation);
            newIconItem.transform.parent = mapParent.transform;

            // Items show red for Red mode and blue for every other mode, setting both the base and
            // the emission colour.
            if(character.GetComponent<general>().allowItemMode) {
                switch(t.GetComponent<item>().mode)
                {
                    case general.Mode.Red:
                        // Mode Red
                        newIconItem.GetComponent<Renderer>().material.color = Color.red;
                        newIconItem.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.red);
                        break;
                    default:
                        // Mode Blue
                        newIconItem.GetComponent<Renderer>().material.color = Color.blue;
                        newIconItem.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.blue);
                        break;
                }
            }

            
            // Copies the item's own scale, which Update replaces with itemScale on the next frame
            // while the item is active.
            newIconItem.transform.localScale = t.localScale;

            newItem.setGameObject(newIconItem);
            newItemList.Add(newItem);
        }

        // create portal icon
        foreach(Transform t in portalList)
        {
            TransformToMap newPortal = new TransformToMap(t);

            newPortal.setPosition(newPortal.position - center.position);

            GameObject newIconPortal = Instantiate(portalIcon, newPortal.position, t.rotation);

            // Portal icons get one of six colours by group number; a prefab without a Renderer
            // keeps its own look.
            int groupNumber = t.GetComponent<portal>().groupNumber;
            Renderer iconRenderer = newIconPortal.GetComponent<Renderer>();
            if (iconRenderer != null)
            {
                iconRenderer.material.color = getPortalColor(groupNumber);
            }
            
            newIconPortal.transform.parent = mapParent.transform;

            newPortal.setGameObject(newIconPortal);

            newPortalList.Add(newPortal);
        }
    }
    /// <summary>
    /// Switches the material to alpha blending with zero alpha, the transparent render queue 3000
    /// and depth writes off.
    /// </summary>
    private void makeInvisible(Renderer renderer)
    {
        Material mat = renderer.material;
        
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

    /// <summary>
    /// Reverses makeInvisible's blend and depth settings with alpha 1; Renderer.material returns a
    /// per-renderer instance, so other icons sharing the prefab material are unaffected.
    /// </summary>
    public void makeVisible(Renderer renderer)
    {
        Material mat = renderer.material;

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
    }

    /// <summary>
    /// Bounding box of the entries' stored positions. Seeding with the first entry lets the
    /// branches be exclusive, since one value cannot be both above the max and below the min. The
    /// list must not be empty.
    /// </summary>
    public (float minx, float minz, float maxx, float maxz) getMinMax(List<TransformToMap> nodes) {
        TransformToMap temp = nodes[0];
        float minx = temp.position.x;
        float maxx = temp.position.x;
        float minz = temp.position.z;
        float maxz = temp.position.z;

        foreach(TransformToMap node in nodes) {
            Vector3 cor = node.position;
            if(cor.x > maxx) {
                maxx = cor.x;
            }
            else if(cor.x < minx) {
                minx = cor.x;
            }
            if(cor.z > maxz) {
                maxz = cor.z;
            }
            else if(cor.z < minz) {
                minz = cor.z;
            }
        }

        return (minx, minz, maxx, maxz);
    }

    public List<TransformToMap> getPortals()
    {
        // Returns the live list, not a copy, so callers share later changes.
        return newPortalList;
    }

    public void recolorPortals() {
        foreach(TransformToMap portal in newPortalList) {
            // Recomputes each portal icon's colour from its source's current group number; every
            // source portal must still exist.
            portal.GetGameObject().GetComponent<Renderer>().material.color = getPortalColor(portal.getTransform().GetComponent<global::portal>().groupNumber);
        }
    }

    /// <summary>
    /// Values start at 1, so group 1 is Red and group 6 is Purple.
    /// </summary>
    public enum PortalColor {
        Red = 1,
        Yellow,
        Green,
        Cyan,
        Blue,
        Purple
    };

    private Color getPortalColor(int groupNumber) {
        Color portalColor = Color.white;
        // Numbers outside 1..6, including 0, fall to the default and give white.
        switch((PortalColor)groupNumber) {
            case PortalColor.Red:
                portalColor = Color.red;
                break;
            case PortalColor.Yellow:
                portalColor = Color.yellow;
                break;
            case PortalColor.Green:
                portalColor = Color.green;
                break;
            case PortalColor.Cyan:
                portalColor = Color.cyan;
                break;
            case PortalColor.Blue:
                portalColor = Color.blue;
                break;
            case PortalColor.Purple:
                portalColor = new Color(1,0,1,1);
                break;
            default:
                break;
        }

        return portalColor;
    }

    public void hidePortals(int groupNumber)
    {
        foreach (TransformToMap portal in newPortalList) 
        {
            // Hides the icons of every other group; only showPortals turns them back on.
            if (portal.getTransform().GetComponent<global::portal>().groupNumber != groupNumber)
            {
                portal.GetGameObject().SetActive(false);
            }
        }
    }

    public void showPortals()
    {
        foreach (TransformToMap portal in newPortalList) 
        {
            portal.GetGameObject().SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the mean taken in Start, this returns the middle of the world-space bounding box:
    /// nodes at x -10, 0 and 30 give 10, while their mean is about 6.7.
    /// </summary>
    public (float avgx, float avgz) findNodesCenter() {
        Transform temp = nodeList[0];

        float minx = temp.position.x;
        float maxx = temp.position.x;
        float minz = temp.position.z;
        float maxz = temp.position.z;

        foreach(Transform node in nodeList) {
            Vector3 cor = node.position;
            if(cor.x > maxx) {
                maxx = cor.x;
            }
            else if(cor.x < minx) {
                minx = cor.x;
            }
            if(cor.z > maxz) {
                maxz = cor.z;
            }
            else if(cor.z < minz) {
                minz = cor.z;
            }
        }

        return ((minx + maxx)/2, (minz + maxz)/2);
    }
}

/// <summary>
/// Holds a snapshot of a transform taken at construction plus the icon made for it; position is
/// later replaced with the center-relative value, while originalTransform stays the live reference
/// used for existence and activity checks.
/// </summary>
public class TransformToMap
{
    public Transform originalTransform;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale;
    public GameObject objectOnMap;

    public TransformToMap(Transform transform)
    {
        originalTransform = transform;

        // Copied once, so later moves of the source are not reflected here; this is why Update
        // reads items' live transforms instead.
        position = transform.position;
        rotation = transform.rotation;
        localScale = transform.localScale;
    }

    public void setPosition(Vector3 position)
    {
        this.position = position;
    }

    public void setRotation(Quaternion rotation)
    {
        this.rotation = rotation;
    }

    public void setScale(Vector3 localScale)
    {
        this.localScale = localScale;
    }

    public void setGameObject(GameObject gameObject)
    {
        objectOnMap = gameObject;
    }

    public GameObject GetGameObject() { return objectOnMap;}

    public Transform getTransform() { return originalTransform; }
}
