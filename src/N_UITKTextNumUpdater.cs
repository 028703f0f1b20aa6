/*
	2015/07/02 N_UITKTextNum 객체의 값 변경해주기.
*/
using UnityEngine;
using System.Collections;

public class N_UITKTextNumUpdater : MonoBehaviour {
	
	/// <summary>
	/// Cached label; the value setter and both tween starters also fetch it themselves, since they
	/// may be called before Start has run.
	/// </summary>
	private tk2dTextMesh tLabel = null;
	private bool isExpValue = false;
	public bool useUnitMoney = false;
	/// <summary>
	/// Target of the latest set or tween, which setLabelLongTextTween compares against and
	/// longValueTween moves toward.
	/// </summary>
	public long originalValue = 0;
	
	private long _value = 0;	//현재 표시되는 값.
    /// <summary>
    /// When true, zero clears the label after formatting, so zero shows as blank.
    /// </summary>
    public bool stringNullWhenZero = true;
	
	//---------------------------------------------
	void Start () {
		tLabel = this.GetComponent<tk2dTextMesh>();
	}

	//---------------------------------------------
	void Update () {
	}
	
	public void setIsExpValue(bool p_isExpValue) {
		isExpValue = p_isExpValue;
	}
	
	public long longValue {
		get {
			return _value;
		}
		// Stores the value and then formats it with GameManager.ToStringMoney, using the money
		// type with an "EXP " prefix when isExpValue is set and the normal type otherwise; with no
		// tk2dTextMesh only the value is stored.
		set {
            _value = value;

            if(tLabel == null) {
                tLabel = GetComponent<tk2dTextMesh>();
            }
			if(tLabel) {
				if(isExpValue) {
					tLabel.text = "EXP " + GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
				}
				else {
					tLabel.text = GameManager.Instance.ToStringMoney(_value, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				}
			}

            if (value == 0 && stringNullWhenZero) {
                if(tLabel) {
                    tLabel.text = string.Empty;
                }
            }
		}
	}

	public void setLabelLongWithOrigin(long p_longValue) {
		// Cancels any running tween or fade, restores full alpha and sets both the shown value and
		// the target, so a later tween to this same value does nothing.
		this.StopAllCoroutines();
		
		if(tLabel == null) {
			tLabel = GetComponent<tk2dTextMesh>();
		}
		tLabel.color = new Color(tLabel.color.r, tLabel.color.g, tLabel.color.b, 1.0f);
		
		longValue = p_longValue;
		originalValue = p_longValue;
	}

	public void setLabelLongTextTween(long p_longValue, float delay = 0f, float duration = 0.7f, bool isFade = false) {
		// A target equal to the last one is ignored, even while a tween toward it is still
		// running.
		if (p_longValue == originalValue)
			return;

		originalValue = p_longValue;

		this.StopAllCoroutines();

		if(tLabel == null) {
			tLabel = this.GetComponent<tk2dTextMesh>();
		}
		tLabel.color = new Color(tLabel.color.r, tLabel.color.g, tLabel.color.b, 1.0f);
		this.StartCoroutine(this.longValueTween(delay, duration, isFade));
	}
	
	//---------------------------------------------
	public void stopTween() {
		this.StopAllCoroutines();
	}
	
	//---------------------------------------------
	public void showFade() {
		// StopCoroutine with a name only ends coroutines started by that name, which is why
		// startFade is always started by name; the argument 2 gives two pulse cycles.
		this.StopCoroutine("startFade");
		this.StartCoroutine("startFade", 2);
	}
	
	//---------------------------------------------
	IEnumerator longValueTween(float delay, float duration, bool isFade) {
		yield return new WaitForSeconds(delay);
		
		float durationTime = 0.0f;
		// Moves linearly from the shown value: going from 100 to 200 over 0.7 s, at 0.35 s
		// durationPer is 0.5 and 150 is shown.
		long subValue = originalValue - longValue;
		long longBaseValue = longValue;
		while(durationTime < duration) {
			durationTime += Time.deltaTime;
			float durationPer = durationTime/duration;
			if(durationPer > 1.0f) {
				durationPer = 1.0f;
			}
			longValue = longBaseValue + (long)(subValue * durationPer);

            yield return null;
		}
		longValue = originalValue;
		
		
		if( isFade == true ) {	//페이드인아웃.
			this.StartCoroutine("startFade", 2);
		}
	}
	
	//---------------------------------------------
	IEnumerator startFade(int p_fadeCount) {
		float maxAlpha = 1.0f;
		float minAlpha = 0.3f;
		float alphaValue = minAlpha;
		int tFrame = 30;
		// Each frame alpha moves by 0.7/30. One cycle rises from 0.3 to 1.0 over 30 frames and
		// falls back over the next 30, so two cycles take 120 frames before alpha is set back to
		// 1.
		float gapValue = (maxAlpha - minAlpha)/tFrame;

		for (int i=0; i<p_fadeCount; ++i) {
			for (int j=0; j<tFrame; ++j) {
				tLabel.color = new Color(tLabel.color.r, tLabel.color.g, tLabel.color.b, alphaValue);
				alphaValue += gapValue;
				yield return null;
			}

			for (int j=0; j<tFrame; ++j) {
				tLabel.color = new Color(tLabel.color.r, tLabel.color.g, tLabel.color.b, alphaValue);
				alphaValue -= gapValue;
				yield return null;
			}
		}

		tLabel.color = new Color(tLabel.color.r, tLabel.color.g, tLabel.color.b, 1.0f);
	}

}
