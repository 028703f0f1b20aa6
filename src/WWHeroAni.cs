/*
 * Drives a Spine character's idle loop and an occasional walk along seven fixed waypoints. Each
 * animation completion picks the next clip: seven plays of "01", then an even chance of "02" or a
 * walk with "03". Walking chains move and scale tweens through the waypoints, with each finished
 * scale tween starting the next leg, and rejoins the idle loop at the end. WalkingToOutOfScreen
 * and WalkingIntoScreen interrupt and resume the walk, sharing walkingPointIdx and the two
 * tweeners.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class WWHeroAni : MonoBehaviour
{
	private SkeletonAnimation anim;
	private int walkingPointIdx;
	private PosScale[] walkingPoints;

	/// <summary>
	/// Counts idle plays since the last "02" or walk; reaching 7 triggers the choice.
	/// </summary>
	private int basicCnt;

	private Tweener tweenerMove;
	private Tweener tweenerScale;

	void Start()
	{
		anim = GetComponent<SkeletonAnimation>();

		// Waypoints are built from the start position. Point 0 tweens far out at triple scale,
		// points 1 and 4 snap instantly with duration 0, and points 5 and 6 return to the original
		// x, y and scale.
		walkingPoints = new PosScale[7];
		walkingPoints[0] = new PosScale();
		walkingPoints[0].pos = transform.localPosition + Vector3.back * 220f + Vector3.down * 1000f + Vector3.left * 800f;
		walkingPoints[0].scale = Vector3.one * 3f;
		walkingPoints[0].duration = 8f;
		walkingPoints[1] = new PosScale();
		walkingPoints[1].pos = new Vector3(-260f, -280f, 270f);
		walkingPoints[1].scale = new Vector3(0.2f, 0.2f, 0.2f);
		walkingPoints[1].duration = 0f;
		walkingPoints[2] = new PosScale();
		walkingPoints[2].pos = new Vector3(-260f, -280f, 270f);
		walkingPoints[2].scale = new Vector3(0.2f, 0.2f, 0.2f);
		walkingPoints[2].duration = 4f;
		walkingPoints[3] = new PosScale();
		walkingPoints[3].pos = new Vector3(-56f, -280f, 270f);
		walkingPoints[3].scale = new Vector3(0.2f, 0.2f, 0.2f);
		walkingPoints[3].duration = 4f;
		walkingPoints[4] = new PosScale();
		walkingPoints[4].pos = new Vector3(-56f, -280f, 200f);
		walkingPoints[4].scale = new Vector3(0.2f, 0.2f, 0.2f);
		walkingPoints[4].duration = 0f;
		walkingPoints[5] = new PosScale();
		walkingPoints[5].pos = new Vector3(transform.localPosition.x, transform.localPosition.y, 200f);
		walkingPoints[5].scale = transform.localScale;
		walkingPoints[5].duration = 20f;
		walkingPoints[walkingPoints.Length - 1] = new PosScale();
		walkingPoints[walkingPoints.Length - 1].pos = transform.localPosition;
		walkingPoints[walkingPoints.Length - 1].scale = transform.localScale;
		walkingPoints[walkingPoints.Length - 1].duration = 1f;

		OnComplete(null, -1, 0);
	}

	private void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		string animName = string.Empty;
		tweenerMove = tweenerScale = null;
        
		Debug.Log("OnComplete !!! " + basicCnt);

		// In the first cycle the count runs 0 to 6, each playing "01", so seven plays come before
		// the first choice; after "02" the count is 1, which gives six more.
		if(basicCnt == 7)
		{
			basicCnt = 0;
			float prob = Random.Range(0f, 1f);
			if(prob <= 0.5f)
			{
				animName = "02";
			}
			else
			{
				// The walk returns early without re-subscribing, so idle picks stop until
				// WalkingToNextPoint finishes the route.
				animName = "03";
				WalkingToNextPoint();
				anim.state.Complete -= OnComplete;
				anim.AnimationName = animName;
				anim.Reset();
				return;
			}
		}
		else
		{
			animName = "01";
		}

		basicCnt++;

		anim.AnimationName = animName;
		anim.Reset();

		// Removing before adding keeps exactly one handler subscribed across repeated calls.
		anim.state.Complete -= OnComplete;
		anim.state.Complete += OnComplete;
	}

	private void WalkingToNextPoint()
	{
		Debug.Log("walkingToNextPoint : walkingPointIdx = " + walkingPointIdx);

		// An index equal to the array length means every leg has run, so the route resets and idle
		// picks resume.
		if(walkingPointIdx == walkingPoints.Length)
		{
			walkingPointIdx = 0;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -50f);
			anim.state.Complete -= OnComplete;
			anim.state.Complete += OnComplete;
		}
		else
		{
			tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f,
			                                      walkingPoints[walkingPointIdx].duration, EaseType.Linear, null);
			// The scale tween's completion calls back here, which chains the legs.
			tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration,
			                                        EaseType.Linear, WalkingToNextPoint);
			walkingPointIdx++;
		}
	}

	public void WalkingIntoScreen()
	{
		anim.AnimationName = "03";
		anim.Reset();

		float elapsed = 0f;

		if(tweenerMove != null)
		{
			tweenerMove.Pause();
			tweenerMove.Kill();
		}

		if(tweenerScale != null)
		{
			// An unfinished leg is stepped back and replayed with its remaining time, e.g. 1.5 s
			// into a 4 s leg leaves 2.5 s.
			if(!tweenerScale.isComplete)
			{
				elapsed = tweenerScale.elapsed;
				walkingPointIdx--;
			}
			tweenerScale.Pause();
			tweenerScale.Kill();
		}

		// This works only because WalkingToOutOfScreen starts the coroutine by name.
		StopCoroutine("walkingToOutOfScreen");

        Debug.Log("walkingIntoScreen : walkingPointIdx = " + walkingPointIdx + " " + elapsed);

		tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f,
		                                      walkingPoints[walkingPointIdx].duration - elapsed, EaseType.Linear, null);
		tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration - elapsed,
		                                        EaseType.Linear, WalkingToNextPoint);
		walkingPointIdx++;
	}

	public void WalkingToOutOfScreen()
	{
		StartCoroutine("walkingToOutOfScreen");
	}

	private IEnumerator walkingToOutOfScreen()
	{
		if(tweenerMove != null)
		{
			tweenerMove.Pause();
			tweenerMove.Kill();
		}

		if(tweenerScale != null)
		{
			tweenerScale.Pause();
			tweenerScale.Kill();
		}

		anim.state.Complete -= OnComplete;

		// Snaps to waypoint 1 with no callback, then leaves the index at 2 so WalkingIntoScreen
		// resumes from waypoint 2.
		walkingPointIdx = 1;
		tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f,
		                                      walkingPoints[walkingPointIdx].duration, EaseType.Linear, null);
		tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration,
		                                        EaseType.Linear, null);

		yield return new WaitForSeconds(walkingPoints[walkingPointIdx].duration);

		tweenerMove = tweenerScale = null;
		walkingPointIdx++;
	}

	/// <summary>
	/// Holds one waypoint: its target local position, target scale and tween duration in seconds.
	/// </summary>
	public class PosScale
	{
		public Vector3 pos;
		public Vector3 scale;
		public float duration;
	}
}
