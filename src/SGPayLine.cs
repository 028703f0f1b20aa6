/*
 * Plays the Spine animation for one pay line and can hide its object after a delay. Setting
 * payLineId picks the animation name, e.g. id 0 gives "1". The show methods restart the animation,
 * and the timed ones restart a named hide coroutine so only the latest delay applies.
 */
using UnityEngine;
using System.Collections;

public class SGPayLine : MonoBehaviour {

	int _payLineId;
	public int payLineId
	{
		get{return _payLineId;}
		set
		{
			_payLineId = value;
			string aniNum = string.Empty;
			aniNum = "" + (_payLineId + 1);
			aniName = aniNum;
		}
	}

	Spine.Unity.SkeletonAnimation ani;

	string aniName = "01";

	// Use this for initialization
	void Awake () {
		ani = GetComponent<Spine.Unity.SkeletonAnimation>();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable()
	{

	}
	
	public void showNomalAni()
	{
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.timeScale = 1;
		ani.Reset();

		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}

	public void showLoopAni(float p_hideTime)
	{
		ani.AnimationName = aniName + "_loop";
		ani.loop = true;
		ani.timeScale = 1;
		ani.Reset();
		
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", p_hideTime);
	}

	IEnumerator hideInterval(float p_time)
	{
		yield return new WaitForSeconds (p_time);
		
		this.gameObject.SetActive (false);
	}

	public void showArrAni()
	{
		StopCoroutine("hideInterval");
		
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.timeScale = 1;
		ani.Reset();
	}

	/// <summary>
	/// After a different animation ends, such as the "_loop" one, falls back to the base animation
	/// looping at half speed.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if(ani.AnimationName != aniName)
		{
			ani.AnimationName = aniName;
			ani.loop = true;
			ani.timeScale = 0.5f;
			ani.Reset();
		}
	}

	public void showPayLine()
	{
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.Reset();
	}
}
