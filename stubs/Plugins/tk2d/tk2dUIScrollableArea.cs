// Stand-in for 2D Toolkit's tk2dUIScrollableArea: keeps its content and visible lengths and its scroll value (0..1), moves its content to match and reports each scroll.
using System;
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

	public event Action<tk2dUIScrollableArea> OnScroll;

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
			float v = Mathf.Clamp01(value);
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
		percent = Mathf.Clamp01(newScrollPercent);
		UpdateContentPosition();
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
		if (OnScroll != null)
		{
			OnScroll(this);
		}
		if (SendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
		{
			SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}
