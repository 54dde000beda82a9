/*
 * Lets the player pick a route between two towers, confirm it and build a bridge over it. Each
 * route button's name holds two tower object names. A click on one stores those towers in start
 * and end and recolours the buttons. The build button sets showPopUp, and OnGUI then draws a
 * warning or a confirmation window. Confirming calls buildBridge, which creates a grey cube
 * between the towers and names it after the route. Later lookups by that name stop the same route
 * from being built twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class BuildingSystem : MonoBehaviour
{
    int maxofbridge = 10;
    public Button buildButton;
    public Button Tower1to2;
    public Button Tower1to4;
    public Button Tower2to3;
    public Button Tower2to5;
    public Button Tower2to6;
    public Button Tower2to7;
    /// <summary>
    /// Static so ColorToWhite can be called without an instance. It is filled in Start, so it stays
    /// null until Start has run.
    /// </summary>
    static Button[] allButton;
    public static int numberOfBridgeButton;
    /// <summary>
    /// Holds each built bridge in build order, and numofcube is the next free slot. Its size comes
    /// from maxofbridge in Start.
    /// </summary>
    GameObject[] cube;
    int numofcube;
    private GameObject start;
    private GameObject end;
    private string TowerName;
    private bool showPopUp;
    private bool repeatBridge;
    public Material mat;
    /// <summary>
    /// This is immediate-mode GUI, so the window is redrawn on every GUI event while a flag stays
    /// set. With no route chosen the warning shows, otherwise the confirmation. repeatBridge opens
    /// the duplicate warning under the same window ID.
    /// </summary>
    void OnGUI()
    { 
        if(showPopUp)
        {
            if(start == null && end == null){
            GUI.Window(0, new Rect(Screen.width / 2 -150 , Screen.height / 2 -75, 300, 250), ShowGUI, "Warning");
            }
            else{
            GUI.Window(0, new Rect(Screen.width / 2 -150 , Screen.height / 2 -75, 300, 250), ShowGUI2, "Building system");  
            }
        }
        if(repeatBridge){
            GUI.Window(0, new Rect(Screen.width / 2 -150 , Screen.height / 2 -75, 300, 250), ShowGUI3, "Warning");
        }
    }
    void ShowGUI(int windowID){
        GUI.Label(new Rect(65,40,200,60),"You have not chosen the bridge to build." );
        if(GUI.Button(new Rect(120,150,75,30),"OK"))
            showPopUp = false;
    }
    void ShowGUI2(int windowID){
        GUI.Label(new Rect(65,40,200,60),"You choose to build bridge fronm "+start.name+" to "+end.name);
        if(GUI.Button(new Rect(50,150,75,30),"Yes"))
        {
            showPopUp = false;
            // A bridge object is named after its route plus "bridge", so finding an object by that
            // name means this route is already built.
            if(GameObject.Find(TowerName + "bridge") == null){
                buildBridge();
                start = null;
                end = null;
            }
            else{
                repeatBridge = true;
            }
        }
        if(GUI.Button(new Rect(130,150,75,30),"No"))
        {
            showPopUp = false;
            start = null;
            end = null;
            // Cancelling turns white every button whose route has no bridge. This undoes the red
            // selection while built routes stay red.
            for(int i = 0; i < numberOfBridgeButton; i++){
                if(GameObject.Find(allButton[i].name + "bridge") == null){
                allButton[i].GetComponent<Image>().color = Color.white;
                }
            }
        }
    }
    void ShowGUI3(int windowID){
        GUI.Label(new Rect(65,40,200,60),"You have built a bridge here. Please select again.");
        if(GUI.Button(new Rect(120,150,75,30),"OK"))
        {
            showPopUp = false;
            repeatBridge = false;
            start = null;
            end = null;
        }
    }
    /// <summary>
    /// Runs for whichever route button was clicked, reading its GameObject name. The name must hold
    /// two tower object names separated by a space, such as "Tower1 Tower2". With no space, temp[1]
    /// throws.
    /// </summary>
    public void GetInputOnClick()
    {
        TowerName = EventSystem.current.currentSelectedGameObject.name;
        string[] temp =TowerName.Split(' ');
        print(temp[0] + " " +temp[1]);
        start = GameObject.Find(temp[0]);
        end = GameObject.Find(temp[1]);
        // Red marks the selected route and every route that already has a bridge. All other
        // buttons go white.
        for(int i = 0; i < numberOfBridgeButton; i++){
            if(allButton[i].name == TowerName){
                allButton[i].GetComponent<Image>().color = Color.red;
            }
            else if(GameObject.Find(allButton[i].name + "bridge") != null){
                allButton[i].GetComponent<Image>().color = Color.red;
            }
            else{
                allButton[i].GetComponent<Image>().color = Color.white;
            }
        }
    }
    public void TaskOnClick()
    {
        showPopUp = true;
    }
    /// <summary>
    /// Given a bridge object's name, turns white the button whose name plus "bridge" matches it.
    /// Other buttons keep their colour.
    /// </summary>
    public static void ColorToWhite(string name){
        for(int i = 0; i < numberOfBridgeButton; i++){
            if(allButton[i].name + "bridge"  == name){
                allButton[i].GetComponent<Image>().color = Color.white;
            }
        }
    }
    /// <summary>
    /// Relies on start, end and TowerName set by GetInputOnClick. It also needs an object named
    /// Tower2, whose scale gives the tower height and width.
    /// </summary>
    public void buildBridge()
    {
        cube[numofcube] = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube[numofcube].gameObject.name = TowerName + "bridge";
        cube[numofcube].gameObject.tag = "bridge";
        cube[numofcube].gameObject.layer = 8;
        cube[numofcube].gameObject.GetComponent<MeshRenderer>().material = mat;
        cube[numofcube].AddComponent<destroybridge>();
        float height = GameObject.Find("Tower2").transform.localScale.y;
        float width = GameObject.Find("Tower2").transform.localScale.x;
        // Towers sharing x and y lie along z, so the deck spans the z gap, is 4 wide in x and sits
        // at the midpoint. For example, z values of 0 and 12 give length 12 centred at z 6.
        if (start.transform.position.x == end.transform.position.x && start.transform.position.y == end.transform.position.y)
        {
            // The deck centre is start's y plus half of Tower2's y scale, less 0.05, the deck
            // thickness. With y at 0 and a scale of 10 that gives 4.95.
            cube[numofcube].transform.position = new Vector3(start.transform.position.x,start.transform.position.y + height/2 - 0.05f,(start.transform.position.z + end.transform.position.z)/2);
            cube[numofcube].transform.localScale = new Vector3(4, 0.05f, Math.Abs(start.transform.position.z - end.transform.position.z));
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color", Color.grey);
            Debug.Log("Built Bridge");
        }
        else if(start.transform.position.y == end.transform.position.y && start.transform.position.z == end.transform.position.z)
        {
            cube[numofcube].transform.position = new Vector3((start.transform.position.x + end.transform.position.x)/2,start.transform.position.y + height/2 - 0.05f, (start.transform.position.z));
            cube[numofcube].transform.localScale = new Vector3(Math.Abs(start.transform.position.x - end.transform.position.x), 0.05f,4);
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color", Color.grey);
            Debug.Log("Built Bridge");
        }
        else{
            // In the diagonal case the length is the centre distance minus Tower2's x scale. For
            // (0,0,0) to (6,0,8) with width 2, that is 10 - 2 = 8.
            float distance = Vector3.Distance(start.transform.position, end.transform.position) - width;
            float angle = Vector3.Angle(start.transform.position, end.transform.position);
            cube[numofcube].transform.position = new Vector3((start.transform.position.x + end.transform.position.x)/2,start.transform.position.y + height/2 - 0.05f,(start.transform.position.z + end.transform.position.z)/2);
            cube[numofcube].transform.localScale = new Vector3(4, 0.05f, distance);
            Vector3 direction = end.transform.position - start.transform.position;
            // LookRotation points the cube's local z axis, which is its length, from start towards
            // end.
            cube[numofcube].transform.rotation = Quaternion.LookRotation(direction);
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color", Color.grey);
            Debug.Log("Built Bridge");
        }
        // Advanced only after a build, so the next bridge takes the next slot.
        numofcube++;
        NumberOfBridgeDisplay.updateNumber();

    }
    void Start()
    {
        // GetInputOnClick reads the clicked object's name, so one handler serves all six route
        // buttons.
        buildButton.onClick.AddListener(TaskOnClick);

        /////////////////////////////////////All button////////////////////////////////
        numberOfBridgeButton = 6;
        allButton = new Button[numberOfBridgeButton];
        allButton[0] = Tower1to2;
        allButton[1] = Tower1to4;
        allButton[2] = Tower2to3;
        allButton[3] = Tower2to5;
        allButton[4] = Tower2to6;
        allButton[5] = Tower2to7;
        /////////////////////////////////////////////////////////////////////////////////
        Tower1to2.onClick.AddListener(GetInputOnClick);
        Tower1to4.onClick.AddListener(GetInputOnClick);
        Tower2to3.onClick.AddListener(GetInputOnClick);
        Tower2to5.onClick.AddListener(GetInputOnClick);
        Tower2to6.onClick.AddListener(GetInputOnClick);
        Tower2to7.onClick.AddListener(GetInputOnClick);
        cube = new GameObject[maxofbridge];
        start = null;
        end = null;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
