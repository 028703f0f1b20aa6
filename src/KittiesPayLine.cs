/*
 * Plays the Spine animation for one pay line and optionally hides the object after a delay. The
 * animation name comes from the line id.
 */
using UnityEngine;
using System.Collections;


public class KittiesPayLine : MonoBehaviour {

	private int _payLineId;
	
	public int payLineId {
		get {
			return _payLineId;
		}
		// The animation is named after the 1-based line number, so id 0 selects animation "1".
		set {
			_payLineId = value;

			int tmp = _payLineId+1;
			string tmp2 = string.Empty;
			tmp2 = tmp.ToString();
			aniName = tmp2;
		}
	}
	Spine.Unity.SkeletonAnimation ani;
	
	string aniName = "1";


	void Awake() {
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}
	void Start() {
	}
	void Update() {
	}
	void OnEnable() {
	}
	public void showNomalAni() {
		ani.timeScale = 1;
		ani.state.SetAnimation(0,aniName, true);
		// Stopping a pending hide first keeps an earlier, shorter timer from hiding the line
		// during the new display.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}
	
	IEnumerator hideInterval(float p_time) {
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false);
	}
	
	public void showLoopAni(float p_hideTime) {
		ani.timeScale = 1;
		ani.state.SetAnimation(0,aniName, false);
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", p_hideTime);
	}
	
	public void showArrAni() {
		StopCoroutine("hideInterval");
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 1.5f;
		ani.Reset();
	}
	
	/// <summary>
	/// Meant as a Spine completion callback. If the current animation name already equals aniName,
	/// nothing happens. Otherwise the track replays aniName looped at half speed.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		if(ani.AnimationName == aniName) return;
		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0,aniName, true);
	}
	
	public void showPayLine() {
		ani.state.SetAnimation(0,aniName, false);
	}
}
