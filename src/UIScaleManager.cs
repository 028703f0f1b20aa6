/*
 * Fixes the NGUI UIRoot height from the screen aspect so the base width fits, then disables
 * UIOrthoCamera and scales the root so that height fills an orthographic camera of size 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIScaleManager : UIRoot
{
	public int baseWidth = 1280;
	public int baseHeight = 720;
	public bool turnOn = true;

	void ResizeHeight()
	{
		if (!turnOn) return;

		int adjustedHeight;
		// A screen taller than the base aspect raises the height to keep baseWidth visible. With a
		// 1280x720 base, 1024x768 gives 768/1024*1280 = 960, while 1920x1080 keeps 720.
		if (baseHeight / (float)baseWidth < Screen.height / (float)Screen.width)
		{
			adjustedHeight = (int)(((float)Screen.height / Screen.width) * baseWidth);
		}
		else
		{
			adjustedHeight = baseHeight;
		}

		manualHeight = adjustedHeight;
		minimumHeight = adjustedHeight;
		maximumHeight = adjustedHeight;
	}

    protected override void Awake()
    {
        base.Awake();
        ResizeHeight();

		UIOrthoCamera cam = GetComponentInChildren<UIOrthoCamera>();
		if (cam != null)
		{
			Camera cameraMain = cam.gameObject.GetComponent<Camera>();
			cam.enabled = false;
			
			if (cameraMain != null) 
			{
				cameraMain.orthographicSize = 1f;
			}
		}
		
		if (mTrans != null)
		{
		    float screenHeight = this.activeHeight;
			
			if (screenHeight > 0f)
			{
				// Ortho size 1 spans 2 world units vertically, so 2/activeHeight maps the height
				// onto it; 960 gives about 0.00208.
				float scale = 2f / screenHeight;
				Vector3 scaleVec = mTrans.localScale;
				if (!(Mathf.Abs(scaleVec.x - scale) <= float.Epsilon)
                    || !(Mathf.Abs(scaleVec.y - scale) <= float.Epsilon)
                    || !(Mathf.Abs(scaleVec.z - scale) <= float.Epsilon))
				{
					mTrans.localScale = new Vector3(scale, scale, scale);
				}
			}
		}
    }
}
