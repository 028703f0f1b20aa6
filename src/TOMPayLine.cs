/*
 * Plays one pay line's Spine clip, whose name is the two-digit, 1-based form of payLineId.
 * showNomalAni loops the clip and hides the object after 0.6 s, while showArrAni plays it once and
 * cancels that hide. payArrAniComplete, which takes Spine's track arguments, replays the clip as a
 * half-speed loop unless it is already looping.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class TOMPayLine : MonoBehaviour {
    private int _payLineId = 0;    

    public int payLineId
    {
        get
        {
            return _payLineId;
        }
        set
        {
            _payLineId = value;
            // payLineId 0 gives "01", 9 gives "10" and 12 gives "13".
            int idx = _payLineId + 1;
            string id = string.Empty;
            if (idx < 10)
            {
                id = "0" + idx;
            }
            else
            {
                id = idx.ToString();
            }
            aniName = id;
        }
    }
    SkeletonAnimation ani;
    string aniName = "01";

    void Awake()
    {
         ani = GetComponent<SkeletonAnimation>();     
    }
	
	void Start () {
	}
	
	void Update () {
	}

    void OnEnable()
    {
    }

    public void showNomalAni()
    {        
        ani.timeScale = 1f;
        ani.state.SetAnimation(0, aniName, true);
        // Started by name so the string-based stop can cancel it; a repeat call restarts the 0.6 s
        // timer.
        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval", 0.6f);
    }

    IEnumerator hideInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        gameObject.SetActive(false);
    }

    public void showArrAni()
    {
        StopCoroutine("hideInterval");
        ani.timeScale = 1f;
        ani.state.SetAnimation(0, aniName, false);
    }

    public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {       
        Spine.TrackEntry current = state.GetCurrent(trackIndex);
        // Returns early once the clip loops, so repeated completions do not restart it.
        if (ani.AnimationName == aniName && current != null && current.Loop)
        {
            return;
        }
        ani.timeScale = 0.5f;
        ani.state.SetAnimation(0, aniName, true);
    }

    public void showPayLine()
    {
        ani.state.SetAnimation(0, aniName, false);
    }
}
