/*
 * Shows one cell of a reel column and the effects drawn over it. The base sprite child "spr" is
 * hidden while an effect built by the parent WWRillLine's makeRillMarkEff is shown, and hideMark
 * destroys the effects and shows the sprite again. Several show methods play the Spine animation
 * "01" once, then a Complete handler switches it to a looping animation. Effects are offset along
 * local z by the depth passed in, so the object must be a direct child of a WWRillLine.
 */
using UnityEngine;
using System.Collections;

public class WWSlotSymbol : MonoBehaviour {
	/// <summary>
	/// Base sprite child, found in Awake; hidden while an effect replaces it.
	/// </summary>
	GameObject spr;
	Transform myTransform;
	public int symbolId;
	/// <summary>
	/// Main effect object; it is replaced by each mark, jackpot or bullet call.
	/// </summary>
	Transform aniObj;
	public Transform boxLinePre;
	/// <summary>
	/// Frame effect; showMarkPro destroys it 1.3 s after creating it.
	/// </summary>
	Transform boxLineObj;
	/// <summary>
	/// Wild-number effect, kept apart from aniObj so the two can be shown together.
	/// </summary>
	Transform aniWildNumObj;

	/// <summary>
	/// Depth offset, equal to p_depth × 1.2.
	/// </summary>
	float tDepth;

	void Awake ()
	{
		myTransform = transform;
		// Requires a child named "spr".
		spr = myTransform.Find("spr").gameObject;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void showMark(int p_depth)
	{
		StartCoroutine(showMarkPro(false, p_depth));
	}

	/// <summary>
	/// Same as showMark at depth 0, but the effect and frame grow to 1.3 times their size.
	/// </summary>
	public void showMarkScale(int p_type)
	{
		StartCoroutine(showMarkPro(true));
	}

	/// <summary>
	/// Destroys all previous effects first, so repeated calls do not stack. With p_depth 2, tDepth
	/// is 2.4, so the effect sits at local z -3.4 and the frame at -53.4.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0)
	{
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;
		
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);

		if(aniObj)
			Destroy(aniObj.gameObject);

		if(aniWildNumObj)
			Destroy(aniWildNumObj.gameObject);

		// If this returns null, only the frame is shown and the sprite stays hidden.
		aniObj = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(symbolId);
		if(aniObj != null)
		{
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + 1);
			aniObj.localScale = Vector3.one;
			if (symbolId == 9) {
				Spine.Unity.SkeletonAnimation ani = aniObj.GetComponent<Spine.Unity.SkeletonAnimation> ();
				spr.SetActive (false);
				ani.AnimationName = "01";
				ani.loop = false;
				ani.Reset ();
				// Removing the handler before adding it keeps a single subscription.
				ani.state.Complete -= bulletAniOnComplete;
				ani.state.Complete += bulletAniOnComplete;
			} else if (symbolId == 8) {
				WWManager.sndPlayer.playPrioritySound (6, 2);
			} else if (symbolId == 7) {
				WWManager.sndPlayer.playPrioritySound (8, 3);
			}
		}
		
