/*
 * Runs the reel presentation for one spin of a slot game. startRoll clears the previous spin and
 * starts each reel with staggered timing; setResult later fills each reel with its symbols, marks
 * and an extra stop delay taken from a server result packet. checkRollEnd waits for every reel to
 * stop, then either plays the win sequence (wild effects, marks, paylines, coin tween) or goes
 * straight to the bonus or spin-end step. gainMoney, payLineResult, isBonusGame, wildChildrenList
 * and totHouseSymbol carry state between these coroutines. Several coroutines are started and
 * stopped by name, so a later call such as skip() or startRoll() can cancel one that is still
 * running.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class TOTRillManager : MonoBehaviour
{
    public Transform[] symbolPre;
    public Transform[] symbolMarkPre;
    public Transform paylineTran;
    public Transform paylinePre;
    public TOTRillLine[] rillLines;
    TOTSlotManager totManager;
    TOTSlotObjManager objManager;
    public GameObject dummyLight;
    public Transform rillObj;
    long gainMoney;
    byte[] payLineResult;
    /// <summary>
    /// Eight slots indexed by animation index; a slot counts as used while it holds a non-null
    /// transform.
    /// </summary>
    public Transform[] stickyWildAnis = new Transform[8];
    MPSC_SL70_RESULT_INFO resultInfoPck;
    public bool isBonusGame;
    /// <summary>
    /// Fifteen rows of five values, each value a row index from 0 to 2 for one reel column.
    /// </summary>
    public byte[,] g_bPayLine = new byte[,]{
                {2,2,2,2,2},
                {1,1,1,1,1},
                {0,0,0,0,0},
                {2,1,0,1,2},
                {0,1,2,1,0},
                {0,0,1,0,0},
                {1,0,0,0,1},
                {1,2,2,2,1},
                {1,2,1,2,1},
                {1,0,1,0,1},
                {2,1,2,1,2},
                {0,1,0,1,0},
                {1,1,2,1,1},
                {2,2,1,2,2},
                {1,1,0,1,1}
                };

    /// <summary>
    /// Two flags that initIsSymbolSnds clears at the start of every result.
    /// </summary>
    bool[] isPlaySymbolSnd = new bool[2];

    public GameObject blackBg;
    public Transform bonusGameTxt;
    public tk2dSlicedSprite bonusGameTxtBg;

    List<TOTSymbol> wildChildrenList;
    public TOTSymbol totHouseSymbol;
    public bool isShowScatter;
    /// <summary>
    /// Static, so it is shared by every instance; it is reset to zero in Start and again on each
    /// new result.
    /// </summary>
    public static byte scatterRillStopCnt = 0;
    bool isPayLineSndPlayed;
    public TOTJackController jackCon;

    // Use this for initialization
    void Start()
    {
        // The placeholder light is destroyed three seconds after start.
        Destroy(dummyLight, 3);

        if (!N_Utils.is4x3Resolution())
        {
        }

        // Payline objects and reel lines are built before the manager lookups.
        initPaylineObjs();
        initRillLine();
        totManager = FindObjectOfType<TOTSlotManager>();
        objManager = FindObjectOfType<TOTSlotObjManager>();

        scatterRillStopCnt = 0;
    }

    System.Collections.IEnumerator testPayline()
    {
        yield return new WaitForSeconds(2);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void startRoll()
    {
        if (totHouseSymbol != null)
        {
            totHouseSymbol.resetLocale();
            totHouseSymbol = null;
        }

        blackBg.SetActive(false);
        // Stops any payline cycle still running from the previous spin so it cannot show a line
        // again while the reels spin.
        StopCoroutine("showPayLineNumInterval");
        StopCoroutine("showPayLinePerInterval");
        hideAllPayline();
        for (int a = 0; a < rillLines.Length; a++)
        {
            rillLines[a].hideMark();
        }

        for (int a = 0; a < rillLines.Length; a++)
        {
            // Reel a starts 0.04·a seconds later and spins 0.1·a seconds longer; for example, reel
            // 4 waits 0.16 s and spins 1.4 s, so the reels stop from left to right.
            rillLines[a].spinDelayTime = a * 0.04f;
            rillLines[a].spinTime = 1f + 0.1f * a;
            rillLines[a].spinLine();
        }

        
    }

    public Transform makeRillMarkEff(int p_id)
    {
        // Returns a new instance of mark prefab p_id; the caller owns it and must destroy it.
        Transform rillEff = Instantiate(symbolMarkPre[p_id]) as Transform;
        return rillEff;
    }


    public void deleteAllStickyWild()
    {
        for (int a = 0; a < stickyWildAnis.Length; a++)
        {
            if (stickyWildAnis[a] != null)
            {
                Destroy(stickyWildAnis[a].gameObject);
            }
        }
    }

    public int getStickWildCnt()
    {
        int stickyCnt = 0;
        for (int a = 0; a < stickyWildAnis.Length; a++)
        {
            if (stickyWildAnis[a] != null)
            {
                stickyCnt++;
            }
        }

        return stickyCnt;
    }

    public void addStickyWild(int aniIndex, Transform p_aniObj)
    {
        // An existing animation in the same slot is destroyed first, so each index holds at most
        // one live object.
        if (stickyWildAnis[aniIndex] != null)
        {
            Destroy(stickyWildAnis[aniIndex].gameObject);
        }

        stickyWildAnis[aniIndex] = p_aniObj;
    }

    void initIsSymbolSnds()
    {
        for (int a = 0; a < isPlaySymbolSnd.Length; a++)
        {
            isPlaySymbolSnd[a] = false;
        }
    }

    IEnumerator setResultInterval(MPSC_SL70_RESULT_INFO pck)
    {
        // All per-spin flags are cleared before the wait, so nothing from the previous result
        // leaks into this one.
        initIsSymbolSnds();
        isPayLineSndPlayed = false;
        isShowScatter = false;
        isBonusGame = false;
        scatterRillStopCnt = 0;
        yield return new WaitForSeconds(0.21f);
        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;
        if(pck.bBonus > 0)
        {
            isBonusGame = true;
        }

        Debug.Log("pck.bBonus " + pck.bBonus);
        for (int j = 0; j < 5; j++)
        {
            for (int k = 0; k < 3; k++)
            {
                Debug.Log(" mark  " + j + " " + k + " " + pck.bMarkedSymbols[j,k]);
                Debug.Log(" symbol  " + pck.bSymbols[j, k] + "  " + pck.bSymbols[j, k]);
            }
        }

        // Logs twenty entries, so bPayLine_Result must have at least twenty elements.
        for (int i = 0; i < 20; i++)
        {
            Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[i]);
        }

        float[] thrillTime = new float[5] { 0,0,0,0,0};
        int tScatterCnt = 0;

        // thrillTime has five entries and is indexed by reel, so at most five reels are supported.
        for (int a = 0; a < rillLines.Length; a++)
        {
            byte[] resultData = new byte[3];
            byte[] markData = new byte[3];
            int ttScatterCnt = 0;
            for (int b = 0; b < resultData.Length; b++)
            {
                resultData[b] = pck.bSymbols[a, b];
                markData[b] = pck.bMarkedSymbols[a, b];

                if(isShowScatter == false)
                {
                    // Bit value 2 in any mark turns isShowScatter on; it then stays on for the
                    // rest of this result.
                    if((markData[b] & 2) > 0)
                    {
                        Debug.Log("isShowScatter set true");
                        isShowScatter = true;
                    }
                }

                if (resultData[b] == 11)
                {
                    ttScatterCnt++;
                }
            }

            // tScatterCnt only counts reels before reel a. With five reels, if reels 0 and 1
            // together hold two 11s, reels 2, 3 and 4 each gain 1.5 s here. Reels 3 and 4 gain
            // another 1.5 s at a = 3, and reel 4 gains one more at a = 4. This gives extra delays
            // of 1.5, 3.0 and 4.5 s.
            if (a == rillLines.Length - 3 && tScatterCnt >= 2)
            {
                thrillTime[2] += 1.5f;
                thrillTime[3] += 1.5f;
                thrillTime[4] += 1.5f;
            }

            if (a == rillLines.Length - 2 && tScatterCnt >=2)
            {
                thrillTime[3] += 1.5f;
                thrillTime[4] += 1.5f;
            }

            if (a == rillLines.Length - 1 && tScatterCnt >= 2)
            {
                thrillTime[4] += 1.5f;
            }

            rillLines[a].setResult(resultData, markData, thrillTime[a]);

            // Added after setResult, so a reel's own 11s never lengthen its own delay.
            tScatterCnt += ttScatterCnt;
        }

        // Keeps a reference to the packet's array; the payline routines read it by payline index.
        payLineResult = pck.bPayLine_Result;
        StartCoroutine(checkRollEnd());
        totManager.stopBt.SetActive(true);
    }

    public void setResult(MPSC_SL70_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    void initRillLine()
    {
        for(int a =0; a<rillLines.Length;a++)
        {
            // Each reel is built from the symbol prefabs with a count of 15 and shares the mark
            // prefabs.
            rillLines[a].initLine(symbolPre, 15);
            rillLines[a].rillMarkEffPre = symbolMarkPre;
        }
    }

    IEnumerator checkRollEnd()
    {
        // Polls once per frame until every reel reports isRollEnd.
        while (true)
        {
            bool isAllLineStop = true;
            foreach (TOTRillLine slr in rillLines)
            {
                if (slr.isRollEnd == false)
                {
                    isAllLineStop = false;
                    break;
                }
            }

            if (isAllLineStop)
            {
                break;
            }

            yield return 0;
        }

        yield return new WaitForSeconds(0.5f);
        totManager.stopBt.SetActive(false);
        // A win runs the win presentation. Otherwise the code goes straight to the bonus or
        // spin-end step.
        if (gainMoney > 0)
        {
            blackBg.SetActive(true);
            if(totManager._espin != TOTSlotManager.eSpin.FreeSpin)
            {
                TOTSlotManager.sndPlayer.stopBGM();
                objManager.setSpinBt(4);
            }

            totManager.skipBt.SetActive(true);
            // Started by name so that skip() can stop it.
            StartCoroutine("showPayLineInterval");
            yield return new WaitForSeconds(2f);
        }
        else
        {
            if (totManager._espin != TOTSlotManager.eSpin.FreeSpin)
            {
                TOTSlotManager.sndPlayer.stopBGMContinue();
            }
            showScatterSpin();
        }
    }

    public void showScatterSpin()
    {
        // Restarting by name keeps only one copy of the bonus or spin-end sequence running.
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    IEnumerator showScatterIntervalSpinEnd()
    {
        if(totHouseSymbol != null)
        {
            totHouseSymbol.resetLocale();
            totHouseSymbol = null;
        }

        // The bonus sequence dims the screen and shows the reel marks. It then scales the bonus
        // text from 2× to 1× while the backing fades in over 0.5 s, and shows the house symbol.
        // Only after these steps does it request the bonus info from the server.
        if (isBonusGame)
        {
            blackBg.SetActive(true);
            hideAllMark();
            StopCoroutine("showPayLinePerInterval");
            hideAllPayline();
            showAllLineTOTMark();
            yield return new WaitForSeconds(2);
            TOTSlotManager.sndPlayer.playSound(19);
            bonusGameTxt.gameObject.SetActive(true);
            bonusGameTxtBg.gameObject.SetActive(true);
            bonusGameTxt.localScale = Vector3.one* 2;
            bonusGameTxtBg.color = new Color(1, 1, 1, 0);
            HotweenAnimation.AlphaTo(bonusGameTxtBg, 1, 0, 0.5f, EaseType.Linear, null);
            HotweenAnimation.ScaleTo(bonusGameTxt, Vector3.one, 0, 0.5f, EaseType.Linear, null);
            yield return new WaitForSeconds(1.5f);
            bonusGameTxt.gameObject.SetActive(false);
            bonusGameTxtBg.gameObject.SetActive(false);
            totHouseSymbol = getTOTHouseSymbol();
            totHouseSymbol.showTOTHouse();
            yield return new WaitForSeconds(2.0f);
            NetworkManager.SendPacketToGame(new MPCS_EMPTY() { HWord = FPPacketSL70.HPD_SL70, LWord = FPPacketSL70.MPCS_SL70_BONUS_INFO_REQ_TAG });
            isBonusGame = false;
        }
        else
        {
            // With no bonus, control goes back to the slot manager to end the spin.
            totManager.onSpinEnd();
        }

        yield return 0;
    }

    void showChildrenFireBox(bool p_isLoop = false)
    {
        //wildChildBox
        if(wildChildrenList != null)
        {
            if(wildChildrenList.Count > 0 && !p_isLoop)
            {
                //퀘스트 황야의 돼지머리처치
                QuestManager.Instance.CheckCompleteQuest(QuestValue.SLOT_TILTWILD_MONSTERKILL, 1);
            }

            // Looping mode shows each child's fire box directly. Otherwise the whole list goes to
            // jackCon, and the quest counts only in this non-looping case.
            if (p_isLoop)
            {
                for (int a = 0; a < wildChildrenList.Count; a++)
                {
                    wildChildrenList[a].showWildFireBox(p_isLoop);
                }
            }

            else
            {
                jackCon.shotMagic(wildChildrenList);
            }
        }
    }

    IEnumerator showPayLineInterval()
    {
        // Marks are hidden first. If there are wild children, the code fires them and waits four
        // seconds before it shows the marks again.
        hideAllMark();
        wildChildrenList = getWildChildren();
        if(wildChildrenList.Count > 0)
        {
            showChildrenFireBox(false);
            yield return new WaitForSeconds(4);
        }
        showAllMark(false);

        yield return 0;
        // Started by name with false, so skip() can stop it and restart it with true.
        StartCoroutine("spinEndInterval", false);
    }

    void showAllPayLine()
    {
        for (int a = 0; a < paylineAni.Length; a++)
        {
            // Every payline with a nonzero result is shown at once. payLineResult needs at least
            // as many entries as paylineAni (20).
            if (payLineResult[a] > 0)
            {
                paylineAni[a].SetActive(true);
                paylineAni[a].SendMessage("showArrAni");
            }
        }
    }

    public void skip()
    {
        // Both routines are stopped so the non-skip waits never finish. spinEndInterval then
        // reruns without its 1.5 s delay.
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        StartCoroutine("spinEndInterval", true);
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    IEnumerator rillStopInterval()
    {
        // Stops the reels left to right, 0.1 s apart.
        for(int a=0; a<rillLines.Length;a++)
        {
            rillLines[a].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }


    public void hideAllMark()
    {
        for(int a =0; a<rillLines.Length;a++)
        {
            rillLines[a].hideMark();
        }
    }

    void showAllMark(bool p_isLoopAni)
    {
        for (int a = 0; a < rillLines.Length; a++)
        {
            rillLines[a].showMark(p_isLoopAni);
        }
    }

    public void showAllScatterMarkToLine(int p_line)
    {
        // p_line must not exceed the number of reels.
        for(int a=0; a< p_line;a++)
        {
            rillLines[a].showAllScatterMark2();
        }
    }

    public TOTSymbol getTOTHouseSymbol()
    {
        TOTSymbol symbolTrans = null;
        // Returns the first reel's house symbol in reel order, or null when no reel has one.
        for(int a=0; a<rillLines.Length; a++)
        {
            symbolTrans = rillLines[a].getTOTHouseSymbol();
            if(symbolTrans != null)
            {
                return symbolTrans;
            }
        }

        return null;
    }

    void showAllLineTOTMark()
    {
        for (int a = 0; a < rillLines.Length; a++)
        {
            rillLines[a].showAllTOTMark();
        }
    }

    System.Collections.IEnumerator spinEndInterval(bool p_isAniSkip)
    {
        if (totManager._espin != TOTSlotManager.eSpin.FreeSpin)
        {
            TOTSlotManager.sndPlayer.stopBGMContinue();
        }
        showAllPayLine();

        // The flag keeps the payline sound from playing twice when skip() restarts this routine.
        if (isPayLineSndPlayed == false)
        {
            TOTSlotManager.sndPlayer.playSound(18);
            isPayLineSndPlayed = true;
        }


        // Skipping applies the end state at once and shows looping marks and fire boxes. The
        // normal path waits 1.5 s, then only resets the buttons.
        if (p_isAniSkip)
        {
            if (totManager._espin != TOTSlotManager.eSpin.FreeSpin)
            {
                objManager.setSpinBt(3);
            }
            totManager.skipBt.SetActive(false);
            totManager.stopBt.SetActive(false);
            hideAllMark();

            wildChildrenList = getWildChildren();
            if (wildChildrenList.Count > 0)
            {
                jackCon.stopMagic();
                showChildrenFireBox(true);
            }
            showAllMark(true);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            if (totManager._espin != TOTSlotManager.eSpin.FreeSpin)
            {
                objManager.setSpinBt(3);
            }

            totManager.skipBt.SetActive(false);
            totManager.stopBt.SetActive(false);
        }

        // If no big win is pending, the coin effect and the win label tween play here. gainMoney
        // is zeroed before the wait, so a skip during the wait shows no second payout.
        if (N_AchieveManager.Instance.isHasBigWin() == false)
        {
            totManager.showCointEffect(gainMoney);
            totManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }

        // Zeroed on both paths so that no later pass repeats the payout.
        gainMoney = 0;
        // Starts the endless per-line cycle, then the bonus or spin-end step.
        showPayLinePer();
        showScatterSpin();
    }

    public List<TOTSymbol> getWildChildren()
    {
        // Collects every reel's child symbols in reel order. The list is never null but may be
        // empty.
        List<TOTSymbol> tChildList = new List<TOTSymbol>();
        for (int a = 0; a < rillLines.Length; a++)
        {
            List<TOTSymbol> childList = rillLines[a].getChildSymbol();
            if (childList.Count > 0)
            {
                for (int b = 0; b < childList.Count; b++)
                {
                    tChildList.Add(childList[b]);
                }
            }
        }

        return tChildList;
    }

    public void hidePayLinePer()
    {
        StopCoroutine("showPayLinePerInterval");
        hideAllPayline();
    }

    public void showPayLinePer()
    {
        StopCoroutine("showPayLinePerInterval");
        StartCoroutine("showPayLinePerInterval");
    }

    IEnumerator showPayLinePerInterval()
    {
        // Shows each winning line alone for 1.5 s, in order, forever until stopped by name. The
        // yield after each pass stops a frame from freezing when no line has a nonzero result.
        while (true)
        {
            for (int a = 0; a < paylineAni.Length; a++)
            {
                if (payLineResult[a] > 0)
                {
                    showPayLineNum(a);
                    yield return new WaitForSeconds(1.5f);
                }
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Twenty payline objects; each array index is also the payline id stored on its TOTPayLine.
    /// </summary>
    GameObject[] paylineAni = new GameObject[20];

    void initPaylineObjs()
    {
        // Each instance plays at 1.3× Spine speed, sits at the origin of paylineTran with unit
        // scale, and starts inactive.
        for(int a = 0; a<paylineAni.Length; a++)
        {
            paylineAni[a] = Instantiate(paylinePre).gameObject;
            paylineAni[a].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
            paylineAni[a].transform.parent = paylineTran;
            paylineAni[a].transform.localPosition = Vector3.zero;
            paylineAni[a].transform.localScale = Vector3.one;
            paylineAni[a].GetComponent<TOTPayLine>().payLineId = a;
            paylineAni[a].gameObject.SetActive(false);
        }
    }

    public void hideAllPayline()
    {
        foreach(GameObject pay in paylineAni)
        {
            // Only active lines get the hide message. They are not deactivated here.
            if (pay.activeSelf)
            {
                pay.SendMessage("hideSkelObj");
            }
        }
    }

    public void showPayLineNum(int p_index)
    {
        hideAllPayline();
        // Started by name so that startRoll can stop a pending show.
        StartCoroutine("showPayLineNumInterval", p_index);
    }

    IEnumerator showPayLineNumInterval(int p_index)
    {
        // Waits two frames after the hide message before the chosen line is activated and
        // animated.
        yield return 0;
        yield return 0;
        paylineAni[p_index].SetActive(true);
        paylineAni[p_index].SendMessage("showArrAni");
    }

    public void showAllScatter()
    {
        // Clears isShowScatter, clears marks and paylines, then shows scatter marks on every reel.
        blackBg.SetActive(true);
        TOTSlotManager.sndPlayer.playSound(20);
        isShowScatter = false;
        Debug.Log("isShowScatter set false");
        hideAllMark();
        hideAllPayline();
        for(int a=0; a<rillLines.Length;a++)
        {
            rillLines[a].showAllScatterMark(false);
        }
    }
}
