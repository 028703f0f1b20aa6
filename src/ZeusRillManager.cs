/*
 * Takes a spin result from the server and runs the Zeus reels from the spin to the end of the
 * spin. setResult waits out the wind-up, splits the result into one column per reel with its stop
 * delay, and notes any thunder symbol and a five of a kind. checkRollEnd then polls until every
 * reel has stopped, plays the thunder change, and goes either through showMarkInterval and
 * spinEndInterval to the payout or straight to showScatterSpin. That last step opens the bonus
 * game when isBonusGame is set, and otherwise tells the slot manager the spin ended. gainMoney,
 * isAniSkip and resultInfoPck carry state between these coroutines, and skip can replace the
 * running mark or end coroutine at any time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the five reels of the Zeus machine: it hands them the server result, waits for every
/// reel to stop, runs the thunder change, the marks and the payout, then the bonus pick.
/// </summary>
public class ZeusRillManager : MonoBehaviour
{
    public Transform symbolPre;
    /// <summary>
    /// Indexed by mark id in getSymbolMark, so an id past its length throws.
    /// </summary>
    public Transform[] symbolMarkPre;
    public ZeusRillLine[] rillLines;
    public GameObject blackBg;

    // The reels count symbol 11 as the jackpot symbol (ZeusRillLine.addFindBonusCnt).
    const int JACKPOT_SYMBOL = 11;

    /// <summary>
    /// Static, so every instance shares them; setResultInterval resets both at each result.
    /// </summary>
    public static int jackpotCnt = 0;
    public static int wildRillStopCnt = 0;

    public int addedScatterCnt = 0;
    /// <summary>
    /// Read and cleared in showScatterIntervalSpinEnd, where it becomes isBonusActived.
    /// </summary>
    public bool isBonusGame;
    public bool isBonusActived;
    /// <summary>
    /// True only when money was won and every reel has a cell with the NORMAL mark bit: with five
    /// reels and five marked reels it is true, with four it is false.
    /// </summary>
    public bool isFiveOfAKind;
    /// <summary>
    /// Kept so findThunderSymbol can find the thunder cell after the reels stop.
    /// </summary>
    public MPSC_SL86_RESULT_INFO resultInfoPck;

    ZeusSlotManager slotManager;
    ZeusSlotObjManager objManager;
    ZeusThunderManager thunderManager;
    long gainMoney = 0;
    bool isThunder;
    bool isAniSkip;

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<ZeusSlotManager>();
        objManager = FindObjectOfType<ZeusSlotObjManager>();
        thunderManager = FindObjectOfType<ZeusThunderManager>();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].rillManager = this;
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
            rillLines[i].rillMarkEffPre = symbolMarkPre;
            rillLines[i].initLine(symbolPre, (int)ME_SL86_SPECIAL_SYMBOL.SCATTER + 1);
        }
    }

    public bool FreespinCheck()
    {
        return slotManager._espin == ZeusSlotManager.eSpin.FreeSpin;
    }

    public Transform getSymbolMark(int p_id)
    {
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    public void SetBlackBG(bool p_isShow)
    {
        blackBg.SetActive(p_isShow);
    }

    public void startRoll()
    {
        // StopCoroutine by name stops only coroutines started by name, so these two must keep
        // being started with a string.
        StopCoroutine("spinEndInterval");
        StopCoroutine("showMarkInterval");
        hideAllMark();
        hideAllThrillBox();
        // The five-of-a-kind banner of the previous spin is cleared before the reels move.
        isFiveOfAKind = false;
        objManager.fiveOfAKindObj.SetActive(false);

        for (int i = 0; i < rillLines.Length; i++)
        {
            // Each reel starts 0.04 s after the one on its left and spins 0.1 s longer.
            rillLines[i].spinDelayTime = 0.04f * i;
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void changeRespinMode()
    {
        SetBlackBG(true);
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showStickyMark();
        }
    }

    public void setResult(MPSC_SL86_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    IEnumerator setResultInterval(MPSC_SL86_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        // Wild counting is off during free spins, where every wild is already marked.
        wildRillStopCnt = FreespinCheck() ? -1 : 0;
        addedScatterCnt = 0;
        isThunder = false;
        isAniSkip = false;
        // The wait is just longer than the reels' 0.2 s wind-up.
        yield return new WaitForSeconds(0.21f);

        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;

        // Example: a tension line on reel 2 gives delays 0, 0, 1.5, 1.5, 1.5, and a second one on
        // reel 3 makes them 0, 0, 1.5, 3, 3.
        float[] thrillTime = new float[rillLines.Length];
        int markedLineCnt = 0;
        for (int i = 0; i < rillLines.Length; i++)
        {
            // bSymbols is read as [reel, row]; the mark and tension arrays are read with the same
            // indexes, so they need at least as many rows.
            int rowCnt = pck.bSymbols.GetLength(1);
            byte[] resultData = new byte[rowCnt];
            byte[] markData = new byte[rowCnt];
            byte[] tensionData = new byte[rowCnt];
            bool isMarked = false;
            for (int j = 0; j < rowCnt; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];
                tensionData[j] = pck.bTensionSymbols[i, j];
                // One thunder cell anywhere in the result is enough to run the thunder change.
                if (resultData[j] == (byte)ME_SL86_SPECIAL_SYMBOL.THUNDER)
                    isThunder = true;
                if ((markData[j] & (byte)ME_SL86_MARK.NORMAL) > 0)
                    isMarked = true;
            }
            if (isMarked)
                markedLineCnt++;

            // A tension line lengthens this reel and every reel after it by 1.5 s.
            if (pck.bTensionLine[i] > 0)
            {
                for (int k = i; k < thrillTime.Length; k++)
                    thrillTime[k] += 1.5f;
                rillLines[i].isThrillBoxShow = true;
            }
            rillLines[i].setResult(resultData, markData, thrillTime[i], tensionData, pck.bTensionLine[i]);
        }
        isFiveOfAKind = gainMoney > 0 && markedLineCnt == rillLines.Length;

        // The roll-end watch and the stop button start only after every reel has its result.
        StartCoroutine(checkRollEnd());
        slotManager.stopBt.SetActive(true);
    }

    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach (ZeusRillLine slr in rillLines)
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
        // The 0.5 s pause comes after the last reel stops and before the stop button goes away.
        yield return new WaitForSeconds(0.5f);
        slotManager.stopBt.SetActive(false);

        // The coroutine stays here until the callback passes true; a null manager or no thunder
        // cell skips the step.
        if (isThunder && thunderManager != null)
        {
            Transform thunderTran = findThunderSymbol();
            if (thunderTran != null)
            {
                bool isThunderEnd = false;
                thunderManager.StartThunderEffect(delegate(bool p_isEnd) { isThunderEnd = p_isEnd; }, this, thunderTran);
                while (!isThunderEnd)
                    yield return 0;
            }
        }

        // Without a win no marks are shown and the spin goes straight to its end.
        if (gainMoney > 0)
        {
            objManager.setSpinBt(4);
            slotManager.skipBt.SetActive(true);
            StartCoroutine("showMarkInterval");
        }
        else
        {
            showScatterSpin();
        }
    }

    Transform findThunderSymbol()
    {
        // The scan runs reel by reel and, in each reel, from row 0 down, returning the first
        // thunder cell found.
        for (int x = 0; x < rillLines.Length; x++)
        {
            for (int y = 0; y < resultInfoPck.bSymbols.GetLength(1); y++)
            {
                if (resultInfoPck.bSymbols[x, y] == (byte)ME_SL86_SPECIAL_SYMBOL.THUNDER)
                    return rillLines[x].GetShowMark(y).transform;
            }
        }
        return null;
    }

    IEnumerator showMarkInterval()
    {
        hideAllMark();
        showAllMark(false);
        // A five of a kind holds its banner for 2 s before the payout step.
        if (isFiveOfAKind)
        {
            objManager.fiveOfAKindObj.SetActive(true);
            yield return new WaitForSeconds(2.0f);
        }
        StartCoroutine("spinEndInterval", false);
    }

    public void skip()
    {
        StopCoroutine("showMarkInterval");
        StopCoroutine("spinEndInterval");
        // Restarting spinEndInterval with true shows the looping marks at once instead of after
        // the 1.5 s wait.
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
        else
        {
            yield return new WaitForSeconds(1.5f);
        }
        objManager.setSpinBt(3);
        slotManager.skipBt.SetActive(false);
        slotManager.stopBt.SetActive(false);
        objManager.fiveOfAKindObj.SetActive(false);

        // When a big win is in progress, the coin effect, the label tween and the 2 s wait are
        // skipped, and gainMoney is still zeroed.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            slotManager.showCointEffect(gainMoney);
            slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }
        gainMoney = 0;
        showScatterSpin();
    }

    public void showScatterSpin()
    {
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    IEnumerator showScatterIntervalSpinEnd()
    {
        // The flag is cleared before the wait, so a repeated call starts the bonus only once.
        if (isBonusGame)
        {
            isBonusGame = false;
            isBonusActived = true;
            hideAllMark();
            // The wait is 1 s after a skip and 2 s otherwise.
            yield return new WaitForSeconds(isAniSkip ? 1.0f : 2.0f);
            // Asks the server for the bonus state; the bonus game waits for the answer before its
            // buttons take touches.
            MPCS_EMPTY checkPck = new MPCS_EMPTY();
            checkPck.HWord = FPPacketSL86.HPD_SL86;
            checkPck.LWord = FPPacketSL86.MPCS_SL86_BONUS_CHECK_REQ_TAG;
            slotManager.addSendPackQueue(checkPck);
            slotManager.bonusGame.gameObject.SetActive(true);
            StartCoroutine(slotManager.bonusGame.SetEnable());
        }
        else
        {
            slotManager.onSpinEnd();
        }
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    /// <summary>
    /// The reels stop 0.1 s apart, from left to right.
    /// </summary>
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void showAllTensionMarkToLine(int p_line, byte p_lineTensionMark)
    {
        // Covers the first p_line reels from the left, capped at the reel count: p_line 3 gives
        // reels 0, 1 and 2.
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
            // Passes the jackpot symbol id, where hideAllMark passes -1.
            rillLines[i].hideMark(JACKPOT_SYMBOL);
        }
    }

    void hideDragonWildMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideWildBoxAniMark();
        }
    }

    public void hideScatterMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].HideScatterMark();
        }
    }

    public void hideAllMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(-1);
        }
    }

    public void hideAllThrillBox()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
        }
    }

    void showAllMark(bool p_isLoopAni)
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            // The flag chooses looping mark animations; spinEndInterval passes true after a skip,
            // and showMarkInterval passes false.
            rillLines[i].showMark(p_isLoopAni);
        }
    }
}
