/*
 * Drives the character beside the reels. It walks in from 300 units left and idles, adding an
 * "idle2" motion after random gaps of 6 to 10 s. It casts magic that fires one projectile per
 * target symbol and walks out to the right at a given speed. Projectiles are kept in magicObjs, so
 * a new cast or stopMagic can destroy any that still exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class TOTJackController : MonoBehaviour {
	public Spine.Unity.SkeletonAnimation jackAni;

	public Transform magicShotPos;

	private Transform myTransform;
	private Vector3 firstPos;

	private Transform[] magicObjs = null;

	public Transform totMagicPre;

	void Start () {
		myTransform = transform;

		firstPos = myTransform.localPosition;

		this.setIdle();
	}

	void Update () {

	}

	public void stopMagic() {
		// Stopping all coroutines also ends idleAni and any pending shot loop, so setIdle has to
		// restart the idle cycle.
		StopAllCoroutines();
		deleteAllMagic();

		setMotion("idle");
		setIdle();
	}

	public void deleteAllMagic() {
		if(magicObjs != null) {
			for(int i=0; i< magicObjs.Length; i++) {
				if(magicObjs[i] != null) {
					Destroy(magicObjs[i].gameObject);
				}
			}
		}

		magicObjs = null;
	}

	public void shotMagic(List<TOTSymbol> p_targets) {
		deleteAllMagic();
		// Sized to the target count. The slots are filled after the 1 s wind-up, one projectile
		// per target in list order.
		magicObjs = new Transform[p_targets.Count];

		setMotion("magic");

		StartCoroutine(shotMagicInterval(p_targets));
	}

	IEnumerator shotMagicInterval(List<TOTSymbol> p_targets) {
		TOTSlotManager.sndPlayer.playSound (13);

		yield return new WaitForSeconds(1f);

		for(int i=0; i< p_targets.Count; i++) {
			Transform totMagicObj = Instantiate(totMagicPre) as Transform;
			magicObjs[i] = totMagicObj;
			totMagicObj.parent = myTransform;
			totMagicObj.localPosition = magicShotPos.localPosition;
			
			TOTJackMagic tMagic = totMagicObj.GetComponent<TOTJackMagic>();
			tMagic.shotBullet(p_targets[i]);
		}
	}

	public void moveIn() {
		jackAni.timeScale = 1f;

		StopAllCoroutines();
		
		jackAni.state.SetAnimation(0, "move", true);

		// Starts 300 units left of the home position, so the 1.5 s linear tween walks it back in,
		// and moveDone then returns it to idle.
		myTransform.localPosition = firstPos + Vector3.left * 300f;

		HotweenAnimation.MoveTo(myTransform,firstPos,0f,1.5f,Holoville.HOTween.EaseType.Linear, moveDone);
	}

	public void moveDone() {
		jackAni.timeScale = 1f;
		setMotion("idle");
		setIdle();
	}

	public void moveOut(float p_spd) {
		StopAllCoroutines();

		jackAni.state.SetAnimation(0, "move", true);
		jackAni.timeScale = p_spd;
		// Duration falls as speed rises: p_spd 2 covers the 1300 units in 3.25 s, with the
		// animation playing twice as fast.
		HotweenAnimation.MoveTo(myTransform,myTransform.localPosition + Vector3.right*1300f,0f,6.5f/p_spd,Holoville.HOTween.EaseType.Linear);
	}

	/// <summary>
	/// Plays a motion once and then queues looping idle. Unlike addMotion, it also stops the idle
	/// timer, which callers restart with setIdle.
	/// </summary>
	public void setMotion(string p_aniName) {
		StopCoroutine("idleAni");
		jackAni.state.SetAnimation(0, p_aniName, false);
		jackAni.state.AddAnimation(0, "idle", true, 0f);
	}

	public void addMotion(string p_aniName) {
		jackAni.state.SetAnimation(0, p_aniName, false);
		jackAni.state.AddAnimation(0, "idle", true, 0f);
	}

	public void setIdle() {
		StopCoroutine("idleAni");
		// Started by name so that StopCoroutine("idleAni") can end it.
		StartCoroutine("idleAni");
	}

	IEnumerator idleAni() {
		while(true) {
			float ranTime = Random.Range(6f,10f);
			Debug.Log("ranTime "+ranTime);
			yield return new WaitForSeconds(ranTime);
			addMotion("idle2");
		}
	}
}