		boxLineObj = (Transform)Instantiate(boxLinePre);
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * (tDepth + 51);
		boxLineObj.localScale = Vector3.one;
		Destroy(boxLineObj.gameObject, 1.3f);

		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
		}

		yield return 0;
	}

	void makeMarkAniTran()
	{
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);
		
		if(aniObj)
			Destroy(aniObj.gameObject);

		// Reuses the tDepth from the last show call.
		aniObj = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + 1);
		aniObj.localScale = Vector3.one;
	}


	/// <summary>
	/// Replaces only the wild-number effect and leaves aniObj as it is.
	/// </summary>
	public void showWildNumMark(int p_depth)
	{
		if (aniWildNumObj) 
			Destroy(aniWildNumObj.gameObject);		

		Transform tAni = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(10);
		tDepth = p_depth * 1.2f;
		if (tAni != null) 
		{
			tAni.parent = myTransform;
			tAni.localPosition = Vector3.back * (tDepth + 1);
			tAni.localScale = Vector3.one;
			Spine.Unity.SkeletonAnimation ani = tAni.GetComponent<Spine.Unity.SkeletonAnimation> ();

			// 오리지널 : 기타 심볼 이미지(와일드 넘버) 교체
			spr.GetComponent<tk2dSprite>().SetSprite("we_oj_star_11");

			spr.SetActive (false);
			ani.AnimationName = "01";
			ani.loop = false;
			ani.Reset ();
			ani.state.Complete -= WildAniOnComplete;
			ani.state.Complete += WildAniOnComplete;

			aniWildNumObj = tAni;
		}
	}

	void WildAniOnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (aniWildNumObj != null) 
		{
			Spine.Unity.SkeletonAnimation ani = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
			ani.AnimationName = "Loof";
			ani.loop = true;
			ani.Reset();
		}
	}

	/// <summary>
	/// Clears the main effect for any symbol, but builds the jackpot effect only for symbol 12.
	/// </summary>
	public void showJackPotMark(int p_depth)
	{
		if (aniObj) 
			Destroy(aniObj.gameObject);
		if (symbolId == 12) 
		{
			Transform tAni = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(symbolId);
			tDepth = p_depth * 1.2f;
			if (tAni != null) 
			{
				tAni.parent = myTransform;
				tAni.localPosition = Vector3.back * (tDepth + 1);
				tAni.localScale = Vector3.one;
				WWManager.sndPlayer.playPrioritySound (17, 1);
				Spine.Unity.SkeletonAnimation ani = tAni.GetComponent<Spine.Unity.SkeletonAnimation> ();
				spr.SetActive (false);
				ani.AnimationName = "01";
				ani.loop = false;
				ani.Reset ();
				ani.state.Complete -= jackPotAniOnComplete;
				ani.state.Complete += jackPotAniOnComplete;

				aniObj = tAni;
			}
		}
	}

	void jackPotAniOnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (aniObj != null) 
		{
			Spine.Unity.SkeletonAnimation ani = aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
			ani.AnimationName = "Loof";
			ani.loop = true;
			ani.Reset();
		}
	}

	/// <summary>
	/// Same as showJackPotMark but starts directly in the looping animation, with no sound and no
	/// completion handler.
	/// </summary>
	public void showJackPotMarkLoop(int p_depth)
	{
		if (aniObj) 
			Destroy(aniObj.gameObject);
		if (symbolId == 12) 
		{
			Transform tAni = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(symbolId);
			tDepth = p_depth * 1.2f;
			if (tAni != null) 
			{
				tAni.parent = myTransform;
				tAni.localPosition = Vector3.back * (tDepth + 1);
				tAni.localScale = Vector3.one;
				Spine.Unity.SkeletonAnimation ani = tAni.GetComponent<Spine.Unity.SkeletonAnimation> ();
				spr.SetActive (false);
				ani.AnimationName = "Loof";
				ani.loop = true;
				ani.Reset ();

				aniObj = tAni;
			}
		}
	}

	/// <summary>
	/// Clears the main effect for any symbol, but builds the bullet effect only for symbol 9.
	/// </summary>
	public void showBulletMark(int p_depth)
	{
		if (aniObj) 
			Destroy(aniObj.gameObject);		
		
		if (symbolId == 9) 
		{
			Transform tAni = myTransform.parent.GetComponent<WWRillLine>().makeRillMarkEff(symbolId);
			tDepth = p_depth * 1.2f;
			if (tAni != null) 
			{
				tAni.parent = myTransform;
				tAni.localPosition = Vector3.back * (tDepth + 1);
				tAni.localScale = Vector3.one;
                Spine.Unity.SkeletonAnimation ani = tAni.GetComponent<Spine.Unity.SkeletonAnimation>();
                spr.SetActive(false);
				ani.AnimationName = "01";
				ani.loop = false;
				ani.Reset ();
				ani.state.Complete -= bulletAniOnComplete;
				ani.state.Complete += bulletAniOnComplete;

				aniObj = tAni;
			}
		}
	}

	void bulletAniOnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (aniObj != null) 
		{
			Spine.Unity.SkeletonAnimation ani = aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
			ani.AnimationName = "loof";
			ani.loop = true;
			ani.Reset();
		}
	}

	public void hideMark()
	{
		// Stops a running showMarkPro before restoring the sprite and destroying every effect.
		StopAllCoroutines();
		spr.SetActive(true);
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);

		if(aniObj)
			Destroy(aniObj.gameObject);

		if(aniWildNumObj)
			Destroy(aniWildNumObj.gameObject);
	}
}
