/*
 * Fills a TMP dropdown with the other portals in the entered portal's group and keeps the chosen
 * one as targetPortal. Start reads the list and the current portal from the parent portalInfo. It
 * gathers the same-group portals, notes where the current one sits, and lists one option fewer
 * than the group size. Each selection colors the current portal yellow, the target black and the
 * rest white. onClickTeleport hands the target to the current portal's teleport.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class portalDropdownHandler : MonoBehaviour
{
    [SerializeField]
    private List<TransformToMap> portalGroup = new List<TransformToMap>();

    private List<TransformToMap> portalList;
    TMP_Dropdown menu;
    public Transform curPortal;
    int portalIndex;
    portalInfo info;
    public Transform targetPortal;
    [SerializeField]
    private int portalCount;

    // Start is called before the first frame update
    void Start()
    {
      menu = transform.GetComponent<TMP_Dropdown>();
      menu.options.Clear();
      info = GetComponentInParent<portalInfo>();
      portalList = info.portalList;
      curPortal = info.curPortal;
      portalCount = 0;

      for (int i = 0; i < portalList.Count; i++) {
        if (curPortal.GetComponent<portal>().groupNumber == portalList[i].originalTransform.GetComponent<portal>().groupNumber)
        {
          portalCount++;
          portalGroup.Add(portalList[i]);

          if (portalList[i].originalTransform == curPortal) {
            // portalIndex is the current portal's position in portalGroup and is skipped when
            // options are mapped to portals.
            portalIndex = portalGroup.Count - 1;
          }
          
        }

      }    

      List<string> options = new List<string>();
      for (int i = 0; i < portalCount-1; i++) {
        options.Add("Portal" + (i+1));
      }

      menu.AddOptions(options);

      // Running this once here sets the first option's target before any change event fires.
      DropdownItemSelected(menu);

      menu.onValueChanged.AddListener(delegate {
        DropdownItemSelected(menu);
      });
    }

    // Update is called once per frame
    void Update()
    {

    }

    void DropdownItemSelected(TMP_Dropdown dropdown){
        int index = dropdown.value;
        // Options leave out the current portal, so values at or past its index shift up by one.
        // With portalIndex 1, option 0 maps to entry 0 and option 1 maps to entry 2.
        if (index >= portalIndex) {
          index++;
        }

        for (int i = 0; i < portalGroup.Count; i++) {
          if (i == portalIndex) {
            portalGroup[i].GetGameObject().GetComponent<Renderer>().material.color = Color.yellow;
          }
          else if (i == index) {
            portalGroup[i].GetGameObject().GetComponent<Renderer>().material.color = Color.black;
            targetPortal = portalGroup[i].getTransform();
          }
          else {
            portalGroup[i].GetGameObject().GetComponent<Renderer>().material.color = Color.white;
          }

        }

    }

    public void onClickTeleport() {
      curPortal.GetComponent<portal>().teleport(targetPortal);
      portalGroup = new List<TransformToMap>();
    }
}
