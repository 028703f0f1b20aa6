/*
 * Plays one pay line's Spine animation, named from its id. showNomalAni loops it and hides the
 * object after 0.6 seconds; showArrAni plays it once, then keeps it looping at half speed.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;


public class WWPayLine : MonoBehaviour {

	/* 페이라인이 양쪽에 에니 진행시 한쪽은 Arrow에니 시작 끝날때 라인 에니시작 */

	private SkeletonAnimation ani;
	private string aniName = "01";

	private int _payLineId = 0;
	public int payLineId{
		get{
			return _payLineId;
		} set {
			_payLineId = value;
			// The name is the 1-based id padded to two digits: id 0 gives "01", id 12 gives "13".
			int index = _payLineId+1;
			string payIndex = string.Empty;
			if (index < 10) 
				payIndex = "0" + index;
			else
				payIndex = index.ToString();

			aniName = payIndex;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Awake () {
		ani = GetComponent<SkeletonAnimation>();
		
	}

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
	}

	public void showNomalAni()
	{
		ani.AnimationName = aniName;
		ani.loop = true;
		ani.timeScale = 1;
		ani.Reset();
		// Starting the coroutine by name lets it be stopped by name, so each call restarts the
		// 0.6-second hide timer.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval",0.6f);
	}

	IEnumerator hideInterval(float p_time){
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false);
	}

	public void showArrAni()
	{
		StopCoroutine("hideInterval");
		ani.AnimationName = aniName;
		ani.loop = false;
		ani.timeScale = 1;
		ani.Reset();
		// Removing first keeps repeated calls from stacking duplicate Complete handlers.
		ani.state.Complete -= payArrAniComplete;
		ani.state.Complete += payArrAniComplete;
	}

	//페이라인의 양쪽 애니가 끝날시 , 한쪽은 payLine애니 시작 
	//다른한쪽은 normal 로
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		
		// Once the loop is running, later completions are ignored.
		if (ani.AnimationName == aniName && ani.loop){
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
