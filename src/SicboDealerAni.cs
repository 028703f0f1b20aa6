/*
 * Drives the Spine dealer: the basic clip "01" repeats, broken up by a random other clip. Start
 * plays the first clip, and each completion event picks the next one.
 */
using UnityEngine;
using System;

public class SicboDealerAni : MonoBehaviour {

	Spine.Unity.SkeletonAnimation anim;

	int basiccnt;

	void Start() {
		anim = GetComponent<Spine.Unity.SkeletonAnimation>();
		OnComplete(null, -1, 0);
	}

	void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		// "01" always follows a special clip and can repeat up to three times, each repeat with a
		// 75% chance. Otherwise a clip from "02" to "04" plays, since the integer maximum of Range
		// is exclusive.
		if( basiccnt == 0 || ( basiccnt < 3 && UnityEngine.Random.Range(0f, 1f) <= 0.75f) ) {
			anim.AnimationName = "01";
			basiccnt++;
		} else {
			int randnum = UnityEngine.Random.Range(2, 5);
			anim.AnimationName = "0"+randnum;
			basiccnt = 0;
		}
		
		anim.Reset();

		// Removing the handler before adding it keeps exactly one subscription across calls.
		anim.state.Complete -= OnComplete;
		anim.state.Complete += OnComplete;
	}
}
