/*
 * Chooses the dealer's next Spine clip whenever one completes: "01" plays one to three times in a
 * row, then one of "02" to "04" at random.
 */
using UnityEngine;

public class BaccaratDealerAni : MonoBehaviour {
	Spine.Unity.SkeletonAnimation anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Spine.Unity.SkeletonAnimation>();
		OnComplete(null, -1, 0);
	}

	int basiccnt = 0;
	void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
		if (basiccnt == 0 || (basiccnt < 3 && Random.Range(0,1f) <= 0.75f)) {
			anim.AnimationName = "01";
			basiccnt ++ ;
		} else {
			int ani = Random.Range(2, 5);
			anim.AnimationName = "0" + ani.ToString();
			basiccnt = 0;
		}

		anim.Reset();
		// Removing the handler before adding it keeps exactly one handler, since Start also calls
		// this method.
		anim.state.Complete -= OnComplete;
		anim.state.Complete += OnComplete;
	}
}
