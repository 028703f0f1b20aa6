/*
 * Shows one pay line's Spine animation. Setting payLineId derives the animation name as the id
 * plus one, padded to two digits, so 0 gives "01" and 11 gives "12".
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class DFPayLine : MonoBehaviour {
	private int _payLineId;
	public int payLineId{
		get{
			return _payLineId;
		}
		set{
			_payLineId = value;
			int temPay = _payLineId + 1;
			string tmpStr = string.Empty;
			if(temPay < 10){
				tmpStr = "0" + temPay;
			}else{
				tmpStr = temPay.ToString();
			}
			aniName = tmpStr;
		}
	}

	SkeletonAnimation ani;
	string aniName = "01";
	
	public DFPayLine(){
	}

	void Awake()
	{
		ani = GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
	}

	public void showNomalAni(){
		ani.timeScale = 1;
		ani.state.SetAnimation (0, aniName, true);
		// Stopping by name before restarting keeps an earlier timer from hiding a line shown again
		// within 0.6 s; showArrAni stops it so the line stays visible.
		StopCoroutine("hideInterval");
		StartCoroutine("hideInterval", 0.6f);
	}

	IEnumerator hideInterval(float p_time){
		yield return new WaitForSeconds(p_time);
		gameObject.SetActive(false);
	}

	public void showArrAni(){
		StopCoroutine("hideInterval");
		ani.timeScale = 1;
		ani.state.SetAnimation (0, aniName, false);
	}
	
	public void showPayLine(){
		ani.loop = false;
		ani.state.SetAnimation (0, aniName, true);
	}
}
