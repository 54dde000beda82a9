/*
 * Carries the entered portal and the portal list from portal to the dropdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class portalInfo : MonoBehaviour
{   
    public List<TransformToMap> portalList;
    public Transform curPortal;
}
