/*
 * MonoBehaviour with an empty Start, so attaching it adds no behaviour.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    void Start()
    {
    }
}
