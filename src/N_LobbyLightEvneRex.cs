/*
 * Replays a Spine animation at random intervals: whenever a track ends, it waits 3 to 7 seconds
 * and then resets the skeleton.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class N_LobbyLightEvneRex : MonoBehaviour {
	public SkeletonAnimation skeletonAni;
	void Awake()
	{
	}
	void Start () {
		  // Removing before adding keeps a single End handler on the state.
		  skeletonAni.state.End -= new Spine.AnimationState.StartEndDelegate(animationEnd);
		  skeletonAni.state.End += new Spine.AnimationState.StartEndDelegate(animationEnd);
	}
	void animationEnd(Spine.AnimationState state, int trackIndex)
	{
		StartCoroutine(intervalTime(Random.Range(3f,7f)));
	}
	IEnumerator intervalTime(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		skeletonAni.Reset ();
	   	// The handler is attached again after Reset, removed first so that only one stays
	   	// attached.
	   	skeletonAni.state.End -= new Spine.AnimationState.StartEndDelegate(animationEnd);
		  skeletonAni.state.End += new Spine.AnimationState.StartEndDelegate(animationEnd);
		
	}
	// Update is called once per frame
	void Update () {
	}
}
