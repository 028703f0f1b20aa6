/*
 * Drives one grid symbol's visuals and motion for PangSymboGenerator: the switch from sprite to
 * Spine win animation, the timed destroy and explosion, the accelerated fall into a lower row, and
 * the drop off-screen. The static timings are shared with the generator, which waits the same
 * durations before refilling, so changing them changes its pacing too. Both movement paths stop
 * the symbol's running coroutines first, so a new move cancels a pending destroy or move.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class PangSymbolMover : MonoBehaviour {
	public SkeletonAnimation skeletonAni;
	public GameObject sprObj;

	public Vector3 targetPos;
	
	Transform myTransform;
	public GameObject winBg;
	public GameObject expendAni;

	/// <summary>
	/// Index into the generator's Symbols array, set by insertSymbol; symbols from makeFirstSymbols
	/// keep the prefab's value.
	/// </summary>
	public int symbolIndex;

	float moveOneDis = -128f;
	float moveTimePerOneDis = 0.2f;
	
	/// <summary>
	/// Rows to fall on the next moveDown(float, float); the generator sets it and that call resets
	/// it to 0.
	/// </summary>
	public int moveCount = 0;

	public GameObject effectAni;
	
	public int approachSndIndex;
	public bool isCanDirectDestroy = false;


	float accelSpd;

	public static float explosionTime = 0.66f;
	public static float destroyTime = 2.13f;
	public static float destoryEffTime = 0.83f;
	public static float destroyExpendTime = 2.5f;

	public Animation symbolAni;
	public Transform destroyEffectPre;

	void Awake () {
		myTransform = transform;
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Any type other than 0 and 1 swaps the sprite for the Spine skeleton and loops the animation
	/// named "0" plus the type, so 2 plays "02". Type 2 also shows the win background and effects.
	/// </summary>
	public void showAni(int p_type) {
		if(p_type != 0 && p_type != 1) {
			sprObj.SetActive(false);
			skeletonAni.gameObject.SetActive(true);
			skeletonAni.state.SetAnimation(1, "0"+ p_type, true);
		}

		if(p_type == 2) {
			winBg.SetActive(true);

			if(effectAni)
				effectAni.SetActive(true);
		}

		if(p_type == 2 && expendAni != null) {
			StartCoroutine(showExpendAni());
		}
	}

	IEnumerator showExpendAni() {
		yield return new WaitForSeconds(destroyTime/2);

		skeletonAni.gameObject.SetActive(false);
		expendAni.SetActive(true);

		yield return new WaitForSeconds(destroyExpendTime);
	}

	public void showDestroyAni() {
		StartCoroutine(showDestroyAniInterval());
	}

	public void showDestroyExpendAni() {
		StartCoroutine(showDestroyExpendAniInterval());
	}

	/// <summary>
	/// Expanded path: plays sound 7 for symbol 9, or 13 otherwise, after destroyTime/2, then
	/// explodes after another destroyExpendTime.
	/// </summary>
	public IEnumerator showDestroyExpendAniInterval() {
		isCanDirectDestroy = true;

		yield return new WaitForSeconds(destroyTime/2);

		if(symbolIndex == 9)
			PangSlotManager.sndPlayer.playSound(7);
		else
			PangSlotManager.sndPlayer.playSound(13);

		yield return new WaitForSeconds(destroyExpendTime);
		destroySymbol();
	}

	IEnumerator showDestroyAniInterval() {
		isCanDirectDestroy = true;

		yield return new WaitForSeconds(destroyTime);
		destroySymbol();
	}

	public void destroySymbol(bool isDirect = false) {
		StartCoroutine(destroySymbolInterval(isDirect));
	}

	/// <summary>
	/// Unless isDirect, it plays PangDestroyAni and waits 0.66 s first. The effect is placed on the
	/// symbol, then unparented so it outlives the Destroy below. By this point the generator's
	/// resultIndex has already advanced past the current step, and the sound index is taken from
	/// it.
	/// </summary>
	IEnumerator destroySymbolInterval(bool isDirect = false) {
		skeletonAni.state.SetAnimation(1, "00", true);

		PangSymboGenerator.isAlreadyExplosioned = true;

		if(!isDirect) {
			symbolAni.Play("PangDestroyAni");

			yield return new WaitForSeconds(.66f);
		}

		Transform destroyEffectObj = (Transform)Instantiate(destroyEffectPre);
		destroyEffectObj.parent = myTransform;
		destroyEffectObj.localPosition = Vector3.zero ;
		destroyEffectObj.localScale = Vector3.one;
		destroyEffectObj.parent = null;

		PangSlotManager.sndPlayer.playSound(PangSymboGenerator.resultIndex + 13);

		Destroy(destroyEffectObj.gameObject, destoryEffTime);
		Destroy(gameObject);
	}

	public void showDestroyDirect() {
		if(isCanDirectDestroy) {
			destroySymbol(true);
		}
	}
	
	public void moveDown(int p_block) {
		StopAllCoroutines ();
		
		if(myTransform == null)
			myTransform = transform;
		
		StartCoroutine(moveToTarget(myTransform.localPosition.y + moveOneDis*p_block));

		winBg.SetActive(false);
	}
	
	/// <summary>
	/// moveDownInterval must be set before moveDown(int) starts moveToTarget, which reads it at its
	/// first wait. Symbols whose moveCount is 0 stay where they are.
	/// </summary>
	public void moveDown(float p_accelSpd, float p_interval) {
		moveDownInterval = p_interval;
		
		accelSpd = p_accelSpd;
		
		if(moveCount > 0) {
			moveDown(moveCount);
		}
		
		moveCount = 0;
	}
	
	float moveDownInterval = 0;
	
	/// <summary>
	/// Falls from rest with acceleration accelSpd until it passes p_targetY, then snaps to it; with
	/// 3000 and one row (128 units) this takes about 0.29 s. Visible rows lie below y 0, so only
	/// symbols landing in the grid replay symbolAni.
	/// </summary>
	IEnumerator moveToTarget(float p_targetY) {
		yield return new WaitForSeconds(moveDownInterval);
		
		if(myTransform == null)
			myTransform = transform;
		
		float spd = 0;
		
		while(myTransform.localPosition.y > p_targetY) {
			yield return 0;
			
			myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
			spd += accelSpd * Time.deltaTime;
		}
		PangSlotManager.sndPlayer.playSound(approachSndIndex);
		
		myTransform.localPosition = new Vector3(myTransform.localPosition.x, p_targetY, myTransform.localPosition.z);

		if(p_targetY < 0) {
			symbolAni.Play();
		}

	}

	public void dropObj(float p_interval) {
		StopAllCoroutines();

		winBg.SetActive(false);

		StartCoroutine(dropObjStart(p_interval));
	}

	/// <summary>
	/// Uses the same fall with a fixed acceleration of 3000 until y -510, below the lowest row at
	/// -384, then destroys the symbol.
	/// </summary>
	IEnumerator dropObjStart(float p_interval) {
		yield return new WaitForSeconds(p_interval);

		if(myTransform == null)
			myTransform = transform;

		float spd = 0;
		accelSpd = 3000;

		while(myTransform.localPosition.y > -510) {
			yield return 0;
			
			myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
			spd += accelSpd * Time.deltaTime;
		}

		Destroy(gameObject);
	}
}
