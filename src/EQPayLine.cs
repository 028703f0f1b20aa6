/*
 * Plays one pay line's Spine animation, named from its id, in one of three ways: a looping blink
 * that is hidden after 0.6 seconds, a single blink that destroys the object, or the plain line
 * looping at half speed.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
public class EQPayLine : MonoBehaviour {

	////////////////////
	/////	 get set default
	private int _payLineId;	// 0 ~19
	private SkeletonAnimation ani;
	private string aniName = "01";
	public int payLineId
	{
		get{return _payLineId;}
		set {
			_payLineId = value;
			// The animation name is id plus one as two digits: id 0 gives 01 and id 19 gives 20.
			int tResult = _payLineId+1;
			string tStr = string.Empty;
			if(tResult < 10)
			{
				tStr = "0" + tResult;
			}
			else 
			{
				tStr = tResult.ToString();
			}
			aniName = tStr;
		}
	}

	// Use this for initialization
	void Awake () {
		ani = GetComponent<SkeletonAnimation>();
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
		ani.timeScale = 1f;
		ani.state.SetAnimation(0, aniName+"_blink", true);	
		// Stopping the coroutine first restarts the hide timer when this is called again.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}
	IEnumerator hideInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false);
	}
	public void showArrAni()
	{
		StopCoroutine("hideInterval");
		ani.timeScale = 1f;
		ani.state.SetAnimation(0, aniName+"_blink", false);
		// Removing before adding keeps a single handler after repeated calls.
		ani.state.Complete -= payArrAniComplete;
		ani.state.Complete += payArrAniComplete;
	}
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		UnityEngine.Object.Destroy(gameObject);
	}
	public void showPayLine()
	{
		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0, aniName, true);
	}
	
}
