using UnityEngine;

/// <summary>
/// Stores the reel line and view line of a bonus effect so it can be traced back to its cell.
/// </summary>
public class WOJSymbolInfo : MonoBehaviour {
	
	public int rLineIdx;
	public int vLineIdx;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
