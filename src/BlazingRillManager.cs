using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the five reels of the Blazing machine: it hands them the server result, counts the
/// blazing and fever hits of the spin for the top UI, waits for every reel to stop, shows the marks
/// and pays the win out, through the top UI when blazing symbols were hit.
/// </summary>
public class BlazingRillManager : MonoBehaviour
{
    /// <summary>
    /// Marked cells of the current spin: blazing hits in a normal spin, blazing hits in a fever
    /// (free) spin, and fever symbols.
    /// </summary>
    public class SpecialSymbolCount
    {
        public int nNormalBlazingHit;
        public int nFeverBlazingHit;
        public int nFeverGames;
    }

    public Transform symbolPre;
    public Transform[] symbolMarkPre;
    public BlazingRillLine[] rillLines;
    public GameObject blackBg;

    public static int jackpotCnt = 0;
    public static int wildRillStopCnt = 0;

    public int addedScatterCnt = 0;
    public bool isBonusGame;
    public bool isBonusActived;
    public MPSC_SL88_RESULT_INFO resultInfoPck;
    public SpecialSymbolCount SpecialSymbolCnt = new SpecialSymbolCount();

    BlazingSlotManager slotManager;
    BlazingSlotObjManager objManager;
    BlazingTopUI topUi;
    long gainMoney = 0;
    bool isAniSkip;

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<BlazingSlotManager>();
        objManager = FindObjectOfType<BlazingSlotObjManager>();
        topUi = FindObjectOfType<BlazingTopUI>();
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
            // The plain symbols sit below the first special one (wild, 9).
            rillLines[i].initLine(symbolPre, (int)ME_SL88_SPECIAL_SYMBOL.WILD);
        }
    }

    public bool FreespinCheck()
    {
        return slotManager._espin == BlazingSlotManager.eSpin.FreeSpin;
    }

    public Transform getSymbolMark(int p_id)
    {
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    public long getGainMoney()
    {
        return gainMoney;
    }

    public void SetBlackBG(bool p_isShow)
    {
        blackBg.SetActive(p_isShow);
    }

    public void SetFreeSpinImgSetting()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].setRillFreeSpin();
        }
    }

    public void startRoll()
    {
        StopCoroutine("spinEndInterval");
        hideAllMark();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
            rillLines[i].spinDelayTime = 0.04f * i;
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void setResult(MPSC_SL88_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    IEnumerator setResultInterval(MPSC_SL88_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        wildRillStopCnt = FreespinCheck() ? -1 : 0;
        addedScatterCnt = 0;
        isAniSkip = false;
        yield return new WaitForSeconds(0.21f);

        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;

        float[] thrillTime = new float[rillLines.Length];
        for (int i = 0; i < rillLines.Length; i++)
        {
            int rowCnt = pck.bSymbols.GetLength(1);
            byte[] resultData = new byte[rowCnt];
            byte[] markData = new byte[rowCnt];
            byte[] tensionData = new byte[rowCnt];
            for (int j = 0; j < rowCnt; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];
                tensionData[j] = pck.bTensionSymbols[i, j];
                if ((markData[j] & (byte)ME_SL88_MARK.BLAZING) > 0)
                {
                    if (FreespinCheck())
                        SpecialSymbolCnt.nFeverBlazingHit++;
                    else
                        SpecialSymbolCnt.nNormalBlazingHit++;
                }
                if ((markData[j] & (byte)ME_SL88_MARK.FEVER) > 0)
                    SpecialSymbolCnt.nFeverGames++;
            }
            if (pck.bTensionLine[i] > 0)
            {
                for (int k = i; k < thrillTime.Length; k++)
                    thrillTime[k] += 1.5f;
                rillLines[i].isThrillBoxShow = true;
            }
            rillLines[i].setResult(resultData, markData, thrillTime[i], tensionData, pck.bTensionLine[i]);
        }

        StartCoroutine(checkRollEnd());
        slotManager.stopBt.SetActive(true);
    }

    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach (BlazingRillLine slr in rillLines)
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

        if (FreespinCheck())
            topUi.SetFeverOnParam();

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

    IEnumerator showMarkInterval()
    {
        hideAllMark();
        showAllMark(false);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("spinEndInterval", false);
    }

    public void skip()
    {
        StopCoroutine("showMarkInterval");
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

        if (topUi.GetBlazingSymbolWin())
        {
            // The top UI counts the win up and credits it itself (spinGetMoneyToTopUi).
            bool isTopEnd = false;
            topUi.SetUiMode((int)BlazingTopUI.BLAZING_TOP_TYPE.BLAZING_WIN_UP | (int)BlazingTopUI.BLAZING_TOP_TYPE.NORMAL, delegate() { isTopEnd = true; });
            while (!isTopEnd)
                yield return 0;
        }
        else if (!N_AchieveManager.Instance.isHasBigWin())
        {
            slotManager.showCointEffect(gainMoney);
            slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            yield return new WaitForSeconds(2f);
        }
        gainMoney = 0;
        showScatterSpin();
    }

    /// <summary>
    /// Called by the top UI partway through its count-up: the win flies from the reels to the top
    /// and shows on the win label. p_isBlazing marks a blazing-symbol win.
    /// </summary>
    public void spinGetMoneyToTopUi(bool p_isBlazing)
    {
        if (p_isBlazing)
        {
            for (int i = 0; i < rillLines.Length; i++)
            {
                rillLines[i].showBlazingMark(false);
            }
        }
        slotManager.showCointEffect(gainMoney);
        slotManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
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
            // This machine has no bonus round of its own: the bonus marks are shown and the spin
            // ends.
            isBonusGame = false;
            for (int i = 0; i < rillLines.Length; i++)
            {
                rillLines[i].showAllBonusMark(true);
            }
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
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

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
            rillLines[i].hideMark((int)ME_SL88_SPECIAL_SYMBOL.BLAZING);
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
}
