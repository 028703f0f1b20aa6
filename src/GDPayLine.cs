/*
 * Plays one pay line's Spine animation, whose name comes from payLineId, in three modes: looping
 * with a 0.6 second auto-hide, a single play, and a half-speed loop from a completion callback. A
 * pending hide is cancelled by name before each replay, so the object is not switched off partway
 * through.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class GDPayLine : MonoBehaviour
{

    private int _payLineId;
    private SkeletonAnimation ani;

    string aniName = "01";

    /// <summary>
    /// The setter stores the id and derives the animation name as the 1-based number padded to two
    /// digits: 0 gives "01" and 9 gives "10".
    /// </summary>
    public int payLineId
    {
        set
        {
            _payLineId = value;
            int id = _payLineId + 1;
            string s = string.Empty;

            if (id < 10)
            {
                s = "0" + id;
            }
            else {
                s = id.ToString();
            }

            aniName = s;
        }
        get
        {
            return _payLineId;
        }
    }

    void Awake()
    {
        ani = GetComponent<SkeletonAnimation>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable(){

    }

    public void showNomalAni()
    {
        ani.AnimationName = aniName;
        ani.loop = true;
        ani.timeScale = 1f;
        ani.Reset();
        // Stopping first discards any earlier timer, so calling this again restarts the 0.6 second
        // countdown.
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
        ani.AnimationName = aniName;
        ani.loop = false;
        ani.timeScale = 1f;
        ani.Reset();
    }

    /// <summary>
    /// Its signature fits a Spine completion callback. It returns when the current name already
    /// equals aniName; otherwise it switches to a half-speed loop of this line's animation.
    /// </summary>
    public void payArrAniComplete(AnimationState state, int trackIndex, int loopCount)
    {
        if (ani.AnimationName == aniName)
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
