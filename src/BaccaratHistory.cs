using UnityEngine;

/// <summary>
/// Has no behaviour; the history grid is drawn by BaccaraOneHistory.
/// </summary>
public class BaccaratHistory : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
