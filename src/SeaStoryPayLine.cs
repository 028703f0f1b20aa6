/*
 * Plays one pay-line Spine animation and hides its object afterwards. The line id picks the
 * animation name. Each show or hide call restarts a single named hide coroutine, so only the
 * latest timer runs.
 */
using UnityEngine;
using System.Collections;

public class SeaStoryPayLine : MonoBehaviour {

	private int _payLineId = 0;
	public int payLineId{
		set{
			_payLineId = value;
			// Animation names are one-based: id 0 plays "1" and "1_loop".
			int t = _payLineId + 1;
			string tResult = string.Empty;
			tResult  = t.ToString();
			aniName = tResult;
		}
		get{
			return _payLineId;
		}
	}
	Spine.Unity.SkeletonAnimation ani;
	private string aniName = "1";
	// Use this for initialization
	void Awake () {
		ani = GetComponent<Spine.Unity.SkeletonAnimation> ();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
	}

	/// <summary>
	/// Plays the line once, queues its loop, and hides after 0.6 s.
	/// </summary>
	public void showNomalAni(){
		ani.state.SetAnimation(0,aniName, false);
		ani.timeScale = 1;
		ani.state.AddAnimation (0, aniName + "_loop", true, 0);
		StopCoroutine ("hideInterval");
		StartCoroutine ("hideInterval", 0.6f);
	}

	public void showLoopAni( float p_hideTime ){
		ani.state.SetAnimation(0,aniName+"_loop", true);
		ani.timeScale = 1;
		StopCoroutine ("hideInterval");
		StartCoroutine ("hideInterval", p_hideTime);
	}
	
	private IEnumerator hideInterval( float p_time ){
		yield return new WaitForSeconds (p_time);
		// Resets to the single-play animation, waits a frame, then deactivates the object.
		ani.state.SetAnimation(0,aniName, false);
		yield return 0;
		gameObject.SetActive (false);
	}
	
	public void hidePayLine(){
		StopCoroutine ("hideInterval");
		StartCoroutine ("hideInterval", 0f);
	}
	
	public void showArrAni(){
		StopCoroutine ("hideInterval");
		ani.state.SetAnimation (0, aniName, false);
		ani.timeScale = 1;
	}
	
	public void payArrAniComplete( Spine.AnimationState state, int trackIndex, int loopCount ) {
		// If the current animation already has the line's name, nothing changes. Otherwise it
		// switches to that animation, looping at half speed.
		if (ani.AnimationName == aniName)
			return;
		ani.loop = true;
		ani.timeScale = 0.5f;
		ani.AnimationName = aniName;
	}
	
	public void showPayLine(){
		ani.state.SetAnimation(0,aniName, false);
	}
}
