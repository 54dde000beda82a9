/*
 * Builds up to ten thin grey slabs between two scene objects whose names the user types into two
 * input fields. The first button looks up both names and keeps the found objects. The second
 * button does nothing until both lookups have succeeded, so it must be pressed after the first. It
 * then creates a cube tagged "bridge" with a destroybridge component, places it 9.8 units above
 * the start and sizes it to span the gap. Finally it raises both its own count and
 * NumberOfBridgeDisplay's counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InputonClickButton : MonoBehaviour
{
    public Button buttonclick;
    public InputField userInput;
    public string input;

    public Button buttonclick2;
    public InputField userInput2;
    public string input2;

    /// <summary>
    /// numofcube is both the count and the next free slot, so the guard in TaskOnClick stops
    /// building at 10 before the array can be indexed past its end.
    /// </summary>
    GameObject[] cube;
    private int maxofbridge = 10;
    private int numofcube;


    GameObject start;
    GameObject end;

    // Start is called before the first frame update
    void Start()
    {
        buttonclick.onClick.AddListener(GetInputOnClickHandler);
        input = null;
        buttonclick2.onClick.AddListener(TaskOnClick);
        input2 = null;
        cube = new GameObject[maxofbridge];
        start = null;
        end = null;
        
    }

    public void GetInputOnClickHandler()
    {
        input = userInput.text;
        input2 = userInput2.text;
        
        Debug.Log("Start point is " + input + "  End point is  " + input2);

        // GameObject.Find returns null when no active object has the typed name, and a null start
        // or end makes TaskOnClick return early.
        start = GameObject.Find(input);

        end = GameObject.Find(input2);
    }

    public void TaskOnClick()
    {
        //no bridge without both points, nor past the maximum
        if (start == null || end == null || numofcube == maxofbridge)
        {
            return;
        }
        cube[numofcube] = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube[numofcube].gameObject.tag = "bridge";
        cube[numofcube].AddComponent<destroybridge>();
        Debug.Log("Built Bridge");
        
        // The points differ only along z, so the slab is centred at the z midpoint and stretched
        // by the gap plus 1.5. For example, z values of 0 and 20 give a centre of 10, a length of
        // 21.5 and a width of 10.
        if ((start.transform.position.x == end.transform.position.x) && (start.transform.position.y == end.transform.position.y))
        {
            cube[numofcube].transform.position = new Vector3(start.transform.position.x, start.transform.position.y + 9.8f, (start.transform.position.z + end.transform.position.z) / 2);
            cube[numofcube].transform.localScale = new Vector3(10f, 0.05f, Math.Abs(start.transform.position.z - end.transform.position.z) + 1.5f);
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color",Color.grey);
            print("built object");
        }
        else if((start.transform.position.y == end.transform.position.y) && (start.transform.position.z == end.transform.position.z))
        {
            // The gap lies along x, so the same sizing is applied on x instead, with 10 across z.
            cube[numofcube].transform.position = new Vector3((start.transform.position.x + end.transform.position.x) / 2, start.transform.position.y + 9.8f, start.transform.position.z);
            cube[numofcube].transform.localScale = new Vector3(Math.Abs(start.transform.position.x - end.transform.position.x) + 1.5f, 0.05f, 10f);
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color", Color.grey);
            print("built object");
        }
        else
        {   
            // For any other layout the slab sits at the x/z midpoint and is turned so its local z
            // faces from start to end. It is 10 shorter than the straight-line distance, so points
            // 30 apart give a slab 20 long and 7 wide.
            float dis = Vector3.Distance(start.transform.position, end.transform.position) - 10;
            float angel = Vector3.Angle(start.transform.position, end.transform.position);
            cube[numofcube].transform.position = new Vector3((start.transform.position.x + end.transform.position.x) / 2, start.transform.position.y + 9.8f, (start.transform.position.z + end.transform.position.z) / 2);
            cube[numofcube].transform.localScale = new Vector3(7f, 0.05f, dis);
            Vector3 direction = end.transform.position - start.transform.position;
            cube[numofcube].transform.rotation = Quaternion.LookRotation(direction);
            cube[numofcube].GetComponent<Renderer>().material.SetColor("_Color", Color.grey);
            print("built object");
        }
        // The count rises only after a slab exists.
        numofcube++;
        NumberOfBridgeDisplay.updateNumber();
    }
}
