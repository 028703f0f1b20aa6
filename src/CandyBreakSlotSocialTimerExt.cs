/*
 * Counts down a whole-second timer shown as minutes:seconds, and can also drive a clipped gauge, a
 * rotating mask and a moving marker from the fraction of time left. setTimeText and
 * setTimeOnlyText each stop any running countdown before starting their own coroutine, so one
 * countdown ticks at a time through the shared p_timeValue. The text-only variant hides the whole
 * object one second after reaching zero.
 */
using UnityEngine;
using System.Collections;

public class CandyBreakSlotSocialTimerExt : MonoBehaviour {

	public tk2dTextMesh timeText;
	public tk2dClippedSprite timeGage;
	public Transform timeMask;
	public Transform timePoint;

	public Vector3 startpos;
	public Vector3 endpos;

	private bool isVertical;

	public int p_timeValue;
	float tAngleValue = -180; 

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void setAngleValue(float p_value)
	{
		tAngleValue = p_value;
	}

	public void setTimeText(int timeValue, bool isVertical = false)
	{
		this.isVertical = isVertical;

		StopAllCoroutines();

		// StartCoroutine cannot run on an inactive GameObject, so nothing starts while the object
		// is hidden.
		if(this.gameObject.activeSelf)
			StartCoroutine(setTimeLabel(timeValue));
	}

	public void setTimeOnlyText(int timeValue)
	{
		StopAllCoroutines();
		
		StartCoroutine(setTimeOnlyLabel(timeValue));
	}	
	
	IEnumerator setTimeLabel(int timeValue)
	{
		p_timeValue = timeValue;

		while(true)
		{
			if(p_timeValue <= 0)
				break;

			// For example, 125 seconds shows as "2:05".
			timeText.text = string.Format("{0}:{1:00}", p_timeValue / 60, p_timeValue % 60);

			// The fraction is taken before the decrement below. With 5 of 10 seconds left it is
			// 0.5, so the gauge is clipped to 0.5 and the mask turns to -180*0.5 = -90 degrees.
			float persent = (float)p_timeValue / maxTimeValue;

			if(timeGage != null)
			{
				if(!isVertical)
					timeGage.ClipRect = new Rect(0,0,1-persent,1);
				else
					timeGage.ClipRect = new Rect(0,0,1,1-persent);
			}

			if(timeMask != null)
				timeMask.eulerAngles = new Vector3(0,0, tAngleValue*(1-persent));

			p_timeValue--;

			if(timePoint != null)
				timePoint.localPosition = Vector3.Lerp(startpos, endpos, 1-persent);
				
			yield return new WaitForSeconds(1);
		}

		timeText.text = "0:00";
	}

	IEnumerator setTimeOnlyLabel(int timeValue)
	{
		p_timeValue = timeValue;
		
		while(true)
		{
			if(p_timeValue <= 0)
				break;
			
			timeText.text = string.Format("{0}:{1:00}", p_timeValue / 60, p_timeValue % 60);			

			p_timeValue--;

			yield return new WaitForSeconds(1);
		}
		
		timeText.text = "0:00";
		yield return new WaitForSeconds(1);
		
		this.gameObject.SetActive(false);
	}	
	
	public float maxTimeValue = 10;
}
