/*
 * Runs one spin round for the reels in rillLines. startRoll spins every SlotLineRoller with
 * staggered timing. setResult passes the result packet to a delayed coroutine, which gives each
 * reel its three symbols, mark flags and any extra suspense time, and checkRollEnd then waits for
 * all reels to stop. On a win, showPayLineInterval plays each winning payline in turn;
 * spinEndInterval then redraws them together, may play a win animation and finishes through
 * EQManager.onSpinEnd, and skip jumps straight to that last step. Paylines 0-14 are read left to
 * right and 15-29 right to left, sharing the g_bPayLine rows, and later steps read the packet
 * stored in resultInfoPck.
 */
using UnityEngine;
using System.Collections;

public class EQRillManager : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it; it is reset to 0 in Start and again whenever a result
	/// arrives.
	/// </summary>
	public static byte moneyWheelRillStopCnt = 0;

	public Transform [] symbolPre;
	public Transform [] symbolMarkPre;
	public Transform paylineTran;
	public Transform paylinePre;
    public SlotLineRoller[] rillLines;
    EQManager eqManager;
    EQObjManager eqObjManager;
    long  gainMoney;
    /// <summary>
    /// Points at the packet's bPayLine_Result array, indexes 0-29; an entry above 0 marks a winning
    /// line and gives its matched-reel count.
    /// </summary>
    byte[] payLineResult;
    MPSC_SL65_RESULT_INFO resultInfoPck;
    public byte [,] g_bPayLine =
        {
              {2, 2, 2, 2, 2}
            , {1, 1, 1, 1, 1}
            , {0, 0, 0, 0, 0}
            , {2, 1, 0, 1, 2}
            , {0, 1, 2, 1, 0}
            , {0, 0, 1, 0, 0}
            , {1, 0, 0, 0, 1}
            , {1, 2, 2, 2, 1}
            , {1, 2, 1, 2, 1}
            , {1, 0, 1, 0, 1}
            , {2, 1, 2, 1, 2}
            , {0, 1, 0, 1, 0}
            , {1, 1, 2, 1, 1}
            , {2, 2, 1, 2, 2}
            , {1, 1, 0, 1, 1}
        };

    int firePayLineCnt;
    int waterPayLineCnt;

    EQBGScaler bgScaler;
	void Start () {
		moneyWheelRillStopCnt = 0;

        // On screens that are not 4:3, the reel block is set to unit scale and moved to y 3.75,
        // keeping its z.
        if(! N_Utils.is4x3Resolution())
        {
            transform.localScale = Vector3.one;
            transform.localPosition = new Vector3(0, 3.75f, transform.localPosition.z);
        }
        initRillLine();
        eqManager = FindObjectOfType<EQManager>();
        eqObjManager = FindObjectOfType<EQObjManager>();
        bgScaler = FindObjectOfType<EQBGScaler>();
    }

    // Update is called once per frame
    void Update () {
	
	}

	/// <summary>
	/// Paylines and marks from the last round are cleared before the new spin starts.
	/// </summary>
	public void startRoll(){
		EQManager.sndPlayer.playSound (3);
        hideAllPayline();
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }

        for (int i = 0; i < rillLines.Length; i++)
        {
           
            // Reel i waits i * 0.04 s and spins for 1 + i * 0.1 s, so reel 0 starts at once for 1
            // s and reel 4 waits 0.16 s and spins 1.4 s.
            rillLines[i].spinDelayTime = i * 0.04f;
            rillLines[i].spinTime = 1f + i * 0.1f;
            rillLines[i].spinLine();
        }
    }

   IEnumerator setResultInterval(MPSC_SL65_RESULT_INFO pck)
    {

        yield return new WaitForSeconds(0.21f);

		resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;
		moneyWheelRillStopCnt=0;

		// Debug output only: each symbol with its mark bits 16, 1 and both, then all 30 payline
		// counts.
		for(int i = 0; i < 5; i++){
			for(int k = 0; k < 3 ; k++){
				Debug.Log (" mark  " + i + " " + k + " " + (pck.bMarkedSymbols [i,k] & 16) + "  " + (pck.bMarkedSymbols [i,k] & 1) +  "  "  + (pck.bMarkedSymbols [i, k] & 17));
				Debug.Log (" symbol  " + pck.bSymbols[i,k] + "  " + (pck.bSymbols[i,k]));
			}
			
		}

		for (int i = 0; i < 30 ; i++) {
			Debug.Log (" bPayLine_Result  " + pck.bPayLine_Result[i]);
		}
        
        // Running count of symbol value 14 on the reels already handled; each reel's own count is
        // added at the end of its loop pass, so every check sees only earlier reels.
        int tMoneyWheelCnt = 0;
        // Extra suspense time per reel; the fixed size of five means the code expects five reels.
        float[] thrillTime = new float[5];
        for (int i = 0; i < rillLines.Length; i++)
        {
            byte[] resultData = new byte[3];
            byte[] markData = new byte[3];
            int ttMoneyWheelCnt = 0;

            for (int k = 0; k < resultData.Length; k++)
            {
                resultData[k] = pck.bSymbols[i, k];
                markData[k] = pck.bMarkedSymbols[i, k];
                if (resultData[k] == 14)
                {
                    ttMoneyWheelCnt++;
                }
            }

            // Example with reels 0 and 1 each showing one 14: at reel 2 the count is 2, so reels
            // 2-4 get 1.5 s; at reel 3 reels 3-4 reach 3 s; at reel 4 it reaches 4.5 s. Each
            // reel's time is raised before its own setResult call.
            if(i == rillLines.Length - 3)
            {
                if(tMoneyWheelCnt >=  2)
                {
                    thrillTime[2] +=  1.5f;
                    thrillTime[3] +=  1.5f;
                    thrillTime[4] +=  1.5f;
                }
            }
            if(i == rillLines.Length - 2)
            {
                 if(tMoneyWheelCnt >=  2)
                {
                    thrillTime[3] +=  1.5f;
                    thrillTime[4] +=  1.5f;
                }
            }
            if(i == rillLines.Length - 1)
            {
                if(tMoneyWheelCnt >=  2)
                {
                    thrillTime[4] +=  1.5f;

                    // On the last reel, after two or more earlier 14s, setFakeThrillResult with 14
                    // is used when the packet reports three or more money-wheel symbols; otherwise
                    // it is used in about 10% of rounds, chosen by Random.Range.
                    if(pck.bMoneyWheelCnt >= 3)
                    {
                        rillLines[i].setFakeThrillResult(resultData, markData, 14 ,thrillTime[i]);
                    }
                    else
                    {
                        float tRan = Random.Range(0f, 1f);
                         if(tRan < 0.1f)
                        {
                            rillLines[i].setFakeThrillResult(resultData, markData, 14 ,thrillTime[i]);
                        }
                        else
                        {
                            rillLines[i].setResult(resultData, markData, thrillTime[i]);
                        }
                    }
                }
                else
                {
                    rillLines[i].setResult(resultData, markData, thrillTime[i]);
                }
            }
            else
            {
                rillLines[i].setResult(resultData, markData, thrillTime[i]);
            }

            tMoneyWheelCnt += ttMoneyWheelCnt;
        }
        // Stored only after every reel has its result, because checkRollEnd and the payline steps
        // read it.
        payLineResult = pck.bPayLine_Result;
        StartCoroutine(checkRollEnd());
        eqManager.stopBt.SetActive(true);
    }

    /// <summary>
    /// Marks reels 0 through p_line - 1, so p_line 0 marks none and p_line must not exceed the reel
    /// count.
    /// </summary>
    public void showMoneyWheelMarkToLine(int p_line)
    {
        Debug.Log("showMoneyWheelMarkToLine " + p_line);
        for (int i = 0; i < p_line; i++)
        {
            rillLines[i].showAllMoneyWheelMark();
        }
    }

    public void setResult(MPSC_SL65_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }

   
    /// <summary>
    /// Called from Start before any spin; each reel gets the symbol prefabs with the value 15, plus
    /// the mark-effect prefabs.
    /// </summary>
    void initRillLine()
    {

        for(int i = 0; i < rillLines.Length ; i++)
        {
            rillLines[i].initLine(symbolPre, 15);
            rillLines[i].rillMarkEffPre = symbolMarkPre;
        }
    }

    /// <summary>
    /// Polls once per frame until each reel reports isRollEnd, waits 0.5 s, then branches on
    /// gainMoney. A win starts showPayLineInterval by name, so skip can stop it by that same name;
    /// no win ends the spin at once.
    /// </summary>
    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach(SlotLineRoller slr in rillLines)
            {
                if(! slr.isRollEnd)
                {
                    isAllLineStop = false;
                    break;
                }
            }
            if(isAllLineStop)
            {
                break;
            }
            yield return 0;
        }
        yield return new WaitForSeconds(0.5f);
        eqManager.stopBt.SetActive(false);
        if (gainMoney > 0)
        {
            eqObjManager.setSpinBt(2);
            StartCoroutine("showPayLineInterval");
            yield return new WaitForSeconds(2f);
        }
        else
        {
            eqManager.onSpinEnd();
        }
    }
    // 개별 라인 보여주는 부분
    void showMarkInPayLine(int p_payLine)
    {
        int tLastLineNum = -1;
        if(p_payLine > 14)
        {
            for(int i = 4 ; i >= 5 - resultInfoPck.bPayLine_Result[p_payLine] + 1 ; i--)
            {
                if((resultInfoPck.bMarkedSymbols[i, g_bPayLine[p_payLine - 15, i]] & 16) > 0 )
                {
                    rillLines[i].showMarkWithIndex(g_bPayLine[p_payLine - 15, i], 16);
                    tLastLineNum = i; 
                }
            }
            if(tLastLineNum >= 0)
            {
                 rillLines[tLastLineNum - 1].showMarkWithIndexScaleUp(g_bPayLine[p_payLine - 15, tLastLineNum - 1], 16);
            }
        }
        else
        {
            for(int i = 0; i < resultInfoPck.bPayLine_Result[p_payLine] - 1  ; i++)
            {
                if((resultInfoPck.bMarkedSymbols[i, g_bPayLine[p_payLine, i]] & 1) > 0 )
                {
                     rillLines[i].showMarkWithIndex(g_bPayLine[p_payLine, i], 1);
                     tLastLineNum = i; 
                }
            }
             if(tLastLineNum >= 0)
            {
                rillLines[tLastLineNum + 1].showMarkWithIndexScaleUp(g_bPayLine[p_payLine, tLastLineNum + 1], 1);
            }
        }
        // Draws this line for 1.133 s; showPayLineNum first clears the previous line.
        showPayLineNum(p_payLine, 1.133f);
    }


    IEnumerator showPayLineInterval()
    {
        hideAllMark();
        for (int i = 0; i < 30; i++)
        {
            if (payLineResult[i] > 0)
            {
                if(i < 15)
                {
                    EQManager.sndPlayer.playSound(12);
                }
                else
                {
                    EQManager.sndPlayer.playSound(13);
                }
                showMarkInPayLine(i);
                // Tweens the win label over 0.7 s to this line's wPowPerLine times the last bet,
                // plus the label's originalValue. For example, power 5 at a bet of 100 on a base
                // of 0 targets 500.
                eqManager.winchipUpdater.setLabelLongTextTween(resultInfoPck.wPowPerLine[i] * eqManager.lastBetMoney + eqManager.winchipUpdater.originalValue, 0, 0.7f);
                yield return new WaitForSeconds(2f);
            }
        }
        StartCoroutine("spinEndInterval", false);   
    }

    /// <summary>
    /// Each winning line gets its own showPayLineProInterval coroutine, so all lines draw at once;
    /// with no destroy time they stay until hideAllPayline runs.
    /// </summary>
    void showAllPayLine()
    {
        StopCoroutine("showPayLineProInterval");
        hideAllPayline();
        for (int i = 0; i < 30; i++)
        {
            if (payLineResult[i] > 0)
            {
                StartCoroutine(showPayLineProInterval(i));
            }
        }
        EQManager.sndPlayer.playSound(6);
    }

   
    /// <summary>
    /// Builds one payline object with the arrow animation, then 0.867 s later a second object for
    /// the same line with the line animation. Only the second is destroyed, after p_destroyTime,
    /// and only when that is above 0.
    /// </summary>
    IEnumerator showPayLineProInterval(int p_line, float p_destroyTime = 0)
    {
        GameObject tPLine = makePayline(p_line);
        tPLine.GetComponent<EQPayLine>().showArrAni();

        yield return new WaitForSeconds(0.867f);
        tPLine = makePayline(p_line);
        tPLine.GetComponent<EQPayLine>().showPayLine();
        if (p_destroyTime > 0)
        {
            Destroy(tPLine, p_destroyTime);
        }
    }

    /// <summary>
    /// Cancels the one-by-one line display and any running end sequence, then restarts the end
    /// sequence with its win animations skipped.
    /// </summary>
    public void skip()
    {
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        StartCoroutine("spinEndInterval", true);
    }

    public void rillStop()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].stopRill();
        }
    }

    public void hideAllMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }
    }

    public void showAllMoneyWheelAni()
    {
      // Needs a result to have arrived, because resultInfoPck is set only in setResultInterval.
      if(resultInfoPck.bMoneyWheelCnt >= 3)
      {
          for (int i = 0; i < rillLines.Length; i++)
          {
              rillLines[i].showAllMoneyWheelMark();
          }
      }
    }

    public void showAllMoneyWheelActiveAni()
    {
      if(resultInfoPck.bMoneyWheelCnt >= 3)
      {
          for (int i = 0; i < rillLines.Length; i++)
          {
              rillLines[i].showAllMoneyWheelActiveMark();
          }
      }
    }

    /// <summary>
    /// Final step of a winning round, reached after the line sequence or from skip. It recounts
    /// winning lines per side, redraws them all with wild-number marks, plays one sound per side
    /// that won, pays out the label and ends the spin.
    /// </summary>
    IEnumerator spinEndInterval(bool p_isAniSkip)
    {
        firePayLineCnt = 0;
       waterPayLineCnt = 0;
       for (int i = 0; i < 30; i++)
        {
            if (resultInfoPck.bPayLine_Result[i] > 0)
            {
                if(i < 15)
                {
                    waterPayLineCnt++;
                }
                else
                {
                    firePayLineCnt++;
                }
            }
        }
        
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }

        eqObjManager.setSpinBt(4);
        eqManager.stopBt.SetActive(false);
        showAllPayLine();

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].showAllWildNumMark();
        }
        if(waterPayLineCnt > 0)
        {
            EQManager.sndPlayer.playSound(12);
        }
        if(firePayLineCnt > 0)
        {
            EQManager.sndPlayer.playSound(13);
        }
        // Water ahead by 3 or more plays bigWinAni with mode 1, and fire ahead by 3 or more uses
        // mode 16. A lead of exactly 2 plays smallWinAni with the same modes, and a lead of -1 to
        // 1 plays none. Example: 4 water and 1 fire lines give 3, a big win in mode 1. Each
        // animation holds the sequence for 6 s.
        int waterSubFire = (waterPayLineCnt - firePayLineCnt);
        if (!p_isAniSkip)
        {
            if (waterSubFire >= 3)
            {
                byte bWinningMode = 1;
                eqManager.eqAniCon.bigWinAni(bWinningMode);
                yield return new WaitForSeconds(6);
            } else if (waterSubFire <= -3)
            {
                byte bWinningMode = 16;
                eqManager.eqAniCon.bigWinAni(bWinningMode);
                yield return new WaitForSeconds(6);
            } else if (waterSubFire >= 2)
            {
                byte bWinningMode = 1;
                eqManager.eqAniCon.smallWinAni(bWinningMode);
                yield return new WaitForSeconds(6);
            } else if (waterSubFire <= -2)
            {
                byte bWinningMode = 16;
                eqManager.eqAniCon.smallWinAni(bWinningMode);
                yield return new WaitForSeconds(6);
            }
        }
        eqManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0, 0.7f);
        // The coin effect and its 2 s wait run only when N_AchieveManager reports no big win.
        if(!N_AchieveManager.Instance.isHasBigWin())
        {
            eqManager.showCointEffect(gainMoney);
            gainMoney = 0;
            yield return new WaitForSeconds(2f);
        }
        gainMoney = 0;
        // Double-up is offered only outside free spins and when fewer than three money-wheel
        // symbols came up.
        if(eqManager._espin != EQManager.eSpin.FreeSpin && resultInfoPck.bMoneyWheelCnt < 3)
        {
            eqObjManager.doubleUpBt.gameObject.SetActive(true);
        }
        eqManager.onSpinEnd();
    }

    /// <summary>
    /// Each payline is parented to paylineTran, the transform that hideAllPayline empties; its
    /// Spine animation runs at 1.3x speed.
    /// </summary>
    GameObject makePayline(int p_lineId)
    {
		Debug.Log ("Make_Pay_Line");
        GameObject tPLine = ((Transform)Instantiate(paylinePre)).gameObject;
		tPLine.GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
        tPLine.transform.parent = paylineTran;
        tPLine.transform.localPosition = Vector3.zero;
        tPLine.transform.localScale = Vector3.one;
        tPLine.GetComponent<EQPayLine>().payLineId = p_lineId;
        return tPLine;
    }

    public void hideAllPayline()
    {
        N_Utils.removeAllChild(paylineTran);
    }

    public void showPayLineNum(int p_index, float p_destroyTime)
    {
        hideAllPayline();
        StartCoroutine(showPayLineProInterval(p_index, p_destroyTime));
    }

    public void showPayLineGameType()
    {
        hideAllPayline();
        if (eqObjManager == null)
        {
           Debug.Log("eqObjNull == Null");
            eqObjManager = FindObjectOfType<EQObjManager>();
            
        }
        if (bgScaler == null)
        {
            bgScaler = FindObjectOfType<EQBGScaler>();
        }
        if(eqObjManager.gameTypeTabObjs.SelectedIndex == 0)
        {
            EQManager.sndPlayer.playSound(12);
            bgScaler.setWaterMode();
            for (int i = 0; i < 15; i++)
            {
                GameObject tPLine = makePayline(i);
                tPLine.GetComponent<EQPayLine>().showNomalAni();
            }
        }
        else if(eqObjManager.gameTypeTabObjs.SelectedIndex == 1)
        {EQManager.sndPlayer.playSound(13);
            bgScaler.setFireMode();
            for (int i = 15; i < 30; i++)
            {
                GameObject tPLine = makePayline(i);
                tPLine.GetComponent<EQPayLine>().showNomalAni();
            }
        }
        else
        {
			if (EQManager.sndPlayer != null) {
				EQManager.sndPlayer.playSound (13);
				EQManager.sndPlayer.playSound (12);
			}
            if (bgScaler == null)
            {
                bgScaler = FindObjectOfType<EQBGScaler>();
            }
            bgScaler.setBothMode();
            for (int i = 0; i < 30; i++)
            {
                GameObject tPLine = makePayline(i);
                tPLine.GetComponent<EQPayLine>().showNomalAni();
            }
        }
    }

    IEnumerator testPayline()
    {
        yield return 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < 10; i++)
            {
            }
            yield return new WaitForSeconds(3f);
            hideAllPayline();
        }
    }
}
