/*
 * Plays one pay line's Spine animation under a name derived from payLineId. showNomalAni loops the
 * "_line" clip and hides the object after 0.6 seconds; showArrAni plays it once and cancels that
 * hide; payArrAniComplete then loops the plain clip at half speed.
 */
using UnityEngine;
using System.Collections;

public class HeroPayLine : MonoBehaviour {

	private int _payLineId;
	public int payLineId {
		get {
			return _payLineId;
		}
		
		set {
			_payLineId = value;
			
			// Pads the one-based id to two digits: 0 gives "01", 11 gives "12".
			int tNumber = _payLineId + 1;
			string tStr = string.Empty;
			if (tNumber < 10) {
				tStr = "0" + tNumber;
			}
			else {
				tStr = tNumber.ToString ();
			}
			
			aniName = tStr; 
		}
	}

	Spine.Unity.SkeletonAnimation ani;
	string aniName = "01";

	void Awake () {
		ani = GetComponent<Spine.Unity.SkeletonAnimation> ();
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable () {

	}

	public void showNomalAni () {

		ani.AnimationName = aniName+"_line";
		ani.loop = true;
		ani.timeScale = 1f;
		ani.Reset ();
		StopCoroutine ("hideInterval");
		StartCoroutine ("hideInterval", 0.6f);
	}

	IEnumerator hideInterval (float p_time) {
		yield return new WaitForSeconds (p_time);
		this.gameObject.SetActive (false);
	}

	public void showArrAni () {
		StopCoroutine ("hideInterval");
		ani.AnimationName = aniName+"_line";
		ani.loop = false;
		ani.timeScale = 1f;
		ani.Reset ();
	}

	public void payArrAniComplete (Spine.AnimationState state, int trackIndex, int loopCount) {

		// Returns early if the plain clip is already set, so repeated completions don't restart
		// it.
		if (ani.AnimationName == aniName) {
			return;
		}
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 0.5f;
		ani.Reset();
	}

	public void showPayLine () {
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.Reset();
	}

}
