/*
 * Plays one pay line's Spine highlight. The payLineId setter turns the zero-based id into a
 * two-digit, one-based animation name: id 0 gives "01" and id 11 gives "12". showNomalAni loops
 * the animation and hides the object after 0.6 seconds through a coroutine started by name.
 * showArrAni plays it once and cancels any pending hide. payArrAniComplete, shaped like a Spine
 * completion handler, switches to a looping half-speed replay unless that animation is already
 * set.
 */
using UnityEngine;
using System.Collections;

public class VegasSlotPayLine : MonoBehaviour {
	int _payLineId;
	public int payLineId {
		get {
			return _payLineId;
		}
		set {
			_payLineId = value;
			int tLineIdx = _payLineId+1;
			string tAniStr = string.Empty;
			if(tLineIdx < 10) {
				tAniStr = "0" + tLineIdx;
			} else {
				tAniStr = tLineIdx.ToString();
			}
			aniName = tAniStr;
		}
	}
	Spine.Unity.SkeletonAnimation ani;
	string aniName = "01";
	void Awake () {
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable() {
	}

	public void showNomalAni() {
		ani.timeScale = 1;
		ani.state.SetAnimation(0, aniName, true);
		// Stopping first means repeated calls restart the 0.6-second timer instead of stacking
		// hides.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval",0.6f);
	}

	IEnumerator hideInterval(float p_time) {
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false);
	}

	public void showArrAni() {
		StopCoroutine("hideInterval");
		ani.timeScale = 1;
		ani.state.SetAnimation(0, aniName, false);
	}

	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
        // Returns early when the skeleton already carries this line's animation, so the slow loop
        // is set up only once.
        if(ani.AnimationName == aniName) {
        	return;
        } else {
			ani.AnimationName = aniName;
	        ani.loop = true;
	        ani.timeScale = 0.5f;
	        ani.Reset();
        }
    }

	public void showPayLine() {
		ani.timeScale = 1;
		ani.state.SetAnimation(0, aniName, false);
	}
}
