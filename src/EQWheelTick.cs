/*
 * Swings this tick toward 55 when a new wheel part hits it, then back to 0, with swing time set by
 * how fast the linked wheel turns.
 */
using UnityEngine;

public class EQWheelTick : N_WheelRot 
{



	private  Vector3 firstPos;

	public N_WheelRot nWheel;

	private Holoville.HOTween.Tweener tweenAni;

	int hitName = -1;
	// Use this for initialization
	void Awake () 
	{
		firstPos = transform.localPosition;
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnCollisionEnter(Collision coll) {
		// The collider's parent must be named with an integer; hitName holds the last one so
		// repeated hits from the same part play nothing.
		int nowName = int.Parse(coll.transform.parent.name);
		
		
		if(hitName != nowName)
		{
			EQManager.sndPlayer.playSound(14);
			tickAni(nWheel.nowSpd);
		}
		
		hitName = nowName;
	}


	void tickAni (float p_tickPow)
	{
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}

		// nowSpd is the per-set angle change, so more negative means faster: -0.1 gives 0.5 s,
		// -0.5 gives 0.3 s, -1 gives 0.1 s.
		if(p_tickPow > -0.2f)
		{
			tweenAni = HotweenAnimation.RotRotateTo (this, 55f, 0f, 0.5f, Holoville.HOTween.EaseType.Linear, tickBack);
		}
		else if(p_tickPow > -0.7f)
		{
			tweenAni = HotweenAnimation.RotRotateTo (this, 55f, 0f, 0.3f, Holoville.HOTween.EaseType.Linear, tickBack);
		}
		else
		{
			tweenAni = HotweenAnimation.RotRotateTo (this, 55f, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, tickBack);
		}
	}

	public void tickBack ()
	{
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}

		tweenAni = HotweenAnimation.RotRotateTo (this, 0f, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, null);
	}





	/// <summary>
	/// Kills any running tween and resets the pose, so the tick starts upright whenever enabled or
	/// disabled.
	/// </summary>
	void OnEnable () {
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}

		transform.localPosition = firstPos;
		transform.eulerAngles = Vector3.zero;
	}

	void OnDisable () {
		if(tweenAni != null)
		{
			HotweenAnimation.DestoryAnimation(tweenAni);
		}

		transform.localPosition = firstPos;
		transform.eulerAngles = Vector3.zero;
	}

}
