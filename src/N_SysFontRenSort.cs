using UnityEngine;

/// <summary>
/// Holds only a sortOrder value. This class does nothing with it.
/// </summary>
public class N_SysFontRenSort : MonoBehaviour {
    
    public int sortOrder;

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
