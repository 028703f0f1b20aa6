/*
 * On each enable, plays a Spine skeleton's start animation followed by its loop, or the loop
 * directly when isShowLoopAni is set. When boxAni2 is assigned, it is switched on a fixed 0.4091 s
 * later. The animation work waits in a coroutine until the skeleton's state exists.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class N_SpinAniContinue : MonoBehaviour
{
    SkeletonAnimation ani;
    public bool isShowLoopAni;
    public string startAniName;
    public string loopAniName;
    public GameObject boxAni2;

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable(){
        if(boxAni2 != null)
            StartCoroutine(boxAniActiveInterval());

        if (ani == null)
            ani = GetComponent<SkeletonAnimation>();

        StartCoroutine(waitForAniState());
    }

    IEnumerator boxAniActiveInterval()
    {
        yield return new WaitForSeconds(0.4091f);
        boxAni2.SetActive(true);
    }

    bool playAni(string p_AniName, bool p_isLoop)
    {
        if (string.IsNullOrEmpty(p_AniName))
            return false;

        ani.state.SetAnimation(0, p_AniName, p_isLoop);
        return true;
    }

    IEnumerator waitForAniState(){
        // Polls frame by frame until the skeleton's state exists, since playAni uses it.
        while(ani.state == null){
            yield return 0;
        }
        //isShowLoopAni이 특정 objective에서 변경되면 그에 맞는 애니메이션을 출력
        if (isShowLoopAni)
        {
            playAni(loopAniName, true);
        }
        else
        {
            // With an empty startAniName nothing plays and no loop is queued.
            if (playAni(startAniName, false))
            {
                yield return 0;
                ani.state.AddAnimation(0, loopAniName, true, 0f);
            }
        }
    }

    /// <summary>
    /// Switches track 0 to the loop animation; its arguments are ignored.
    /// </summary>
    public void startAniComplete(Spine.AnimationState state, int trackIndex, int loopCount){
        playAni(loopAniName, true);
    }
}
