/*
 * Stores a start and an end node Transform, with no behaviour of its own.
 */
using UnityEngine;

public class gameStartSetting : MonoBehaviour
{
    public Transform startNode;
    public Transform endNode;
}
