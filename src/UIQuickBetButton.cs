/*
 * Quick-bet button holding a money amount: UpdateSliderValue fades its highlight background in
 * when handed that exact amount and out when not, and Disable dims the button. Every fade adds a
 * TweenAlpha and destroys it just after its duration.
 */
using UnityEngine;

public class UIQuickBetButton : MonoBehaviour {
	
	public GameObject _objActiveBG;
	private long _lMoney;

	private bool _isLight = false;
	private bool _isDisable = false;

	public bool isDisable
	{
		get{return _isDisable;}
	}

	public long lMoney 
	{
		// Assigning an amount snaps the highlight to transparent with a 0-to-0 tween; _isLight
		// keeps its old value.
		set
		{
		    _lMoney = value;

			TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
			tween.duration = 0.1f;
			tween.from = 0f;
			tween.to = 0f;
			Destroy(tween, 0.15f);

		}

		get{return _lMoney;}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Disable(bool isDisable)
	{
		// Disabling fades to 0.3 alpha; enabling starts from 0 and rises to 1. SetActive always
		// re-enables.
		if (isDisable) 
		{
			TweenAlpha tween = this.gameObject.AddComponent<TweenAlpha>();
			tween.duration = 0.1f;
			tween.from = 1f;
			tween.to = 0.3f;
			Destroy(tween, 0.2f);
		}
		else
		{
			TweenAlpha tween = this.gameObject.AddComponent<TweenAlpha>();
			tween.duration = 0.1f;
			tween.from = 0f;
			tween.to = 1f;
			Destroy(tween, 0.2f);
		}

		_isDisable = isDisable;
	}

	public void SetActive(bool isActive)
	{
		this.gameObject.SetActive(isActive);
		Disable(false);
	}

	public void UpdateSliderValue(long Money )
	{
		if(_isDisable)
			return;

		if(_lMoney == Money)
		{
			// _isLight allows one fade per change of match, not a new tween on every call.
			if(!_isLight)
			{	
				Debug.Log("UpdateSliderValue _lMoney:"+_lMoney);
				_isLight = true;
				TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
				tween.duration = 0.3f;
				tween.from = 0f;
				tween.to = 1f;
				Destroy(tween, 0.4f);
			}
		}
		else
		{
			if(_isLight)
			{
				_isLight = false;

				TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
				tween.duration = 0.3f;
				tween.from = 1f;
				tween.to = 0f;
				Destroy(tween, 0.4f);
			}
		}
	}
}
