using UnityEngine;
using System.Collections;

/// <summary>
/// The slot screens' social-bet countdown (tk2d): shows m:ss once a second and fills the gauge with
/// the part of maxTimeValue gone by, across or, with isVertical, upward.
/// </summary>
public class N_SocialTimer : MonoBehaviour {

	public tk2dTextMesh timeText;
	public tk2dClippedSprite timeGage;

	public long maxTimeValue = 10;

	private bool isVertical;

	/// <summary>
	/// Restarts the countdown from timeValue seconds; on an inactive object nothing starts.
	/// </summary>
	public void setTimeText(long timeValue, bool isVertical = false)
	{
		this.isVertical = isVertical;

		StopAllCoroutines();

		if(this.gameObject.activeSelf)
			StartCoroutine(setTimeLabel(timeValue));
	}

	public void setTimeOnlyText(long timeValue)
	{
		StopAllCoroutines();

		StartCoroutine(setTimeOnlyLabel(timeValue));
	}

	IEnumerator setTimeLabel(long timeValue)
	{
		while(timeValue > 0)
		{
			timeText.text = string.Format("{0}:{1:00}", timeValue / 60, timeValue % 60);

			float persent = (float)timeValue / (float)maxTimeValue;

			if(timeGage != null)
			{
				if(!isVertical)
					timeGage.ClipRect = new Rect(0,0,1-persent,1);
				else
					timeGage.ClipRect = new Rect(0,0,1,1-persent);
			}

			timeValue--;

			yield return new WaitForSeconds(1);
		}

		timeText.text = "0:00";
	}

	/// <summary>
	/// Text only; hides its own object a second after 0:00.
	/// </summary>
	IEnumerator setTimeOnlyLabel(long timeValue)
	{
		while(timeValue > 0)
		{
			timeText.text = string.Format("{0}:{1:00}", timeValue / 60, timeValue % 60);

			timeValue--;

			yield return new WaitForSeconds(1);
		}

		timeText.text = "0:00";
		yield return new WaitForSeconds(1);

		this.gameObject.SetActive(false);
	}
}
