/*
 * Holds a prefab array, and keeps a manager object alive across scene loads.
 */
using UnityEngine;

public class CPackedPrefab : MonoBehaviour
{
    public GameObject[]               prefab;
}


public class CPackedPrefabManager : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
