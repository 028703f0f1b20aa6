/*
 * Tints the objBtn text mesh a fixed colour while this object is enabled, and sets it to opaque
 * black when it is disabled.
 */
using UnityEngine;

public class VideoPokerTextColor : MonoBehaviour {
	public GameObject objBtn;
	void Start () {	
	}
	
	void Update () {	
	}

	void OnEnable( )
	{
		objBtn.GetComponent<tk2dTextMesh>().color = new Color32((byte)0, (byte)37, (byte)64, (byte)255);

	}

	void OnDisable()
	{
		objBtn.GetComponent<tk2dTextMesh>().color = new Color32((byte)0, (byte)0, (byte)0, (byte)255);
	}
}
