using UnityEngine;
using System.Collections;

/// <summary>
/// Adds to a tk2d scrollable area a smooth move to a content position, and snaps the list to
/// whole items of oneItemDis when a drag on its background ends.
/// </summary>
public class N_TkScrollAdd : MonoBehaviour {
	public tk2dUIScrollableArea scrollArea;
	/// <summary>
	/// Length of one list item; 0 turns snapping off.
	/// </summary>
	public float oneItemDis;
	/// <summary>
	/// How fast a move closes in on its target: the part of the remaining distance covered per
	/// second.
	/// </summary>
	public float moveSpd = 10f;

	void Awake()
	{
		if(scrollArea == null)
			scrollArea = GetComponent<tk2dUIScrollableArea>();
	}

	void OnEnable()
	{
		if(scrollArea != null && scrollArea.backgroundUIItem != null)
			scrollArea.backgroundUIItem.OnUp += onBackgroundUp;
	}

	void OnDisable()
	{
		if(scrollArea != null && scrollArea.backgroundUIItem != null)
			scrollArea.backgroundUIItem.OnUp -= onBackgroundUp;
	}

	float scrollRange()
	{
		return Mathf.Max(scrollArea.ContentLength - scrollArea.VisibleAreaLength, 0f);
	}

	/// <summary>
	/// Scrolls so that content position p_pos sits at the start of the visible area, clamped to
	/// the ends of the list. A new call replaces a move still running.
	/// </summary>
	public void slotListMoveTo(float p_pos)
	{
		if(scrollArea == null)
			scrollArea = GetComponent<tk2dUIScrollableArea>();

		StopAllCoroutines();
		float range = scrollRange();
		float target = Mathf.Clamp(p_pos, 0f, range);
		if(!gameObject.activeInHierarchy || range <= 0f) {
			scrollArea.Value = range > 0f ? target / range : 0f;
			return;
		}
		StartCoroutine(moveTo(target));
	}

	IEnumerator moveTo(float p_target)
	{
		for(;;) {
			float range = scrollRange();
			if(range <= 0f) {
				scrollArea.Value = 0f;
				yield break;
			}
			float now = scrollArea.Value * range;
			// Within half a unit the move ends exactly on the target.
			if(Mathf.Abs(p_target - now) < 0.5f) {
				scrollArea.Value = p_target / range;
				yield break;
			}
			now = Mathf.Lerp(now, p_target, Mathf.Clamp01(moveSpd * Time.deltaTime));
			scrollArea.Value = now / range;
			yield return null;
		}
	}

	void onBackgroundUp()
	{
		if(oneItemDis <= 0f)
			return;
		float now = scrollArea.Value * scrollRange();
		slotListMoveTo(Mathf.Round(now / oneItemDis) * oneItemDis);
	}
}
