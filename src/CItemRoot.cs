/*
 * Holds two scene transforms, left and right, assigned in the inspector.
 */
using UnityEngine;


public class CItemRoot : MonoBehaviour
{
    public Transform left;
    public Transform right;
}
