// Stand-in for NGUI's root and cameras (UIRoot, UIAnchor, UIViewport, UICamera, UIOrthoCamera): they keep their settings; there is no input to send and nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	protected Transform mTrans;

	// The virtual screen height the UI is laid out for: the manual height (else the screen's), kept within the minimum and maximum.
	public int activeHeight
	{
		get
		{
			int height = manualHeight > 0 ? manualHeight : Screen.height;
			if (height < minimumHeight) height = minimumHeight;
			if (height > maximumHeight) height = maximumHeight;
			return height;
		}
	}

	protected virtual void Awake()
	{
		mTrans = transform;
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
}

public class UICamera : MonoBehaviour
{
	// The camera of the UI camera enabled last; null when none is.
	public static Camera currentCamera;

	public bool useMouse = true;
	public bool useTouch = true;

	void OnEnable()
	{
		currentCamera = GetComponent<Camera>();
	}

	void OnDisable()
	{
		if (currentCamera == GetComponent<Camera>()) currentCamera = null;
	}
}

public class UIOrthoCamera : MonoBehaviour
{
}
