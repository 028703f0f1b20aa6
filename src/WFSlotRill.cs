using UnityEngine;
using System.Collections;

public class WFSlotRill : MonoBehaviour {

	public SlotLineRoller[] rillLines;
	// Use this for initialization
	void Start () {
		StartCoroutine(rillStart());
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Only waits 0.5 s per line. No roller is touched.
	/// </summary>
	IEnumerator rillStart () {
		for(int i = 0; i < rillLines.Length; i++)
		{
			yield return new WaitForSeconds(0.5f);
		}
	}
}
