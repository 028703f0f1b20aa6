/*
 * Plays one pay line's Spine animation, whose name comes from payLineId. showNomalAni loops it and
 * hides the object after 0.6 s. showArrAni plays it once and cancels the hide. payArrAniComplete
 * has the signature of a Spine complete handler and turns a one-shot into a half-speed loop.
 */
using UnityEngine;
using System.Collections;

public class TOTPayLine : MonoBehaviour {
	private int _payLineId;
	Spine.Unity.SkeletonAnimation ani;

	private string aniName = "01";

	public int payLineId {
		get {
			return _payLineId;
		}
		set {
			_payLineId = value;
			// Names are 1-based and padded to two digits: id 0 gives "01" and id 9 gives "10".
			int plusId = _payLineId + 1;
			string cAniName = string.Empty;
			if(plusId < 10) {
				cAniName = "0" + plusId;
			} else {
				cAniName = plusId.ToString();
			}

			aniName = cAniName;
		}
	}

	void Awake() {
		ani = this.GetComponent<Spine.Unity.SkeletonAnimation>();
	}

	void Start () {

	}

	void Update () {
	
	}

	void OnEnable () {

	}
	
	public void showNomalAni() {
		ani.AnimationName = aniName;
		ani.loop = true;

		ani.timeScale = 1f;

		ani.Reset();

		StopCoroutine("hideInterval");
		// Started by name so that a later call or showArrAni can cancel the pending hide.
		StartCoroutine("hideInterval",0.6f);
	}

	IEnumerator hideInterval(float p_time) {
		yield return new WaitForSeconds(p_time);
		this.gameObject.SetActive(false);
	}

	public void showArrAni() {
		StopCoroutine("hideInterval");

		ani.AnimationName = aniName;
		ani.loop = false;

		ani.timeScale = 1f;
		
		ani.Reset();
	}

	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {

		// Returns if the animation is already looping.
		if(ani.loop) return;

		ani.AnimationName = aniName;
		ani.loop = true;

		ani.timeScale = 0.5f;
		
		ani.Reset();
	}

	public void showPayLine() {
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.Reset();
	}
}
