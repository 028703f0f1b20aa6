// Stand-in for 2D Toolkit's tk2dUICamera: marks a camera whose UI items take mouse and touch input; keeps the two switches.
using UnityEngine;

public class tk2dUICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}
