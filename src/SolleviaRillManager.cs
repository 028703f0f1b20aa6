/*
 * The reels are driven in one fixed order each round. startRoll spins the reels with staggered
 * times. setResult hands each reel its column of symbols, marks and tension, then checkRollEnd
 * polls each frame until every reel reports isRollEnd. A winning round goes through
 * showPayLineInterval and spinEndInterval to showScatterIntervalSpinEnd, and a round with no win
 * goes straight there. That last step either opens the bonus game or hands the round back to
 * slotManager.onSpinEnd. The per-round values gainMoney, payLineResult, isBonusGame and isAniSkip
 * are set by the result and read by the later steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the five reels of the Sollevia machine: it hands them the server result, holds the wild
/// columns during a re-spin, waits for every reel to stop, shows the marks and pay lines, pays out,
/// then starts the bonus wheel when one was won.
/// </summary>
public class SolleviaRillManager : MonoBehaviour
{
    // Symbol ids of the reels (SolleviaSymbol.symbolSprNames): 9 jackpot, 10 bonus, 11 to 13 the
    // wilds, then the three-cell pictures of the three big wilds.
    public enum SYMBOL_RILL
    {
        SCATTER = (int)ME_SL89_SPECIAL_SYMBOL.BONUS,
        WILD = (int)ME_SL89_SPECIAL_SYMBOL.WILD,
        /// <summary>
        /// WILD_DRAGON and WILD_TIGER take the next two numbers after WILD by implicit enum
        /// numbering.
        /// </summary>
        WILD_DRAGON,
        WILD_TIGER,
        FAKE_WILD_1 = 13,
        FAKE_WILD_2 = 16,
        FAKE_WILD_3 = 19,
    }

    // Indexes into the scene's sound player list.
    public enum SND
    {
        /// <summary>
        /// Members without a value count on from the one before: RILL_FAST_STOP is 2 and
        /// BONUS_3_LIGHT_OFF is 6. 7 is skipped, so WILD_FX_OFF is 9 and BIG_WILD_EXPLOSION is 10.
        /// </summary>
        RILL_STOP = 1,
        RILL_FAST_STOP,
        WILD_2_LIGHT_OFF,
        WILD_3_LIGHT_OFF,
        BONUS_1_LIGHT_OFF,
        BONUS_3_LIGHT_OFF,
        WILD_FX_LOOP = 8,
        WILD_FX_OFF,
        BIG_WILD_EXPLOSION,
    }

    // The three columns that turn wild in a three-line re-spin.
    public enum RILL_TYPE
    {
        /// <summary>
        /// These are reel indexes: isHeldLine holds reels 1 to 3 in a three-line re-spin and only
        /// reel 2 (CHANGE_WILD_2) in a one-line re-spin.
        /// </summary>
        CHANGE_WILD_1 = 1,
        CHANGE_WILD_2,
        CHANGE_WILD_3,
    }

    public enum ANI
    {
        /// <summary>
        /// initRillLine passes this value to each reel's initLine.
        /// </summary>
        DRAGON_BALL = 9,
    }

    public Transform symbolPre;
    public Transform[] symbolMarkPre;
    public Transform paylineTran;
    public Transform paylinePre;
    public SolleviaRillLine[] rillLines;

    public Spine.Unity.SkeletonAnimation skaBoomAni;
    public Spine.Unity.SkeletonAnimation ska3BoxBoomAni;
    public Spine.Unity.SkeletonAnimation ska3WinAni;
    public Spine.Unity.SkeletonAnimation ska9BoxBoomAni;
    public Spine.Unity.SkeletonAnimation ska9BoxBoomAni_2;

    /// <summary>
    /// These are static, and setResultInterval resets both at the start of every result: jackpotCnt
    /// to 0, and wildRillStopCnt to 0 on a normal spin or -1 on any other spin.
    /// </summary>
    public static int jackpotCnt = 0;
    public static int wildRillStopCnt = 0;

    /// <summary>
    /// setResultInterval zeroes these counters and clears isUseFakeRill at the start of each
    /// result.
    /// </summary>
    public int addedScatterCnt = 0;
    public int addedWildCnt = 0;
    public bool isUseFakeRill;
    /// <summary>
    /// isBonusGame is set by a result with bBonus &gt; 0 and is not cleared by the next result;
    /// showScatterIntervalSpinEnd clears it and sets isBonusActived in its place.
    /// </summary>
    public bool isBonusGame;
    public bool isBonusActived;
    /// <summary>
    /// Only read while slotManager._espin is ReSpin; outside a re-spin no reel is held, whatever
    /// this holds.
    /// </summary>
    public ME_SL89_RESPIN_TYPE ReSpinType = ME_SL89_RESPIN_TYPE.NONE;

    [HideInInspector]
    public SolleviaSlotManager slotManager;
    SolleviaSlotObjManager objManager;
    /// <summary>
    /// This is the round's win. A value above 0 sends checkRollEnd down the pay-line path, and
    /// spinEndInterval zeroes it once paid.
    /// </summary>
    long gainMoney = 0;
    /// <summary>
    /// One byte per pay line, where nonzero means that line won; it drives both the all-lines
    /// display and the per-line loop.
    /// </summary>
    byte[] payLineResult;
    /// <summary>
    /// This is true only when the pay step was reached through skip(); it halves the wait before
    /// the bonus wheel, from 2 s to 1 s.
    /// </summary>
    bool isAniSkip;

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<SolleviaSlotManager>();
        objManager = FindObjectOfType<SolleviaSlotObjManager>();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].rillManager = this;
            // The index is the reel's place in the array, the same index that isHeldLine and the
            // thrillTime array use.
            rillLines[i].rillLineIndex = i;
        }
    }

    void Start()
    {
        initRillLine();
    }

    void initRillLine()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            // Every reel gets a reference to the same prefab array, not a copy.
            rillLines[i].rillMarkEffPre = symbolMarkPre;
            // Only the plain symbols (0 to 8) fill the strips at start.
            rillLines[i].initLine(symbolPre, (int)ANI.DRAGON_BALL);
        }
    }

    public Transform getSymbolMark(int p_id)
    {
        // Returns a new instance of the mark prefab for p_id; an id outside symbolMarkPre throws.
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    /// <summary>
    /// Example: in a THREE_LINE re-spin, reels 1, 2 and 3 are held and only 0 and 4 spin; on a
    /// Normal spin nothing is held.
    /// </summary>
    bool isHeldLine(int p_index)
    {
        if (slotManager._espin != SolleviaSlotManager.eSpin.ReSpin)
            return false;
        if (ReSpinType == ME_SL89_RESPIN_TYPE.ONE_LINE)
            return p_index == (int)RILL_TYPE.CHANGE_WILD_2;
        if (ReSpinType == ME_SL89_RESPIN_TYPE.THREE_LINE)
            return p_index >= (int)RILL_TYPE.CHANGE_WILD_1 && p_index <= (int)RILL_TYPE.CHANGE_WILD_3;
        return false;
    }

    public void startRoll()
    {
        // These two are started by name, and StopCoroutine(string) only stops coroutines started
        // that way. Stopping them here ends the last round's looping line display and any pending
        // pay step before new lines could be drawn.
        StopCoroutine("showPayLinePerInterval");
        StopCoroutine("spinEndInterval");
        hideAllPayline();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
            // The wild columns of a re-spin stay where they are.
            if (isHeldLine(i))
                continue;
            rillLines[i].hideMark();
            // Example: reel 0 starts at once and spins 1.0 s, while reel 4 starts 0.16 s later and
            // spins 1.4 s, so the reels stop from left to right.
            rillLines[i].spinDelayTime = 0.04f * i;
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void changeRespinMode()
    {
        hideAllPayline();
        for (int i = 0; i < rillLines.Length; i++)
        {
            // Every reel is asked, including held ones; each reel's changeObjToWild decides what
            // it turns.
            rillLines[i].changeObjToWild();
        }
    }

    public void setResult(MPSC_SL89_RESULT_INFO pck)
    {
        // Started by reference rather than by name, so none of the name-based StopCoroutine calls
        // in this class reach it.
        StartCoroutine(setResultInterval(pck));
    }

    IEnumerator setResultInterval(MPSC_SL89_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        wildRillStopCnt = slotManager._espin == SolleviaSlotManager.eSpin.Normal ? 0 : -1;
        addedScatterCnt = 0;
        addedWildCnt = 0;
        isUseFakeRill = false;
        isAniSkip = false;
        // The reels keep spinning at least 0.21 s before the result is handed to them.
        yield return new WaitForSeconds(0.21f);

        gainMoney = pck.n64GainMoney;
        payLineResult = pck.bPayLine_Result;
        if (pck.bBonus > 0)
            isBonusGame = true;

        // Extra spin time accumulates to the right. Example: tension on reels 1 and 3 gives [0,
        // 1.5, 1.5, 3, 3], so every reel after a tension line waits for it.
        float[] thrillTime = new float[rillLines.Length];
        for (int i = 0; i < rillLines.Length; i++)
        {
            // The row count comes from bSymbols. bMarkedSymbols and bTensionSymbols need at least
            // as many rows, and all three need a column per reel, or the copy throws.
            int rowCnt = pck.bSymbols.GetLength(1);
            byte[] resultData = new byte[rowCnt];
            byte[] markData = new byte[rowCnt];
            byte[] tensionData = new byte[rowCnt];
            for (int j = 0; j < rowCnt; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];
                tensionData[j] = pck.bTensionSymbols[i, j];
            }
            // A tension line lengthens this reel and every later one by 1.5 s.
            if (pck.bTensionLine[i] > 0 && !isHeldLine(i))
            {
                for (int k = i; k < thrillTime.Length; k++)
                    thrillTime[k] += 1.5f;
                rillLines[i].isThrillBoxShow = true;
            }
            rillLines[i].setResult(resultData, markData, thrillTime[i], tensionData, pck.bTensionLine[i]);
        }

        // The stop button is shown only after every reel has been given its result.
        StartCoroutine(checkRollEnd());
        slotManager.stopBt.SetActive(true);
    }

    IEnumerator checkRollEnd()
    {
        // The loop ends only once every reel reports isRollEnd, checking again each frame.
        while (true)
        {
            bool isAllLineStop = true;
            foreach (SolleviaRillLine slr in rillLines)
            {
                if (slr.isRollEnd == false)
                {
                    isAllLineStop = false;
                    break;
                }
            }
            if (isAllLineStop)
                break;
            yield return 0;
        }
        // There is a half-second pause after the last reel stops, before either the pay step or
        // the bonus step.
        yield return new WaitForSeconds(0.5f);
        slotManager.stopBt.SetActive(false);

        // The win path is started by name so skip() can cut it short; a round with no win goes
        // straight to the scatter and bonus step.
        if (gainMoney > 0)
        {
            objManager.setSpinBt(4);
            slotManager.skipBt.SetActive(true);
            StartCoroutine("showPayLineInterval");
        }
        else
        {
            showScatterSpin();
        }
    }

    /// <summary>
    /// Marks are shown without looping and every winning line at once for 1.5 s, then the pay step
    /// runs unskipped.
    /// </summary>
    IEnumerator showPayLineInterval()
    {
        hideAllMark();
        showAllMark(false);
        showAllPayLine();
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("spinEndInterval", false);
    }

    /// <summary>
    /// Restarting spinEndInterval with true replaces any unskipped pay step, so the marks loop and
    /// the bonus wait is shortened.
    /// </summary>
    public void skip()
    {
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        StartCoroutine("spinEndInterval", true);
    }

    IEnumerator spinEndInterval(bool p_isAniSkip)
    {
        isAniSkip = p_isAniSkip;
        if (p_isAniSkip)
        {
            hideAllMark();
            showAllMark(true);
        }
        objManager.setSpinBt(3);
        slotManager.skipBt.SetActive(false);
        slotManager.stopBt.SetActive(false);

        // When N_AchieveManager has a big win, the coin effect, the win label tween and the 2 s
        // wait are left out; gainMoney is still cleared below.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            slotManager.showCointEffect(gainMoney);
            slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }
        gainMoney = 0;
        // The per-line loop keeps running after this until startRoll or the bonus step stops it.
        showPayLinePer();
        showScatterSpin();
    }

    public void showScatterSpin()
    {
        // Restarting by name keeps a second call from running two bonus steps at once.
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    IEnumerator showScatterIntervalSpinEnd()
    {
        if (isBonusGame)
        {
            // Clearing the flag first means one bonus win opens the wheel only once.
            isBonusGame = false;
            isBonusActived = true;
            StopCoroutine("showPayLinePerInterval");
            hideAllPayline();
            for (int i = 0; i < rillLines.Length; i++)
            {
                rillLines[i].showAllBonusMark(true);
            }
            yield return new WaitForSeconds(isAniSkip ? 1.0f : 2.0f);
            // The bonus wheel waits for this request's answer (OnResBonusInfo) before it spins.
            MPCS_EMPTY infoReq = new MPCS_EMPTY();
            infoReq.HWord = FPPacketSL89.HPD_SL89;
            infoReq.LWord = FPPacketSL89.MPCS_SL89_BONUS_INFO_REQ_TAG;
            slotManager.addSendPackQueue(infoReq);
            hideAllMark();
            slotManager.bonusGame.gameObject.SetActive(true);
            slotManager.bonusGame.StartBonusGame();
        }
        else
        {
            // Without a bonus the round ends here and control passes back to the slot manager.
            slotManager.onSpinEnd();
        }
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    /// <summary>
    /// Each spinning reel is stopped 0.1 s after the one to its left; held reels are passed over
    /// with no wait.
    /// </summary>
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            if (isHeldLine(i))
                continue;
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// p_line is a count of leading reels: 3 marks reels 0 to 2, and values above the reel count
    /// are capped.
    /// </summary>
    public void showAllTensionMarkToLine(int p_line, byte p_lineTensionMark)
    {
        for (int i = 0; i < p_line && i < rillLines.Length; i++)
        {
            rillLines[i].showAllTensionMark(p_lineTensionMark);
        }
    }

    // Sent by the reels to their parent when enough jackpot symbols have landed.
    void showAllJackpotMarkToLine(int p_line)
    {
        for (int i = 0; i < p_line && i < rillLines.Length; i++)
        {
            rillLines[i].showAllJackpotMark2();
        }
    }

    void hideJackpotMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark((int)SYMBOL_RILL.WILD);
        }
    }

    void hideDragonWildMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideWildBoxAniMark();
        }
    }

    public void hideAllMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }
    }

    void showAllMark(bool p_isLoopAni)
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showMark(p_isLoopAni);
        }
    }

    /// <summary>
    /// Each call adds a new line object per winning line; they stay under paylineTran until
    /// hideAllPayline removes them.
    /// </summary>
    void showAllPayLine()
    {
        for (int i = 0; i < payLineResult.Length; i++)
        {
            if (payLineResult[i] > 0)
                makePayline(i).SendMessage("showArrAni");
        }
    }

    public void showPayLinePer()
    {
        StopCoroutine("showPayLinePerInterval");
        StartCoroutine("showPayLinePerInterval");
    }

    // Shows each winning line alone for 1.5 s, round and round, until the next spin stops it.
    IEnumerator showPayLinePerInterval()
    {
        // With no winning line the inner loop never waits, so the yield at the end keeps the loop
        // to one pass per frame.
        while (true)
        {
            for (int i = 0; i < payLineResult.Length; i++)
            {
                if (payLineResult[i] > 0)
                {
                    hideAllPayline();
                    makePayline(i).SendMessage("showArrAni");
                    yield return new WaitForSeconds(1.5f);
                }
            }
            yield return 0;
        }
    }

    GameObject makePayline(int p_lineId)
    {
        // The line is placed at the parent's origin with unit scale, and payLineId tells
        // SolleviaPayLine which line to draw.
        GameObject lineObj = ((Transform)Instantiate(paylinePre)).gameObject;
        lineObj.transform.parent = paylineTran;
        lineObj.transform.localPosition = Vector3.zero;
        lineObj.transform.localScale = Vector3.one;
        lineObj.GetComponent<SolleviaPayLine>().payLineId = p_lineId;
        return lineObj;
    }

    public void hideAllPayline()
    {
        // Removes every child of paylineTran, which is where makePayline puts each line it
        // creates.
        N_Utils.removeAllChild(paylineTran);
    }
}
