using UnityEngine;
using System.Collections;
using Spine.Unity;
using System;

public class BABPayLine : MonoBehaviour {

	private int _payLineId = 0;											// Int - payline id
	public int payLineId												// Int - payline id (설정시 애니메이션 이름 연산)
	{
		get
		{
			return this._payLineId;
		}
		set
		{
			this._payLineId = value;

			// The animation name is the zero-padded 1-based id: id 0 gives "01", id 11 gives "12".
			int number = _payLineId + 1;

			string numStr = string.Empty;

			if(number < 10)
			{
				numStr = "0" + number;
			}
			else
			{
				numStr = "" + number;
			}

			this.aniName = numStr;
		}
	}

	private SkeletonAnimation ani;						// SkeletonAnimation - Payline 애니메이션
	private string aniName = "01";						// String - 애니메이션 이름

	void Awake()
	{
		this.ani = this.GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		
	}

	/// <summary>
	/// 기본 payline 애니메이션 재생
	/// </summary>
	public void showNomalAni()
	{
		this.ani.AnimationName = this.aniName;
		this.ani.loop = true;
		this.ani.timeScale = 1f;
		this.ani.Reset();

		StopCoroutine("hideInterval");
		// A normal line loops for 0.6 seconds and then hides its object.
		StartCoroutine("hideInterval", 0.6f);

	}

	IEnumerator hideInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);

		gameObject.SetActive(false);
	}

	/// <summary>
	/// ARR 애니메이션 재생
	/// </summary>
	public void showArrAni()
	{

		// The ARR animation cancels any pending hide so the line stays visible.
		StopCoroutine("hideInterval");

		this.ani.AnimationName = this.aniName;
		this.ani.loop = false;
		this.ani.timeScale = 1f;
		this.ani.Reset();
	}

	/// <summary>
	/// 스파인 애니메이션 Listener
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) 
	{
		// The handler returns early whenever the current animation already has this line's name.
		if(this.ani.AnimationName == this.aniName)
		{
			return;
		}

		this.ani.AnimationName = this.aniName;
		this.ani.loop = true;
		this.ani.timeScale = 0.5f;
		this.ani.Reset();
	}

	/// <summary>
	/// ARR_MAX에 도달했을시 Payline 점등 애니메이션
	/// </summary>
	public void showPayLine()
	{
		this.ani.AnimationName = this.aniName;
		this.ani.loop = false;
		this.ani.Reset();
	}
}
