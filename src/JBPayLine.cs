/*
 * Plays a Spine animation for one pay line and can hide its own GameObject after a delay. Setting
 * payLineId picks the animation name. showNomalAni and showLoopAni restart one named
 * "hideInterval" coroutine, so a newer call replaces any pending hide, while showArrAni cancels
 * the hide and plays the animation once.
 */
using UnityEngine;
using System.Collections;

public class JBPayLine : MonoBehaviour {

	int _payLineId;
	Spine.Unity.SkeletonAnimation ani;

	string aniName="1";

	public int payLineId{
		get{
			return _payLineId;
		}
		set{
			_payLineId = value;
			// Ids are zero-based and animation names one-based, so id 0 plays "1" and id 4 plays
			// "5".
			int p_payLineId = _payLineId+1;
			string pathStr = string.Empty;
			pathStr = p_payLineId.ToString();
			aniName = pathStr;
		}
	}

	void Awake(){
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable(){
	}

	public void showNomalAni(){
		ani.timeScale = 1;
		ani.state.SetAnimation(0,aniName,true);
		// The string form of StopCoroutine only stops coroutines started by name, so
		// StartCoroutine must keep using the string form.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval",0.6f);
	}
	
	IEnumerator hideInterval(float p_time){
		yield return new WaitForSeconds(p_time);
		this.gameObject.SetActive(false);
	}

	public void showLoopAni(float p_hideTime){
		ani.timeScale = 1;
		ani.state.SetAnimation(0,aniName+"_loop",true);
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval",p_hideTime);
	}
	
	public void showArrAni(){
		StopCoroutine("hideInterval");
		ani.timeScale = 1;
		ani.state.SetAnimation(0,aniName,false);
	}

	/// <summary>
	/// If the current animation is already aniName, nothing changes; otherwise aniName is replayed
	/// looping at half speed.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount){
		if(ani.AnimationName == aniName){
			return;
		}
		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0,aniName,true);
	}
	public void showPayLine(){
		ani.state.SetAnimation(0,aniName,false);
		
	}
}
