/*
 * Plays a special symbol's Spine sequences. These are a life-then-idle state that counts as
 * collected, a drop-in entrance that runs off to the right and destroys itself, and a jump-and-run
 * ending in a brake. Each sequence is a coroutine that sets AnimationName, loop and Reset on the
 * shared SkeletonAnimation and moves the transform frame by frame. Reset stops them all and
 * returns to the position captured in Awake with the "disable" animation.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class CandyBreakSpecialSymbolAnimator : MonoBehaviour {
	Transform myTransform;
	
	Vector3 initPos;
	
	SkeletonAnimation ani;
	
	public SkeletonAnimation lifeEff;
	
	public SkeletonAnimation moveSmoke;
	
	// Use this for initialization
	void Awake () {
		myTransform = transform;
		initPos = myTransform.localPosition;
	}
	
	// Use this for initialization
	void Start () {
		ani = GetComponent<SkeletonAnimation>();
		
		lifeEff.gameObject.SetActive(false);
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(false);
	}
	
	public void Reset()
	{
		StopAllCoroutines();
		
		myTransform.localPosition = initPos;
		ani.AnimationName = "disable";
		ani.loop = false;
		ani.Reset();
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(false);
		
		if(lifeEff.gameObject.activeSelf != false) lifeEff.gameObject.SetActive(false);
	}
	
	public void SetLife(bool changeBettings = false)
	{
		// Replays only when forced or when not already in life or idle. A coroutine already
		// running is not stopped.
		if(changeBettings || (ani.AnimationName != "life" && ani.AnimationName != "idle"))
		{
			StartCoroutine(PlayLife());
		}
	}
	IEnumerator PlayLife()
	{
		ani.AnimationName = "life";
		ani.loop = false;
		ani.Reset();
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(false);
		
		lifeEff.gameObject.SetActive(true);
		lifeEff.Reset();
		
		yield return new WaitForSeconds(1);
		
		lifeEff.gameObject.SetActive(false);
		// After one second it loops idle, which isCollected still reports as collected.
		ani.AnimationName = "idle";
		ani.loop = true;
		ani.Reset();
	}
	
	public bool isCollected()
	{
		return (ani.AnimationName == "life" || ani.AnimationName == "idle");
	}
	
	public void SetAppearanceAndRun(Vector2 pos)
	{
		gameObject.SetActive(true);
		myTransform.localPosition = new Vector3(pos.x, pos.y, 600);
		// Fetched here so ani is set even if Start has not yet run on a freshly activated object.
		ani = GetComponent<SkeletonAnimation>();
		lifeEff.gameObject.SetActive(false);
		
		StartCoroutine(PlayAppearanceAndRun());
	}
	
	IEnumerator PlayAppearanceAndRun()
	{
		ani.AnimationName = "appearance";
		ani.loop = false;
		ani.Reset();
		
		yield return new WaitForSeconds(0.3f);
		
		float spd = 0;
		float accelSpd = 6000f;
		// Speed grows by 6000 units per second each second until y passes -260. The symbol then
		// snaps to -270 for landing and to -260 for running.
		while(myTransform.localPosition.y > -260)
		{
			yield return 0;
			myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
			spd += accelSpd * Time.deltaTime;
		}
		myTransform.localPosition = new Vector3(myTransform.localPosition.x, -270f, myTransform.localPosition.z);
		
		ani.AnimationName = "landing";
		ani.loop = false;
		ani.Reset();
		
		yield return new WaitForSeconds(0.5f);
		myTransform.localPosition = new Vector3(myTransform.localPosition.x, -260, myTransform.localPosition.z);
		ani.AnimationName = "move";
		ani.loop = true;
		ani.Reset();
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(true);
		
		// Runs right at 500 units per second until x reaches 700, then removes itself 0.1 seconds
		// later.
		while(myTransform.localPosition.x < 700)
		{
			yield return 0;
			myTransform.localPosition += Vector3.right * 500f * Time.deltaTime;
		}
		
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(false);
		yield return 0;
		Destroy(gameObject, .1f);
	}
	
	public void SetJumpAndRun(int idx)
	{
		StartCoroutine(PlayJumpAndRun(idx));
	}
	IEnumerator PlayJumpAndRun(int idx)
	{
		float jumpDelay = 0f;
		float speed = 1;
		float breakPos = 1600;
		// Indexes 0 to 5 get a random delay of 0 to 0.4 seconds and a brake point of 1550 to 1600.
		// Index 6 waits one second and brakes at 1630. Any other index uses no delay and 1600.
		switch(idx)
		{
		case 0:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 1:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 2:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 3:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 4:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 5:
			jumpDelay = Random.Range(0f, 0.4f);
			speed = 0.5f;
			breakPos = 1550 + Random.Range(0f, 50f);
			break;
		case 6:
			jumpDelay = 1;
			speed = 0.5f;
			breakPos = 1630;
			break;
		}
		
		yield return new WaitForSeconds(jumpDelay);
		
		ani.AnimationName = "jump";
		ani.loop = false;
		ani.Reset();
		
		Vector3 startPos = myTransform.localPosition;
		Vector3 endPos = new Vector3(startPos.x + 100f, -220, myTransform.localPosition.z);

		Debug.Log("particle ... Throw");

		float cTime = 0f;
		float trajectoryHeight = 100;
		// cTime grows by elapsed seconds, so the lerp takes about one second. The sine adds up to
		// 100 units of height, peaking at cTime 0.5 and returning to the endpoint, which ends the
		// loop.
		while(Vector3.Distance(myTransform.localPosition, endPos) > 0.01f)
		{
			yield return 0;
			cTime += Time.deltaTime * 1f;
			
			Vector3 currentPos = Vector3.Lerp(startPos, endPos, cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * 3.1415927f);
			myTransform.localPosition = currentPos;
		}
		
		ani.AnimationName = "landing";
		ani.loop = false;
		ani.Reset();
		
		yield return new WaitForSeconds(0.5f);
		
		CandyBreakSlotManager.sndPlayer.playSound(16);
		ani.AnimationName = "move";
		ani.loop = true;
		ani.Reset();
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(true);
		
		while(myTransform.localPosition.x < breakPos)
		{
			yield return 0;
			// At speed 0.5 this moves 500 units per second.
			myTransform.localPosition += Vector3.right * 1000 * speed * Time.deltaTime;
		}
		
		if(moveSmoke != null) moveSmoke.gameObject.SetActive(false);
		ani.AnimationName = "brake";
		ani.loop = false;
		ani.Reset();
		
		// Waits 3.3 seconds after braking. Unlike the entrance run, this sequence does not destroy
		// the object.
		yield return new WaitForSeconds(3.3f);		
		
		yield return 0;
	}
}
