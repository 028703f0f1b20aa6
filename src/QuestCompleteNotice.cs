/*
 * Slides a quest-complete notice in and back out, and opens the quest popup when it is clicked.
 * The y position depends on whether the screen is 4:3.
 */
using UnityEngine;

public class QuestCompleteNotice : MonoBehaviour
{
	void Start()
	{
		if (N_Utils.is4x3Resolution())
		{
			transform.localPosition = new Vector3(820.0f, 325.0f, 0.0f);
			
			// Starts at x 820 and tweens to 475. The second tween, with 3.0 where the first has
			// 0.0, then moves it to 750.
			HotweenAnimation.MoveTo(transform, new Vector3(475.0f, 325.0f, transform.localPosition.z), 0.0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong, null);
			HotweenAnimation.MoveTo(transform, new Vector3(750.0f, 325.0f, transform.localPosition.z), 3.0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong, null);
		}
		else
		{
			transform.localPosition = new Vector3(820.0f, 210.0f, 0.0f);
			
			HotweenAnimation.MoveTo(transform, new Vector3(475.0f, 210.0f, transform.localPosition.z), 0.0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong, null);
			HotweenAnimation.MoveTo(transform, new Vector3(750.0f, 210.0f, transform.localPosition.z), 3.0f, 0.2f, Holoville.HOTween.EaseType.EaseInStrong, null);
		}
	}

	public void OnClickQuestComplete()
	{
		CPopupManager.Instance.ShowQuest(true);
		// Removed right after opening the popup, so the notice takes no further clicks.
		Destroy(gameObject);
	}
}
