// Stand-in for 2D Toolkit's tk2dUIScrollableArea: keeps its content and visible lengths and its scroll value (0..1), moves its content to match and reports each scroll to its target.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	public Axes scrollAxes = Axes.YAxis;
	public GameObject contentContainer;
	public tk2dUIItem backgroundUIItem;
	public bool allowSwipeScrolling = true;
	public bool allowScrollWheel = true;

	public GameObject SendMessageTarget;
	public string SendMessageOnScrollMethodName = "";

	[SerializeField] float contentLength = 1f;
	[SerializeField] float visibleAreaLength = 1f;
	float percent;

	public float ContentLength
	{
		get { return contentLength; }
		set
		{
			contentLength = Mathf.Max(value, 0f);
			UpdateContentPosition();
		}
	}

	public float VisibleAreaLength
	{
		get { return visibleAreaLength; }
		set
		{
			visibleAreaLength = Mathf.Max(value, 0f);
			UpdateContentPosition();
		}
	}

	public float Value
	{
		get { return percent; }
		set
		{
			float v = Clamp(value);
			if (v != percent)
			{
				percent = v;
				UpdateContentPosition();
				ReportScroll();
			}
		}
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Clamp(newScrollPercent);
		UpdateContentPosition();
	}

	// A percent worked out from an empty range (0 / 0) scrolls to the start.
	static float Clamp(float value)
	{
		return float.IsNaN(value) ? 0f : Mathf.Clamp01(value);
	}

	// The content moves back by the scrolled part of what does not fit: left along x, up along y.
	void UpdateContentPosition()
	{
		if (contentContainer == null)
		{
			return;
		}
		float offset = percent * Mathf.Max(contentLength - visibleAreaLength, 0f);
		Transform t = contentContainer.transform;
		Vector3 pos = t.localPosition;
		if (scrollAxes == Axes.XAxis)
		{
			pos.x = -offset;
		}
		else
		{
			pos.y = offset;
		}
		t.localPosition = pos;
	}

	void ReportScroll()
	{
		if (SendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
		{
			SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}
