/*
 * Counts down once per second, showing m:ss and filling the gauge by 1 - remaining / maxTimeValue.
 * Example: 75 shows "1:15"; with max 10, a value of 5 fills 0.5. A new call cancels the running
 * countdown.
 */
using UnityEngine;
using System.Collections;

public class N_NGUISocialTimer : MonoBehaviour {

	public UILabel timeText;

	public UISprite timeGage;

	public int maxTimeValue = 10;

	void Start () {
	
	}

	void Update () {
	
	}

	public void setTimeText(int p_timeValue)
	{
		this.StopAllCoroutines();
		this.StartCoroutine( setTimeLabel(p_timeValue) );
	}
	
	private IEnumerator setTimeLabel(int p_timeValue)
	{
		while(true)
		{
			// Zero or less goes straight to "0:00".
			if( p_timeValue <= 0 ) break;
			this.timeText.text = System.String.Format("{0}:{1:00}", p_timeValue / 60, p_timeValue % 60 );
			float persent = (float)p_timeValue / (float)this.maxTimeValue ;
			
			this.timeGage.fillAmount = 1 - persent;
			
			p_timeValue --;
			
			yield return new WaitForSeconds( 1 );
		}

		this.timeText.text = "0:00";
	}

}
