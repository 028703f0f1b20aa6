/*
 * Plays the Spine animation for one pay line, choosing the clip from payLineId. Normal showing
 * loops the clip and hides the object after 0.6 s. The arrow version plays the clip once with no
 * hide.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class JWPayLine : MonoBehaviour
{
	int _payLineId;
	public int payLineId {
		get { return _payLineId; }
		set { 
			_payLineId = value;

			// The clip name is the one-based id, padded to two digits: id 0 gives 01, id 9 gives
			// 10.
			int _i = _payLineId + 1;
			string fileName = string.Empty;
			if(_i < 10)
			{
				fileName = "0" + _i;
			}
			else
			{
				fileName = "" + _i;
			}

			aniName = fileName;
		} 
	}

	SkeletonAnimation ani;

	string aniName = "01";

	void Awake()
	{
		ani = GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnEnable()
	{

	}

	public void showNomalAni()
	{
		ani.timeScale = 1f;
		ani.state.SetAnimation(0, aniName, true);

		// Stops any earlier hide timer so repeated calls restart the 0.6 s count.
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
		ani.state.SetAnimation(0, aniName, false);
	}

	/// <summary>
	/// Does nothing while aniName is already current; otherwise it loops aniName at half speed.
	/// </summary>
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if(ani.AnimationName == aniName)
		{
			return;
		}

		ani.timeScale = 0.5f;
		ani.state.SetAnimation(0, aniName, true);
	}

	public void showPayLine()
	{
		ani.state.SetAnimation(0, aniName + "_loop", false);
	}
}
