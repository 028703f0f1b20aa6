/*
 * Every frame, in the editor too, sets the orthographic size so the view is targetWidth pixels
 * wide at pixelsToUnits pixels per unit.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class ScaleCamera : MonoBehaviour 
{
    public int targetWidth = 720;	

	public float pixelsToUnits = 203f;

	void Update() 
	{
	    // For example, on a 1080x1920 screen 720/1080*1920 rounds to 1280, so the size becomes
	    // 1280/203/2, about 3.15.
	    int orthoSize = Mathf.RoundToInt(( (float) targetWidth / Screen.width ) * Screen.height );

	    Camera mainCamera = transform.GetComponent<Camera>();

		mainCamera.orthographicSize = orthoSize / pixelsToUnits / 2f;
	}
}
