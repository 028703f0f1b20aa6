using UnityEngine;
using Spine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Animation for one pay line; the Spine animation name is the line id plus 1.
/// </summary>
public class SolleviaPayLine : MonoBehaviour
{
    int _payLineId;
    public int payLineId
    {
        get
        {
            return _payLineId;
        }
        set
        {
            _payLineId = value;
            // Line id 0 plays animation "1".
            aniName = (_payLineId+1) + "";
        }
    }

    Spine.Unity.SkeletonAnimation ani;
    string aniName;

    void Awake()
    {
        ani = GetComponent<Spine.Unity.SkeletonAnimation>();
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after Awake; it uses the scene's own animation name only when payLineId
        // has not already set aniName before the first frame.
        if (string.IsNullOrEmpty(aniName))
        {
            aniName = ani.AnimationName;
        }
    }

    public void showNomalAni()
    {
        ani.AnimationName = aniName;
        ani.loop = false;
        ani.timeScale = 1;
        ani.Reset();
    }

    IEnumerator hideInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        gameObject.SetActive(false);
    }

    public void showArrAni()
    {
        // The string-based stop only stops coroutines started by name; this class never starts
        // hideInterval, so this call has nothing to stop.
        StopCoroutine("hideInterval");

        ani.AnimationName = aniName;
        ani.loop = false;
        ani.timeScale = 1;
        ani.Reset();
    }

    /// <summary>
    /// Spine completion callback: the first time it fires, it switches to a looping, half-speed
    /// replay, unless aniName is already looping.
    /// </summary>
    public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (ani.loop && ani.AnimationName == aniName)
        {
            return;
        }
        ani.AnimationName = aniName;
        ani.loop = true;
        ani.timeScale = 0.5f;
        ani.Reset();
    }

    public void showPayLine()
    {
        ani.AnimationName = aniName;
        ani.loop = false;
        ani.Reset();
    }
}
