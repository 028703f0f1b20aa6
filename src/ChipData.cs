using UnityEngine;

/// <summary>
/// Marks a chip by the seat that bet it and its bet target, along with its effect objects.
/// </summary>
public class ChipData : MonoBehaviour  {
	public int seatIndex;
	public int betTarget;
	public GameObject[] effObjs;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
