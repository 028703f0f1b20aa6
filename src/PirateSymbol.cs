/*
 * Runs the effects of one reel symbol, which hides its static child sprite "spr" while an effect
 * plays in its place and can fire bullets at the boss. showMark and showMarkScale start a
 * coroutine that builds a mark effect through the parent PirateRillLine's makeRillMarkEff and
 * brings the sprite back after two seconds. showWildNumMark does the same for symbol ids 9 to 12
 * with Spine animations and can fire repeated shots. The effect transforms aniObj, boxLineObj and
 * aniWildNumObj are shared fields, each builder destroys the one it replaces first, and hideMark
 * clears all three. Awake must run first because it looks up "spr".
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PirateSymbol : MonoBehaviour {
	GameObject spr;

	Transform myTransform;

	public int symbolId = 0;

	Transform aniObj;

	public Transform boxLinePre;
	Transform boxLineObj;

	Transform aniWildNumObj;

	public Transform bulletObj;

	public Transform bulletObj2;
	
	/// <summary>
	/// Holds the z offset from the last showMark call, so makeMarkAniTran and makeWildNumAni reuse
	/// it; depth 2 gives 2.4 and an effect z of -3.4.
	/// </summary>
	float tDepth = 0f;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
		spr = myTransform.Find("spr").gameObject;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void showMark(int p_depth){
		StartCoroutine(showMarkPro(false, p_depth));

	}
	/// <summary>
	/// p_type is not used, and depth falls back to 0, so the effect sits at z -1.
	/// </summary>
	public void showMarkScale(int p_type){
		StartCoroutine(showMarkPro(true));
	}
	public void shotBullet(){

		Transform tlinebObj = GameObject.Instantiate(bulletObj)as Transform;
		tlinebObj.parent = myTransform;
		tlinebObj.localPosition = Vector3.zero;
		PirateManager.sndPlayer.playSound(2);
		// The bullet is handed three parents up by SendMessage, and Unity logs an error if nothing
		// there receives "bulletMoveToBoss".
		myTransform.parent.parent.parent.SendMessage("bulletMoveToBoss", tlinebObj.GetComponent<PirateBullet>());
	}
	/// <summary>
	/// Same as shotBullet but spawns bulletObj2, which multiShot uses.
	/// </summary>
	public void shotBullet2(){
		Transform tlinebObj = GameObject.Instantiate(bulletObj2)as Transform;
		tlinebObj.parent = myTransform;
		tlinebObj.localPosition = Vector3.zero;
		PirateManager.sndPlayer.playSound(2);
		myTransform.parent.parent.parent.SendMessage("bulletMoveToBoss", tlinebObj.GetComponent<PirateBullet>());
	}
	/// <summary>
	/// Swaps the sprite for a fresh mark effect for two seconds; any wild-number effect is removed
	/// too, so only one overlay shows at a time.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0){
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj){
			Destroy(aniObj.gameObject);
		}
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}

		aniObj = myTransform.parent.GetComponent<PirateRillLine>().makeRillMarkEff(symbolId);

		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + 1f);

		aniObj.localScale = Vector3.one;

		


		// The timed destroy matches the two-second wait below, so the effect disappears as the
		// sprite returns, and later checks of aniObj then read false.
		Destroy(aniObj.gameObject, 2f);


		if(p_IsScale){
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0f, 0.5f, EaseType.EaseOutExpo);

			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0f, 0.5f, EaseType.EaseOutExpo);
		}

		// If hideMark stops this coroutine early, hideMark shows the sprite itself instead.
		yield return new WaitForSeconds(2f);
		spr.SetActive(true);
	}
	/// <summary>
	/// Rebuilds the mark effect like showMarkPro but keeps the sprite visible and sets no destroy
	/// timer.
	/// </summary>
	void makeMarkAniTran(){
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj){
			Destroy(aniObj.gameObject);
		}
		

		aniObj = myTransform.parent.GetComponent<PirateRillLine>().makeRillMarkEff(symbolId);
		
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + 1f);
		aniObj.localScale = Vector3.one;
	}
	public void showBox(){
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		boxLineObj = GameObject.Instantiate(boxLinePre)as Transform;
		boxLineObj.parent = myTransform;
		// At z -31 the box sits in front of mark effects until tDepth exceeds 30, and it is drawn
		// at 1.1 times size.
		boxLineObj.localPosition = Vector3.back * 31;
		boxLineObj.localScale = Vector3.one * 1.1f;
	}

	/// <summary>
	/// Only ids 9 to 12 get a wild-number animation; ids 10, 11 and 12 loop "x2", "x3" and "x5"
	/// replays and, when p_isShot is set, fire 2, 3 or 5 bullets.
	/// </summary>
	public void showWildNumMark(bool p_isShot = false){
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}
		Spine.Unity.SkeletonAnimation tSkeleton = null;
		if(symbolId == 9){
			tSkeleton = makeWildNumAni();
			// Id 9 keeps the skeleton's own loop flag, while the other ids force looping and also
			// set AnimationName.
			tSkeleton.state.SetAnimation (0, "02", tSkeleton.loop);
		}
		else if(symbolId == 10){
			tSkeleton = makeWildNumAni();
			tSkeleton.state.SetAnimation (0, "x2_replay", tSkeleton.loop);
			tSkeleton.loop = true;
			tSkeleton.AnimationName = "x2_replay";
			if(p_isShot){
				StartCoroutine(multiShot(2));
			}
		}
		else if(symbolId == 11){
			tSkeleton = makeWildNumAni();
			tSkeleton.state.SetAnimation (0, "x3_replay", tSkeleton.loop);
			tSkeleton.loop = true;
			tSkeleton.AnimationName = "x3_replay";
			if(p_isShot){
				StartCoroutine(multiShot(3));
			}
		}
		else if(symbolId == 12){
			tSkeleton = makeWildNumAni();
			tSkeleton.state.SetAnimation (0, "x5_replay", tSkeleton.loop);
			tSkeleton.loop = true;
			tSkeleton.AnimationName = "x5_replay";
			if(p_isShot){
				StartCoroutine(multiShot(5));
			}
		}
		else{
			// Other ids create nothing and leave the sprite visible.
			return;
		}
		spr.SetActive(false);
	}
	IEnumerator multiShot(int p_count){
		float shotTime = 1f;
		for(int i = 0; i < p_count; i++){
			shotBullet2();
			// The shots fill one second in total; with 5 shots they come 0.2 s apart, and the
			// first one fires at once.
			yield return new WaitForSeconds(shotTime / (float)p_count);
		}
	}
	Spine.Unity.SkeletonAnimation makeWildNumAni(){
		aniWildNumObj = myTransform.parent.GetComponent<PirateRillLine>().makeRillMarkEff(symbolId);
		
		aniWildNumObj.parent = myTransform;
		aniWildNumObj.localPosition = Vector3.back * (tDepth + 1f);
		aniWildNumObj.localScale = Vector3.one;
		
		Spine.Unity.SkeletonAnimation t_skeleton = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
		return t_skeleton;
	}
	/// <summary>
	/// Restores the plain symbol by stopping pending timers and destroying every effect this class
	/// tracks.
	/// </summary>
	public void hideMark(){
		StopAllCoroutines();
		spr.SetActive(true);
		if(boxLineObj){
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj){
			Destroy(aniObj.gameObject);
		}
		if(aniWildNumObj){
			Destroy(aniWildNumObj.gameObject);
		}
	}
}
