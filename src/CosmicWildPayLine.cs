/*
 * Plays a pay-line Spine animation. Setting payLineId picks a numbered line animation, and the
 * show methods switch between it, the generic "animation" and a timed hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CosmicWildPayLine : MonoBehaviour {
	private int _payLineId = 0;
	public int payLineId{
		set{
			_payLineId = value;
			// The id is shifted by one and padded to two digits: id 0 gives "01", id 9 gives "10".
			int idx = _payLineId+1;
			string aniStr = string.Empty;
			if(idx < 10){
				aniStr = "0"+idx;
			}else{
				aniStr = idx.ToString();
			}
			
			aniName = aniStr;
		}get{
			return _payLineId;
		}
	}
	
	Spine.Unity.SkeletonAnimation ani;
	string aniName = "animation";
	
	void Awake(){
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}
	void Start () {
	}
	
	void Update () {
	}
	void OnEnable(){
	}
	public void showNomalAni(){
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 1.0f;
		ani.Reset ();


		StopCoroutine ("hideInterval");
		StartCoroutine ("hideInterval", 0.6f);
	}

	IEnumerator hideInterval(float p_time){
		yield return new WaitForSeconds (p_time);

		gameObject.SetActive (false);
	}

	public void showArrAni(){
		StopCoroutine ("hideInterval");
		ani.AnimationName = "animation";
		ani.loop = true;
		ani.timeScale = 1.3f;
		ani.Reset ();
	}
	/// <summary>
	/// Matches a Spine complete-callback signature. After the generic animation it moves to the
	/// numbered one at half speed, and does nothing if that is already playing.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount){
		if(ani.AnimationName == aniName){
			return;
		}
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 0.5f;
		ani.Reset ();
	}
	public void showPayLine(){
		ani.AnimationName = "animation";
		ani.loop = false;
		ani.Reset ();
	}
}
