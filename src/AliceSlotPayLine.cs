/*
 * Wraps one pay line's Spine animation. The id picks the clip name, and the show methods play the
 * clip and then its "_loop" variant. hideInterval replays the clip and deactivates the object. It
 * is started and stopped by name, so each show or hide cancels any pending hide.
 */
using UnityEngine;
using System.Collections;

public class AliceSlotPayLine : MonoBehaviour {

    int _payLineId;
    /// <summary>
    /// The clip name is the id plus one: id 0 plays "1" and "1_loop".
    /// </summary>
    public int payLineId
    {
        get { return _payLineId; }
        set
        {
            _payLineId = value;
            int aniNameInt = _payLineId + 1;
            string stringBuffer = string.Empty;
            stringBuffer = aniNameInt.ToString();
            aniName = stringBuffer;
        }
    }

    Spine.Unity.SkeletonAnimation ani;
    string aniName = "1";

    void Awake()
    {
        ani = GetComponent<Spine.Unity.SkeletonAnimation>();
    }

	void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
    }

    public void showNomalAni()
    {
        ani.state.SetAnimation(0, aniName, false);
        ani.timeScale = 1;
        ani.state.AddAnimation(0, aniName + "_loop", true, 0);
        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval", 0.6f);
    }

    public void showLoopAni(float p_hideTime)
    {
        ani.state.SetAnimation(0, aniName + "_loop", true);
        ani.timeScale = 1;
        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval", p_hideTime);
    }

    /// <summary>
    /// After the delay the clip replays once, and the object is deactivated one frame later.
    /// </summary>
    IEnumerator hideInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        ani.state.SetAnimation(0, aniName, false);
        yield return 0;
        gameObject.SetActive(false);
    }

    public void hidePayLine()
    {
        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval", 0);
    }

    public void showArrAni()
    {
        StopCoroutine("hideInterval");
        ani.state.SetAnimation(0, aniName, false);
        ani.timeScale = 1;
    }

    /// <summary>
    /// Matches Spine's completion-event signature and switches to a looping clip at half speed
    /// unless aniName is already playing.
    /// </summary>
    public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (ani.AnimationName == aniName)
        {
            return;
        }
        ani.loop = true;
        ani.timeScale = 0.5f;
        ani.AnimationName = aniName;
    }
    

    public void showPayLine()
    {
        ani.state.SetAnimation(0, aniName, false);
    }
}
