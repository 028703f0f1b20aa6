/*
 * Drives the reels of a slot machine and presents each spin's outcome. A spin starts every reel
 * with staggered timing. setResult then copies the server result packet into each reel, adding
 * extra stop delay when earlier reels look promising. checkRollEnd polls until every reel has
 * stopped and branches. On a win it shows marks and paylines through showPayLineInterval and
 * spinEndInterval. On a loss it goes straight to the bonus, scatter and snow sequences, which end
 * by calling back into DFSlotManager. The per-spin flags, the static stop counters and
 * payLineResult are all reset or refilled in setResultInterval, so that coroutine must run before
 * any of the presentation steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DFRillManager : MonoBehaviour
{
    /// <summary>
    /// Symbol prefabs are handed to every reel in initRillLine; symbolMarkPre also feeds
    /// makeRillMarkEff by index.
    /// </summary>
    public Transform[]          symbolPre;
    public Transform[]          symbolMarkPre;
    public Transform            paylineTran;
    public Transform            paylinePre;
    public DFRillLine[]         rillLines;

    private DFSlotManager       babManager;

    /// <summary>
    /// Twenty lines of five entries each, one entry per reel. Every value is in 0–2, the same range
    /// as the three symbol positions each reel receives in setResultInterval.
    /// </summary>
    public byte[,] g_bPayLine = new byte[,] 
    {
        {   1,  1,  1,  1,  1  },
        {   2,  2,  2,  2,  2  },
        {   0,  0,  0,  0,  0  },
        {   2,  1,  0,  1,  2  },
        {   0,  1,  2,  1,  0  },
        {   1,  2,  2,  2,  1  },
        {   1,  0,  0,  0,  1  },
        {   2,  2,  1,  0,  0  },
        {   0,  0,  1,  2,  2  },
        {   1,  2,  1,  0,  1  },
        {   1,  0,  1,  2,  1  },
        {   2,  1,  1,  1,  2  },
        {   0,  1,  1,  1,  0  },
        {   2,  1,  2,  1,  2  },
        {   0,  1,  0,  1,  0  },
        {   1,  1,  2,  1,  1  },
        {   1,  1,  0,  1,  1  },
        {   2,  2,  0,  2,  2  },
        {   0,  0,  2,  0,  0  },
        {   1,  2,  0,  2,  1  }
    };
    public DFSlotObjManager objManager;

    public DFSlotStickys m_SlotStickyParent;
    public DFSlotStickys m_SlotStickyEventParent;

    public Transform symbolSnowMoveSticky;

    public GameObject dummyLight;

    public Transform rillObj;

    public bool isPlaySndForFreezyVoice = false;

    private long gainMoney;
    /// <summary>
    /// Per-line win flags from the last result packet. showAllPayLine and showPayLinePerInterval
    /// read indexes 0–19, so the array must hold at least 20 entries.
    /// </summary>
    private byte[] payLineResult;
    private MPSC_SL73_RESULT_INFO resultInfoPck;

    public bool isBonusGame = false;
    /// <summary>
    /// Eight slots, each holding at most one sticky wild animation; addStickyWild destroys any
    /// previous occupant before replacing it.
    /// </summary>
    public Transform[] stickyWildAnis = new Transform[8];
    public GameObject blackBg;     

    /// <summary>
    /// Static counters are shared by every instance and outlive scene objects. Start and
    /// setResultInterval zero them so each spin counts from scratch. bonusRillStopCnt counts
    /// distinct high symbols (at most three), not reels.
    /// </summary>
    public static byte bonusRillStopCnt = 0;
    public static byte wildRillStopCnt = 0;
    public static byte scatterRillStopCnt = 0;
    public static byte freezyRillStopCnt = 0;
    public static byte snowRillStopCnt = 0;
    
    /// <summary>
    /// Freezy count already acted on in free spins. checkRollEnd plays the magic sequence only when
    /// this spin's count differs from it; a jackpot resets it to 0.
    /// </summary>
    public byte FreezyCount = 0;

    private bool isVariableMan = false;
    private bool isVariableDog = false;
    public byte curWildCount = 0;
    private bool isBonusMoney = false;
    public Dictionary <string, byte> curWildDic = new Dictionary<string, byte>();
    /// <summary>
    /// Distinct high symbol ids (8, 9 or 10) seen this spin, in order of first appearance, stored
    /// as boxed ints; it holds at most three.
    /// </summary>
    private ArrayList highSymbolArr;
    private bool isShowSnow = false;
    private bool isShowJackpot = false;
    public bool isShowReSpin = false;
    private int m_SnowStickyRIdx = 0;
    /// <summary>
    /// Row (0–2) of the last symbol 11 found, scanning reels left to right and rows top to bottom
    /// within each reel; the snow sequences target this row on reel 2.
    /// </summary>
    private int m_SnowStickyVIdx = 0;

    private bool[] isPlaySymbolSnd = new bool[2];
    public Transform particleObj;
    public Transform shotParticleObj;
    /// <summary>
    /// Entries are turned into child names with ToString, and CheckEffect looks those names up
    /// under m_SlotStickyParent.
    /// </summary>
    public ArrayList freezySymbolEffData;
    public GameObject[] targetObjParent;
    public GameObject particleParent;

    private byte tempGaugeCount = 0;

    public Transform bonusGameTxt;
    public tk2dSlicedSprite bonusGameTxtBg;

    public bool isBonusActived;

    private List<DFSymbol> wildChildrenList;

    public bool isShowBonus = false;
    public bool isShowScatter = false;
    private bool isPayLineSndPlayed = false;
    /// <summary>
    /// Set by spinEndInterval to whether the player pressed skip; showScatterIntervalSpinEnd waits
    /// 2 s instead of 3 s after bonus marks when it is true.
    /// </summary>
    public bool isAniSkip = false; 

    public DFCharCon charCon;
    public DFCharCon dogCon;

    /// <summary>
    /// Reels are initialised before the managers are looked up, so the look-ups must not be needed
    /// inside initLine.
    /// </summary>
    void Start()
    {
        Destroy(dummyLight, 3);
        initRillLine();
        this.babManager = FindObjectOfType<DFSlotManager>();
        this.objManager = FindObjectOfType<DFSlotObjManager>();
        freezySymbolEffData = new ArrayList();
        // The static counters survive from any earlier instance, so they are cleared here as well
        // as per spin.
        bonusRillStopCnt = 0;
        wildRillStopCnt = 0;
        scatterRillStopCnt = 0;
        freezyRillStopCnt = 0;
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Clears the previous spin's presentation, reverts wild symbols (which message is broadcast
    /// depends on the spin mode), then spins every reel.
    /// </summary>
    public void startRoll()
    {
        blackBg.SetActive(false);

        // Stopping by name only affects coroutines started by name, which is how showPayLinePer
        // starts this one.
        StopCoroutine("showPayLinePerInterval");

        hideAllPayline();
        hideAllThrillBox();
        if (babManager._espin == DFSlotManager.eSpin.Normal) BroadcastMessage("DFSymbolWildToNormal");
        if (babManager._espin == DFSlotManager.eSpin.FreeSpin || babManager._espin == DFSlotManager.eSpin.ReSpin) BroadcastMessage("DFSymbolSnowWildToNormal");

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(-1);
        }
        
        for (int i = 0; i < rillLines.Length; i++)
        {
            // Each reel starts 0.04 s after the previous one and spins 0.1 s longer. For example,
            // reel 3 waits 0.12 s and spins for 1.3 s, so the reels stop left to right.
            rillLines[i].spinDelayTime = i * 0.04f;
            rillLines[i].spinTime = 1 + (0.1f * i);
            rillLines[i].spinLine();
        }


    }

    public void startRollCenter()
    {
        StartCoroutine(CenterFreezyInterval());
    }

    /// <summary>
    /// Spins only reel 2, with a fixed 0.08 s delay and 1.2 s spin time; the other reels stay where
    /// they are.
    /// </summary>
    private IEnumerator CenterFreezyInterval()
    {
        blackBg.SetActive(false);

        StopCoroutine("showPayLinePerInterval");

        hideAllPayline();
        hideAllThrillBox();

        for (int i = 0; i < rillLines.Length; i++)
        { 
            rillLines[i].hideMark(-1);
            
        }

        int angle = 2;
        
        rillLines[angle].spinDelayTime = 0.08f;
        rillLines[angle].spinTime = 1.2f + (0.0f * angle);
        rillLines[angle].spinLine();

        yield return 0;
    }

    public void startRollRespin()
    {
        blackBg.SetActive(false);

        StopCoroutine("showPayLinePerInterval");

        hideAllPayline();
        hideAllThrillBox();
        
        if (babManager._espin == DFSlotManager.eSpin.FreeSpin || babManager._espin == DFSlotManager.eSpin.ReSpin) BroadcastMessage("DFSymbolSnowWildToNormal");

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(-1);
         }

        for (int i = 0; i < rillLines.Length; i++)
        {
            // Reel 2 is left standing during a respin. rillStopInterval skips it the same way in
            // ReSpin mode, so it is never told to stop while it is not spinning.
            if (i != 2)
            {
                rillLines[i].spinDelayTime = i * 0.04f;
                rillLines[i].spinTime = 1.0f + (0.1f * i);
                rillLines[i].spinLine();
            }
        }
    }

    /// <summary>
    /// Returns a new instance of the mark prefab with index p_id; the caller owns it and must
    /// parent or destroy it.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        Transform tempEff = Instantiate(symbolMarkPre[p_id]) as Transform;
        return tempEff;
    }

    /// <summary>
    /// Slots are not set to null here. Because Unity's null check reports destroyed objects as null
    /// once destruction takes effect at frame end, getStickWildCnt stops counting them only after
    /// that.
    /// </summary>
    public void deleteAllStickyWild()
    {
        for (int i = 0; i < stickyWildAnis.Length; i++)
        {
            if (stickyWildAnis[i] != null)
            {
                Destroy(stickyWildAnis[i].gameObject);
            }
        }
    }

    public int getStickWildCnt()
    {
        int cnt = 0;
        for (int i = 0; i < stickyWildAnis.Length; i++)
        {
            if (stickyWildAnis[i] != null)
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// aniIndex must be 0–7, the size of stickyWildAnis.
    /// </summary>
    public void addStickyWild(int aniIndex, Transform p_aniObj)
    {
        if (stickyWildAnis[aniIndex] != null)
        {
            Destroy(stickyWildAnis[aniIndex].gameObject);
        }
        stickyWildAnis[aniIndex] = p_aniObj;
    }

    private void initIsSymbolSnds()
    {
        for (int i = 0; i < isPlaySymbolSnd.Length; i++)
            isPlaySymbolSnd[i] = false;
    }

    /// <summary>
    /// Resets every per-spin flag and counter, waits 0.21 s, then feeds each reel its three
    /// symbols, three mark bytes and an extra thrill delay. Finally it starts checkRollEnd and
    /// enables the stop button. Calls that read the flags before the wait ends still see the
    /// cleared values.
    /// </summary>
    private IEnumerator setResultInterval(MPSC_SL73_RESULT_INFO pck)
    {
        initIsSymbolSnds();
        isVariableDog = false;
        isVariableMan = false;
        isPayLineSndPlayed = false;
        isShowBonus = false;
        isAniSkip = false;
        isShowScatter = false;
        isBonusGame = false;
        isBonusMoney = false;
        isShowSnow = false;
        isShowJackpot = false;
        isShowReSpin = false;

        wildRillStopCnt = 0;
        bonusRillStopCnt = 0;
        scatterRillStopCnt = 0;
        freezyRillStopCnt = 0;
        snowRillStopCnt = 0;

        m_SnowStickyRIdx = 0;
        m_SnowStickyVIdx = 0;

        curWildCount = 0;

        highSymbolArr = new ArrayList();

        curWildDic = new Dictionary<string, byte>();


        // Fields such as resultInfoPck, gainMoney and payLineResult keep the previous spin's
        // values until this wait ends.
        yield return new WaitForSeconds(0.21f);

        this.resultInfoPck = pck;

        gainMoney = pck.n64GainMoney;

        
        if (pck.bReSpinCount > 0) Debug.Log("your respin count : " + pck.bReSpinCount);
        if (pck.bReSpinCount > 0) Debug.Log("your bFreeSpin_Count count : " + pck.bFreeSpin_Count);

        // isShowBonus and isBonusGame are set together; showScatterIntervalSpinEnd clears
        // isShowBonus first, so the bonus marks are shown before the bonus game request is sent.
        if (pck.bBonus > 0)
        {
            isShowBonus = true;
            isBonusGame = true;
        }
        Debug.Log("pck.bBonus " + pck.bBonus);



        float[] thrillTime = new float[5];
        int tFreezyCnt = 0;
        int tSnowCnt = 0;
        int tHighCnt = 0;
        // thrillTime has five slots, so at most five reels are supported. Each reel's check uses
        // the totals from the reels before it, because the t*Cnt totals are updated only after
        // setResult.
        for (int i = 0; i < rillLines.Length; i++)
        {

            byte[] resultData = new byte[3];
            byte[] markData = new byte[3];

            int ttFreezyCnt = 0;
            int ttSnowCnt = 0;
            int ttHighCnt = 0;

            rillLines[i].isThrillBoxShow = false;
            for (int j = 0; j < resultData.Length; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];

                // Only the first appearance of each distinct high symbol counts. For example, 8,
                // 8, 9 on one reel adds 2, not 3.
                if (resultData[j] == 8 || resultData[j] == 9
                    || resultData[j] == 10)
                {
                    if (SetHighSymbolCount(resultData[j]))
                    {
                        ttHighCnt++;
                        bonusRillStopCnt++;
                    }
                }
                
                // Mark bit 4 flags snow and bit 16 flags the jackpot; the bits can be set on any
                // reel and position.
                if (isShowSnow == false && (markData[j] & 4) > 0) { Debug.Log("isShowSnow set true"); isShowSnow = true; }                
                if ((markData[j] & 16) > 0) { Debug.Log("isShowJackpot set true"); isShowJackpot = true; }
                

                // Symbol 11 counts toward the snow total used for reel 4's thrill, and toward
                // scatterRillStopCnt further down.
                if (resultData[j] == 11)
                {
                    ttSnowCnt++;
                    m_SnowStickyVIdx = j;
                }
                if (resultData[j] == 12)
                {
                    freezyRillStopCnt++;
                }

                if (resultData[j] == 11)
                {
                    scatterRillStopCnt++;
                }

            }

            // Once two distinct high symbols have appeared on earlier reels, this reel and every
            // later one get 1.5 s more, and the additions stack. For example, if reel 0 shows 8
            // and 9 and no new high symbol follows, reels 1–4 end with 1.5, 3.0, 4.5 and 6.0 s.
            // Reel 0 never gets extra time.
            if (i == 1)
            {
                if (tHighCnt == 2 )
                {
                    thrillTime[1] += 1.5f;
                    thrillTime[2] += 1.5f;
                    thrillTime[3] += 1.5f;
                    thrillTime[4] += 1.5f;
                    rillLines[1].isThrillBoxShow = true;
                }
            }
            if (i == 2)
            {
                if (tHighCnt == 2 )
                {
                    thrillTime[2] += 1.5f;
                    thrillTime[3] += 1.5f;
                    thrillTime[4] += 1.5f;
                    rillLines[2].isThrillBoxShow = true;
                }
            }
            if (i == 3)
            {
                if (tHighCnt == 2 )
                {
                    thrillTime[3] += 1.5f;
                    thrillTime[4] += 1.5f;
                    rillLines[3].isThrillBoxShow = true;
                }
            }
            if (i == 4)
            {
                // Reel 4 also waits longer when any symbol 11 appeared on reels 0–3.
                if (tHighCnt == 2 || tSnowCnt >= 1)
                {
                    thrillTime[4] += 1.5f;
                    rillLines[4].isThrillBoxShow = true;
                }
            }



            rillLines[i].setResult(resultData, markData, thrillTime[i]);
            tFreezyCnt += ttFreezyCnt;
            tSnowCnt += ttSnowCnt;
            tHighCnt += ttHighCnt;

        }
        
        // Read later by showAllPayLine and showPayLinePerInterval.
        payLineResult = pck.bPayLine_Result;
        Debug.Log("payline result ==============>: " + payLineResult);
        StartCoroutine(checkRollEnd());

        babManager.stopBt.SetActive(true);
    }

    /// <summary>
    /// Returns true only when symbolID is new and fewer than three ids are stored, and records it.
    /// Sequence 8, 8, 9, 10, 8 returns true, false, true, true, false.
    /// </summary>
    public bool SetHighSymbolCount(int symbolID)
    {
        if (highSymbolArr.Count == 0)
        {
            highSymbolArr.Add(symbolID);
            return true;
        }

        if (highSymbolArr.Count == 1)
        { 
            if((int)highSymbolArr[0] != symbolID)
            {
                highSymbolArr.Add(symbolID);
                return true;
            }
        }

        if (highSymbolArr.Count == 2)
        {
            if ((int)highSymbolArr[0] != symbolID && (int)highSymbolArr[1] != symbolID)
            {
                highSymbolArr.Add(symbolID);
                return true;
            }
        }

        return false;
    }

    public bool IsEqualSymbols()
    {
        // Fewer than two stored ids always gives false.
        if (highSymbolArr.Count < 2)
        {
            return false;
        }
        else
        {
            int tempCheckCnt = 0;
            for (int i = 0; i < highSymbolArr.Count; i++)
            {
                if (i > 0)
                {
                    for (int j = i; j < 1; j--)
                    {
                        if (highSymbolArr[i] == highSymbolArr[j - 1])
                        {
                            tempCheckCnt++;
                        }
                    }
                }
            }

            if (tempCheckCnt == 2)
            {
                return true;
            }else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Entry point for a result packet; the work runs as a coroutine so the 0.21 s delay does not
    /// block the caller.
    /// </summary>
    public void setResult(MPSC_SL73_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

    private void initRillLine()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].initLine(symbolPre, 15);
            rillLines[i].rillMarkEffPre = symbolMarkPre;
        }
    }

    public void hideAllThrillBox()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideThrillBox();
        }
    }

    public void hideAllMarkAniBox()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
        }
    }

    /// <summary>
    /// Waits one frame at a time until every reel reports isRollEnd. It then optionally plays the
    /// free-spin freezy sequence, hides the stop button after 0.5 s, and branches on whether
    /// anything was won.
    /// </summary>
    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach (DFRillLine slr in rillLines)
            {
                if (slr.isRollEnd == false)
                {
                    isAllLineStop = false;
                    break;
                }
            }
            if (isAllLineStop)
            {
                if (babManager._espin == DFSlotManager.eSpin.FreeSpin)
                {
                    // Three or more symbol 12 during a free spin reports progress on quest 188.
                    if (freezyRillStopCnt >= 3)
                    {
                        QuestManager.Instance.CheckCompleteQuest(188, 1);
                    }
                    // Runs only when this spin's freezy count changed and free spins remain. It
                    // records the new count so the same count does not retrigger, then plays
                    // animation, sound and target effects over about 4.2 s.
                    if (FreezyCount != freezyRillStopCnt && objManager.slotManager.bFreeSpin_Count > 0)
                    {
                        FreezyCount = freezyRillStopCnt;

                        objManager.slotManager.m_CharFreezy.NewMagicIdleCon();

                        yield return new WaitForSeconds(2.0f);

                        DFSlotManager.sndPlayer.playSound(11);

                        yield return new WaitForSeconds(1.0f);

                        CheckTargetEffect();

                        yield return new WaitForSeconds(1.2f);
                    }
                }
                break;
            }
            else
            {
                yield return 0;
            }
        }

        yield return new WaitForSeconds(0.5f);
        babManager.stopBt.SetActive(false);

        // On a win, showPayLineInterval is started by name so skip can stop it; skip stays active
        // while the win is presented.
        if (gainMoney > 0)
        {
            if (babManager._espin != DFSlotManager.eSpin.FreeSpin)
            {
                DFSlotManager.sndPlayer.stopBGM();
                objManager.setSpinBt(4);
            }

            babManager.skipBt.SetActive(true);

            StartCoroutine("showPayLineInterval");
            yield return new WaitForSeconds(2.0f);
        }
        else
        {
			// On no win the marks are cleared and control goes straight to the bonus and scatter
			// handling, plus snow unless a bonus game is pending.
			int rillLines_i = 0;
            while (rillLines_i < rillLines.Length ) {
				rillLines[rillLines_i].hideMark(-1);
				rillLines_i ++;
			}

            if (babManager._espin != DFSlotManager.eSpin.FreeSpin)
            {
                DFSlotManager.sndPlayer.stopBGMContinue();
            }

            showScatterSpin();
            if(!isBonusGame) showSnowContact();
        }
    }
    public void CheckTargetEffect()
    {
        StartCoroutine(CheckEffect());
    }

    public void startLeftSideEvent(int idx)
    {
        babManager.ShowLeftSideEvent(idx);
    }

    /// <summary>
    /// For each stored entry, spawns the magic particle and reel 0's box effect under that entry's
    /// FreezySticky child, offset in z by -33 and -50. Sound 12 plays for each entry, with 0.3 s
    /// between entries.
    /// </summary>
    IEnumerator CheckEffect()
    {
        for (int i = 0; i < freezySymbolEffData.Count; i++)
        {
            
            Transform fMagicObj = Instantiate(particleObj) as Transform;
            // Each entry's ToString must name an existing child that has a FreezySticky child; a
            // missing name leaves FindChild returning null.
            fMagicObj.parent = m_SlotStickyParent.transform.FindChild(freezySymbolEffData[i].ToString()).FindChild("FreezySticky").transform;
            fMagicObj.localPosition = Vector3.zero;
            fMagicObj.localPosition = new Vector3(fMagicObj.localPosition.x, fMagicObj.localPosition.y, fMagicObj.localPosition.z - 33.0f);

            Transform fMagicObj2 = Instantiate(this.rillLines[0].rillBoxAniEff) as Transform;
            fMagicObj2.parent = m_SlotStickyParent.transform.FindChild(freezySymbolEffData[i].ToString()).FindChild("FreezySticky").transform;
            fMagicObj2.localPosition = Vector3.zero;
            fMagicObj2.localPosition = new Vector3(fMagicObj2.localPosition.x, fMagicObj2.localPosition.y, fMagicObj2.localPosition.z - 50.0f);

            DFSlotManager.sndPlayer.playSound(12);
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// With gauge g from 1 to 5, returns true when idx + g ≤ 5; with g = 0 it returns true for idx
    /// ≤ 4. For example, gauge 2 allows idx 3 but not idx 4. Any other gauge value returns false.
    /// </summary>
    public bool SetLeftFirstCheck(int idx)
    {
        if (babManager.TempFreeSpin_Gauge == 0)
        {
            if (idx > 4)
            { return false; }
            else
            { return true; }
        }
        else if (babManager.TempFreeSpin_Gauge == 1)
        {            
            if (idx+1 > 5)
            { return false; }
            else
            { return true; }
        }
        else if (babManager.TempFreeSpin_Gauge == 2)
        {
            if (idx+2 > 5)
            { return false; }
            else
            { return true; }
        }
        else if (babManager.TempFreeSpin_Gauge == 3)
        {
            if (idx+3 > 5)
            { return false; }
            else
            { return true; }
        }
        else if (babManager.TempFreeSpin_Gauge == 4)
        {
            if (idx + 4 > 5)
            { return false; }
            else
            { return true; }
        }
        else if (babManager.TempFreeSpin_Gauge == 5)
        {
            if (idx + 5 > 5)
            { return false; }
            else
            { return true; }
        }
        return false;
    }

    /// <summary>
    /// Fires at the target for the current gauge count, which must be at least 1, since index
    /// bGauge_Count - 1 is used.
    /// </summary>
    public void ShotParticleEff(DFLeftSideParticle dP, int idx)
    {
        dP.shotBullet(targetObjParent[objManager.slotManager.bGauge_Count - 1].gameObject, idx);
    }

    public void SetLeftEffTargetCon(DFLeftSideParticle dP, int idx)
    {
    }

    public void showScatterSpin()
    {
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

    /// <summary>
    /// The first branch runs only once the bonus marks have been shown. Because setResultInterval
    /// sets isShowBonus with isBonusGame, the first call shows the marks, clears isShowBonus and
    /// ends the spin. A later call while isBonusGame is still set plays the banner and sends the
    /// bonus info request.
    /// </summary>
    private IEnumerator showScatterIntervalSpinEnd()
    {
        // The banner scales from 2 to 1 and fades its background in over 0.5 s, stays 1.5 s, then
        // hides. After 0.4 s more the bonus info request is sent and isBonusGame is cleared, so
        // the request goes out only once.
        if (isBonusGame && !isShowBonus)
        {
            objManager.autoSpinList.SetActive(false);
            isBonusActived = true;
            StopCoroutine("showPayLinePerInterval");
            this.hideAllPayline();
            DFSlotManager.sndPlayer.playSound(18);
            yield return new WaitForSeconds(0.5f);
            bonusGameTxt.gameObject.SetActive(true);
            bonusGameTxtBg.gameObject.SetActive(true);
            bonusGameTxt.localScale = Vector3.one * 2.0f;
            bonusGameTxtBg.color = new Color(1, 1, 1, 0);
            HotweenAnimation.AlphaTo(bonusGameTxtBg, 1, 0.0f, 0.5f, Holoville.HOTween.EaseType.Linear, null);
            HotweenAnimation.ScaleTo(bonusGameTxt, Vector3.one, 0.0f, 0.5f, Holoville.HOTween.EaseType.Linear, null);
            yield return new WaitForSeconds(1.5f);
            bonusGameTxt.gameObject.SetActive(false);
            bonusGameTxtBg.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.4f);
            NetworkManager.SendPacketToGame(new MPCS_EMPTY() { HWord = FPPacketSL73.HPD_SL73, LWord = FPPacketSL73.MPCS_SL73_BONUS_INFO_REQ_TAG });
            isBonusGame = false;
        }
        else
        {
            // Bonus marks are shown looping or not according to isAniSkip.
            if (isShowBonus)
            {
                StopCoroutine("showPayLinePerInterval");

                isShowBonus = false;
                this.showAllBonus(true, isAniSkip);
                if (isAniSkip)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(3.0f);
                }
            }
            babManager.onSpinEnd();
            // A jackpot clears every sticky symbol after the spin ends and resets FreezyCount, so
            // the next free-spin freezy check starts from zero.
            if (isShowJackpot)
            {
                m_SlotStickyParent.ClearAllSticky();
                isShowJackpot = false; 
                FreezyCount = 0;       

            }

        }
        yield return 0;
    }

    public void showSnowContact()
    {
        StopCoroutine("showSnowContactIntervalEnd");
        StartCoroutine("showSnowContactIntervalEnd");
    }

    /// <summary>
    /// Runs only when snow was flagged. With no free spins, the branch depends on the spin mode:
    /// StickySpin switches to ReSpin and plays the gauge and cold animations; otherwise reel 2 is
    /// turned to symbol 11 at the snow row. With free spins left, a similar sequence runs without
    /// changing the reel.
    /// </summary>
    private IEnumerator showSnowContactIntervalEnd()
    {
        if (isShowSnow && babManager.bFreeSpin_Count == 0)
        {
            if (babManager._espin == DFSlotManager.eSpin.StickySpin)
            {
                StopCoroutine("showPayLinePerInterval");
                hideAllPayline();

                // Changing the mode here makes rillStopInterval and startRollRespin treat reel 2
                // as held on the next spin.
                babManager._espin = DFSlotManager.eSpin.ReSpin;
                
                StopCoroutine("InitFCAniInterval");
                objManager.slotManager.m_CharCold.StartColdBreakCon2(objManager.slotManager.bGauge_Count);
                yield return new WaitForSeconds(1.8f);
                // At gauge 5 the freezy character plays its break animation and then returns to
                // idle 1.5 s later. Below 5 it plays the add-idle animation instead.
                if (objManager.slotManager.bGauge_Count != 5)
                {
                    objManager.slotManager.m_CharCold.StartColdCon(objManager.slotManager.bGauge_Count + 1);
                    objManager.slotManager.m_CharFreezy.StartFreezyAddIdleCon();
                }
                else
                {
                    objManager.slotManager.m_CharCold.StartColdCon(objManager.slotManager.bGauge_Count + 1);
                    objManager.slotManager.m_CharFreezy.StartFreezyBreakCon();
                    yield return new WaitForSeconds(1.5f);
                    objManager.slotManager.m_CharFreezy.StartFreezyIdleCon();
                }
                yield return new WaitForSeconds(1.0f);
                Debug.Log("showSnowContactIntervalEnd  eSpin.StickySpin");
                this.m_SlotStickyParent.MakeSnowColdEvent(m_SnowStickyVIdx, true);
                this.m_SlotStickyParent.MakeSnowMoveEvent(m_SnowStickyVIdx, true);
                yield return new WaitForSeconds(1.3f);
                this.m_SlotStickyParent.MakeFreezyMark(2, m_SnowStickyVIdx);
                yield return new WaitForSeconds(1.8f);
                m_SlotStickyParent.ClearStickyEventsForCold();
                m_SlotStickyParent.ClearStickyEventsForMove();
                m_SlotStickyParent.ClearStickyForSnow();
                yield return new WaitForSeconds(1.0f);
                m_SlotStickyParent.ClearStickyEventsForFreezyMark();
                m_SlotStickyParent.stickyDarkBg.SetActive(false);
                m_SlotStickyParent.darkTwoObj.SetActive(true);

                
            }
            else
            {
                StopCoroutine("showPayLinePerInterval");
                objManager.slotManager.StopCoroutine("InitFCAniInterval");
                hideAllPayline();
                Debug.Log("showSnowContactIntervalEnd");
                DFSlotManager.sndPlayer.playSound(10);
                this.m_SlotStickyParent.MakeSnowColdEvent(m_SnowStickyVIdx, false);
                this.m_SlotStickyParent.MakeSnowMoveEvent(m_SnowStickyVIdx, false);
                yield return new WaitForSeconds(0.9f);

                this.m_SlotStickyParent.MakeSnowColdEvent(m_SnowStickyVIdx,true);
                DFSlotManager.sndPlayer.playSound(10);
                yield return new WaitForSeconds(1.1f);
                this.m_SlotStickyParent.MakeFreezyMark(2, m_SnowStickyVIdx);

                DFSlotManager.sndPlayer.playSound(9);

                // Reel 2 is given symbol 11 at the snow row via ChangeFreezy.
                byte[] data = new byte[3] { 11, 11, 11 };
                rillLines[2].ChangeFreezy(data, m_SnowStickyVIdx);

                Transform dfParticleObj = Instantiate(shotParticleObj) as Transform;
                // The event child is named "2_row", such as "2_1" for row 1, matching reel 2 used
                // by MakeFreezyMark.
                dfParticleObj.parent = m_SlotStickyEventParent.transform.FindChild(string.Format("{0}_{1}", (byte)2, m_SnowStickyVIdx)).transform;
                dfParticleObj.localPosition = Vector3.zero;
                DFLeftSideParticle dP = dfParticleObj.GetComponent<DFLeftSideParticle>();
                ShotParticleEff(dP, objManager.slotManager.bGauge_Count);

                objManager.slotManager.m_CharCold.StartColdBreakCon2(objManager.slotManager.bGauge_Count);
                yield return new WaitForSeconds(3.0f);
                objManager.slotManager.m_CharCold.StartColdCon(objManager.slotManager.bGauge_Count + 1);
                objManager.slotManager.m_CharFreezy.StartFreezyAddIdleCon();

                
            }
        }

        // This check is separate from the one above, so it runs whenever free spins remain. It
        // adds a 0.4 s pause before the cold animation and uses NewBreakIdleCon rather than the
        // add-idle animation.
        if (isShowSnow && babManager.bFreeSpin_Count > 0)
        {
            StopCoroutine("showPayLinePerInterval");
            objManager.slotManager.StopCoroutine("InitFCAniInterval");
            hideAllPayline();
            Debug.Log("showSnowContactIntervalEnd  eSpin.StickySpin");
            this.m_SlotStickyParent.MakeSnowColdEvent(m_SnowStickyVIdx, false);
            DFSlotManager.sndPlayer.playSound(10);
            this.m_SlotStickyParent.MakeSnowMoveEvent(m_SnowStickyVIdx, false);
            yield return new WaitForSeconds(0.9f);

            this.m_SlotStickyParent.MakeSnowColdEvent(m_SnowStickyVIdx,true);
            DFSlotManager.sndPlayer.playSound(10);
            yield return new WaitForSeconds(1.1f);
            this.m_SlotStickyParent.MakeFreezyMark(2, m_SnowStickyVIdx);

            DFSlotManager.sndPlayer.playSound(9);

            Transform dfParticleObj = Instantiate(shotParticleObj) as Transform;
            dfParticleObj.parent = m_SlotStickyEventParent.transform.FindChild(string.Format("{0}_{1}", (byte)2, m_SnowStickyVIdx)).transform;
            dfParticleObj.localPosition = Vector3.zero;
            DFLeftSideParticle dP = dfParticleObj.GetComponent<DFLeftSideParticle>();
            ShotParticleEff(dP, objManager.slotManager.bGauge_Count);

            yield return new WaitForSeconds(0.4f);

            objManager.slotManager.m_CharCold.StartColdBreakCon2(objManager.slotManager.bGauge_Count);
            yield return new WaitForSeconds(3.0f);

            objManager.slotManager.m_CharFreezy.NewBreakIdleCon();

            yield return new WaitForSeconds(2.5f);
            objManager.slotManager.m_CharCold.StartColdCon(objManager.slotManager.bGauge_Count + 1);
            yield return new WaitForSeconds(1f);
        }
    }

    private void showChildrenFireBox(bool p_isLoop = false)
    {
        if (wildChildrenList != null)
        {
            
        }
    }

    

    /// <summary>
    /// Shows the win marks once, plus bonus and snow marks when flagged, then after one frame hands
    /// over to spinEndInterval by name so skip can stop it.
    /// </summary>
    IEnumerator showPayLineInterval()
    {
        this.hideAllMark();
        isPlaySndForFreezyVoice = true;
        this.showAllMark(false);

        if (isBonusMoney)
        {
            this.showAllBonus(false);
        }
        if (isShowSnow)
        {
            this.showAllSnow(false);
        }
        yield return 0;

        StartCoroutine("spinEndInterval", false);
    }

    /// <summary>
    /// Creates one payline object under paylineTran for each winning line among the 20.
    /// </summary>
    void showAllPayLine()
    {
        this.hideAllPayline();
        for (int i = 0; i < 20; i++)
        {
            if (payLineResult[i] > 0)
            {
                this.makePayline(i).SendMessage("showArrAni");
            }
        }
    }

    /// <summary>
    /// Both win coroutines are stopped before restarting spinEndInterval with skip set, so only one
    /// copy runs and the waits are cut short.
    /// </summary>
    public void skip()
    {
        Debug.Log("click Skip ~! ");
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        StartCoroutine("spinEndInterval", true);
    }

    public void rillStop()
    {
        StartCoroutine(rillStopInterval());
    }

    /// <summary>
    /// Stops reels left to right, 0.1 s apart.
    /// </summary>
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            if (objManager.slotManager._espin == DFSlotManager.eSpin.ReSpin && i == 2) { }
            else { rillLines[i].stopRill(); }
            yield return new WaitForSeconds(0.1f);
        }
        
    }

    public void DogMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].ShowMarkWildDog();
        }
        DFSlotManager.sndPlayer.playSound(13);
    }

    public void ManMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].ShowMarkWildMan();
        }
        DFSlotManager.sndPlayer.playSound(13);
    }

    public void hideAllMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(-1);
        }
    }

    /// <summary>
    /// isThrillActive slot 0 goes with marks 7–9, slot 1 with mark 10 and slot 2 with mark 9 in the
    /// two methods below.
    /// </summary>
    public void hideBonusMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].isThrillActive[0] = false;
            rillLines[i].hideMark(7);
            rillLines[i].hideMark(8);
            rillLines[i].hideMark(9);
        }
    }

    public void hideScatterMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].isThrillActive[1] = false;
            rillLines[i].hideMark(10);
        }
    }

    public void hideWildMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].isThrillActive[2] = false;
            rillLines[i].hideMark(9);
        }
    }

    private void showAllMark(bool p_isLoopAni)
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showMark(p_isLoopAni);
        }
    }

    /// <summary>
    /// Only the first p_line reels are affected, so p_line must not exceed rillLines.Length.
    /// </summary>
    public void showAllScatterMarkToLine(int p_line)
    {
        for (int i = 0; i < p_line; i++)
        {
            rillLines[i].showAllScatterMark2();
        }
    }

    public void showAllBonusMarkToLine(int p_line)
    {
        for (int i = 0; i < p_line; i++)
        {
            rillLines[i].showAllBonusMark2();
        }
    }

    void showAllLineTOTMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showAllTOTMark();
        }
    }

    /// <summary>
    /// Shows winning paylines, then either jumps to looping marks (skip) or waits 1.5 s. It hands
    /// out the winnings unless a big win is pending, then starts the payline cycle, the bonus and
    /// scatter handling and, unless a bonus game is pending, the snow sequence.
    /// </summary>
    IEnumerator spinEndInterval(bool p_isAniSkip)
    {
        isAniSkip = p_isAniSkip;
        if (babManager._espin != DFSlotManager.eSpin.FreeSpin)
        {
            DFSlotManager.sndPlayer.stopBGMContinue();
        }
        showAllPayLine();

        // Sound 8 plays at most once per spin, even when skip restarts this coroutine after the
        // normal path has already played it.
        if (!isPayLineSndPlayed)
        {
            DFSlotManager.sndPlayer.playSound(8);
            isPayLineSndPlayed = true;
        }
        

        if (p_isAniSkip)
        {
            if (babManager._espin != DFSlotManager.eSpin.FreeSpin)
            {
                objManager.setSpinBt(3);
            }

            babManager.skipBt.SetActive(false);
            babManager.stopBt.SetActive(false);

            hideAllMark();
            showAllMark(true);

            if (isBonusMoney)
            {
                showAllBonus(false, true);
            }

            if (isShowSnow)
            {
                showAllSnow(false, true);
            }

            
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            if (babManager._espin != DFSlotManager.eSpin.FreeSpin)
            {
                objManager.setSpinBt(3);
            }
            babManager.skipBt.SetActive(false);
            babManager.stopBt.SetActive(false);
        }


        // When the achievement manager reports a big win, the coin effect and label tween are left
        // out here. gainMoney is still zeroed below either way.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            babManager.showCointEffect(gainMoney);
            babManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0, 0.7f, false);
            gainMoney = 0;
            yield return new WaitForSeconds(2.0f);
        }

        gainMoney = 0;
        showPayLinePer();
        showScatterSpin();
        if (!isBonusGame) showSnowContact();
    }

    public void CheckSnowContact()
    {
        StartCoroutine(CheckComeBackSpinState());
    }

    /// <summary>
    /// The 0.1 s delay lets the current frame's state settle before the snow check runs.
    /// </summary>
    IEnumerator CheckComeBackSpinState()
    {
        yield return new WaitForSeconds(0.1f);
        showSnowContact();
    }

    /// <summary>
    /// Collects every reel's child symbols into one list, in reel order.
    /// </summary>
    public List<DFSymbol> getWildChildren()
    {
        List<DFSymbol> wildChildren = new List<DFSymbol>();
        for (int i = 0; i < rillLines.Length; i++)
        {
            List<DFSymbol> children = rillLines[i].getChildSymbol();

            if (children.Count > 0)
            {
                for (int j = 0; j < children.Count; j++)
                {
                    wildChildren.Add(children[j]);
                }
            }
        }
        return wildChildren;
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

    /// <summary>
    /// Shows each winning line for 1.5 s in turn, forever, until stopped by name.
    /// </summary>
    IEnumerator showPayLinePerInterval()
    {
        while (true)
        {
            for (int i = 0; i < 20; i++)
            {
                if (payLineResult[i] > 0)
                {
                    this.showPayLineNum(i);
                    yield return new WaitForSeconds(1.5f);
                }
            }
            // Yielding a frame per pass keeps the loop from hanging the game when no line has won.
            yield return 0;
        }
    }

    /// <summary>
    /// The Spine animation runs at 1.3× speed. Each payline is parented under paylineTran so
    /// hideAllPayline can remove it.
    /// </summary>
    GameObject makePayline(int p_lineId)
    {
        GameObject tempPayLine = (Instantiate(paylinePre) as Transform).gameObject;

        tempPayLine.GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
        tempPayLine.transform.parent = paylineTran;
        tempPayLine.transform.localPosition = Vector3.zero;
        tempPayLine.transform.localScale = Vector3.one;
        tempPayLine.GetComponent<DFPayLine>().payLineId = p_lineId;
        return tempPayLine;
    }

    public void hideAllPayline()
    {
        N_Utils.removeAllChild(paylineTran);
    }

    public void showPayLineNum(int p_index)
    {
        hideAllPayline();
        makePayline(p_index).SendMessage("showArrAni");
    }

    /// <summary>
    /// With isOnlyBonus true, clears isShowBonus, marks and paylines first, so only bonus marks
    /// remain on screen.
    /// </summary>
    public void showAllBonus(bool isOnlyBonus, bool p_isLoop = false)
    {
        if (isOnlyBonus)
        {
            isShowBonus = false;
            Debug.Log("isShowBonus set false");
            hideAllMark();
            hideAllPayline();
        }

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showAllBonusMark(false, p_isLoop);
        }
    }

    /// <summary>
    /// Same pattern as showAllBonus, but for snow marks and the isShowSnow flag.
    /// </summary>
    public void showAllSnow(bool isOnlySnow, bool p_isLoop = false)
    {
        if (isOnlySnow)
        {
            isShowSnow = false;
            Debug.Log("isShowRSnow set false");
            hideAllMark();
            hideAllPayline();
        }

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showAllSnowMark(false, p_isLoop);
        }
    }

    /// <summary>
    /// Always clears isShowScatter, other marks and paylines before showing scatter marks.
    /// </summary>
    public void showAllScatters()
    {
        isShowScatter = false;
        Debug.Log("isShowScatter set false");
        hideAllMark();
        hideAllPayline();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showAllScatterMark(false);
        }
    }
}
