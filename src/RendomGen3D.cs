/*
 * Builds a random stage from an integer seed kept in PlayerPrefs under "seed". Start wires the
 * seed-menu buttons and creates a Graph from the seed. It then asks each node's generationManager
 * to build every bridge and item slot, and shows only the nodes, bridges and items whose indices
 * the graph returns. Finally it places a pair of arrows on every bridge and hands the graph's
 * item, bridge, push and pull limits to general. The button handlers change the stored seed and
 * reload the active scene, so the next Start builds the new stage.
 */
using System.Collections.Generic;
using System.Linq;
using RandomGen;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RendomGen3D : MonoBehaviour
{
    Graph graphofstage;
    public general general;
    public Transform Nodes;
    public Transform Bridges;
    public Transform Items;
    public List<int> activeNodes;
    public List<int> activeBridges;
    public List<int> activeItems;
    private int maxNumberOfBridge;
    private int maxNumberOfPush;
    private int maxNumberOfPull;
    private int maxNumberOfItem;

    public List<GameObject> bridgeList = new List<GameObject>();
    public List<GameObject> itemList = new List<GameObject>();
    public List<Transform> nodeList = new List<Transform>();
    public List<GameObject> arrows = new List<GameObject>();

    //random generate button
    public Button reGenerateButton;
    public Text SeedDisplay;
    public GameObject newSeedPopup;
    public Button returnButton;
    public Button randomGenerate;
    public InputField input;
    public Button inputButton;
    public GameObject warningPopup;
    public Button OkayButton;
    public void reGenerateButtonOnClick(){
        newSeedPopup.SetActive(true);
    }
    public void returnButtonOnClick(){
        newSeedPopup.SetActive(false);
    }
    public void randomGenerateOnClick(){
        // Time.timeScale is static and survives a scene load, so it is reset to 1 before reloading
        // in case the game was paused.
        Time.timeScale = 1;
        generateNextSeed();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void inputButtonOnClick(){
        try
        {
            // Only a positive value is accepted. Zero, negatives, text that is not an integer
            // (FormatException) and values beyond Int32 (OverflowException) all swap the seed
            // popup for the warning popup.
            if(Int32.Parse(input.text)>0){
                Time.timeScale = 1;
                PlayerPrefs.SetInt("seed",Int32.Parse(input.text));
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
            else{
                warningPopup.SetActive(true);
                newSeedPopup.SetActive(false);
            }
            
        }
        catch (OverflowException)
        {
            warningPopup.SetActive(true);
            newSeedPopup.SetActive(false);
        }
        catch (FormatException)
        {
            warningPopup.SetActive(true);
            newSeedPopup.SetActive(false);
        }
        
    }
    public void OkayButtonOnClick(){
        warningPopup.SetActive(false);
        newSeedPopup.SetActive(true);
    }

    public static int getCurrentSeed(){
        return PlayerPrefs.GetInt("seed");
    }
    public static void generateNextSeed(){
        System.Random random = new System.Random();
        // Next() gives a value from 0 up to but not including Int32.MaxValue; a 0 is read by Start
        // as no seed and replaced.
        int seed=random.Next();
        PlayerPrefs.SetInt("seed",seed);
    }

    /// <summary>
    /// -1 marks that no stored seed was found; PlayerPrefs.GetInt returns 0 for a missing key, so 0
    /// is treated as unset.
    /// </summary>
    int tempSeed = -1;
    void Start()
    {
        reGenerateButton.onClick.AddListener(reGenerateButtonOnClick);
        returnButton.onClick.AddListener(returnButtonOnClick);
        randomGenerate.onClick.AddListener(randomGenerateOnClick);
        inputButton.onClick.AddListener(inputButtonOnClick);
        OkayButton.onClick.AddListener(OkayButtonOnClick);

        //check playerpref for seed
        if(PlayerPrefs.GetInt("seed")!=0){
            tempSeed = PlayerPrefs.GetInt("seed");
        }

        if (graphofstage == null) {
            System.Random prng = new System.Random();
            int seed = 0;
            // Without a stored seed a fresh one is drawn and saved, so the seed display and later
            // reloads use the same value.
            if(tempSeed==-1){
                seed = prng.Next();
                PlayerPrefs.SetInt("seed",seed);
                tempSeed = seed;
            }
            else{
                seed = tempSeed;
            }
            
            Debug.Log("Seed:"+seed);
	        graphofstage = new(seed);
        }
        
        Debug.Log("Push: "+graphofstage.GetPushCount()+" Pull: "+graphofstage.GetPullCount());
        Debug.Log("Solution length: "+graphofstage.GetSolLen());



        //Sort node list
        if(Nodes!=null){
        foreach(Transform nodeTrans in Nodes)
        {
            nodeList.Add(nodeTrans);
        }
        }
        // Orders nodes by the number after the first four characters of their names, so a suffix
        // of 12 sorts after 3. A non-numeric suffix makes int.Parse throw.
        nodeList = nodeList.OrderBy(node => int.Parse(node.name.Substring(4))).ToList();
        //Generate all possible transitions from node space.

        for(int i=0;i<24;i++){ //  (X X X X O)
            if(i%5<4){ //horizontal height fixed. not the 25th(orth.first node)
                if(i>4){//diagonal bottom(orth.second node)
                    // Each build call returns a two-element list with the bridge at index 0 and
                    // its item at index 1.
                    List<GameObject> temp = nodeList[i].GetComponent<generationManager>().buildLeftDiagonal(nodeList);
                    GameObject bridge = temp[0];
                    GameObject item=temp[1];

                    bridgeList.Add(bridge);
                    itemList.Add(item);
                }
                if(i<20){ //diagonal top(orth.first node) , vertical of node low(orth.first node), vertical of node top(orth.second node)
                    generationManager gen = nodeList[i].GetComponent<generationManager>();
                    List<GameObject> tempD = gen.buildRightDiagonal(nodeList);
                    List<GameObject> tempV = gen.buildVertical(nodeList);
                    List<GameObject> tempH = gen.buildHorizontal(nodeList);

                    GameObject bridgeD = tempD[0];
                    GameObject item1=tempD[1];

                    GameObject bridgeV = tempV[0];
                    GameObject item2=tempV[1];

                    GameObject bridgeH = tempH[0];
                    GameObject item3=tempH[1];


                    bridgeList.Add(bridgeD);
                    bridgeList.Add(bridgeV);
                    bridgeList.Add(bridgeH);

                    itemList.Add(item1);
                    itemList.Add(item2);
                    itemList.Add(item3);
                }
            }
            if(i>=20){ //vertical of node top only
                List<GameObject> tempV = nodeList[i].GetComponent<generationManager>().buildVertical(nodeList);
                GameObject bridge = tempV[0];
                GameObject item=tempV[1];

                bridgeList.Add(bridge);
                itemList.Add(item);
            }
            if(i%5==4){ //horizontal of node right only
                List<GameObject> temp = nodeList[i].GetComponent<generationManager>().buildHorizontal(nodeList);
                GameObject bridge = temp[0];
                GameObject item=temp[1];

                bridgeList.Add(bridge);
                itemList.Add(item);
            }

        }
        // Re-sorts by the number after the first six characters of bridge names and four of item
        // names, so the indices from GetEdges and GetStars address these lists and bridgeList[i]
        // pairs with itemList[i] in the arrow loop.
        bridgeList = bridgeList.OrderBy(bridge => int.Parse(bridge.name.Substring(6))).ToList();
        itemList = itemList.OrderBy(item => int.Parse(item.name.Substring(4))).ToList();
        //assign bridge and item to manager:
        foreach(GameObject item in bridgeList)
        {
            item.transform.parent = Bridges;
        }
        foreach(GameObject item in itemList)
        {
            item.transform.parent = Items;
        }


        //randomly spawn the node according to graph.
        foreach(GameObject bridge in bridgeList)
        {
            // Everything is hidden first so only the graph's chosen nodes, edges and stars end up
            // active.
            bridge.SetActive(false);
        }
        foreach(GameObject item in itemList)
        {
            item.SetActive(false);
        }
        foreach(Transform node in nodeList)
        {
            node.gameObject.SetActive(false);
        }
        activeNodes = graphofstage.GetNodes();
        activeBridges = graphofstage.GetEdges();
        activeItems = graphofstage.GetStars();
        
        foreach(int i in activeNodes)
        {
            nodeList[i].gameObject.SetActive(true);
        }
        foreach(int i in activeBridges)
        {
            bridgeList[i].SetActive(true);
        }
        foreach(int i in activeItems)
        {
            itemList[i].SetActive(true);
            // The count of activated items becomes the maximum item score.
            maxNumberOfItem++;
        }

        //Generate arrows
        for(int i=0;i<bridgeList.Count;i++){
            bridge bridge= bridgeList[i].GetComponent<bridge>();
            Transform t_node =bridge.from;
            Transform targetNode=bridge.to;
            GameObject arrow_t1;
            // Only the arrow from bridge.from to bridge.to carries the item, and only if that item
            // was activated; the return arrow never does. Arrows are made for every bridge, active
            // or not.
            if(itemList[i].activeSelf){
                arrow_t1=t_node.GetComponent<generationManager>().generateArrow_Endless(targetNode,1,itemList[i]);
            }else{
                arrow_t1=t_node.GetComponent<generationManager>().generateArrow_Endless(targetNode,0,null);
            }
            GameObject arrow_t2=targetNode.GetComponent<generationManager>().generateArrow_Endless(t_node,0,null);


            arrows.Add(arrow_t1);
            arrows.Add(arrow_t2);

            // Both arrows reference the same bridge, which the arrow script uses directly when
            // general.Endless is set.
            arrow_t1.GetComponent<arrow>().pointedBridge=bridgeList[i];
            arrow_t2.GetComponent<arrow>().pointedBridge=bridgeList[i];
        }


        //Display max number of push and pull bridges along with item. 
        maxNumberOfBridge= graphofstage.GetSolLen();
        maxNumberOfPush=graphofstage.GetPushCount();
        maxNumberOfPull=graphofstage.GetPullCount();

        general.scoreText.GetComponent<itemScore>().updateMaxScoreText(maxNumberOfItem);
        general.maxNumberOfItem=maxNumberOfItem;
        general.bridgeText.GetComponent<itemScore>().updateMaxScoreText(maxNumberOfBridge);
        general.maxNumberOfBridge=maxNumberOfBridge;
        general.pushText.GetComponent<itemScore>().updateMaxScoreText(maxNumberOfPush);
        general.maxNumberOfPush=maxNumberOfPush;
        general.pullText.GetComponent<itemScore>().updateMaxScoreText(maxNumberOfPull);
        general.maxNumberOfPull=maxNumberOfPull;

        // When the graph needs no pushes or no pulls, general.removeRedundantOption is called.
        if(maxNumberOfPush==0 || maxNumberOfPull==0){
            general.removeRedundantOption();
        }

    }
    void Update(){
        // Rewritten every frame from PlayerPrefs, so it shows a seed just saved by a button before
        // the reload.
        SeedDisplay.text="Current Seed: \n"+PlayerPrefs.GetInt("seed");
    }

    

}
