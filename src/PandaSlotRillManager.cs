using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the Panda machine's spin: the five reels spin and land on the first screen of the
/// result, then the combo grid (comboMaker) plays the bursts and drops of every result in turn.
/// When the grid is done the reels take its last screen back. It also offers the retry.
/// </summary>
public class PandaSlotRillManager : MonoBehaviour
{
    public Transform symbolPre;
    public Transform[] symbolMarkPre;
    public Transform symbolBoxMarkPre;
    public PandaSlotRillLine[] rillLines;
    public PandaComboMaker comboMaker;
    public tk2dSpriteCollectionData commonSymbolCollectionData;

    public static int jackpotCnt = 0;
    public static int wildRillStopCnt = 0;

    PandaSlotManager slotManager;
    PandaSlotObjManager objManager;
    MPSC_SL81_RESULT_INFO resultInfoPck;
    bool isComboMakerInited = false;

    // The managers are found and the reels linked before any Start runs, so the reels' own Start
    // finds them.
    void Awake()
    {
        slotManager = FindObjectOfType<PandaSlotManager>();
        objManager = FindObjectOfType<PandaSlotObjManager>();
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
            rillLines[i].symbolMarkEffPre = symbolBoxMarkPre;
            rillLines[i].initLine(symbolPre, FPDefineSL81.SL81_MARK_IN_NORMAL);
        }
    }

    public Transform makeRillMarkEff(int p_id)
    {
        return (Transform)Instantiate(symbolMarkPre[p_id]);
    }

    public Transform makeSymbolMarkEff()
    {
        return (Transform)Instantiate(symbolBoxMarkPre);
    }

    public void startRoll()
    {
        comboMaker.gameObject.SetActive(false);
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].gameObject.SetActive(true);
            rillLines[i].hideThrillBox();
            rillLines[i].hideMark();
            rillLines[i].spinDelayTime = 0.04f * i;
            rillLines[i].spinTime = 1.0f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public void setResult(MPSC_SL81_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    IEnumerator setResultInterval(MPSC_SL81_RESULT_INFO pck)
    {
        jackpotCnt = 0;
        wildRillStopCnt = slotManager._espin == PandaSlotManager.eSpin.FreeSpin ? -1 : 0;
        yield return new WaitForSeconds(0.21f);

        resultInfoPck = pck;
        int rowCnt = FPDefineSL81.SL81_VIEW_LINE;
        float[] thrillTime = new float[rillLines.Length];
        for (int i = 0; i < rillLines.Length; i++)
        {
            // The reels land on the first screen of the result; its ids are the server's (1-based).
            byte[] resultData = new byte[rowCnt];
            byte[] markData = new byte[rowCnt];
            byte[] tensionData = new byte[rowCnt];
            for (int j = 0; j < rowCnt; j++)
            {
                resultData[j] = pck.bSelectedMarks[i, j];
                if (pck.sl81ResultData.Length > 0)
                    markData[j] = pck.sl81ResultData[0].bMarkedSymbols[i, j];
                tensionData[j] = pck.bTensionSymbols[i, j];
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
            foreach (PandaSlotRillLine slr in rillLines)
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
        startCombo();
    }

    // The combo grid takes over from the reels: it is filled with the result's first screen and
    // plays every result of the spin; it ends the spin itself.
    void startCombo()
    {
        comboMaker.gameObject.SetActive(true);
        if (!isComboMakerInited)
        {
            comboMaker.initComboMaker();
            isComboMakerInited = true;
        }
        comboMaker.dropAllSymbol();
        comboMaker.setSymbolData(resultInfoPck.bSelectedMarks, resultInfoPck.bSelectedMarks.GetLength(1));
        comboMaker.checkPlace();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].gameObject.SetActive(false);
        }
        slotManager.skipBt.SetActive(true);
        comboMaker.startPang(resultInfoPck.sl81ResultData);
    }

    // Called by the combo grid when it is done: the reels come back showing its last screen.
    public void changeToLastComboSymbols()
    {
        slotManager.skipBt.SetActive(false);
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].gameObject.SetActive(true);
            for (int j = 0; j < FPDefineSL81.SL81_VIEW_LINE; j++)
            {
                rillLines[i].changeSymbolId(j, comboMaker.nowSymbolIds[i, j]);
            }
        }
    }

    public void skip()
    {
        if (comboMaker.gameObject.activeSelf)
            comboMaker.skipAni();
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

    /// <summary>
    /// With retries left after a normal spin, asks whether to buy a retry at its price: yes spins
    /// again as a retry, no lets the spin end as usual. Returns whether the question was shown.
    /// </summary>
    public bool showRetryPop()
    {
        if (slotManager.retryCnt <= 0 || slotManager._espin == PandaSlotManager.eSpin.FreeSpin)
            return false;

        slotManager.isRetryPoped = true;
        string price = GameManager.Instance.ToStringMoney(objManager.getRetryMoney(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        PopupManager.Instance.CreatePopup_BuyCancel("RETRY " + slotManager.retryCnt + "\n" + price,
            delegate()
            {
                slotManager.RetrySpin();
            },
            delegate()
            {
                slotManager.isRetryPoped = false;
                slotManager.retryCnt = 0;
                N_AchieveManager.Instance.popNextAchieve();
            });
        return true;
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
            rillLines[i].hideMark((int)FPDefineSL81.ME_SL81_SPECIAL_SYMBOL.WILD);
        }
    }
}
