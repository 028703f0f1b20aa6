/*
 * Plays a Spine skeleton animation for one pay line, choosing the clip whose name is the line's
 * one-based id padded to two digits. Callers can play it as a loop that hides the object after 0.6
 * s, as a single pass, or as a half-speed loop.
 */
using UnityEngine;
using System.Collections;

public class GalaxyPayLine : MonoBehaviour {
	Spine.Unity.SkeletonAnimation ani;
	int _payLineId;
	public int payLineId
	{
		get
		{
			return _payLineId;
		}
		set
		{
			_payLineId = value;
			// The stored id is zero-based but clip names start at 01: id 0 gives "01", id 11 gives
			// "12".
			int tid = _payLineId+1;
			string tid2 = string.Empty;
			if ( tid < 10 )
			{
				tid2 = "0"+tid;
			}else
			{
				tid2 = tid.ToString();
			}
			aniName = tid2;
		}
	}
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
		ani.loop = true;
		ani.timeScale = 1;
		ani.Reset();
		// Stopping the pending hide first restarts the 0.6 s countdown on repeated calls.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}  

	IEnumerator hideInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false) ;
	}

	public void showArrAni()
	{
		// Cancels any pending hide so the single pass stays visible.
		StopCoroutine("hideInterval");
		ani.AnimationName = aniName;;
		ani.loop = false;
		ani.timeScale = 1;
		ani.Reset();
	} 

	public void payArrAniComplete( Spine.AnimationState state, int trackIndex, int loopCount )
	{
		// Only switches to the half-speed loop once; if this line's own animation is already
		// looping it returns.
		if ( ani.AnimationName == aniName && ani.loop )
		{
			return;
		}
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 0.5f;
		ani.Reset();
	}

	public void showPayLine()
	{
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.Reset();		
	}

}
