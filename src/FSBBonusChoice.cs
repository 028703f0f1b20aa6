using UnityEngine;

/// <summary>
/// Holds no state or behaviour; only the empty Unity lifecycle methods.
/// </summary>
public class FSBBonusChoice : MonoBehaviour {

    // Use this for initialization
	void Start () 
    {
	}

    void Update()
    {
    }
}
