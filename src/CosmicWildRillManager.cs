/*
 * Runs one spin of the Cosmic Wild reels. startRoll spins them, and setResult waits 0.21 s before
 * building each reel's cells and marks from the server packet. The reel or reels past the packet's
 * symbol reels copy the last symbol reel, and a wild frame is chosen from the number of
 * multipliers. checkRollEnd waits for every reel to stop, then shows the marks and pay lines for
 * 1.5 s before paying out, or goes straight to the spin's end when nothing was won. resultInfoPck,
 * gainMoney and isAniSkip carry the spin from one step to the next, and skip jumps straight to the
 * payout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the three symbol reels and the wild reel (the last line) of the Cosmic Wild machine: it
/// hands them the server result, waits for every reel to stop, lets the wild reel show its
/// multiplier, shows the marks and pay lines, and pays out.
/// </summary>
public class CosmicWildRillManager : MonoBehaviour
{
    // The wild reel's pictures follow the plain symbols (CosmicWildSymbol.symbolSprNames).
    const int WILD_SYMBOL = 11;

    public Transform symbolPre;
    public Transform[] symbolMarkPre;
    public Transform paylineTran;
    public Transform paylinePre;
    public CosmicWildRillLine[] rillLines;
    public CosmicWildCharCon charCon;
    public Spine.Unity.SkeletonAnimation skaTotalWinAni;

    /// <summary>
    /// Static, so every instance shares it; setResultInterval sets it back to zero at each spin.
    /// </summary>
    public static int jackpotCnt = 0;
    /// <summary>
    /// setResultInterval starts it at -1 in a free spin and at 0 otherwise.
    /// </summary>
    public static int wildRillStopCnt = 0;

    public bool isBonusGame;
    public bool isBonusActived;
    // Tension of each reel in the current result; the wild reel has none.
    public byte[] arrTensionSymbol;

    CosmicWildSlotManager slotManager;
    CosmicWildSlotObjManager objManager;
    /// <summary>
    /// Stays null until the first result arrives; SetWildResultAni and the pay-line methods read it
    /// after that.
    /// </summary>
    MPSC_SL84_RESULT_INFO resultInfoPck;
    /// <summary>
    /// Taken from the packet and set back to zero once it has been paid out.
    /// </summary>
    long gainMoney = 0;
    /// <summary>
    /// Shortens the bonus wait in showScatterIntervalSpinEnd from 2 s to 1 s.
    /// </summary>
    bool isAniSkip;

    public int GetJackPotCnt
    {
        get { return jackpotCnt; }
    }

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<CosmicWildSlotManager>();
        objManager = FindObjectOfType<CosmicWildSlotObjManager>();
        arrTensionSymbol = new byte[rillLines.Length];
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
            rillLines[i].initLine(symbolPre, WILD_SYMBOL);
        }
    }

    public Transform getSymbolMark(int p_id)
    {
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    public void startRoll()
    {
        // The pay-line cycle loops forever, so it has to be stopped here; otherwise the last
        // spin's lines would keep being drawn over the new spin.
        StopCoroutine("showPayLinePerInterval");
        StopCoroutine("spinEndInterval");
        hideAllPayline();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
            rillLines[i].hideMark();
            // The start delays and spin times are staggered so the reels stop left to right. For
            // example, reel 0 starts at once and spins for 1.0 s, while reel 3 starts after 0.12 s
            // and spins for 1.3 s.
            rillLines[i].spinDelayTime = 0.04f * i;
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void setResult(MPSC_SL84_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    IEnumerator setResultInterval(MPSC_SL84_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        wildRillStopCnt = slotManager._espin == CosmicWildSlotManager.eSpin.FreeSpin ? -1 : 0;
        isAniSkip = false;
        yield return new WaitForSeconds(0.21f);

        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;

        // Dimension 0 is the symbol reel and dimension 1 is the cell within that reel.
        int symbolLineCnt = pck.bSymbols.GetLength(0);
        int cellCnt = pck.bSymbols.GetLength(1);
        // The win mark is on the middle cell of each reel.
        int centerCell = cellCnt / 2;
        float[] thrillTime = new float[rillLines.Length];
        for (int i = 0; i < rillLines.Length; i++)
        {
            byte[] resultData = new byte[cellCnt];
            byte[] markData = new byte[cellCnt];
            if (i < symbolLineCnt)
            {
                for (int j = 0; j < cellCnt; j++)
                    resultData[j] = pck.bSymbols[i, j];
                // Only the middle cell gets the packet's mark; every other cell of markData stays
                // 0.
                markData[centerCell] = pck.bMarkedSymbols[i];
                arrTensionSymbol[i] = pck.bTensionSymbols[i];
                if (pck.bTensionLine[i] > 0)
                {
                    // Each tension reel adds its delay to itself and to every reel after it. With
                    // tension on reels 1 and 2, reel 3 waits 2.4 s longer.
                    for (int k = i; k < thrillTime.Length; k++)
                        thrillTime[k] += 1.2f;
                    rillLines[i].isThrillBoxShow = true;
                }
            }
            else
            {
                // The wild reel lands a wild on its middle cell when any reel carries a multiplier.
                for (int j = 0; j < cellCnt; j++)
                    resultData[j] = pck.bSymbols[symbolLineCnt - 1, j];
                int markCnt = 0;
                for (int k = 0; k < pck.bMultipleMark.Length; k++)
                {
                    if (pck.bMultipleMark[k] > 0)
                        markCnt++;
                }
                // One multiplier gives symbol 11, two give 12, and three or more give 13.
                if (markCnt > 0)
                    resultData[centerCell] = (byte)(WILD_SYMBOL + Mathf.Min(markCnt, 3) - 1);
                arrTensionSymbol[i] = 0;
            }
            rillLines[i].setResult(resultData, markData, thrillTime[i]);
        }

        StartCoroutine(checkRollEnd());
        // The stop button is shown only while the reels are still running, and checkRollEnd hides
        // it again.
        slotManager.stopBt.SetActive(true);
    }

    /// <summary>
    /// Called by the wild reel once it has stopped: it shows the product of the reels'
    /// multipliers, e.g. 10 and 10 give "_100_10x10x".
    /// </summary>
    public void SetWildResultAni()
    {
        if (resultInfoPck == null)
            return;
        // Starts at 1 so the loop builds a product; with a single multiplier of 5 the text is
        // "_5_5x".
        int total = 1;
        int markCnt = 0;
        string parts = string.Empty;
        for (int k = 0; k < resultInfoPck.bMultipleMark.Length; k++)
        {
            if (resultInfoPck.bMultipleMark[k] > 0)
            {
                total *= resultInfoPck.bMultipleMark[k];
                parts += resultInfoPck.bMultipleMark[k] + "x";
                markCnt++;
            }
        }
        if (markCnt == 0)
            return;
        // The wild reel is always the last entry in rillLines.
        CosmicWildRillLine wildLine = rillLines[rillLines.Length - 1];
        wildLine.showWildReelResultMark(total, "_" + total + "_" + parts);
        wildLine.SetResultAni();
    }

    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach (CosmicWildRillLine slr in rillLines)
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
        yield return new WaitForSeconds(0.5f);
        slotManager.stopBt.SetActive(false);

        // With no win, the marks, the pay lines and the payout are all skipped.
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

    IEnumerator showPayLineInterval()
    {
        hideAllMark();
        showAllMark(false);
        showAllPayLine();
        yield return new WaitForSeconds(1.5f);
        // The call passes false, so without a skip the marks play through once and are not looped.
        StartCoroutine("spinEndInterval", false);
    }

    public void skip()
    {
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        // The call passes true, so the payout starts at once and the marks loop in the meantime.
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

        // While a big win is pending, the coin effect, the win label and the 2 s wait are all left
        // out.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            slotManager.showCointEffect(gainMoney);
            slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }
        gainMoney = 0;
        // The pay lines start cycling after the payout and keep going until the next startRoll.
        showPayLinePer();
        showScatterSpin();
    }

    public void showScatterSpin()
    {
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    IEnumerator showScatterIntervalSpinEnd()
    {
        if (isBonusGame)
        {
            // The dragon flies off with the gold balls it gathered.
            isBonusGame = false;
            charCon.bonusGameIn();
            // The wait is 1 s after a skip and 2 s otherwise, giving the character time to play
            // before the spin ends.
            yield return new WaitForSeconds(isAniSkip ? 1.0f : 2.0f);
        }
        slotManager.onSpinEnd();
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            // The reels are stopped one at a time, left to right, 0.1 s apart.
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Sent by the reels to their parent when enough jackpot symbols have landed.
    void showAllJackpotMarkToLine(int p_line)
    {
        // p_line counts reels from the left and is capped at the number of reels.
        for (int i = 0; i < p_line && i < rillLines.Length; i++)
        {
            rillLines[i].showAllJackpotMark2();
        }
    }

    void hideJackpotMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            // Passing WILD_SYMBOL hides only the marks with that id and leaves the other marks
            // showing.
            rillLines[i].hideMark(WILD_SYMBOL);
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

    // bPayLine_Result holds one bit per pay line.
    void showAllPayLine()
    {
        for (int i = 0; i < 8; i++)
        {
            if ((resultInfoPck.bPayLine_Result & (1 << i)) > 0)
                makePayline(i).SendMessage("showArrAni");
        }
    }

    public void showPayLinePer()
    {
        StopCoroutine("showPayLinePerInterval");
        StartCoroutine("showPayLinePerInterval");
    }

    IEnumerator showPayLinePerInterval()
    {
        while (true)
        {
            // Each winning line is shown alone for 1.5 s. When no bit is set, the yield return 0
            // at the end of the loop keeps it from spinning forever within a single frame.
            for (int i = 0; i < 8; i++)
            {
                if ((resultInfoPck.bPayLine_Result & (1 << i)) > 0)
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
        // Each display makes a new object under paylineTran, so the old lines are cleared through
        // hideAllPayline.
        GameObject lineObj = ((Transform)Instantiate(paylinePre)).gameObject;
        lineObj.transform.parent = paylineTran;
        lineObj.transform.localPosition = Vector3.zero;
        lineObj.transform.localScale = Vector3.one;
        lineObj.GetComponent<CosmicWildPayLine>().payLineId = p_lineId;
        return lineObj;
    }

    public void hideAllPayline()
    {
        // This removes every child of paylineTran, which covers all the pay lines made by
        // makePayline.
        N_Utils.removeAllChild(paylineTran);
    }
}
