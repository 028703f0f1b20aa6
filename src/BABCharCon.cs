/*
 * Drives one Spine character that alternates between a beast form and a princess form, each
 * walking in from the left, idling, and eventually disappearing so the other form walks in. Start
 * records the resting position and picks the first form at random. Each idle coroutine waits 12 to
 * 20 seconds, then on a coin flip either plays a second idle motion and waits again, or plays the
 * disappear animation and after 2.34 seconds hands off to the other form. coupleMoveIn brings in a
 * couple form, which has no idle loop and accepts coupleKiss only after its walk-in finishes.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 챕터4의 곰돌이 보너스 캐릭터 관장 클래스
/// </summary>
public class BABCharCon : MonoBehaviour 
{
	public SkeletonAnimation charAni;							// SkeletonAnimation - 캐릭터 애니메이션

	private Transform myTransform;								// Transform - transform 캐쉬용
	private Vector3 firstPos;									// Vector3 - 원본 위치 저장용
	/// <summary>
	/// Held so a new walk-in can destroy a walk-in tween that is still running.
	/// </summary>
	private Tweener moveTween;									// Tween - 기존에 사용중인 Tweener 삭제용
	/// <summary>
	/// False while the couple walks in, so coupleKiss is ignored until coupleMoveDone.
	/// </summary>
	private bool isCanAni = true;								// Bool - 커플 상호작용 가능 여부

	// Use this for initialization
	void Start () 
	{
		this.myTransform = this.transform;
		// firstPos is the resting spot each walk-in returns to; it must be captured before
		// ranMoveIn offsets the position.
		this.firstPos = this.myTransform.localPosition;

		this.ranMoveIn();
	}

	void Update () 
	{
		
	}

	/// <summary>
	/// 무작위 캐릭터 선정
	/// </summary>
	public void ranMoveIn()
	{
		float randonValue = UnityEngine.Random.Range(0f, 1f);

		// Equal odds for either form on the first appearance.
		if(randonValue <= 0.5f)
		{
			this.beastMoveIn();
		}
		else
		{
			this.princessMoveIn();
		}
	}


	#region MOVE_IN

	public void beastMoveIn()
	{
		if(this.moveTween != null)
		{
			HotweenAnimation.DestoryAnimation(this.moveTween);
		}
		this.charAni.timeScale = 1;
		// Stops any running idle loop so an earlier form cannot later trigger its own disappear
		// and hand-off.
		this.StopAllCoroutines();

		this.charAni.state.SetAnimation(0, "beast_move", true);
		// Starts 260 units left of the rest spot and walks back to it linearly over 2 seconds;
		// beastMoveDone runs on arrival.
		this.myTransform.localPosition = firstPos + Vector3.left * 260f;
		this.moveTween = HotweenAnimation.MoveTo(myTransform, firstPos, 
			0, 2f, EaseType.Linear, beastMoveDone);

	}

	public void princessMoveIn()
	{
		if(this.moveTween != null)
		{
			HotweenAnimation.DestoryAnimation(this.moveTween);
		}
		this.charAni.timeScale = 1;
		this.StopAllCoroutines();

		this.charAni.state.SetAnimation(0, "princess_move", true);
		this.myTransform.localPosition = firstPos + Vector3.left * 260f;
		this.moveTween = HotweenAnimation.MoveTo(myTransform, firstPos, 
			0, 2f, EaseType.Linear, princessMoveDone);
	}

	public void coupleMoveIn()
	{
		if(this.moveTween != null)
		{
			HotweenAnimation.DestoryAnimation(this.moveTween);
		}
		this.isCanAni = false;
		this.charAni.timeScale = 1;
		this.StopAllCoroutines();

		this.charAni.state.SetAnimation(0, "couple_idle", true);
		this.myTransform.localPosition = firstPos + Vector3.left * 260f;
		this.moveTween = 
			HotweenAnimation.MoveTo(this.myTransform, this.firstPos, 
			0, 2f, EaseType.Linear, this.coupleMoveDone);
	}

	public void beastMoveDone()
	{
		this.charAni.timeScale = 1;
		// setMotion stops the idle loops first, so the beast loop has to be restarted right after.
		this.setMotion("beast_idle", "beast_idle");

		this.setBeastIdle();
	}

	public void princessMoveDone()
	{
		this.charAni.timeScale = 1;
		this.setMotion("princess_idle", "princess_idle");

		this.setPrincessIdle();
	}

	public void coupleMoveDone()
	{
		this.isCanAni = true;
		this.charAni.timeScale = 1;
		this.setMotion("couple_idle", "couple_idle");
	}

	public void coupleKiss()
	{
		if(!this.isCanAni)
		{
			return;
		}

		this.setMotion("couple_kiss", "couple_idle");
	}


	#endregion MOVE_IN

	#region COMMON


	public void setMotion(string p_motion, string p_idle)
	{
		this.stopIdleAni();

		charAni.state.SetAnimation(0, p_motion, false);
		// The motion plays once, and the idle is queued behind it on a loop.
		charAni.state.AddAnimation(0, p_idle, true, 0);
	}

	void stopIdleAni()
	{
		// Stopping by name works because setBeastIdle and setPrincessIdle start the idle loops by
		// name.
		StopCoroutine("beastIdleAni");
		StopCoroutine("princessIdleAni");
	}

	#endregion COMMON

	#region BEAST

	public void setBeastIdle()
	{
		StopCoroutine("beastIdleAni");
		StartCoroutine("beastIdleAni");
	}

	public void setPrincessIdle()
	{
		StopCoroutine("princessIdleAni");
		StartCoroutine("princessIdleAni");
	}

	/// <summary>
	/// 곰돌이 캐릭터 IDLE_AI
	/// </summary>
	IEnumerator beastIdleAni()
	{

		while(true)
		{
			float ranTime = UnityEngine.Random.Range(12f, 20f);
			Debug.Log("ranTime " + ranTime);
			yield return new WaitForSeconds(ranTime);
			float ran = UnityEngine.Random.Range(0f, 1f);
			if(ran <= 0.5f)
			{
				this.addMotion("beast_idle", "beast_idle2");
			}
			else
			{
				break;
			}
		}

		charAni.state.SetAnimation(0, "beast_disappear", false);

		// The 2.34 second wait lets the disappear animation play before the princess walks in; the
		// princess loop hands back to the beast the same way.
		yield return new WaitForSeconds(2.34f);
		this.princessMoveIn();

	}

	/// <summary>
	/// 공주 캐릭터 idle_ani
	/// </summary>
	IEnumerator princessIdleAni()
	{
		while(true)
		{
			float ranTime = UnityEngine.Random.Range(12f, 20f);
			Debug.Log("ranTime " + ranTime);
			yield return new WaitForSeconds(ranTime);
			float ran = UnityEngine.Random.Range(0f, 1f);
			if(ran <= 0.5f)
			{
				this.addMotion("princess_idle", "princess_idle2");
			}
			else
			{
				break;
			}
		}

		charAni.state.SetAnimation(0, "princess_disappear", false);

		yield return new WaitForSeconds(2.34f);
		this.beastMoveIn();
	}

	/// <param name="p_idleName">이후 반복할 idle 애니메이션</param>
	/// <param name="p_aniName">재생할 애니메이션</param>
	public void addMotion(string p_idleName, string p_aniName)
	{
		// Parameter order is idle first and animation second, the reverse of setMotion; unlike
		// setMotion it leaves idle coroutines running, which is why the idle loops call it.
		charAni.state.SetAnimation(0, p_aniName, false);
		charAni.state.AddAnimation(0, p_idleName, true, 0);
	}
	#endregion
}
