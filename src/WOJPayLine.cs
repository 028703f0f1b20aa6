/*
 * Plays the Spine animation of one pay line together with its "leftpayline" child, picking
 * animation names from the line id. Setting payLineId chooses the names. The show methods set
 * looping and playback speed.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class WOJPayLine : MonoBehaviour
{
	private int _payLineId;

	private SkeletonAnimation ani;

	private SkeletonAnimation leftani;

	private string aniName = "1";

	public int payLineId
	{
		get
		{
			return _payLineId;
		}
		// Animation names are one-based. For example, id 0 gives "1" for the line and "1_1" for
		// the left marker.
		set
		{
			_payLineId = value;
			int lineNumber = _payLineId + 1;
			aniName = lineNumber.ToString();
		}
	}

	private void Awake()
	{
		ani = GetComponent<SkeletonAnimation>();
		leftani = base.transform.FindChild("leftpayline").GetComponent<SkeletonAnimation>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	public void showNomalAni()
	{
		ani.timeScale = 1f;
		ani.state.SetAnimation(0, aniName, true);
		leftani.timeScale = 1f;
		leftani.state.SetAnimation(0, string.Format("{0}{1}", aniName, "_1") ,true);
	}

	private IEnumerator hideInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the line once at half speed while the left marker loops at normal speed.
	/// </summary>
	public void showArrAni()
	{
		StopCoroutine("hideInterval");
		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0, aniName, false);
		leftani.timeScale = 1f;
		leftani.state.SetAnimation(0, string.Format("{0}{1}", aniName, "_1"), true);
	}

	/// <summary>
	/// Leaves timeScale unchanged, so the line keeps the speed set by the last show call.
	/// </summary>
	public void showPayLine()
	{
		ani.state.SetAnimation(0, aniName, false);
		leftani.state.SetAnimation(0, string.Format("{0}{1}", aniName, "_1"), true);
	}
}
