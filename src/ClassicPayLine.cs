/*
 * Plays the Spine animation for one pay line, with animation names built from the line id. Setting
 * payLineId makes a two-digit name, and the show methods play either "<name>_line" or the plain
 * "<name>" animation on track 0. showNomalAni loops the line animation and deactivates the object
 * after 0.6 seconds, while showArrAni cancels that pending hide.
 */
using UnityEngine;
using System.Collections;

public class ClassicPayLine : MonoBehaviour
{
    int _payLineId;
    Spine.Unity.SkeletonAnimation ani;
    string aniName = "01";
    /// <summary>
    /// The id is zero-based and the name is id + 1, zero-padded: id 0 gives "01", id 11 gives "12".
    /// </summary>
    public int payLineId
    {
        get {
            return _payLineId; 
        }

        set
        {
            _payLineId = value;
            int tmpIndex = _payLineId + 1;
            string aniName = string.Empty;
            if (tmpIndex < 10)
            {
                aniName = "0" + tmpIndex;
            }
            else
            {
                aniName = tmpIndex.ToString();
            }
            this.aniName = aniName;
        }
    }
    // Use this for initialization
    void Awake()
    {
        ani = GetComponent<Spine.Unity.SkeletonAnimation>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
    }

    public void showNomalAni()
    {
        ani.timeScale = 1.0f;
        ani.state.SetAnimation(0, aniName + "_line", true);
        // Stopping by name works because the coroutine is also started by name, so repeated calls
        // restart the 0.6 s countdown instead of stacking hides.
        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval", 0.6f);
    }

    IEnumerator hideInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        this.gameObject.SetActive(false);
    }

    public void showArrAni()
    {
        StopCoroutine("hideInterval");
        ani.timeScale = 1.0f;
        ani.state.SetAnimation(0, aniName + "_line", false);
    }

    /// <summary>
    /// Matches Spine's completion-handler signature; once the plain animation is already playing it
    /// returns, otherwise it switches to the looping plain animation at half speed.
    /// </summary>
    public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (ani.AnimationName == aniName)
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
