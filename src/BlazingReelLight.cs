/*
 * Drives a reel highlight: a Spine light animation over a black background, plus a separate
 * one-shot "blazing" animation. The reel type picks the animation names: 0 is normal, 1 is
 * tension, 2 plays the blazing animation only, and any other value uses a normal start and end
 * around a tension loop. StartLightAni plays start once and queues the loop. EndLightAni hides the
 * background and uses a coroutine to play end before disabling the light.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class BlazingReelLight : MonoBehaviour
{
    [SerializeField]
    private SkeletonAnimation skaLight;
    [SerializeField]
    private GameObject objBlackBg;

    public SkeletonAnimation skaBlazing;

    private int nReelAniType = 0;
    private bool isReelAni = false;

    private readonly string rStrLightNomarlStart = "start";
    private readonly string rStrLightNomarlLoop = "loop";
    private readonly string rStrLightNomarlEnd = "end";

    private readonly string rStrLightTensionlStart = "tension_start";
    private readonly string rStrLightTensionlLoop = "tension_loop";
    private readonly string rStrLightTensionlEnd = "tension_end";

    private readonly string rStrBlazing = "blazing";

    private string strStartAniName = string.Empty;
    private string strLoopAniName = string.Empty;
    private string strEndAniName = string.Empty;

    void Start()
    {
        skaLight.gameObject.SetActive(false);
        skaBlazing.gameObject.SetActive(false);
    }

    public void StartLightAni(int _nReelType = 0)
    {
        // Coroutines are left running when the previous type was 2, so StartBlazingAni can still
        // hide its object. Otherwise a pending EndNormalAni is stopped so it cannot disable a
        // light that is being restarted.
        if (nReelAniType != 2)
            StopAllCoroutines();

        nReelAniType = _nReelType;
        switch (nReelAniType)
        {
            case 0:
                {
                    isReelAni = true;

                    strStartAniName = rStrLightNomarlStart;
                    strLoopAniName = rStrLightNomarlLoop;
                    strEndAniName = rStrLightNomarlEnd;
                }  
                break;

            case 1:
                {
                    isReelAni = false;

                    strStartAniName = rStrLightTensionlStart;
                    strLoopAniName = rStrLightTensionlLoop;
                    strEndAniName = rStrLightTensionlEnd;
                }
                break;

            case 2:
                {
                    StartCoroutine("StartBlazingAni");
                    // Type 2 returns before touching skaLight or the background, so the stored
                    // start/loop/end names stay from the previous call.
                    return;
                }

            default:
                {
                    strStartAniName = rStrLightNomarlStart;
                    strLoopAniName = rStrLightTensionlLoop;
                    strEndAniName = rStrLightNomarlEnd;
                }
                break;
        }

        // Clears the name so the track calls below decide playback: the start animation plays
        // once, then the loop is queued with no delay.
        skaLight.AnimationName = string.Empty;
        skaLight.state.SetAnimation(0, strStartAniName, false);
        skaLight.state.AddAnimation(0, strLoopAniName, true, 0);
        skaLight.gameObject.SetActive(true);
        objBlackBg.SetActive(true);
    }

    public void EndLightAni()
    {
        skaLight.AnimationName = strEndAniName;
        objBlackBg.SetActive(false);
        // EndNormalAni sets the end animation again on track 0 without looping, then hides the
        // light.
        StartCoroutine("EndNormalAni");
    }

    IEnumerator StartBlazingAni()
    {
        skaBlazing.gameObject.SetActive(true);
        skaBlazing.Reset();

        // The blazing object stays visible for 0.6 seconds before it is hidden.
        yield return new WaitForSeconds(0.6f);

        if (!isReelAni)
            skaBlazing.gameObject.SetActive(false);
        else
            skaBlazing.gameObject.SetActive(false);
    }

    IEnumerator EndNormalAni()
    {
        isReelAni = false;
        skaLight.state.SetAnimation(0, strEndAniName, false);
        // The light is disabled after 0.5 seconds, so any end animation longer than that is cut
        // off.
        yield return new WaitForSeconds(0.5f);
        skaLight.gameObject.SetActive(false);
    }
}
