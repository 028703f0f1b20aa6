/*
 * Drives one cell of a reel (a JBRillLine): it shows the cell's static sprite, swaps that sprite
 * for Spine mark effects built by rillLine.makeRillMarkEff, and puts everything back in hideMark.
 * The effect objects it creates are aniObj, centralAniObj, centralAniWildObj and boxLineObj, and
 * each show routine destroys the earlier ones it owns before it creates new ones. Ids 16–18 form a
 * three-cell central symbol whose cells sit at consecutive numeric transform names (16, 17, 18 in
 * increasing order). Central routines use those names to reach neighbouring cells through
 * rillLine.getRillObj, so each cell's GameObject name must parse as an integer.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Holds one cell's id, its sprite and its effect objects; other cells of the same reel reach it
/// through rillLine and change it with changeSpr or makeCentralAni.
/// </summary>
public class JBSymbol : MonoBehaviour {

    /// <summary>
    /// symbolId indexes this table directly, so ids run 0–18; entries 0–4 belong to collection 0
    /// and the rest to collection 1 (see changeSpr).
    /// </summary>
    public static string[] symbolSprNames = new string[] { "low_144x124_1", "low_144x124_2", "low_144x124_3", "low_144x124_4"
        , "low_144x124_5", "jack_mid_6", "jack_mid_7", "jack_high_8", "jack_high_9", "jack_high_10", "jack_special_11", "jack_special_12"
        , "jack_special_13", "jack_special_14", "jack_special_15", "jack_special_16", "jack_special_17", "jack_special_18", "jack_special_19" };

    /// <summary>
    /// Parallel to symbolSprNames: same length and order, so symbolBlurSprNames[id] is the blurred
    /// form of symbolSprNames[id].
    /// </summary>
    static string[] symbolBlurSprNames = new string[] { "low_10_b", "low_j_b", "low_q_b", "low_k_b", "low_a_b", "jack_mid_6_b", "jack_mid_7_b", "jack_high_8_b", "jack_high_9_b", "jack_high_10_b", "jack_special_11_b", "jack_special_12_b", "jack_special_13_b", "jack_special_14_b", "jack_special_15_b", "jack_special_16_b", "jack_special_17_b", "jack_special_18_b", "jack_special_19_b" };

    public GameObject spr;
    Transform myTransform;
    /// <summary>
    /// Chooses sprite and effect; the id ranges tested below (&lt;=4, 9, 10, 12, 13–15, 16–18)
    /// decide which routines act on this cell.
    /// </summary>
    public int symbolId;
    public GameObject wildMark;
    public GameObject wildInBoxAni;
    /// <summary>
    /// Visible row of this cell; changeSymbolToUnVeiw and changeCentralSymbolToNomal only act for
    /// rows 0 and 2, and central routines pass it shifted by one to the middle cell.
    /// </summary>
    public int viewLineIndex;
    /// <summary>
    /// Current mark effect from showMarkPro, showBonus or showJackpot; replaced and destroyed by
    /// those, scaleDown and hideMark.
    /// </summary>
    Transform aniObj;
    /// <summary>
    /// Central play effect; its non-null value blocks a second showCentralAni or makeCentralAni
    /// until hideMark or DestroyScatterWildAni clears it.
    /// </summary>
    Transform centralAniObj;
    /// <summary>
    /// Central idle effect; same guard role as centralAniObj but for the idle routines.
    /// </summary>
    Transform centralAniWildObj;
    public Transform boxLinePre;
    public Transform fireBoxLinePre;
    Transform boxLineObj;
    /// <summary>
    /// Alias set to centralAniObj in makeCentralAni, so destroying through either field removes the
    /// same object.
    /// </summary>
    Transform aniWildNumObj;
    /// <summary>
    /// Last z offset computed by a show routine (depth times 1.2 or 1.4); showTOTHouseInterval
    /// reads it back.
    /// </summary>
    public float tDepth;
    /// <summary>
    /// Base depth used by showMarkScale, showBox and changeVariableMark instead of a passed value.
    /// </summary>
    public int depth;
    public JBRillLine rillLine;

    /// <summary>
    /// Target scale of the elastic pop and the start scale of scaleDown's shrink.
    /// </summary>
    float scaleValue = 1.3f;
    /// <summary>
    /// Added to every effect's depth so effects sit 100 units in front of the cell's sprite.
    /// </summary>
    float markAniAddDepth = 100f;
    /// <summary>
    /// Parent saved by showTOTHouse and restored by resetLocale; fireSymbolPos holds the matching
    /// local position.
    /// </summary>
    Transform firParent;

    bool isWildChangeSndPlayed = false;
    Vector3 fireSymbolPos;

    /// <summary>
    /// Where this cell lies inside the three-cell central symbol; see getSymbolCenType for the id
    /// mapping.
    /// </summary>
    public enum JBCSymbolType
    {
        TOP = 0,
        MIDDLE = 1,
        BOTTOM = 2,
        NONE = 3
    }


    /// <summary>
    /// Caches the transform; changeSymbolToUnVeiw fills it again itself in case it runs before
    /// Awake.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// p_type is not read; the mark starts at its normal scale.
    /// </summary>
    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_scatterAni = false)
    {
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_scatterAni));
    }

    /// <summary>
    /// Lighter variant: scatter only sets the "01" animation name, with no queued loop, id-specific
    /// animations, quest or sound.
    /// </summary>
    public void showMark2(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_scatterAni = false)
    {
        StartCoroutine(showMarkPro2(false, p_depth, p_isLoopAni, p_isTention, p_scatterAni));
    }

    /// <summary>
    /// Uses the depth field, not a parameter, and pops the effect to scaleValue after one frame.
    /// </summary>
    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true, depth));
    }

    /// <summary>
    /// Coroutine so the optional scale tween starts one frame after the effect is built; hideMark's
    /// StopAllCoroutines cancels it if it is still pending.
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_scatterAni = false)
    {
        // The effect replaces the sprite visually; hideMark or scaleDown turns the sprite back on.
        spr.SetActive(false);

        // Example: p_depth 5 gives tDepth 6, so the effect ends up at local z -106.
        tDepth = p_depth * 1.2f;

        // Clears every effect this cell owns, so repeated calls never stack effects.
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        if (centralAniObj)
            Destroy(centralAniObj.gameObject);

        if (centralAniWildObj)
            Destroy(centralAniWildObj.gameObject);

        // Parented to this cell so it follows the reel and is destroyed along with it.
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);

        // Low symbols (ids 0–4) get a 1.2 effect scale; all others stay at 1.
        if (symbolId <= 4)
            aniObj.localScale = Vector3.one * 1.2f;
        else
            aniObj.localScale = Vector3.one;

        // Plays "01" once on track 0, then "loop" follows it with no delay and repeats.
        if (p_scatterAni)
        {
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "01", false);
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0);
        }

        // 이벤트 이펙트 맞추기
        if (symbolId > 12 && symbolId < 16)         
        {
            // loop
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            // Ids 13–15 queue "x1_loop", "x2_loop" or "x3_loop" (symbolId minus 12) after the
            // current animation, and the loop flag is cleared so only the queued entry repeats.
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "x" + (symbolId - 12).ToString() + "_loop", true, 0);

            //자유시장 퀘스트
            QuestManager.Instance.CheckCompleteQuest(228, 1);  
        }
        else
        {
            // For other ids the caller decides whether the effect's default animation loops.
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().loop = p_isLoopAni;
        }

        // 보너스 코인 채우는 튜토리얼
        if (symbolId == 12) 
        {
            // Only id 12 plays sound 7 here, timed to start with its effect.
            JBSlotManager.sndPlayer.playSound(7);   // 연출 tutorial_golden_pang_vista 이펙트와 싱크 맞추기
        }

        // Waits a frame so the new effect is in place before the scale tween targets it.
        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0f, 0.5f, Holoville.HOTween.EaseType.EaseOutElastic);
        }

    }

    IEnumerator showMarkPro2(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_scatterAni = false)
    {
        spr.SetActive(false);

        tDepth = p_depth * 1.2f;

        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        if (centralAniObj)
            Destroy(centralAniObj.gameObject);

        if (centralAniWildObj)
            Destroy(centralAniWildObj.gameObject);

        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
 
        if (symbolId <= 4)
            aniObj.localScale = Vector3.one * 1.2f;
        else
            aniObj.localScale = Vector3.one;

        if (p_scatterAni)
        {
            // Setting AnimationName swaps the animation without queuing "loop", so with
            // p_isLoopAni false it plays once.
            aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "01";
        }

        aniObj.GetComponent<Spine.Unity.SkeletonAnimation>().loop = p_isLoopAni;

        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0f, 0.5f, Holoville.HOTween.EaseType.EaseOutElastic);
        }

    }


    /// <summary>
    /// Brings the wild overlay forward; with depth 5 the mark sits at z -136.001 and the scaled
    /// sprite at -136, so the mark stays 0.001 in front.
    /// </summary>
    public void changeVariableMark(bool p_isScale)
    {
        wildMark.SetActive(true);
        wildInBoxAni.SetActive(true);
        wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -((this.depth * 1.2f) + markAniAddDepth + 30.001f));
        if (p_isScale)
        {
            // The sprite moves forward only when scaling, so both popped objects clear
            // neighbouring cells.
            spr.transform.localPosition = Vector3.back * ((this.depth * 1.2f) + markAniAddDepth + 30f);
            HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0f, 0.5f, Holoville.HOTween.EaseType.EaseOutElastic);
            HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0f, 0.5f, Holoville.HOTween.EaseType.EaseOutElastic);
        }
    }


    /// <summary>
    /// Routes the central play animation to the middle (id 17) cell: TOP goes to name-1, BOTTOM to
    /// name+1, MIDDLE stays on this cell.
    /// </summary>
    public void showCentralAni(int p_depth, bool p_isThrill = false)
    {
        JBCSymbolType tcentralType = JBCSymbolType.NONE;
        tcentralType = getSymbolCenType();

        if (tcentralType == JBSymbol.JBCSymbolType.NONE)
            return;

        int tviewLineIndex = viewLineIndex;
        JBSymbol tSymbolObj = null;

        // Returns early when this cell already owns a central effect, so calling from several
        // cells of the same symbol is harmless only on this cell.
        if (centralAniObj != null)
            return;

        Debug.Log("showCentralAni " + tcentralType.ToString());

        if (tcentralType == JBCSymbolType.TOP)
        {
            tviewLineIndex--;
            // Convert.ToInt32 throws if the GameObject name is not numeric; the row index passed
            // on is shifted to match the target cell.
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();

        }
        else if (tcentralType == JBCSymbolType.MIDDLE)
        {
            makeCentralAni(symbolId, p_depth, tviewLineIndex, p_isThrill);
        }
        else if (tcentralType == JBCSymbolType.BOTTOM)
        {
            tviewLineIndex++;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
        }

        if (tSymbolObj != null)
        {
            tSymbolObj.makeCentralAni(symbolId, p_depth, tviewLineIndex, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }

    }


    /// <summary>
    /// p_symbolId, p_viewLineIndex and p_isThrill are not read; the effect is built from this
    /// cell's own symbolId.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
    {

        // tDepth is updated even when the guard below returns, which affects a later
        // showTOTHouseInterval.
        tDepth = p_depth * 1.4f;

        if (centralAniObj != null)
            return;

        centralAniObj = rillLine.makeRillMarkEff(symbolId);
        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;

        spr.SetActive(false);

        Transform tanicontrol = centralAniObj.Find("ani");

        // Shared so hideMark and showMarkPro destroy the central effect through aniWildNumObj as
        // well.
        aniWildNumObj = centralAniObj;

        JBSlotManager.sndPlayer.playSound(22); // 연출 Extra Wild_collect0_chime3 이펙트와 Sync 맞추기

        // The Spine component is on the child named "ani"; Reset applies the new name, then "loop"
        // is queued to repeat after "01".
        Spine.Unity.SkeletonAnimation mySkeletonAnimation = tanicontrol.GetComponent<Spine.Unity.SkeletonAnimation>();
        mySkeletonAnimation.AnimationName = "01";
        mySkeletonAnimation.loop = false;
        mySkeletonAnimation.Reset();
        mySkeletonAnimation.state.AddAnimation(0, "loop", true, 0);


        QuestManager.Instance.CheckCompleteQuest(230, 1);   //매머드 코끼리 심볼 중앙에 나타나기
    }


    /// <summary>
    /// Spine completion-callback signature; switches aniWildNumObj to a repeating "loop" animation
    /// if it still exists.
    /// </summary>
    void WildAniOnComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (aniWildNumObj != null)
        {
            Spine.Unity.SkeletonAnimation mySkeletonAnimation = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
            mySkeletonAnimation.AnimationName = "loop";
            mySkeletonAnimation.loop = true;
            mySkeletonAnimation.Reset();
        }
    }


    /// <summary>
    /// Same routing as showCentralAni but builds the idle effect, guarded by centralAniWildObj
    /// instead.
    /// </summary>
    public void showCentralIdleAni(int p_depth, bool p_isThrill = false)
    {
        JBCSymbolType tcentralType = JBCSymbolType.NONE;
        tcentralType = getSymbolCenType();

        if (tcentralType == JBSymbol.JBCSymbolType.NONE)
            return;

        int tviewLineIndex = viewLineIndex;
        JBSymbol tSymbolObj = null;

        if (centralAniWildObj != null)
            return;

        Debug.Log("showCentralAni " + tcentralType.ToString());

        if (tcentralType == JBCSymbolType.TOP)
        {
            tviewLineIndex--;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();

        }
        else if (tcentralType == JBCSymbolType.MIDDLE)
        {
            makeCentralIdleAni(symbolId, p_depth, tviewLineIndex, p_isThrill);
        }
        else if (tcentralType == JBCSymbolType.BOTTOM)
        {
            tviewLineIndex++;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
        }

        if (tSymbolObj != null)
        {
            tSymbolObj.makeCentralIdleAni(symbolId, p_depth, tviewLineIndex, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }

    }

    /// <summary>
    /// Builds a looping "idle" effect on this cell and hides the sprites that the large effect
    /// covers.
    /// </summary>
    public void makeCentralIdleAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
    {

        tDepth = p_depth * 1.2f;

        if (centralAniWildObj != null)
            return;

        centralAniWildObj = rillLine.makeRillMarkEff(symbolId);
        centralAniWildObj.parent = myTransform;
        centralAniWildObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniWildObj.localScale = Vector3.one;


        spr.SetActive(false);

        // Hides the sprites at name-1, name-2 and name+1; makeArrIndex turns each offset into a
        // reel index using rillSize.
        JBSymbol ttopSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();
        ttopSymbolObj.spr.SetActive(false);

        ttopSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<JBSymbol>();
        ttopSymbolObj.spr.SetActive(false);

        ttopSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
        ttopSymbolObj.spr.SetActive(false);
        

        Transform tanicontrol = centralAniWildObj.Find("ani");
        Spine.Unity.SkeletonAnimation mySkeletonAnimation = tanicontrol.GetComponent<Spine.Unity.SkeletonAnimation>();
        mySkeletonAnimation.AnimationName = "idle";
        mySkeletonAnimation.loop = true;
        mySkeletonAnimation.Reset();
    }

    /// <summary>
    /// Only id 9 reacts; hideMark runs first, which also stops any coroutine of this cell still
    /// running.
    /// </summary>
    public void showTOTHouse()
    {
        if (symbolId == 9)
        {
            hideMark();
            // Saved before the coroutine reparents the cell, so resetLocale can undo the move.
            fireSymbolPos = myTransform.localPosition;
            firParent = myTransform.parent;
            StartCoroutine(showTOTHouseInterval());
        }
    }

    IEnumerator showTOTHouseInterval()
    {
        // Assigning Transform.parent keeps the world position, so the cell moves up one level
        // without jumping before the tween.
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += Vector3.back * 100f;
        // Slides to the new parent's origin in 0.3 s; the waits are 0.01 s longer than each tween
        // so the next step starts after it ends.
        HotweenAnimation.MoveTo(myTransform, new Vector3(0f, 0f, myTransform.localPosition.z), 0f, 0.3f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.31f);
        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0f, 0.5f, Holoville.HOTween.EaseType.EaseOutElastic);
        yield return new WaitForSeconds(0.51f);
        // (int) drops the fraction and showMarkPro scales by 1.2 again: tDepth 6 becomes 7.2.
        StartCoroutine(showMarkPro(false, (int)tDepth));
    }

    /// <summary>
    /// Destroys only the box and the mark effect, leaving central and wild effects alone.
    /// </summary>
    void makeMarkAniTran()
    {
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

    }

    /// <summary>
    /// Replaces any earlier box; its z is 0.001 in front of a mark built from the same depth (depth
    /// 5: 106.001 against 106).
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        boxLineObj = Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * ((depth * 1.2f) + markAniAddDepth + 0.001f);
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }

    /// <summary>
    /// True for ids 16–18, the same ids getSymbolCenType maps to a position other than NONE.
    /// </summary>
    public bool isCentralSymbol()
    {
        if (symbolId >= 16 && symbolId <= 18)
            return true;

        return false;
    }

    /// <summary>
    /// 16 is the BOTTOM cell, 17 MIDDLE and 18 TOP of the three-cell symbol.
    /// </summary>
    public JBCSymbolType getSymbolCenType()
    {
        if (symbolId == 16)
            return JBCSymbolType.BOTTOM;

        if (symbolId == 17)
            return JBCSymbolType.MIDDLE;

        if (symbolId == 18)
            return JBCSymbolType.TOP;

        return JBCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }

    /// <summary>
    /// Only id 12 gets this effect; it replaces aniObj but leaves the other effects and the loop
    /// state as they are.
    /// </summary>
    public void showBonus(bool p_isThrill, int p_depth = 0)
    {
        if (symbolId == 12)
        {
            {
                tDepth = p_depth * 1.2f;

                if (aniObj)
                    Destroy(aniObj.gameObject);

                aniObj = rillLine.makeRillMarkEff(symbolId);
                aniObj.parent = myTransform;
                aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);

                aniObj.localScale = Vector3.one;

                spr.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same as showBonus but for id 10.
    /// </summary>
    public void showJackpot(bool p_isThrill, int p_depth = 0)
    {
        if (symbolId == 10)
        {
            {
                tDepth = p_depth * 1.2f;

                if (aniObj)
                    Destroy(aniObj.gameObject);

                aniObj = rillLine.makeRillMarkEff(symbolId);
                aniObj.parent = myTransform;
                aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);

                aniObj.localScale = Vector3.one;

                spr.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With the default -1 any cell resets; otherwise only a cell whose id equals p_symbol does.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        if (p_symbol != -1 && p_symbol != symbolId)
            return;

        // Cancels pending showMarkPro scale steps, scaleDownDone and the showTOTHouse sequence
        // before the state is restored.
        StopAllCoroutines();
        spr.SetActive(true);
        spr.transform.localPosition = Vector3.zero;
        spr.transform.localScale = Vector3.one;

		if (wildMark != null) {
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}

        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        if (centralAniObj)
            Destroy(centralAniObj.gameObject);

        // Destroy takes effect at frame end, so clearing the field now lets the != null guards in
        // the central routines build a new effect in the same frame.
        centralAniObj = null;

        if (centralAniWildObj)
            Destroy(centralAniWildObj.gameObject);

        centralAniWildObj = null;

    }

    /// <summary>
    /// Removes only the central play effect; aniWildNumObj still points at the same object until it
    /// is reassigned.
    /// </summary>
    public void DestroyScatterWildAni()
    {
        if (centralAniObj != null)
        {
            Destroy(centralAniObj.gameObject);
            centralAniObj = null;
        }
    }   


    /// <summary>
    /// Hides the in-box animation and returns the wild mark to z -0.001, just in front of the
    /// sprite, undoing changeVariableMark's depth.
    /// </summary>
    public void hideWildBoxAniMark()
    {
        if(wildInBoxAni != null)
             wildInBoxAni.SetActive(false);

        if (wildMark != null)
            wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
    }


    /// <summary>
    /// Turns the wild mark off but keeps its position and scale.
    /// </summary>
    public void hideWildMark()
    {
        if (wildMark != null)
            wildMark.SetActive(false);
    }

    /// <summary>
    /// Reverses showTOTHouse; if that never ran, firParent is null and the cell moves to the scene
    /// root at fireSymbolPos (zero).
    /// </summary>
    public void resetLocale()
    {
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;
    }

    /// <summary>
    /// Brings the sprite back and drops the box and mark effect; with p_isAni it shrinks from
    /// scaleValue to 1 over 0.2 s, otherwise it snaps.
    /// </summary>
    public void scaleDown(bool p_isAni)
    {
        spr.SetActive(true);
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);


        spr.transform.localPosition = Vector3.zero;

        if (p_isAni)
        {
            HotweenAnimation.ScaleFromTo(spr.transform, (Vector3.one * scaleValue), Vector3.one, 0f, 0.2f, Holoville.HOTween.EaseType.Linear);
            HotweenAnimation.ScaleFromTo(wildMark.transform, (Vector3.one * scaleValue), Vector3.one, 0f, 0.2f, Holoville.HOTween.EaseType.Linear);
            // Stopping by name restarts the timer, so repeated calls hide wildInBoxAni only once,
            // 0.2 s after the last shrink starts.
            StopCoroutine("scaleDownDone");
            StartCoroutine("scaleDownDone");
        }
        else
        {
            spr.transform.localScale = Vector3.one;
            wildMark.transform.localScale = Vector3.one;
            wildInBoxAni.SetActive(false);
        }

    }

    /// <summary>
    /// Waits the 0.2 s shrink, then hides the in-box animation.
    /// </summary>
    IEnumerator scaleDownDone()
    {
        yield return new WaitForSeconds(0.2f);
        wildInBoxAni.SetActive(false);
    }
    public void playSymbolSound(int p_symbolId)
    {
    }

    //중앙심볼은 가운데가 빈다.. 그럴때 심볼을 바꿔준다.
    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        // Records the row first because the branches below depend on it.
        viewLineIndex = p_viewLine;

        JBCSymbolType tcentralType = JBCSymbolType.NONE;
        tcentralType = getSymbolCenType();

        // TOP at row 0: the cells at name-1 and name-2 get random ordinary ids.
        if (tcentralType == JBCSymbolType.TOP)
        {
            if (viewLineIndex == 0)
            {
                JBSymbol ttopSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();
                // Random.Range with ints excludes the upper bound, so ids 0–6.
                ttopSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));

                ttopSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<JBSymbol>();
                ttopSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tcentralType == JBCSymbolType.MIDDLE)
        {
            // MIDDLE at row 0 changes name-1; at row 2 it changes name+1.
            if (viewLineIndex == 0)
            {
                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 2)
            {
                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tcentralType == JBCSymbolType.BOTTOM)
        {
            // BOTTOM at row 2: the cells at name+1 and name+2 get random ids 0–6.
            if (viewLineIndex == 2)
            {
                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));

                tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
    }


    /// <summary>
    /// Fills in the other cells of the three-cell symbol so that ids increase by one per name: at
    /// row 2 a 16 writes 17 and 18 at name+1 and name+2, and at row 0 an 18 writes 17 and 16 at
    /// name-1 and name-2.
    /// </summary>
    public void changeSymbolToUnVeiw()
    {
        JBCSymbolType tcentralType = JBCSymbolType.NONE;

        if (viewLineIndex == 2)
        {
            // Fills cached references if Awake has not run yet, taking rillLine from the parent's
            // component.
            if (myTransform == null)
                myTransform = transform;

            if (rillLine == null)
                rillLine = myTransform.parent.GetComponent<JBRillLine>();


            tcentralType = getSymbolCenType();

            // MIDDLE at row 2 sets only name+1 to 18.
            if (tcentralType == JBCSymbolType.MIDDLE)
            {

                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId + 1);
            }
            else if (tcentralType == JBCSymbolType.BOTTOM)
            {
                // BOTTOM at row 2 sets name+1 to 17 and name+2 to 18.
                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId + 1);


                tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId + 2);
            }
        }
        else if (viewLineIndex == 0)
        {
            if (myTransform == null)
                myTransform = transform;

            if (rillLine == null)
                rillLine = myTransform.parent.GetComponent<JBRillLine>();


            tcentralType = getSymbolCenType();
            // TOP at row 0 sets name-1 to 17 and name-2 to 16; MIDDLE sets only name-1 to 16.
            if (tcentralType == JBCSymbolType.TOP)
            {

                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId - 1);


                tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId - 2);
            }
            else if (tcentralType == JBCSymbolType.MIDDLE)
            {
                JBSymbol tbottomSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<JBSymbol>();
                tbottomSymbolObj.changeSpr(symbolId - 1);
            }
        }
    }

    /// <summary>
    /// Sets the id, hides any wild mark and swaps the sprite; ids outside 0–18 throw when the name
    /// table is indexed.
    /// </summary>
    public void changeSpr(int p_symbolId)
    {
        symbolId = p_symbolId;

        if(wildMark != null)
             wildMark.SetActive(false);

        tk2dSprite mySpr = spr.GetComponent<tk2dSprite>();

        // Ids 0–4 come from collection 0 and ids 5–18 from collection 1, matching the split in
        // symbolSprNames.
        if (p_symbolId < 5)
        {
            mySpr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        }
        else
        {
            mySpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
    }

    /// <summary>
    /// Switches between blurred and normal images for the current symbolId; both arrays share
    /// indices, so the id must be 0–18.
    /// </summary>
    public void setBlurSpr(bool p_isBlur)
    {
        tk2dSprite mySpr = spr.GetComponent<tk2dSprite>();
        if (p_isBlur)
        {
            // Scale 4 for the blurred image and 1 for the normal one; SetSprite by name looks only
            // in the collection the sprite already uses.
            mySpr.transform.localScale = Vector3.one * 4;
            mySpr.SetSprite(symbolBlurSprNames[symbolId]);
            Debug.Log("setBlurSpr" + symbolId);
        }
        else
        {
            mySpr.transform.localScale = Vector3.one;
            mySpr.SetSprite(symbolSprNames[symbolId]);
        }
    }

}
