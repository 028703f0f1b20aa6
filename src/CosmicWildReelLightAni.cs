/*
 * Plays a reel highlight as start, loop and end Spine animations over a black backdrop.
 * StartLightAni picks the animation set by reel type and switches to the loop 0.33 s after the
 * start. EndLightAni plays the end animation and then hides the light unless isWildReel is set.
 */
using UnityEngine;
using System.Collections;

public class CosmicWildReelLightAni : MonoBehaviour
{
	[SerializeField] private Spine.Unity.SkeletonAnimation skaLight;
	[SerializeField] private GameObject objBlackBg;

	private string strStartAniName = string.Empty;
	private string strLoopAniName = string.Empty;
	private string strEndAniName = string.Empty;

	private readonly string rStrLightNomarlStart = "normal_start";
	private readonly string rStrLightNomarlLoop = "normal_loop";
	private readonly string rStrLightNomarlEnd = "normal_end";

	private readonly string rStrLightTensionlStart = "tension_start";
	private readonly string rStrLightTensionlLoop = "tension_loop";
	private readonly string rStrLightTensionlEnd = "tension_end";

	private readonly string rStrLightWildStart = "wild_start";
	private readonly string rStrLightWildLoop = "wild_loop";
	private readonly string rStrLightWildEnd = "wild_end";
	private readonly string rStrDisable = "wild_disable";
	
	private int nReelAniType;
	public bool isWildReel;

	public void StartLightAni(int _nReelType = 0)
	{
		nReelAniType = _nReelType;
		switch(nReelAniType)
		{
		case 0:
			strStartAniName = rStrLightNomarlStart;
			strLoopAniName = rStrLightNomarlLoop;
			strEndAniName = rStrLightNomarlEnd;
			break;
		case 1:
			strStartAniName = rStrLightTensionlStart;
			strLoopAniName = rStrLightTensionlLoop;
			strEndAniName = rStrLightTensionlEnd;
			break;
		case 2:
			strStartAniName = rStrLightWildStart;
			strLoopAniName = rStrLightWildLoop;
			strEndAniName = rStrLightWildEnd;
			break;
		// Unknown types use the normal start and end around the tension loop.
		default:
			strStartAniName = rStrLightNomarlStart;
			strLoopAniName = rStrLightTensionlLoop;
			strEndAniName = rStrLightNomarlEnd;
			break;
		}

		skaLight.AnimationName = strStartAniName;
		skaLight.Reset();
		skaLight.gameObject.SetActive(true);
		objBlackBg.SetActive(true);
		// Stops pending coroutines so an earlier EndNormalAni cannot hide the light just shown.
		StopAllCoroutines();
		StartCoroutine("StartAni");
	}
	IEnumerator StartAni()
	{
		skaLight.loop = false;
		skaLight.Reset();
		yield return new WaitForSeconds(0.33f);
		skaLight.AnimationName = strLoopAniName;
		skaLight.loop = true;
		skaLight.Reset();
	}

	public void EndLightAni()
	{
		skaLight.AnimationName = strEndAniName;
		objBlackBg.SetActive(false);
		StartCoroutine("EndNormalAni");
	}
	IEnumerator EndNormalAni()
	{
		skaLight.loop= false;
		skaLight.Reset();
		yield return new WaitForSeconds(0.33f);
		// Wild reels keep the light visible after the end animation, leaving it to
		// DisableWildReel.
		if(!isWildReel)
		{
			skaLight.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A public iterator the caller must run as a coroutine. It sets the disable animation but
	/// resets only at end of frame.
	/// </summary>
	public IEnumerator DisableWildReel()
	{
		skaLight.AnimationName = rStrDisable;
		yield return new WaitForEndOfFrame();
		skaLight.Reset();
	}
}
