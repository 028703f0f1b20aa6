/*
 * Plays one pay line's Spine animation; the clip name is the line id plus one, so id 0 plays "1"
 * and loops "1_loop". Each show method sets the clip and restarts the named hideInterval
 * coroutine, which after its delay plays the base clip again, waits a frame and deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class WASlotPayLine : MonoBehaviour {

	public int payLineId {
		get {
			return _payLineId;
		}
		set {
			_payLineId = value;

			int tvalue = _payLineId+1;

			string name = string.Empty;
			name = tvalue.ToString();

			aniName = name;
		}
	}
	
	private int _payLineId;
	
	SkeletonAnimation ani;
	string aniName = "1";
	
	void Awake() {
		ani = GetComponent<SkeletonAnimation>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnEnable() {
	}

	public void showNomalAni() {
		ani.state.SetAnimation(0, aniName, false);
		ani.timeScale = 1;
		ani.state.AddAnimation(0, aniName + "_loop", true, 0);
		
		// Stopping by name before restarting keeps only one hide timer running, so a later show
		// replaces an earlier countdown.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}

	public void showLoopAni(float p_hideTime) {
		ani.state.SetAnimation(0, aniName + "_loop", true);
		ani.timeScale = 1;
		
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", p_hideTime);
	}

	IEnumerator hideInterval(float p_time) {
		yield return new WaitForSeconds(p_time);

		ani.state.SetAnimation(0, aniName, false);
		yield return 0;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A zero delay still plays the base clip and waits one frame before deactivating.
	/// </summary>
	public void hidePayLine() {
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0);
	}

	/// <summary>
	/// Cancels any pending hide, so the line stays visible until it is hidden explicitly.
	/// </summary>
	public void showArrAni() {
		StopCoroutine("hideInterval");
		ani.state.SetAnimation(0, aniName, false);
		ani.timeScale = 1;
	}

	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		// Once the base animation is looping, later completions do nothing, so the slowed looping set-up
		// runs only once.
		TrackEntry current = state.GetCurrent(trackIndex);
		if (ani.AnimationName == aniName && current != null && current.Loop) {
			return;
		}
		ani.loop = true;
		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0, aniName, true);
	}

	public void showPayLine() {
		ani.state.SetAnimation(0, aniName, false);
	}
}
