/*
 * On start, colors this object's renderer material gray when isInput is set, or fontColor
 * otherwise, then caches its TextMesh.
 */
using UnityEngine;

public class N_FontColor : MonoBehaviour {
	public Color fontColor = Color.white;
	public string defaultTxt;
	public bool isInput;
	
	private TextMesh textMesh;
	
	// Use this for initialization
	void Start () {
		if (isInput) 
			setFontColor (Color.gray);
		else 
			setFontColor (fontColor);
		
		textMesh = GetComponent<TextMesh>();	
	}
	
	void setFontColor(Color p_color)
	{  
        transform.renderer.material.color = p_color; 
	}
}
