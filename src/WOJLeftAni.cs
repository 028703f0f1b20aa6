/*
 * Plays Spine animation "01" in a loop and occasionally sends the character along a fixed route of
 * position and scale waypoints using HOTween tweens. Start builds the waypoints from the starting
 * transform and then calls OnComplete to begin the cycle. OnComplete re-registers itself on the
 * Spine Complete event after each play; choosing "03" unregisters it so the chain of tweens in
 * WalkingToNextPoint runs until the route ends. WalkingIntoScreen and WalkingToOutOfScreen kill
 * the running tweens and redirect the walk, sharing walkingPointIdx and the two tweener fields.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WOJLeftAni : MonoBehaviour
{
	private SkeletonAnimation anim;

	private int walkingPointIdx = 0;
	/// <summary>
	/// Route stops, visited in index order, each reached over its own duration.
	/// </summary>
	private PosScale[] walkingPoints;

	public class PosScale
	{
		public Vector3 pos = Vector3.zero;
		public Vector3 scale = Vector3.zero;
		public float duration = 0f;
	}

	/// <summary>
	/// Counts "01" plays: calls one to seven play "01", and the eighth call makes the random
	/// choice; picking "02" resets it to 0 and then increments it to 1, so six more "01" plays
	/// follow.
	/// </summary>
	private int basicCnt = 0;
	private Holoville.HOTween.Tweener tweenerMove = null;
	private Holoville.HOTween.Tweener tweenerScale = null;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<SkeletonAnimation>();

		walkingPoints = new PosScale[7];
		walkingPoints[0] = new PosScale();
		// Entry 0 lies 220 back, 1000 down and 800 left of the start, reached at three times scale
		// over 8 seconds.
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
		// The last entry, index 6, returns to the starting local position and scale.
		walkingPoints[walkingPoints.Length - 1] = new PosScale();
		walkingPoints[walkingPoints.Length - 1].pos = transform.localPosition;
		walkingPoints[walkingPoints.Length - 1].scale = transform.localScale;
		walkingPoints[walkingPoints.Length - 1].duration = 1f;

		// The arguments are not read by OnComplete, so null and -1 only satisfy the Complete event
		// signature.
		OnComplete(null, -1, 0);
	}

	void OnComplete(AnimationState state, int trackIndex, int loopCount)
	{
		string animName = string.Empty;

		tweenerMove = tweenerScale = null;

		Debug.Log("OnComplete !!! " + basicCnt);
		if (basicCnt == 7)
		{
			basicCnt = 0;

			float randomVal = Random.Range(0f, 1f);
			if (randomVal <= 0.5f)
			{
				animName = "02";
			}
			else
			{
				animName = "03";
				// Unsubscribing keeps Complete events of "03" from restarting the "01" cycle while
				// the route runs.
				anim.state.Complete -= OnComplete;
				WalkingToNextPoint();

				anim.state.SetAnimation(0, animName, anim.loop);
				return;
			}
		}
		else
		{
			animName = "01";
		}

		++basicCnt;

		anim.state.SetAnimation(0, animName, anim.loop);

		// Removing before adding leaves exactly one subscription, because this method runs both
		// from Start and as the handler.
		anim.state.Complete -= OnComplete;
		anim.state.Complete += OnComplete;
	}

	void WalkingToNextPoint()
	{
		Debug.Log("walkingToNextPoint : walkingPointIdx = " + walkingPointIdx);
		// Past the last entry: reset the index, set z to -50 and resubscribe so the next Complete
		// event resumes the "01" cycle.
		if (walkingPointIdx == walkingPoints.Length)
		{
			walkingPointIdx = 0;

			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -50f);

			anim.state.Complete -= OnComplete;
			anim.state.Complete += OnComplete;
		}
		else
		{
			tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f, walkingPoints[walkingPointIdx].duration, EaseType.Linear, null);
			// Only the scale tween has a completion callback, so it alone advances the route; both
			// tweens share one duration.
			tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration, EaseType.Linear, WalkingToNextPoint);
			++walkingPointIdx;
		}
	}

	public void WalkingIntoScreen()
	{
		anim.state.SetAnimation(0, "03", anim.loop);

		float elapsedTime = 0f;
		if (tweenerMove != null)
		{
			tweenerMove.Pause();
			tweenerMove.Kill();
		}

		if (tweenerScale != null)
		{
			// For an unfinished tween, step back to the same target and shorten its duration, for
			// example a 4 second leg stopped after 1.5 seconds gets 2.5 seconds.
			if (!tweenerScale.isComplete)
			{
				elapsedTime = tweenerScale.elapsed;
				--walkingPointIdx;
			}
			tweenerScale.Pause();
			tweenerScale.Kill();
		}

		// Stops the coroutine by the same string that started it.
		StopCoroutine("walkingToOutOfScreen");

		Debug.Log("walkingIntoScreen : walkingPointIdx = " + walkingPointIdx + " " + elapsedTime);
		tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f, walkingPoints[walkingPointIdx].duration - elapsedTime, EaseType.Linear, null);
		tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration - elapsedTime, EaseType.Linear, WalkingToNextPoint);
		++walkingPointIdx;
	}

	public void WalkingToOutOfScreen()
	{
		StartCoroutine("walkingToOutOfScreen");
	}

	private IEnumerator walkingToOutOfScreen()
	{
		if (tweenerMove != null)
		{
			tweenerMove.Pause();
			tweenerMove.Kill();
		}

		if (tweenerScale != null)
		{
			tweenerScale.Pause();
			tweenerScale.Kill();
		}

		anim.state.Complete -= OnComplete;

		// Always heads to entry 1 without a completion callback, so the route does not continue;
		// afterwards the index is 2, which WalkingIntoScreen then targets.
		walkingPointIdx = 1;
		tweenerMove = HotweenAnimation.MoveTo(transform, walkingPoints[walkingPointIdx].pos, 0f, walkingPoints[walkingPointIdx].duration, EaseType.Linear, null);
		tweenerScale = HotweenAnimation.ScaleTo(transform, walkingPoints[walkingPointIdx].scale, 0f, walkingPoints[walkingPointIdx].duration, EaseType.Linear, null);
		yield return new WaitForSeconds(walkingPoints[walkingPointIdx].duration);

		tweenerMove = tweenerScale = null;

		++walkingPointIdx;
	}

	void OnDisable()
	{
		// Detaches the handler so the Spine state stops calling back into this disabled component.
		anim.state.Complete -= OnComplete;
	}
}
