/*
 * Runs a pull action between two nodes. setupForPull asks the from node's generationManager for up
 * to two items on that link, falling back to the to node's. When item mode is allowed, it checks
 * them against the player's current mode. It then faces the player along from→to, counts pullable
 * items, freezes movement and look, and starts the casting animation. While isPulling is true,
 * Update spawns a progress slider once and tracks the farther eligible item's flat distance to the
 * collector. When every item is destroyed, or in item mode no longer matches the current mode,
 * Update toggles the effect, restores control, removes the slider, adds one to the pull count and
 * ends the animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class pull : MonoBehaviour
{
  public Transform character;
  public Transform effectPlayer;
  /// <summary>
  /// Copied once in Start, so later changes to general.allowItemMode don't reach this component.
  /// </summary>
  public bool allowitemMode;
  public int itemNumber;
  public Transform from;
  public Transform to;
  public Transform itemBox;
  public GameObject item1;
  public GameObject item2;
  public GameObject slider;
  private GameObject sliderObject;
  public Canvas canvas;
    public Transform collector;

  public bool isPulling;

  [SerializeField] general.Mode itemMode1;
  [SerializeField] general.Mode itemMode2;
  [SerializeField] general.Mode curItemMode;
  private float distanceToTarget1;
  private float distanceToTarget2;
  private float maxDistanceToTarget;
  private float curDistanceToTarget;
  /// <summary>
  /// Makes the slider setup run once per pull; it is cleared when the pull finishes.
  /// </summary>
  private bool triggered = false;
  private GameObject itemToTrack;

  void Start()
  {
    allowitemMode = character.GetComponent<general>().allowItemMode;
  }

  void Update()
  {
    if (allowitemMode){
      if (isPulling) {
        // An item counts as done once it is destroyed (Unity reports destroyed objects as null) or
        // its mode differs from the player's current mode.
        bool item1Done = (item1 == null || (item1 != null && itemMode1 != character.GetComponent<general>().curItemMode));
        bool item2Done = (item2 == null || (item2 != null && itemMode2 != character.GetComponent<general>().curItemMode));
        if (item1Done && item2Done) {
          // pullEffect.toggle flips the effect and writes its new state into isPulling on this
          // component.
          effectPlayer.GetComponent<pullEffect>().toggle();
          character.GetComponent<PlayerMovement>().enabled = true;
          character.GetChild(0).GetComponent<MouseControl>().enabled = true;
          triggered = false;
          Destroy(sliderObject);
          GetComponent<general>().curNumberOfPull += 1;

          endCastingAnimation();

          character.GetComponent<general>().isProcessing = false;

          // Small hack to re-sync the player controller and model
          character.Rotate(new Vector3(0, 0.1f, 0), Space.World);
        }
      }
    }
    else {
      if (isPulling) {
        // Without item mode, the pull ends only after both items are destroyed.
        if (item1 == null && item2 == null) {
          effectPlayer.GetComponent<pullEffect>().toggle();
          character.GetComponent<PlayerMovement>().enabled = true;
          character.GetChild(0).GetComponent<MouseControl>().enabled = true;
          triggered = false;
          Destroy(sliderObject);
          GetComponent<general>().curNumberOfPull += 1;

          endCastingAnimation();
          
          character.GetComponent<general>().isProcessing = false;

          // Small hack to re-sync the player controller and model
          character.Rotate(new Vector3(0, 0.1f, 0), Space.World);
        }
      }
    }


    if (sliderObject != null && itemToTrack != null){
      //Calculate the current distance to target
      curDistanceToTarget = new Vector3((itemToTrack.transform.position.x - collector.position.x), 0, (itemToTrack.transform.position.z - collector.position.z)).magnitude;
      // Progress is the distance covered plus a 0.5 margin: starting 10 away and now 4 away, the
      // slider gets 6.5.
      sliderObject.GetComponent<loadingBar>().updateSlider(maxDistanceToTarget - curDistanceToTarget + 0.5f);
    }

    if (!triggered && isPulling){ 
      triggered = true;
      sliderObject = Instantiate(slider, canvas.transform);

      if (item1 != null && itemMode1 == curItemMode) {
        distanceToTarget1 = new Vector3((item1.transform.position.x - collector.position.x), 0, (item1.transform.position.z - collector.position.z)).magnitude;
      }
      else {
        // -1 marks an item as left out of this pull, so any real distance wins the comparison
        // below.
        distanceToTarget1 = -1;
      }

      if (item2 != null && itemMode2 == curItemMode) {
        distanceToTarget2 = new Vector3((item2.transform.position.x - collector.position.x), 0, (item2.transform.position.z - collector.position.z)).magnitude;
      }
      else {
        distanceToTarget2 = -1;
      }

      // The slider follows the farther item; on a tie item2 is chosen.
      if (distanceToTarget1 > distanceToTarget2) {
        maxDistanceToTarget = distanceToTarget1;
        itemToTrack = item1;
      }
      else {
        maxDistanceToTarget = distanceToTarget2;
        itemToTrack = item2;
      }

      sliderObject.GetComponent<loadingBar>().setupSlider(maxDistanceToTarget);

      character.GetComponent<general>().isProcessing = false;
    }
  }

  public void setupForPull(Transform from, Transform to){
    List<GameObject> items = from.GetComponent<generationManager>().itemEnquiry(to);
    // If the from node reports no items, the lookup is repeated from the to node's side.
    if (items[0] == null && items[1] == null) {
      items = to.GetComponent<generationManager>().itemEnquiry(from);
    }
    item1 = items[0];
    item2 = items[1];

    // With no items on either side, isProcessing is cleared and the setup stops here.
    if (items[0] == null && items[1] == null) {
      print("There is no item");
      character.GetComponent<general>().isProcessing = false;
      return;
    }
      // In item mode the pull goes ahead only if at least one present item matches the player's
      // current mode.
      if (allowitemMode){
      if (item1 != null) {
        itemMode1 = item1.GetComponent<item>().mode;
      }
      curItemMode = character.GetComponent<general>().curItemMode;

      if (item2 == null) {
        if (item1 != null && itemMode1 != curItemMode) {
          Debug.Log("CAN'T PULL! (Item is not in same mode)");
          character.GetComponent<general>().isProcessing = false;
          return;
        }
      }
      else {
        itemMode2 = item2.GetComponent<item>().mode;

        if (item1 == null || itemMode1 != curItemMode) {
          if (itemMode2 != curItemMode) {
            Debug.Log("CAN'T PULL! (Items are not in same mode)");
            character.GetComponent<general>().isProcessing = false;
            return;
          }
        }
      }

    }
    // itemNumber counts the present items, limited to those in the current mode when item mode is
    // allowed.
    int count = 0;
    for (int i = 0; i < items.Count; i++){
      if (items[i] != null){
        if (!allowitemMode){
        count += 1;
        }
        else{
          if (character.GetComponent<general>().curItemMode == items[i].GetComponent<item>().mode){
            count += 1;
          }
        }
      }
    }
    this.from = from;
    this.to = to;
    var rotation = Quaternion.LookRotation((to.position - from.position).normalized,
			         Vector3.up);
    // The player faces from the from node toward the to node; this is written as a local rotation.
    character.localRotation = rotation;
    itemNumber = count;

    character.GetComponent<PlayerMovement>().enabled = false;
    character.GetChild(0).GetComponent<MouseControl>().enabled = false;

    startCastingAnimation();

    character.GetComponent<general>().isProcessing = false;

    //Reset the model angle (in case of animation lock up)
    resetCharacterAngle();
  }

  void startCastingAnimation() {
    if (character) {
      Transform characterModel = character.Find("character");
      if (characterModel) {
        Animator animator = characterModel.GetComponent<Animator>();

        if (animator) {
          animator.SetBool("inAction", true);
          // CastType 2 marks a pull cast; push uses 1, and both reset to 0.
          animator.SetInteger("CastType", 2);
        }
      }
    }
  }

  void endCastingAnimation() {
    if (character) {
      Transform characterModel = character.Find("character");
      if (characterModel) {
        Animator animator = characterModel.GetComponent<Animator>();

        if (animator) {
          animator.SetBool("inAction", false);
          animator.SetInteger("CastType", 0);
        }
      }
    }
  }

  void resetCharacterAngle() {
    if (character) {
      Transform characterModel = character.Find("character");
      if (characterModel) {
        // Zeroes the model's own rotation so it lines up with the player root again.
        characterModel.localRotation = Quaternion.Euler(0, 0, 0);
      }
    }
  }
}
