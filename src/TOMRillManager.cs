/*
 * Drives the reel display. It starts the reels spinning, passes each reel its part of the server
 * result, waits until every reel has stopped, and then plays the follow-up sequence: variable wild
 * changes, win marks, payline animations, bonus and scatter presentation, and finally the slot
 * manager's onSpinEnd. Control passes from startRoll to setResult/setResultInterval and then to
 * checkRollEnd. A win then goes through showPayLineInterval and spinEndInterval to
 * showScatterIntervalSpinEnd, while a spin with no win goes straight to
 * showScatterIntervalSpinEnd. Flags set while the result is scanned carry state between these
 * coroutines, so setResultInterval clears them first. Several coroutines are started by name so
 * that skip, startRoll or a repeat call can stop them by the same name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using UnityEngine.UI;
using HOTween = Holoville.HOTween.HOTween;
using HOEaseType = Holoville.HOTween.EaseType;
using HOCallBack = Holoville.HOTween.Core.TweenDelegate.TweenCallback;
using Spine.Unity;

public class TOMRillManager : MonoBehaviour
{
    public Transform[] symbolPre;

    public Transform[] symbolMarkPre;
  
    public Transform paylineTran;

    public Transform paylinePre;

    public TOMRillLine[] rillLines;

    TOMSlotManager babManager;

    public TOMSlotObjManager objManager;

    public GameObject dummyLight;

    public Transform rillObj;

    /// <summary>
    /// Fifteen patterns of five values each, every value in the range 0 to 2; no method shown here
    /// reads this table.
    /// </summary>
    public byte[,] g_bPayLine = new byte[,]
	{
		{2, 2, 2, 2, 2},
		{1, 1, 1, 1, 1}, 
		{0, 0, 0, 0, 0}, 
		{2, 1, 0, 1, 2}, 
		{0, 1, 2, 1, 0}, 
		{0, 0, 1, 0, 0}, 
		{1, 0, 0, 0, 1}, 
		{1, 2, 2, 2, 1}, 
		{1, 2, 1, 2, 1}, 
		{1, 0, 1, 0, 1},
		{2, 1, 2, 1, 2},
		{0, 1, 0, 1, 0},
		{1, 1, 2, 1, 1},
		{2, 2, 1, 2, 2},
		{1, 1, 0, 1, 1}
  };
	/// <summary>
	/// Set from the result packet and shown by spinEndInterval. It is zeroed there, so a win is
	/// counted into the win display only once.
	/// </summary>
	long gainMoney = 0;

	/// <summary>
	/// Indexed 0 to 39 by showAllPayLine and showPayLinePerInterval, so the packet must supply at
	/// least 40 entries; a value above zero marks that line as won.
	/// </summary>
	byte[] payLineResult;

	MPSC_SL72_RESULT_INFO resultInfoPck;

	public bool isBonusGame;

    public GameObject blackBg;

    /// <summary>
    /// These counters are static, so every instance shares them. Start and setResultInterval reset
    /// them to zero.
    /// </summary>
    public static byte bonusRillStopCnt;

    public static byte wildRillStopCnt = 0;

    public static byte scatterRillStopCnt;

    bool isVariableMan;

    bool isVariableDog;

    public byte curWildCount = 0;


    bool isBonusMoney;

    /// <summary>
    /// Eight slots. addStickyWild replaces the occupant of a slot, and getStickWildCnt counts the
    /// occupied slots.
    /// </summary>
    public Transform[] stickyWildAnis = new Transform[8];

    public Transform particleObj;

    public GameObject[] targetObjParent;

    public GameObject particleParent;
    
    byte tempGaugeCount;
    /// <summary>
    /// Replaced with a new, empty dictionary on every result.
    /// </summary>
    public Dictionary<string, byte> curWildDic = new Dictionary<string, byte>();

    void Start()
    {
        // The placeholder light is removed three seconds after the scene starts.
        Destroy(dummyLight, 3f);

        if (!N_Utils.is4x3Resolution())
        {
        }

        // Reels are built from the prefabs first; the managers are looked up afterwards, before
        // any spin can use them.
        initRillLine();
        babManager = FindObjectOfType<TOMSlotManager>();
        objManager = FindObjectOfType<TOMSlotObjManager>();

        bonusRillStopCnt = 0;
        wildRillStopCnt = 0;
        scatterRillStopCnt = 0;
    }

    IEnumerator testPayline()
    {
        yield return new WaitForSeconds(2f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Starts a new spin. It stops the looping payline display, clears paylines, thrill boxes and
    /// marks, and then starts every reel with staggered timing.
    /// </summary>
    public void startRoll()
    {
        blackBg.SetActive(false);


        // This matches by name because showPayLinePer starts the coroutine by name; a coroutine
        // started from an IEnumerator could not be stopped this way.
        StopCoroutine("showPayLinePerInterval");

        hideAllPayline();
        hideAllThrillBox();
        // Outside free spins, wild symbols are turned back to normal. During free spins they stay
        // wild across spins.
        if(babManager._espin != TOMSlotManager.eSpin.FreeSpin)
            BroadcastMessage("TOMSymbolWildToNormal");

        for (int i = 0; i < rillLines.Length; i++)
            rillLines[i].hideMark(-1);

        for (int i = 0; i < rillLines.Length; i++)
        {
            // The delay and the spin length both grow with the reel index. Reel 0 starts at once
            // and spins 1.0 s; reel 4 starts 0.16 s later and spins 1.4 s, so the reels stop left
            // to right.
            rillLines[i].spinDelayTime = i * 0.04f;
            rillLines[i].spinTime = 1f + 0.1f * i;
            rillLines[i].spinLine();
        }
    }

    public Transform makeRillMarkEff(int p_id)
    {
        Transform rillMarkObj = (Transform)Transform.Instantiate(symbolMarkPre[p_id]);
        return rillMarkObj;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame and the slots are not cleared. The count in
    /// getStickWildCnt therefore relies on Unity treating destroyed objects as equal to null.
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
    /// aniIndex must be 0 to 7. Any animation already in that slot is destroyed before the new one
    /// takes its place.
    /// </summary>
    public void addStickyWild(int aniIndex, Transform p_aniObj)
    {
        if (stickyWildAnis[aniIndex] != null)
        {
            Destroy(stickyWildAnis[aniIndex].gameObject);
        }
        stickyWildAnis[aniIndex] = p_aniObj;
    }

    bool[] isPlaySymbolSnd = new bool[2];

    void initIsSymbolSnds()
    {
        for(int i= 0; i < isPlaySymbolSnd.Length; i++)
        {
            isPlaySymbolSnd[i] = false;
        }
    }

	/// <summary>
	/// Waits 0.21 s, then scans the result reel by reel. It sets the presentation flags, works out
	/// extra spin time, hands each reel its four symbols and marks, and starts polling for the
	/// stop. The flag reset comes before the wait, so state from the previous spin is cleared even
	/// if this coroutine is stopped during the wait.
	/// </summary>
	IEnumerator setResultInterval(MPSC_SL72_RESULT_INFO pck)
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

        wildRillStopCnt = 0;
        bonusRillStopCnt = 0;
        scatterRillStopCnt = 0;

        curWildCount = 0;
        curWildDic = new Dictionary<string, byte>();

        yield return new WaitForSeconds(0.21f);

		resultInfoPck = pck;

        gainMoney = pck.n64GainMoney;


        // A bonus sets both flags. showScatterIntervalSpinEnd first shows the bonus marks while
        // isShowBonus is still true, and clears it there.
        if (pck.bBonus > 0)
        {
            isShowBonus = true;
            isBonusGame = true;
        }

        Debug.Log("pck.bBonus " + pck.bBonus);

        // Extra stop delay per reel. Each reel index must be below five.
        float[] thrillTime = new float[5];
        int tBonusCnt = 0;
        int tScatterCnt = 0;
        int tWildCnt = 0;
        int i = 0;

        for (i = 0; i < rillLines.Length; i++)
        {
            byte[] resultData = new byte[4];
            byte[] markData = new byte[4];
            int ttBonusCnt = 0;
            int ttScatterCnt = 0;
            int ttWildCnt = 0;
            rillLines[i].isThrillBoxShow = false;
            for (int j = 0; j < resultData.Length; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];

                //보너스게임 보이게 하는 마이머니 조건 체크
                if (isBonusMoney == false && (markData[j] & 8) > 0 && !isBonusGame)
                {
                    Debug.Log("isBonusMoney set true");
                    isBonusMoney = true;
                }

                //스캐터 체크
                
                if (isShowScatter == false && (markData[j] & 2) > 0)
                {
                    Debug.Log("isShowScatter set true");
                    isShowScatter = true;
                }

                //배리어블마인 체크
                if (isVariableMan == false && (markData[j] & 32) > 0 && resultData[j] == 9)
                {
                    Debug.Log("isVariableMan set true");
                    isVariableMan = true;
                }
                //배리어블독 체크
                if (isVariableDog == false && (markData[j] & 32) > 0 && resultData[j] == 8)
                {
                    Debug.Log("isVariableDog set true");
                    isVariableDog = true;
                }

                if (resultData[j] == 12 || resultData[j] == 13 || resultData[j] == 14 || resultData[j] == 15)
                {
                    ttBonusCnt++;
                }

                if (resultData[j] == 11)
                {
                    ttScatterCnt++;
                }

                if (resultData[j] == 10)
                {
                    curWildCount++;
                }
            }

            // The totals tested here cover only the earlier reels, because this reel's counts are
            // added after setResult. Each added delay also carries to every later reel. For
            // example, a scatter on reel 0 adds 1.5 s to reels 2 to 4; four bonus ids on reels 0
            // to 2 add 1.5 s to reels 3 and 4; two scatters on reels 0 to 3 add 1.5 s to reel 4.
            // With all three, thrillTime[4] is 4.5.
            if (i == 2)
            {
                if (tScatterCnt >= 1)
                {
                    thrillTime[2] += 1.5f;
                    thrillTime[3] += 1.5f;
                    thrillTime[4] += 1.5f;
                    rillLines[2].isThrillBoxShow = true;
                }
            }
            if (i == 3)
            {
                if (tBonusCnt >= 4)
                {
                    thrillTime[3] += 1.5f;
                    thrillTime[4] += 1.5f;
                    rillLines[3].isThrillBoxShow = true;
                }
            }
            if (i == 4)
            {
                if (tScatterCnt >= 2)
                {
                    thrillTime[4] += 1.5f;
                    rillLines[4].isThrillBoxShow = true;
                }
            }

            rillLines[i].setResult(resultData, markData, thrillTime[i]);

            tBonusCnt += ttBonusCnt;
            tScatterCnt += ttScatterCnt;
            tWildCnt += ttWildCnt;
        }

		payLineResult = pck.bPayLine_Result;

        // Started from an IEnumerator, so it cannot be stopped by name.
        StartCoroutine(checkRollEnd());

        //Stop버튼 켜기
        babManager.stopBt.SetActive(true);
	}
    public void setResult(MPSC_SL72_RESULT_INFO pck)
	{
        StartCoroutine(setResultInterval(pck));
	}

	void initRillLine()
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
    /// Polls once per frame until every reel reports isRollEnd, then waits 0.5 s and hides the stop
    /// button. It then plays any variable dog or man change. After that it either starts the win
    /// sequence or, with no win, goes to the scatter and bonus ending.
    /// </summary>
    IEnumerator checkRollEnd()
	{
		while (true)
		{
			bool isAllLineStop = true;
			foreach (TOMRillLine slr in rillLines)
			{
				if (slr.isRollEnd == false)
				{
					isAllLineStop = false;
					break;
				}
			}

			if (isAllLineStop)
			{
                // During free spins the gauge effect runs in parallel as soon as the reels stop.
                if(babManager._espin == TOMSlotManager.eSpin.FreeSpin)
                    CheckTargetEffect();
                break;
			}


			yield return 0;
		}

        yield return new WaitForSeconds(0.5f);
        babManager.stopBt.SetActive(false);

        //variable마인이나 독 체크
        if (isVariableDog || isVariableMan)
        {
            // The dog change runs before the man change. During free spins each waits an extra 2 s
            // before it starts.
            if (isVariableDog)
            {
                if (objManager.isFreeSpin)
                {
                    yield return new WaitForSeconds(2f);
                }
                //wild독 변신시작
                BroadcastMessage("TOMSymbolDogNormalToWild");
                TOMSlotManager.sndPlayer.playSound(13);
            }
            
            if (isVariableMan)
            {
                if (objManager.isFreeSpin)
                {
                    yield return new WaitForSeconds(2f);
                }
                //wild마인 변신시작
                BroadcastMessage("TOMSymbolManNormalToWild");
                TOMSlotManager.sndPlayer.playSound(13);
            }
            yield return 0;

            // Both mark passes run whenever either variable flag was set; each reel decides what
            // it shows.
            DogMark();
            ManMark();
            yield return new WaitForSeconds(2f);
        }

        if (gainMoney > 0)
        {
            if (babManager._espin != TOMSlotManager.eSpin.FreeSpin)
            {
                TOMSlotManager.sndPlayer.stopBGM();
                objManager.setSpinBt(4);
            }
            // The skip button lets skip() cancel showPayLineInterval and jump into spinEndInterval
            // with skip set.
            babManager.skipBt.SetActive(true);

            // Started by name so that skip can stop it.
            StartCoroutine("showPayLineInterval");
            yield return new WaitForSeconds(2f);    
        }
        else
        {
            //wild plus animation.
            if (babManager._espin == TOMSlotManager.eSpin.FreeSpin && curWildCount >= 1)
            {
                yield return new WaitForSeconds(4f);
            }

            if (babManager._espin != TOMSlotManager.eSpin.FreeSpin)
            {
                TOMSlotManager.sndPlayer.stopBGMContinue();
            }
            
            showScatterSpin();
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
    /// Checks rows 12 to 15 of each of five reels for symbol id 9. Every hit advances tempIdx,
    /// whether or not it fires. A hit that SetLeftFirstCheck accepts plays a sound, waits 0.8 s,
    /// attaches a particle to that symbol and sends it to a gauge target. The gauge copy is updated
    /// only after the loop, so every check in one pass uses the gauge value from before the pass.
    /// </summary>
    IEnumerator CheckEffect()
    {
        int tempIdx = 0;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < rillLines[i].transform.childCount; j++)
            {
                if (j >= 12 && j <= 15)
                {
                    if (rillLines[i].transform.GetChild(j).GetComponent<TOMSymbol>().symbolId == 9)
                    {
                        if (SetLeftFirstCheck(tempIdx))
                        {
                            TOMSlotManager.sndPlayer.playSound(14, 1.0f);
                            // particle play particleobj
                            yield return new WaitForSeconds(0.8f);
                            Transform tomMagicObj = (Transform)Transform.Instantiate(particleObj);
                            tomMagicObj.parent = rillLines[i].transform.GetChild(j).transform;
                            tomMagicObj.localPosition = Vector3.zero;
                            TOMLeftSideParticle tP = tomMagicObj.GetComponent<TOMLeftSideParticle>();

                            SetLeftEffTargetCon(tP, tempIdx);
                        }
                        tempIdx++;
                    }
                }
            }
        }
        babManager.TempFreeSpin_Gauge = babManager.FreeSpin_Gauge;
    }

    /// <summary>
    /// Accepts a hit index while the target index, hit index plus gauge, stays within 0 to 5,
    /// except at gauge 0, where 4 is the upper limit. With gauge 3, indices 0 to 2 pass and aim at
    /// targets 3 to 5. Gauge 0 and gauge 1 both accept indices 0 to 4. Any gauge outside 0 to 5
    /// rejects every hit.
    /// </summary>
    public bool SetLeftFirstCheck(int idx)
    {
        if (babManager.TempFreeSpin_Gauge == 0)
        {
            if (idx > 4)
            {
                return false;
            }
            return true;
        }
        else if (babManager.TempFreeSpin_Gauge == 1)
        {
            if ((idx + 1) > 5)
            {
                return false;
            }
            return true;
        }
        else if (babManager.TempFreeSpin_Gauge == 2)
        {
            if ((idx + 2) > 5)
            {
                return false;
            }
            return true;
        }
        else if (babManager.TempFreeSpin_Gauge == 3)
        {
            if ((idx + 3) > 5)
            {
                return false;
            }
            return true;
        }
        else if (babManager.TempFreeSpin_Gauge == 4)
        {
            if ((idx + 4) > 5)
            {
                return false;
            }
            return true;
        }
        else if (babManager.TempFreeSpin_Gauge == 5)
        {
            if ((idx + 5) > 5)
            {
                return false;
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// Uses the same limits as SetLeftFirstCheck and fires at target idx + gauge. Gauges 1 to 5 can
    /// reach target 5, so targetObjParent needs at least six entries.
    /// </summary>
    public void SetLeftEffTargetCon(TOMLeftSideParticle tP, int idx)
    {
        if (babManager.TempFreeSpin_Gauge == 0)
        {
            if (idx > 4)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx].gameObject, (byte)idx);
        }
        else if (babManager.TempFreeSpin_Gauge == 1)
        {
            if ((idx + 1) > 5)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx + 1].gameObject, (byte)(idx + 1));
        }
        else if (babManager.TempFreeSpin_Gauge == 2)
        {
            if ((idx + 2) > 5)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx + 2].gameObject, (byte)(idx + 2));
        }
        else if (babManager.TempFreeSpin_Gauge == 3)
        {
            if ((idx + 3) > 5)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx + 3].gameObject, (byte)(idx + 3));
        }
        else if (babManager.TempFreeSpin_Gauge == 4)
        {
            if ((idx + 4) > 5)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx + 4].gameObject, (byte)(idx + 4));
        }
        else if (babManager.TempFreeSpin_Gauge == 5)
        {
            if ((idx + 5) > 5)
            {
                return;
            }
            tP.shotBullet(targetObjParent[idx + 5].gameObject, (byte)(idx + 5));
        }
    }

    /// <summary>
    /// Stopping by name first keeps a second call from running two endings at once.
    /// </summary>
    public void showScatterSpin()
    {
        StopCoroutine("showScatterIntervalSpinEnd");
        StartCoroutine("showScatterIntervalSpinEnd");
    }

	/// <summary>
	/// A pending bonus whose marks have already been shown, with isShowBonus cleared, plays the
	/// bonus title, waits 3.5 s and requests bonus info from the game server, without calling
	/// onSpinEnd. Otherwise any bonus marks are shown first, for 2 s when skipped and 3 s when not,
	/// and then onSpinEnd ends the spin.
	/// </summary>
	IEnumerator showScatterIntervalSpinEnd()
	{
        if (isBonusGame && !isShowBonus)
		{
            // Looping paylines are stopped so they do not draw over the bonus title.
            isBonusActived = true;

			StopCoroutine("showPayLinePerInterval");
			hideAllPayline();

            bonusGameTxt.gameObject.SetActive(true);

            bonusGameTxtBg.gameObject.SetActive(true);

            // The title shrinks from double size to normal while its background fades in over 0.5
            // s.
            bonusGameTxt.localScale = Vector3.one * 2f;
            bonusGameTxtBg.color = new Color(1f, 1f, 1f, 0f);

            HotweenAnimation.AlphaTo(bonusGameTxtBg, 1f, 0f, 0.5f, HOEaseType.Linear);
            HotweenAnimation.ScaleTo(bonusGameTxt, Vector3.one, 0f, 0.5f, EaseType.Linear);

			yield return new WaitForSeconds(1.5f);

            bonusGameTxt.gameObject.SetActive(false);
            bonusGameTxtBg.gameObject.SetActive(false);


            yield return new WaitForSeconds(2f);

			NetworkManager.SendPacketToGame(new MPCS_EMPTY { HWord = FPPacketSL72.HPD_SL72, LWord = FPPacketSL72.MPCS_SL72_BONUS_INFO_REQ_TAG });
			isBonusGame = false;
		}
		else
		{
            if (isShowBonus)
            {
                TOMSlotManager.sndPlayer.playSound(7);

                isShowBonus = false;
				showAllBonus(true, isAniSkip);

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
		}

        yield return 0;
	}

    void showChildrenFireBox(bool p_isLoop = false)
    {
        if (wildChildrenList != null)
        {
        }
    }

    public bool isShowBonus;

    public bool isShowScatter;

    /// <summary>
    /// Clears the marks, waits 4 s when reels report wild child symbols, then shows the win marks
    /// once, plus bonus-money marks if flagged. After that it starts spinEndInterval by name
    /// without skip.
    /// </summary>
    IEnumerator showPayLineInterval()
    {         
	    hideAllMark();
        
        wildChildrenList = getWildChildren();
        if (wildChildrenList.Count > 0)
        {
            showChildrenFireBox(false);
			yield return new WaitForSeconds(4f);
        }

        showAllMark(false);
		if (isBonusMoney)
		{
			showAllBonus(false, false);
		}
        yield return 0;
		StartCoroutine("spinEndInterval", false);
    }

    /// <summary>
    /// Creates every winning line at once, without clearing existing lines first.
    /// </summary>
    void showAllPayLine()
    {
        for (int i = 0; i < 40; i++)
        {
            if (payLineResult[i] > 0)
            {
                GameObject line = makePayline(i);
                line.SendMessage("showArrAni");
            }
        }
    }

    bool isPayLineSndPlayed;

    /// <summary>
    /// Cancels the normal win sequence and restarts the ending with skip set. This drops the 1.5 s
    /// wait and loops the marks.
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
    /// Stops the reels one at a time, 0.1 s apart, from the first reel to the last.
    /// </summary>
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }


    public bool isBonusActived;
    
    public UnityEngine.Transform bonusGameTxt;

    public tk2dSlicedSprite bonusGameTxtBg;

    #region markPart!!


    public bool isAniSkip;

    public TOMCharCon charCon;

    public TOMCharCon dogCon;

    //Variable dog mark.
    public void DogMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].ShowMarkWildDog();
        }
        TOMSlotManager.sndPlayer.playSound(13);
    }

    //Variable man mark.
    public void ManMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].ShowMarkWildMan();
        }
        TOMSlotManager.sndPlayer.playSound(13);
    }

    

    public void hideAllMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(-1);
        }
    }

	public void hideBonusMark()
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			// Index 0 of isThrillActive goes with the bonus marks, index 1 with scatter and index
			// 2 with wild, as in the two methods below.
			rillLines[i].isThrillActive[0] = false;
			rillLines[i].hideMark(11);	//보너스
			rillLines[i].hideMark(12);	//보너스
			rillLines[i].hideMark(13);	//보너스
			rillLines[i].hideMark(14);	//보너스
		}
	}

	public void hideScatterMark()
	{
		for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].isThrillActive[1] = false;
			rillLines[i].hideMark(10);	//스캐터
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



    void showAllMark(bool p_isLoopAni)
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showMark(p_isLoopAni);
        }
    }

	/// <summary>
	/// Covers reels 0 to p_line - 1 only, so p_line must not exceed the number of reels.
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
	/// Shows all winning paylines and plays the win sound once per result. It then either applies
	/// the skipped state at once or waits 1.5 s before turning the buttons off. Without a big win
	/// it shows coins and tweens the win label over 0.7 s, and then starts the payline cycle and
	/// the ending.
	/// </summary>
	IEnumerator spinEndInterval(bool p_isAniSkip)
	{
        isAniSkip = p_isAniSkip;

        if (babManager._espin != TOMSlotManager.eSpin.FreeSpin)
            TOMSlotManager.sndPlayer.stopBGMContinue();

        showAllPayLine();

        if (!isPayLineSndPlayed)
        {
            TOMSlotManager.sndPlayer.playSound(5);
            isPayLineSndPlayed = true;
        }


        if (p_isAniSkip)
        {
            if(babManager._espin != TOMSlotManager.eSpin.FreeSpin)
                objManager.setSpinBt(3);
            babManager.skipBt.SetActive(false);
            babManager.stopBt.SetActive(false);
            hideAllMark();
            showAllMark(true);
            if (isBonusMoney)
            {
                showAllBonus(false, true);
            }
        }
        else
        {
            yield return new WaitForSeconds(1.5f);

            if (babManager._espin != TOMSlotManager.eSpin.FreeSpin)
                objManager.setSpinBt(3);


            babManager.skipBt.SetActive(false);
            babManager.stopBt.SetActive(false);
        }

        // When a big win is pending, the coin effect and label tween are skipped here and the 2 s
        // wait is dropped.
        if (!N_AchieveManager.Instance.isHasBigWin())
        {
            babManager.showCointEffect(gainMoney);
            babManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);
            gainMoney = 0;
            
            yield return new WaitForSeconds(2f);
        }

        // Cleared on both paths, so a later skip cannot show the same win again.
        gainMoney = 0;
		showPayLinePer();
		showScatterSpin();
	}

    List<TOMSymbol> wildChildrenList;

    /// <summary>
    /// Gathers the symbols from every reel's getChildSymbol into one list, in reel order.
    /// </summary>
    public List<TOMSymbol> getWildChildren()
    {
        List<TOMSymbol> retArr = new List<TOMSymbol>();
        for (int i = 0; i < rillLines.Length; i++)
        {
            List<TOMSymbol> childs = rillLines[i].getChildSymbol();

            if (childs.Count > 0)
            {
                for (int j = 0; j < childs.Count; j++)
                {
                    retArr.Add(childs[j]);
                }
            }
        }

        return retArr;
    }
    #endregion

    #region payLinePart!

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
	/// Shows each winning line alone for 1.5 s and then repeats forever until stopped by name. If
	/// no line won, it yields once per frame without showing anything.
	/// </summary>
	IEnumerator showPayLinePerInterval()
	{
        while (true)
		{
			int i = 0;
			while (i < 40)
			{
			    if (payLineResult[i] > 0)
			    {
				    showPayLineNum(i);
				    yield return new WaitForSeconds(1.5f);
			    }
				
				i++;
			}
		    
		    yield return 0;
		}

       
    }

    /// <summary>
    /// Spawns a payline under paylineTran with a reset local transform. It plays the Spine
    /// animation at 1.3 times speed and tags the payline with its line id.
    /// </summary>
    GameObject makePayline(int p_lineId)
    {
        GameObject lineObj = ((Transform)Transform.Instantiate(paylinePre)).gameObject;

        lineObj.GetComponent<SkeletonAnimation>().timeScale = 1.3f;

        lineObj.transform.parent = paylineTran;
        lineObj.transform.localPosition = Vector3.zero;
        lineObj.transform.localScale = Vector3.one;
	    lineObj.GetComponent<TOMPayLine>().payLineId = p_lineId;

        return lineObj;
    }

    public void hideAllPayline()
    {
        N_Utils.removeAllChild(paylineTran);
    }

    public void showPayLineNum(int p_index)
    {
        hideAllPayline();

        GameObject line = makePayline(p_index);
        line.SendMessage("showArrAni");
    }

    /// <summary>
    /// With isOnlyBonus set, it first clears the bonus flag, all marks and all paylines, so only
    /// the bonus marks remain on screen.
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


    #endregion



}
