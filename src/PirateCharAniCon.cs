/*
 * Plays a pirate boss's Spine animations and sounds, chosen by bossType. Each public call stops
 * whatever sequence is running and starts its own. damage and the entrance calls return to the
 * idle loop after one second; die and fail do not. After fail, damage is ignored until the object
 * is enabled again.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
public class PirateCharAniCon : MonoBehaviour {
	SkeletonAnimation ani;
	public int bossType;

	static string[] baseAniNames ={"base", "base2"};

	public SkeletonAnimation jackpotTxtAni;

	bool isBossEnd = false;

	void Awake () {
	
	}


	void Start () {
	
	}


	void Update () {
	
	}

	void OnEnable() {
		if(ani == null)
			ani = GetComponent < SkeletonAnimation > ();

		isBossEnd = false;

		Debug.Log("pirateCharAni OnEnable!!!");
	}
	
	/// <summary>
	/// Nine-second idle cycle: base twice, then base2 with a per-boss sound 0.5 s in. A bossType
	/// outside 0 to 3 plays no sound.
	/// </summary>
	IEnumerator playBaseAni() {
		while(true) {
			playAniNoneLoop(baseAniNames[0]);
			yield return new WaitForSeconds(3f);

			playAniNoneLoop(baseAniNames[0]);
			yield return new WaitForSeconds(3f);

			playAniNoneLoop(baseAniNames[1]);
			yield return new WaitForSeconds(0.5f);

			if(bossType == 0) {
				PirateManager.sndPlayer.playOneDumpSound(19, 0.5f);
			}
			else if(bossType == 1) {
				PirateManager.sndPlayer.playOneDumpSound(24, 0.5f);
			}
			else if(bossType == 2) {
				PirateManager.sndPlayer.playOneDumpSound(26, 0.5f);
			}
			else if(bossType == 3) {
				PirateManager.sndPlayer.playOneDumpSound(28, 0.5f);
			}

			yield return new WaitForSeconds(2.5f);
		}
	}

	/// <summary>
	/// Fetches the skeleton if OnEnable has not cached it yet, then plays the clip once on track 0.
	/// </summary>
	void playAniNoneLoop(string p_aniName) {
		if(ani == null)
			ani = GetComponent < SkeletonAnimation > ();

		ani.state.SetAnimation (0, p_aniName, false);
	}
	
	public void damage() {
		if(isBossEnd)
			return;

		StopAllCoroutines ();
		
		StartCoroutine(damageAni());
	}

	IEnumerator damageAni() {
		playHitSnd();
		playAniNoneLoop("damage");
		
		yield return new WaitForSeconds(1f);
		// The idle loop is started from inside this coroutine, so it keeps running after this one
		// ends until the next public call stops it.
		StartCoroutine(playBaseAni());
	}

	void playHitSnd() {
		PirateManager.sndPlayer.playSound(13);
		
		if(bossType == 0) {
			PirateManager.sndPlayer.playOneDumpSound(18, 0f);
		}
		else if(bossType == 1) {
			PirateManager.sndPlayer.playOneDumpSound(23, 0f);
		}
		else if(bossType == 2) {
			PirateManager.sndPlayer.playOneDumpSound(25, 0f);
		}
		else if(bossType == 3) {
			PirateManager.sndPlayer.playOneDumpSound(27, 0f);
		}
	}
	
	/// <summary>
	/// Unlike damage, die is not blocked by isBossEnd, and it ends on the die clip without
	/// returning to idle.
	/// </summary>
	public void die() {
		StopAllCoroutines ();
		StartCoroutine (dieAniPro ());
	}

	IEnumerator dieAniPro() {
		playHitSnd();
		playAniNoneLoop("damage");
		
		yield return new WaitForSeconds(1f);

		if(bossType == 0) {
			PirateManager.sndPlayer.playOneDumpSound(29, 0f);
		}
		else if(bossType == 1) {
			PirateManager.sndPlayer.playOneDumpSound(30, 0f);
		}
		else if(bossType == 2) {
			PirateManager.sndPlayer.playOneDumpSound(31, 0f);
		}
		else if(bossType == 3) {
			PirateManager.sndPlayer.playOneDumpSound(32, 0f);
		}

		playAniNoneLoop ("die");
	}




	public void comeon() {
		StopAllCoroutines();
		StartCoroutine(comeonAni());
	}

	IEnumerator playJackpotBoss() {
		playAniNoneLoop ("comeon");

		yield return new WaitForSeconds(1f);
		StartCoroutine(playBaseAni());
	}

	/// <summary>
	/// Runs the same sequence as comeon.
	/// </summary>
	public void comeonJackpotBoss() {
		StopAllCoroutines();
		StartCoroutine(playJackpotBoss());
	}

	IEnumerator comeonAni() {
		playAniNoneLoop ("comeon");
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(playBaseAni());
	}

	/// <summary>
	/// Sets isBossEnd so later damage calls do nothing.
	/// </summary>
	public void fail() {
		StopAllCoroutines ();
		isBossEnd = true;
		playAniNoneLoop ("fail");
	}
}
