/*
 * Reels spin on startRoll, and setResult then hands them the server's symbols and tension data
 * after a short wait. Two coroutines then poll every frame: checkRollEnd waits for every reel's
 * isRollEnd, and countAddedScatter tallies scatters on the reels that have stopped. Once all reels
 * have stopped, a win goes through the pay-line preview and then the payout in spinEndInterval;
 * with no win the spin ends at once. gainMoney and payLineResult are filled only by
 * setResultInterval and read by the later steps, so the pay-line coroutines depend on a result
 * having been set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the five reels of the Kitties machine: it hands them the server result, counts the
/// scatters that have landed, waits for every reel to stop, shows the marks and pay lines and pays out.
/// </summary>
public class KittiesRillManager : MonoBehaviour
{
    public Transform symbolPre;
    /// <summary>
    /// Indexed by mark id in getSymbolMark, and also handed whole to every reel in initRillLine.
    /// </summary>
    public Transform[] symbolMarkPre;
    public Transform paylineTran;
    public Transform paylinePre;
    public KittiesRillLine[] rillLines;

    /// <summary>
    /// Static, so one value is shared by every instance; setResultInterval sets it back to 0 for
    /// each result.
    /// </summary>
    public static int jackpotCnt = 0;
    /// <summary>
    /// Set to 0 at each normal-spin result and to -1 in a free spin.
    /// </summary>
    public static int wildRillStopCnt = 0;

    public bool bFreespinCheck;
    /// <summary>
    /// Rewritten each frame by countAddedScatter from the stopped reels only, unlike scatterCnt,
    /// which counts the whole result at once.
    /// </summary>
    public int addedScatterCnt = 0;
    int scatterCnt = 0;

    // Scatters in the whole result of the current spin.
    public int GetScatterCnt
    {
        get { return scatterCnt; }
    }

    KittiesSlotManager slotManager;
    KittiesSlotObjManager objManager;
    /// <summary>
    /// Copied from the packet; checkRollEnd branches on it being above 0, and spinEndInterval
    /// zeroes it after paying.
    /// </summary>
    long gainMoney = 0;
    /// <summary>
    /// One entry per pay line; an entry above 0 marks that line's index as a winner to draw.
    /// </summary>
    byte[] payLineResult;
    /// <summary>
    /// Set true only when spinEndInterval was started through skip.
    /// </summary>
    bool isAniSkip;

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<KittiesSlotManager>();
        objManager = FindObjectOfType<KittiesSlotObjManager>();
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
            // The strips start with the plain symbols, those below the wilds.
            rillLines[i].initLine(symbolPre, SymbolData.DRAGONWILD);
        }
    }

    /// <summary>
    /// Any eSpin value other than Normal counts as a free spin.
    /// </summary>
    bool isFreeSpin()
    {
        return slotManager._espin != KittiesSlotManager.eSpin.Normal;
    }

    /// <summary>
    /// p_id must be a valid index into symbolMarkPre; the clone is created unparented and belongs
    /// to the caller.
    /// </summary>
    public Transform getSymbolMark(int p_id)
    {
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    /// <summary>
    /// StopCoroutine with a name only stops coroutines started through the string overload, which
    /// is how showPayLinePerInterval and spinEndInterval are started.
    /// </summary>
    public void startRoll()
    {
        StopCoroutine("showPayLinePerInterval");
        hideAllPayline();
        StopCoroutine("spinEndInterval");
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
            rillLines[i].hideMark();
            // Each reel starts 0.04 s after the one on its left and spins 0.1 s longer.
            rillLines[i].spinDelayTime = 0.04f * i;
            // E.g. reel 4 (i = 4) waits 0.16 s and spins 1.4 s.
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void setResult(MPSC_SL87_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    /// <summary>
    /// The counters are reset before the wait so that nothing from the previous spin is read during
    /// the wind-up.
    /// </summary>
    IEnumerator setResultInterval(MPSC_SL87_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        // Wild counting is off (-1) outside a normal spin.
        wildRillStopCnt = isFreeSpin() ? -1 : 0;
        isAniSkip = false;
        scatterCnt = 0;
        addedScatterCnt = 0;
        // The wait is just longer than the reels' 0.2 s wind-up.
        yield return new WaitForSeconds(0.21f);

        gainMoney = pck.n64GainMoney;
        payLineResult = pck.bPayLine_Result;
        // Runs alongside the reels until they have all stopped, so later reels can see the running
        // count.
        StartCoroutine(countAddedScatter());

        float[] thrillTime = new float[rillLines.Length];
        for (int i = 0; i < rillLines.Length; i++)
        {
            // i indexes reels and j indexes rows, so each packet array must have at least
            // rillLines.Length reels, and the marked and tension arrays must share the shape of
            // bSymbols.
            int rowCnt = pck.bSymbols.GetLength(1);
            byte[] resultData = new byte[rowCnt];
            byte[] markData = new byte[rowCnt];
            byte[] tensionData = new byte[rowCnt];
            for (int j = 0; j < rowCnt; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];
                tensionData[j] = pck.bTensionSymbols[i, j];
                if (resultData[j] == SymbolData.T_SCATTER)
                    scatterCnt++;
            }
            // A tension line lengthens this reel and every later one by 1.5 s.
            if (pck.bTensionLine[i] > 0)
            {
                // E.g. tension on reels 1 and 3 gives thrillTime = [0, 1.5, 1.5, 3.0, 3.0].
                for (int k = i; k < thrillTime.Length; k++)
                    thrillTime[k] += 1.5f;
                rillLines[i].isThrillBoxShow = true;
            }
            // thrillTime[i] is already final here, because later reels only add to their own index
            // and those after it.
            rillLines[i].setResult(resultData, markData, thrillTime[i], tensionData, pck.bTensionLine[i]);
        }

        StartCoroutine(checkRollEnd());
        // The stop button appears only once every reel holds its result.
        slotManager.stopBt.SetActive(true);
    }

    IEnumerator checkRollEnd()
    {
        // The loop waits one frame at a time with no time limit, so a reel that never sets
        // isRollEnd keeps this coroutine waiting.
        while (true)
        {
            bool isAllLineStop = true;
            foreach (KittiesRillLine slr in rillLines)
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
        // A short pause after the last reel stops, before any win is shown.
        yield return new WaitForSeconds(0.5f);
        slotManager.stopBt.SetActive(false);

        if (gainMoney > 0)
        {
            objManager.setSpinBt(4);
            slotManager.skipBt.SetActive(true);
            // Started by name so that skip can stop it.
            StartCoroutine("showPayLineInterval");
        }
        else
        {
            showScatterSpin();
        }
    }

    /// <summary>
    /// All marks play once and all winning lines show together for 1.5 s before the payout runs
    /// without the skip flag.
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
    /// Cuts the preview short and restarts the payout with looping marks.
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

        // When a big win is reported, the coin count-up and its 2 s wait are left out.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            slotManager.showCointEffect(gainMoney);
            slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }
        // Zeroed on both branches, so the next check in checkRollEnd starts from 0.
        gainMoney = 0;
        // The line cycling keeps running until the next startRoll stops it.
        showPayLinePer();
        showScatterSpin();
    }

    /// <summary>
    /// Stopping first means at most one pending spin end is queued.
    /// </summary>
    public void showScatterSpin()
    {
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    IEnumerator showScatterIntervalSpinEnd()
    {
        // One frame passes before onSpinEnd is called.
        yield return 0;
        slotManager.onSpinEnd();
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    // The reels stop 0.1 s apart, from left to right.
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// p_line caps the reels counted from the left: e.g. 3 marks reels 0 to 2, and a value above
    /// the reel count is clipped.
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

    /// <summary>
    /// Passing T_BONUS hides only those marks and leaves the other marks in place.
    /// </summary>
    void hideJackpotMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(SymbolData.T_BONUS);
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

    // The reels that held a wild when the re-spin was won turn wholly wild and stay so.
    public void changeRespinMode()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            // The break makes changeObjToWild run at most once per reel, however many wilds that
            // reel holds.
            for (int j = 0; j < rillLines[i].resultSymbols.Length; j++)
            {
                if (rillLines[i].resultSymbols[j] == SymbolData.DRAGONWILD)
                {
                    rillLines[i].changeObjToWild();
                    break;
                }
            }
        }
    }

    public void hideScatterMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(SymbolData.T_SCATTER);
        }
    }

    // Counts the scatters on the reels that have stopped so far, for the later reels' checks.
    IEnumerator countAddedScatter()
    {
        // cnt is rebuilt from zero each frame, so no scatter is counted twice.
        while (true)
        {
            int cnt = 0;
            bool isAllStop = true;
            for (int i = 0; i < rillLines.Length; i++)
            {
                if (!rillLines[i].isRollEnd)
                {
                    isAllStop = false;
                    // continue, not break, so reels further right that have already stopped are
                    // still counted.
                    continue;
                }
                for (int j = 0; j < rillLines[i].resultSymbols.Length; j++)
                {
                    if (rillLines[i].resultSymbols[j] == SymbolData.T_SCATTER)
                        cnt++;
                }
            }
            addedScatterCnt = cnt;
            if (isAllStop)
                yield break;
            yield return 0;
        }
    }

    void showAllPayLine()
    {
        // The index i doubles as the pay-line id given to makePayline.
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
            // Without this yield, a result with no winning line would loop forever without ever
            // giving up the frame.
            yield return 0;
        }
    }

    /// <summary>
    /// A new line is built each time; hideAllPayline clears them by removing paylineTran's
    /// children.
    /// </summary>
    GameObject makePayline(int p_lineId)
    {
        GameObject lineObj = ((Transform)Instantiate(paylinePre)).gameObject;
        lineObj.transform.parent = paylineTran;
        // Position and scale are reset so the line sits at the container's origin, whatever the
        // prefab carries.
        lineObj.transform.localPosition = Vector3.zero;
        lineObj.transform.localScale = Vector3.one;
        lineObj.GetComponent<KittiesPayLine>().payLineId = p_lineId;
        return lineObj;
    }

    public void hideAllPayline()
    {
        N_Utils.removeAllChild(paylineTran);
    }
}
