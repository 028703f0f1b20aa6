/*
 * Drives a Spine-animated character and a row of gold balls. ballCnt shows the first N balls, and
 * moveBall flies the next ball along an arc to its stored local position while an explosion effect
 * spawns. The "comedown" motion holds isGoldDragonDown true for two seconds, and setStoneDragon
 * waits on that flag so the stone motion starts only after the interval. Start records each ball's
 * local position, which moveToTarget later reads from ballFirstPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CosmicWildCharCon : MonoBehaviour {
	public Spine.Unity.SkeletonAnimation charAni;
	Transform myTransform;
	public Transform[] goldBalls;
	public Vector3[] ballFirstPos;
	int _ballCnt = 0;
	/// <summary>
	/// Activates balls below the count and hides the rest; with 5 balls, setting 3 shows indices 0
	/// to 2.
	/// </summary>
	public int ballCnt {
		set {
			_ballCnt = value;

			Debug.Log ("set _ballCnt " + _ballCnt);

			for (int i=0; i<goldBalls.Length; i++) {
				if(i<_ballCnt){
					goldBalls[i].gameObject.SetActive(true);
				}else{
					goldBalls[i].gameObject.SetActive(false);
				}
			}
		}
		get{
			return _ballCnt;
		}
	}
	bool isGoldDragonDown = false;
	// Use this for initialization
	void Start () {
	

		setGoldDragonDown ();

		ballFirstPos = new Vector3[goldBalls.Length];
		for (int i=0; i<goldBalls.Length; i++) {
			ballFirstPos[i] = goldBalls[i].localPosition;
		}
		N_Utils.setTranActiveInArr (goldBalls, -1);
		
		myTransform = transform;
		
	}

	Holoville.HOTween.Tweener moveTween;
	public float zDepth;
	Transform targetBall;
	int targetBallIndex;
	public Transform explosionEff;
	float trajectoryHeight = 250.0f;
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator goldDragonChangeInterval(){
		isGoldDragonDown = true;
		setMotion ("comedown", "comedown_idle");

		yield return new WaitForSeconds (2);

		isGoldDragonDown = false;

	}
	public void setGoldDragonDown(){
		StartCoroutine (goldDragonChangeInterval ());
	}
	public void setStoneDragon(){
		StartCoroutine (waitForDragonDown ());
	}

	/// <summary>
	/// Yields one frame first, then polls every frame until the comedown interval clears the flag.
	/// </summary>
	IEnumerator waitForDragonDown(){

		Debug.Log ("waitForDragonDown !! ");

		yield return 0;

		while (isGoldDragonDown) {
			yield return 0;
		}

		Debug.Log ("waitForDragonDown !! 2 ");

		setMotion ("stone", "idle");



	}
	/// <summary>
	/// Plays the motion once on track 0 and queues the idle to loop straight after it.
	/// </summary>
	public void setMotion(string p_motion, string p_idle){
		charAni.state.SetAnimation (0, p_motion, false);
		charAni.state.AddAnimation (0, p_idle, true, 0);
	}
	public float mvSpd = 1;
	/// <summary>
	/// moveBall passes ballCnt as the index. Reparenting makes localPosition relative to this
	/// character from here on.
	/// </summary>
	IEnumerator moveToTarget(int p_targetBallIndex){
		Transform targetBall = goldBalls[p_targetBallIndex];
		targetBall.parent = myTransform;

		Vector3 startPos = targetBall.localPosition;
		Vector3 targetPos = ballFirstPos[p_targetBallIndex];
		
		Transform explosionEffObj = (Transform)Instantiate(explosionEff);
		explosionEffObj.parent = targetBall;
		explosionEffObj.localPosition = Vector3.forward*0.0001f;
		explosionEffObj.parent = null;
		
		Destroy(explosionEffObj.gameObject,0.5f);
		
		float cTime = 0;
		// The lerp factor grows by deltaTime*mvSpd per frame, about one second at mvSpd 1. y gets
		// 250*sin(t·π) added, so the ball peaks 250 units up at t=0.5 and is back on the straight
		// line at t=1.
		while(Vector3.Distance(targetBall.localPosition, targetPos) > 0.01f ){
			yield return 0;
			cTime += Time.deltaTime*mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
			targetBall.localPosition = currentPos;
		}
		
		// Snaps to the exact stored position, since the loop stops within 0.01 of it.
		targetBall.localPosition = ballFirstPos[p_targetBallIndex];
		
		
		
		QuestManager.Instance.CheckCompleteQuest (193, 1);
	}
	
	
	
	public void moveBall(){
		StartCoroutine (moveToTarget (ballCnt));
	}
	

	/// <summary>
	/// Returns the ball at index ballCnt, or the last ball once every index is used.
	/// </summary>
	public Transform getTargetBall(){
		if (ballCnt < goldBalls.Length) {
			targetBallIndex = ballCnt;

			return goldBalls[ballCnt];
		}else{
			return goldBalls[goldBalls.Length-1];
		}
	}

	public void bonusGameIn(){
		charAni.state.SetAnimation (0, "fly", false);
	}


	/// <summary>
	/// Same as setMotion with the parameters reversed: idle name first.
	/// </summary>
	public void addMotion(string p_idleName, string p_aniName){
		charAni.state.SetAnimation (0, p_aniName, false);
		charAni.state.AddAnimation (0, p_idleName, true, 0);
	}
}
