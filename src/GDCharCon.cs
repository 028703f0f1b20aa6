/*
 * Controls the dragon character's Spine animations and the gold balls it collects. The ballCnt
 * setter shows the first ballCnt entries of goldBalls and hides the others. moveBall flies the
 * ball at index ballCnt from its current spot back to its recorded start position along an arc.
 * Start plays the come-down motion and records each ball's starting local position. setStoneDragon
 * waits for the come-down motion to end before it switches to the stone motion.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class GDCharCon : MonoBehaviour 
{
	public SkeletonAnimation charAni;

	private Transform myTransform;

	public Transform[] goldBalls;
	public Vector3[] ballFirstPos;

	private int _ballCnt;


	/// <summary>
	/// This flag is set for the 2 seconds of the come-down motion, and waitForDragonDown polls it
	/// every frame so the stone motion never cuts that motion short.
	/// </summary>
	private bool isGoldDragonDown = false;

	private Tweener moveTween;
	
	/// <summary>
	/// 골드볼이 이 차일드 깊이까지 굴러 들어옴.
	/// </summary>
	public float zDepth;

	/// <summary>
	/// 타겟볼.. 떨어뜨릴 ball
	/// </summary>
	private Transform targetBall;
	private int targetBallIndex;

	//볼 움직이는 속도
	public float mvSpd = 1f;

	private float trajectoryHeight = 250;

	public Transform explosionEff;

	public int ballCnt
	{
		set
		{
			_ballCnt = value;
			Debug.Log("set _ballCnt "+_ballCnt);

			for(int i=0;i<goldBalls.Length;i++)
			{
				if(i<_ballCnt)
				{
					goldBalls[i].gameObject.SetActive(true);
				}
				else
				{
					goldBalls[i].gameObject.SetActive(false);
				}
			}
		}
		get
		{
			return _ballCnt;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		setGoldDragonDown();

		ballFirstPos = new Vector3[goldBalls.Length];

		for(int i=0;i<goldBalls.Length;i++)
		{
			ballFirstPos[i] = goldBalls[i].localPosition;
		}

		N_Utils.setTranActiveInArr(goldBalls,-1);
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	IEnumerator goldDragonChangeInterval()
	{
		isGoldDragonDown = true;
		setMotion("comedown","comedown_idle");
		yield return new WaitForSeconds(2f);
		isGoldDragonDown = false;
	}


	public void setGoldDragonDown()
	{
		StartCoroutine(goldDragonChangeInterval());
	}

	public void setStoneDragon()
	{
		StartCoroutine(waitForDragonDown());
	}

	IEnumerator waitForDragonDown()
	{
		Debug.Log("waitForDragonDown !! ");
		yield return 0;
		while(isGoldDragonDown)
		{
			yield return 0;
		}
		Debug.Log("waitForDragonDown !! 2 ");
		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.SIL_CHANGE);
		setMotion("stone","idle");
	}

	public void setMotion(string p_motion, string p_idle)
	{
		// The motion plays once, and its idle is queued to loop right after it with no delay.
		charAni.state.SetAnimation(0,p_motion,false);
		charAni.state.AddAnimation(0,p_idle,true,0);
	}

	public void addMotion(string p_idleName, string p_aniName)
	{
		charAni.state.SetAnimation(0,p_aniName,false);
		charAni.state.AddAnimation(0,p_idleName,true,0);
	}

	public void moveBall()
	{
		StartCoroutine(moveToTarget(ballCnt));
	}

	public Transform getTargetBall()
	{
		// Returns the ball at index ballCnt and records that index; once ballCnt reaches the array
		// length it returns the last ball and leaves targetBallIndex unchanged.
		if(ballCnt < goldBalls.Length)
		{
			targetBallIndex = ballCnt;
			return goldBalls[ballCnt];
		}
		return goldBalls[goldBalls.Length - 1];
	}

	IEnumerator moveToTarget(int p_targetBallIndex)
	{
		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.SIL_FALL);

		// Reparenting makes the ball's local position relative to this character before the flight
		// starts.
		targetBall = goldBalls[p_targetBallIndex];
		targetBall.parent = myTransform;

		Vector3 startPos = targetBall.localPosition;
		Vector3 targetPos = ballFirstPos[p_targetBallIndex];

		//이펙트
		Transform explosionEffObj = Instantiate(explosionEff) as Transform;                                                                                                                                                                     
		explosionEffObj.parent = targetBall;
		// The effect is placed at the ball and then detached, so it stays where the ball started
		// and is destroyed after 0.5 s.
		explosionEffObj.localPosition = Vector3.forward * 0.0001f;
		explosionEffObj.parent = null;
			
		Destroy(explosionEffObj.gameObject,0.5f);




		float cTime = 0;
		while( Vector3.Distance(targetBall.localPosition,targetPos) > 0.01f )
		{
			yield return 0;
			// cTime grows at mvSpd per second. The lerp gives the straight path, and the sine adds
			// an arc that peaks at trajectoryHeight halfway, so cTime 0.5 lifts the ball by 250.
			// Past cTime 1 both terms settle on the target, which ends the loop.
			cTime += Time.deltaTime * mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos,targetPos,cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime)*Mathf.PI );
			targetBall.localPosition = currentPos;
		}

		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.SIL_FALL_END);
		targetBall.localPosition = ballFirstPos[p_targetBallIndex];

		// 업적 처리
		QuestManager.Instance.CheckCompleteQuest(193, 1);
	}

	public void bonusGameIn()
	{
		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.SIL_CHANGE);
		GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.SIL_IN,3.866f);
		charAni.state.SetAnimation(0,"fly",false);
	}
}
