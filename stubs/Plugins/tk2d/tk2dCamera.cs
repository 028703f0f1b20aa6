// Stand-in for 2D Toolkit's tk2dCamera: a pixel-perfect orthographic camera whose screen extents, in world units, are the screen's size centred on it.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public Rect ScreenExtents
	{
		get { return new Rect(-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height); }
	}
}
