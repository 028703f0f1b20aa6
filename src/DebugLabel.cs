/*
 * Colors a UILabel red at start, then each frame calls setDebugLabel with the shared static
 * debugStr whenever debugStr or antennaStr differs from this instance's preStr or preAntennaStr.
 */
using UnityEngine;

public class DebugLabel : MonoBehaviour {

	public UILabel myLabel;

	public static string debugStr = string.Empty;
	public static string antennaStr = string.Empty;

	public string preStr = string.Empty;
	public string preAntennaStr = string.Empty;

	void Start () {

		if( myLabel == null )
		{
			// Falls back to a UILabel on the same GameObject; the color is applied only if one is
			// found.
			myLabel = GetComponent<UILabel>();
		}
		if( myLabel )
		{
			myLabel.color = Color.red;
		}

	}
	
	void Update () {
	
		if( debugStr != preStr ||
			antennaStr != preAntennaStr )
		{
			setDebugLabel(debugStr);
		}

	}

	public void setDebugLabel(string p_str)
	{

	}

}
