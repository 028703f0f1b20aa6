using UnityEngine;

/// <summary>
/// No behaviour yet; Start and Update are empty.
/// </summary>
public class JBSlotUserManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
