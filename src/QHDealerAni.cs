/*
 * Loops dealer Spine animations. "01" always plays first and repeats up to three times in a row,
 * with a 75% chance for each repeat. After that, one of "02"–"04" plays and the count restarts.
 */
using UnityEngine;

/// <summary>
/// 스파인 애니매이션중 Complete될 때 
/// </summary>
public class QHDealerAni : MonoBehaviour {

    Spine.Unity.SkeletonAnimation anim;
    int basiccnt;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Spine.Unity.SkeletonAnimation>();
        OnComplete(null, -1, 0);
	}
	
    private void OnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (basiccnt == 0 || (basiccnt < 3 && Random.Range(0.0f, 1.0f) <= 0.75f))
        {
            anim.AnimationName = "01";
            ++basiccnt;
        }
        else
        {
            int r = Random.Range(2, 5);
            anim.AnimationName = "0" + r;
            basiccnt = 0;
        }

        anim.Reset();

        // Removing the handler before adding it keeps exactly one handler attached across repeated
        // calls.
        anim.state.Complete -= OnComplete;
        anim.state.Complete += OnComplete;
    }
}
