/*
 * Plays a timed pop-in and fade-out on the object it sits on, picking the timeline from the
 * object's name, and destroys the object at the end; Update meanwhile fills an optional cover
 * sprite over _fCoverTime seconds.
 */
using UnityEngine;
using Holoville.HOTween;

public class SLAnimation : MonoBehaviour {
	public UISprite	_sprCover;
	public UILabel 	_lblCnt;
	public Transform 	_trText;
	public float 		_fLocalTimer;
	public float 		_fCoverTime = 2.0f;

	void Start () {
		float fScaleSize = 1.0f;
		string name = gameObject.name;
		
		if(name.Contains("SLCharacterAni") == true)
		{
			// Reads the two characters after the 14-letter SLCharacterAni prefix, e.g.
			// SLCharacterAni12 gives 12, which is above 9 and so selects the larger 1.1 scale plus
			// a text zoom.
			string strNum = name.Substring(14,2);
			Debug.Log("Start SLAnimation Num:" + strNum);
			int iNum = int.Parse(strNum);
			if(iNum>9) 
			{
				fScaleSize = 1.1f;
				HotweenAnimation.ScaleTo(_trText,new Vector3(1.5f,1.5f,1f),2f,0.40f,EaseType.EaseInOutQuart); 
			}
			// Timeline: fade in at 1 s over 0.2 s while scaling up at 1 s over 0.3 s, fade out and
			// shrink to zero at 4 s, destroy at 6 s.
			TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 0f; ta.to = 1f; ta.duration = 0.2f; ta.delay = 1.0f;
			Destroy(ta,3.0f);
			HotweenAnimation.ScaleTo (transform,new Vector3(fScaleSize, fScaleSize, fScaleSize),1.0f,0.30f,EaseType.EaseInOutQuart);
			
			ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 1f; ta.to = 0f; ta.duration = 0.2f; ta.delay = 4.0f;
			Destroy(ta,5.0f);
			
			HotweenAnimation.ScaleTo (transform,new Vector3(0f, 0f, 0f),4.0f,0.30f,EaseType.Linear);
			
			Destroy (gameObject,6.0f);
		}
		else if(name.Contains("SLFreeSpinAni") == true)
		{
			TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 1f; ta.to = 0f; ta.duration = 0.2f; ta.delay = 4.0f;
			Destroy(ta,4.0f);
			
			HotweenAnimation.ScaleTo (transform,new Vector3(0f, 0f, 0f),4.0f,0.30f,EaseType.Linear);
			
			Destroy (gameObject,6.0f);
		}
		else if(name.Contains("SSFreeSpinAni") == true)
		{
			TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 1f; ta.to = 0f; ta.duration = 0.2f; ta.delay = 4.0f;
			Destroy(ta,4.0f);
			
			HotweenAnimation.ScaleTo (transform,new Vector3(0f, 0f, 0f),4.0f,0.30f,EaseType.Linear);
			
			Destroy (gameObject,6.0f);
		}
		else
		{
			TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
			ta.from = 1f; ta.to = 0f; ta.duration = 0.2f; ta.delay = 6.0f;
			Destroy(ta,8.0f);
			
			HotweenAnimation.ScaleTo (transform,new Vector3(0f, 0f, 0f),6.0f,0.30f,EaseType.Linear);
			
			Destroy (gameObject,10.0f);
		}
	}

	//! 시간 변경
	void Update()
	{
		if(_sprCover != null)
		{
			_fLocalTimer += Time.deltaTime;
			// Fraction of the cover time elapsed, e.g. 1 s into the default 2 s gives 0.5.
			_sprCover.fillAmount = _fLocalTimer/_fCoverTime;
		}
	}

	//! 카운트 변경
	public void SetCount(int nCnt)
	{
		if(_lblCnt != null)
		{
			_lblCnt.text = nCnt.ToString();
		}
	}
}
