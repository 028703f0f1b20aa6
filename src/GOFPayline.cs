/*
 * Plays the Spine animation of one payline and, in some modes, hides the object after a timer.
 * Setting payLineId picks the animation name: id 0 gives "1" and id 9 gives "10", with no zero
 * padding, while "01" is used until the id is set. Awake must run first, because every show method
 * uses the SkeletonAnimation it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
/// <summary>
/// 페이라인 연출 처리
/// </summary>
public class GOFPayline : MonoBehaviour
{
    SkeletonAnimation ani;

    private int _payLineId;

    public int payLineId
    {
        set
        {
            this._payLineId = value;

            int tId = this._payLineId + 1;
            string tAniName = string.Empty;

            tAniName = tId.ToString();

            this.aniName = tAniName;
        }

        get
        {
            return this._payLineId;
        }
    }

    string aniName = "01";

    // Use this for initialization
    void Awake()
    {
        this.ani = GetComponent<SkeletonAnimation>();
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

    /// <summary>
    /// 기본타입
    /// </summary>
    public void showNomalAni()
    {
        this.ani.AnimationName = this.aniName;
        this.ani.loop = false;
        ani.timeScale = 1.0f;
        this.ani.Reset();

        StopCoroutine("hideInterval");
        // Restarting by name replaces any earlier hide timer, so only the latest call decides when
        // the line disappears; normal mode hides after 0.6 s.
        StartCoroutine("hideInterval", 0.6f);

    }

    public void showLoopAni( float p_hideTime )
    {
        this.ani.AnimationName = this.aniName;
        this.ani.loop = true;
        ani.timeScale = 1.0f;
        this.ani.Reset();


        StopCoroutine("hideInterval");
        StartCoroutine("hideInterval" , p_hideTime);
    }

    IEnumerator hideInterval( float p_time )
    {
        yield return new WaitForSeconds( p_time );
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// 일반 돌때 연출은 화살표를 보여주고
    /// </summary>
    public void showArrAni()
    {
        // The arrow stays up: a pending hide is cancelled and no new one is started.
        StopCoroutine("hideInterval");

        this.ani.AnimationName = this.aniName;
        this.ani.loop = false;
        ani.timeScale = 1.0f;
        this.ani.Reset();
    }

    /// <summary>
    /// Its parameters match a Spine complete callback. It returns at once when the current
    /// animation is already aniName; otherwise it switches to aniName, looping at half speed.
    /// </summary>
    public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if( this.ani.AnimationName == this.aniName)
        {
            return;
        }
        this.ani.AnimationName = this.aniName;
        this.ani.loop = true;
        ani.timeScale = 0.5f;
        this.ani.Reset();
    }

    /// <summary>
    /// 페이라인 보여줌 - 화살표 안나오고 바로 보여
    /// </summary>
    public void showPayLine()
    {
        // Unlike the other show methods, this leaves timeScale and any pending hide timer as they
        // are.
        this.ani.AnimationName = this.aniName;
        this.ani.loop = false;
        this.ani.Reset();
    }
}
