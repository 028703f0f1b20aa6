/*
 * Drives the two Spine animations on a wild reel's result symbol: a light flash and a
 * magnification loop. SetWildReelResultAni has to run first, because it picks the "wildxN_loop"
 * animation and stores the total-win animation name. LoopLightAniCheck then plays the light once,
 * may trigger the total-win animation on the reel manager, shows the magnification after a delay
 * and hides the light. hideMutipleAnimation puts the symbol back into its faster looping light.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine;
using Spine.Unity;

public class CosmicWildResultAni : MonoBehaviour
{

    //릴 승리애니메이션
    [SerializeField]
    SkeletonAnimation skelLoopLight;

    [SerializeField]
    SkeletonAnimation skelMagnification;

    /// <summary>
    /// Stored so the coroutine can read it after its waits; a value of 3 reports progress on quest
    /// 496.
    /// </summary>
    int nWildMagnification;

    string strTotalWinAniName = string.Empty;
    /// <summary>
    /// Nothing in this class sets it back to true, so once a long total-win name turns it off, it
    /// stays off for this component.
    /// </summary>
    bool isAbleTotalWinAni = true; //토탈칼럼,숫자,비교가 4줄 다되있는 경우에는 토탈스케일 애니메이션을 끔.
    //=================================================================================
    // SetWildReelResultAni 
    //=================================================================================	
    public void SetWildReelResultAni(int _nWildMagnification, string _strTotalWinName)
    {
        // For example, a magnification of 3 selects "wildx3_loop".
        string strWild = "wildx" + _nWildMagnification + "_loop";
        skelMagnification.AnimationName = strWild;
        strTotalWinAniName = _strTotalWinName;
        // "_100_10x10x" splits into "", "100" and "10x10x", which is three parts, so the total-win
        // animation is turned off. A name such as "win_x2" gives two parts and keeps it on.
        if( strTotalWinAniName.Split('_').Length >= 3)
        {
            isAbleTotalWinAni = false;
        }
        nWildMagnification = _nWildMagnification;
    }
    //=================================================================================
    // LoopLightAniCheck 
    //=================================================================================	
    public void LoopLightAniCheck()
    {
        // Started by its string name, so the coroutine has to keep the name cLoopLightAniCheck.
        StartCoroutine("cLoopLightAniCheck");
    }
    //=================================================================================
    // cLoopLightAniCheck 
    //=================================================================================	
    public IEnumerator cLoopLightAniCheck()
    {
        skelLoopLight.timeScale = 1f;
        skelLoopLight.AnimationName = "wild_loop_light";
        skelLoopLight.loop = false; //wildx4_loop  wildx3_loop wildx2_loop  wildx5_loop
        // Reset is called after the name and the loop flag are set, so the light plays once from
        // its start.
        skelLoopLight.Reset();
        //이제 토탈도 표시, 배수가 같이 표시되므로
        if ( isAbleTotalWinAni == true ) //토탈칼럼,숫자,비교가 4줄 다되있는 경우에는 토탈스케일 애니메이션을 끔.
        {
            // The manager is looked up on every run; FindObjectOfType returns null when no such
            // object is in the scene.
            CosmicWildRillManager RillManager = FindObjectOfType<CosmicWildRillManager>();
            RillManager.skaTotalWinAni.AnimationName = strTotalWinAniName;
            RillManager.skaTotalWinAni.loop = false;
            RillManager.skaTotalWinAni.Reset();
            CosmicWildSlotManager.sndPlayer.playSound(10);
            CosmicWildSlotManager.sndPlayer.playOneDumpSound(11, 0.5f);
        }
        // The light plays for 0.95s before the magnification appears, then 0.3s more before the
        // light is hidden, 1.25s in all.
        yield return new WaitForSeconds(0.95f);
        skelMagnification.gameObject.SetActive(true);
        skelMagnification.Reset();
        yield return new WaitForSeconds(0.3f);
        skelLoopLight.enabled = false;
        skelLoopLight.GetComponent<Renderer>().enabled = false;
        if (nWildMagnification == 3)
        {

            QuestManager.Instance.CheckCompleteQuest(496, 1);
        }

    }

    /// <summary>
    /// Reverses the result display: the magnification is hidden, and the light's component and
    /// renderer are turned back on to loop "wild_loop" at 2.5x speed.
    /// </summary>
    public void hideMutipleAnimation()
    {

        skelMagnification.gameObject.SetActive(false);
        skelLoopLight.enabled = true;
        skelLoopLight.GetComponent<Renderer>().enabled = true;
        skelLoopLight.timeScale = 2.5f;
        skelLoopLight.AnimationName = "wild_loop";
        skelLoopLight.loop = true;
        skelLoopLight.Reset();
    }
}
