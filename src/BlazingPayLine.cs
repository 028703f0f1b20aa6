/*
 * Plays a Spine animation for one pay line. The animation name comes from payLineId and is
 * reapplied before every playback. The show methods replay it once at normal speed, and the
 * completion callback can switch it to a half-speed loop.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class BlazingPayLine : MonoBehaviour
{
    private int _payLineId;
    public int payLineId
    {
        get
        {
            return _payLineId;
        }
        set
        {
            _payLineId = value;
            // The name is one-based: payLineId 0 selects animation "1".
            aniName = (_payLineId + 1).ToString();
        }
    }

    private SkeletonAnimation ani;
    private string aniName;

    void Awake()
    {
        ani= GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        // Start runs after Awake and falls back to the inspector's animation name only when no
        // name was set through payLineId before the first frame.
        if (string.IsNullOrEmpty(aniName))
            aniName = ani.AnimationName;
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
        this.gameObject.SetActive(false);
    }

    public void showArrAni()
    {
        // Stopping by string only affects a coroutine that was started by the same string name.
        StopCoroutine("hideInterval");
        ani.AnimationName = aniName;
        ani.loop = false;
        ani.timeScale = 1;
        ani.Reset();
    }

	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
		// When the current animation already matches this line's name, nothing changes. Otherwise
		// the line's own animation restarts looping at half speed.
		if (ani.AnimationName == aniName)
		{
			return;
		}
		else
		{
			ani.AnimationName = aniName;
			ani.loop = true;
			ani.timeScale = 0.5f;
			ani.Reset();
		}
    }

    public void showPayLine()
    {
        ani.AnimationName = aniName;
        ani.loop = false;
        ani.Reset();
    }
}
