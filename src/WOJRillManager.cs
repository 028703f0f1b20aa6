/*
 * Drives the reel strips of a slot screen through one spin. startRoll stops leftover coroutines
 * and starts every reel with staggered timing. setResult waits briefly, then copies the result
 * packet into each reel, counts jackpot marks and bonus symbols, and starts checkRollEnd.
 * checkRollEnd polls until every reel reports isRollEnd, then either ends the spin at once or runs
 * spinEndInterval for wins and jackpots. The result packet, payLineResult, gainMoney and the
 * static counters are filled by setResultInterval and read afterwards, so a result must arrive
 * before the end-of-spin steps run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WOJRillManager : MonoBehaviour
{
	/// <summary>
	/// Each reel receives symbolPre with a count of 15 in initRillLine, and symbolMarkPre as its
	/// mark effect prefabs.
	/// </summary>
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;
	
	public Transform paylineTran;
	public Transform paylinePre;
	/// <summary>
	/// Reel order matters: the index sets the start delay and spin length, and tension on one reel
	/// adds time to it and to every later reel.
	/// </summary>
	public WOJRillLine[] rillLines;
	
	WOJManager wwManager;
    WOJObjManager wwObjManager;


    public Spine.Unity.SkeletonAnimation bottomSpine;
    public Spine.Unity.SkeletonAnimation messageSpine;

    /// <summary>
    /// Each row holds one value from 0 to 2 for each of five columns.
    /// </summary>
    public byte[,] g_bPayLine =
{//0  1  2  3  4
	{1, 1, 1, 1, 1},
	{2, 2, 2, 2, 2},
	{0, 0, 0, 0, 0},
	{2, 1, 0, 1, 2},
	{0, 1, 2, 1, 0},
	{1, 2, 2, 2, 1},
	{1, 0, 0, 0, 1},
	{2, 2, 1, 0, 0},
	{0, 0, 1, 2, 2},
	{1, 0, 1, 2, 1},
	{1, 2, 1, 0, 1},
	{2, 1, 1, 1, 2},
	{0, 1, 1, 1, 0},
	{2, 1, 2, 1, 2},
	{0, 1, 0, 1, 0},
	{1, 1, 2, 1, 1},
	{1, 1, 0, 1, 1},
	{2, 2, 0, 2, 2},
	{0, 0, 2, 0, 0},
	{2, 0, 0, 0, 2},
	{0, 2, 2, 2, 0},
	{1, 0, 2, 0, 1},
	{1, 2, 0, 2, 1},
	{2, 0, 2, 0, 2},
	{0, 2, 0, 2, 0},
};

    /// <summary>
    /// Set by setResultInterval; wPowPerLine is read from it in showAllPayLine.
    /// </summary>
    MPSC_SL75_RESULT_INFO resultInfoPck;
    /// <summary>
    /// Indexed by payline; a value above 0 means that line paid. It stays null until the first
    /// result, and the payline and end-of-spin routines index into it.
    /// </summary>
    byte[] payLineResult;
	
	/// <summary>
	/// Indexed by StartMsgPopupAni with 0 to 3, in the same order as the mini, normal, mega and
	/// monster checks in spinEndInterval.
	/// </summary>
	string[] jackpotMsgAniNames = new string[] {"mini_jackpot", "jackpot","mega_jackpot", "4monster_jackpot" };
	

	/// <summary>
	/// Five payline animation objects built in initPaylineObjs; the array index is also the
	/// payLineId given to each one.
	/// </summary>
	GameObject[] paylineAni = new GameObject[5];
	/// <summary>
	/// Taken from the packet's n64GainMoney and zeroed in spinEndInterval once it has been shown or
	/// added to the free-spin total.
	/// </summary>
	long gainMoney = 0;
	public Transform[] bonusSymbols = new Transform[3];
	
	int tBulletCnt;
	int tttBulletCnt;
	
	bool isJackPot;
	
	/// <summary>
	/// Public static, so other classes can read these counts without a reference; setResultInterval
	/// resets them on every result.
	/// </summary>
	public static byte bulletRillStopCnt = 0;
	
	public static int miniJackpotSymbolCnt = 0;
	public static int normalJackpotSymbolCnt = 0;
	public static int megaJackpotSymbolCnt = 0;
	public static int monsterJackpotSymbolCnt = 0;
	public static int bonusSymbolCount = 0;


    /// <summary>
    /// Captured when the result arrives and cleared by showPayLine; while true, showMarkInPayLine
    /// skips the top display.
    /// </summary>
    bool isHasBigWin;
    bool isHasPayLine;

    public int tempBellSymbolIdx;
	public int bonusSymbolIdx;
	
	public bool isShowPayLine = false;
	
	/// <summary>
	/// Set to about 2.733 seconds by spinEndInterval when a jackpot popup plays, otherwise 0;
	/// showMarkInPayLine updates the top display only while it is 0.
	/// </summary>
	float delay;

    /// <summary>
    /// Set when the double-up button should be enabled but a big win is showing;
    /// checkReservedEnableDoubleUpBtnForBigWin applies it later.
    /// </summary>
    bool reservedEnableDoubleUpBtnForBigWin;


    // Use this for initialization
    void Start()
	{
        // Payline objects and reels are set up first; the managers are then looked up by type,
        // which returns the first active instance found.
        initPaylineObjs();
        initRillLine();

        wwManager = GameObject.FindObjectOfType<WOJManager>();
        wwObjManager = GameObject.FindObjectOfType<WOJObjManager>();

        StopButtonSpineAni();
        StartButtonSpineAni();
    }



    // Update is called once per frame
    void Update()
	{
	}



    /// <summary>
    /// Starts a spin. StopAllCoroutines cancels any pending roll-end polling, payline cycling or
    /// spin-end sequence from the previous spin before the visuals reset.
    /// </summary>
    public void startRoll()
	{
		StopAllCoroutines();
		hideAllPayline();

        // The broadcast switches the symbol look to the variant for the current spin mode.
        if (wwManager._espin == WOJManager.eSpin.Normal)
            BroadcastMessage("WOJSymbolNormalToJackpot");
        else
            BroadcastMessage("WOJSymbolNormalToBonus");

		wwManager.wojElectronic.HideAllPartsAni();

		for(int t=0; t<rillLines.Length; t++)
			rillLines[t].hideMark();
		
		for(int i=0; i<rillLines.Length; ++i)
		{
			// Reel i waits i*0.04 s and spins 1.0+0.1*i s, so reel 4 waits 0.16 s and spins 1.4 s
			// and the reels stop from left to right.
			rillLines[i].spinDelayTime = i*0.04f;
			rillLines[i].spinTime = 1.0f + 0.1f * i;
			rillLines[i].spinLine();

			rillLines[i].rillLineSpine.gameObject.SetActive(true);
            rillLines[i].rillDarkBgObj.gameObject.SetActive(true);
        }


	}
	private void StartButtonSpineAni()
    {
        bottomSpine.transform.gameObject.SetActive(true);
        bottomSpine.state.SetAnimation(0, "01", true);
    }
    private void StopButtonSpineAni()
    {
    }


    /// <summary>
    /// Applies a result after a 0.21 s pause, fills the per-spin state and hands control to
    /// checkRollEnd.
    /// </summary>
    IEnumerator setResultInterval(MPSC_SL75_RESULT_INFO pck)
    {
        yield return new WaitForSeconds(0.21f);

        isHasBigWin = N_AchieveManager.Instance.isHasBigWin();

        bulletRillStopCnt = 0;
        isJackPot = false;
        isHasPayLine = false;
        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;
        // Extra spin time per reel, built up by the tension checks below and passed to each reel's
        // setResult.
        float[] thrillTime = new float[5];
        tttBulletCnt = 0;

        bool isBulletThrill = false;
        bool isJackPotThrill = false;


        int[] ttJackPot = new int[3];
        ttJackPot[0] = ttJackPot[1] = ttJackPot[2] = 0;

        miniJackpotSymbolCnt = 0;
        normalJackpotSymbolCnt = 0;
        megaJackpotSymbolCnt = 0;
        monsterJackpotSymbolCnt = 0;
        bonusSymbolCount = 0;

        for (int i = 0; i < rillLines.Length; ++i)
        {
            // The packet arrays are indexed [reel, row]; three rows are copied per reel.
            byte[] resultData = new byte[3];
            byte[] markData = new byte[3];
            byte[] tensionMarkData = new byte[3];

            int ttBulletCnt = 0;

            for (int j = 0; j < resultData.Length; j++)
            {
                resultData[j] = pck.bSymbols[i, j];
                markData[j] = pck.bMarkedSymbols[i, j];
                tensionMarkData[j] = pck.bTensionSymbols[i, j];

                if (resultData[j] == (byte)WOJ_SYMBOL.BONUS)
                    bonusSymbolCount++;

                // Marks are bit flags tested one at a time, so a single cell can count toward more
                // than one jackpot kind.
                if ((markData[j] & (int)FPDefineSL75.ME_SL75_MARK.MINI_JACKPOT) > 0)
                {
                    Debug.Log("MINI_JACKPOT set true");
                    miniJackpotSymbolCnt++;
                }

                if ((markData[j] & (int)FPDefineSL75.ME_SL75_MARK.NORMAL_JACKPOT) > 0)
                {
                    Debug.Log("NORMAL_JACKPOT set true");
                    normalJackpotSymbolCnt++;
                }

                if ((markData[j] & (int)FPDefineSL75.ME_SL75_MARK.MEGA_JACKPOT) > 0)
                {
                    Debug.Log("MEGA_JACKPOT set true");
                    megaJackpotSymbolCnt++;
                }

                if ((markData[j] & (int)FPDefineSL75.ME_SL75_MARK.MONSTER_JACKPOT) > 0)
                {
                    Debug.Log("MONSTER_JACKPOT set true");
                    monsterJackpotSymbolCnt++;
                }
            }


            Debug.Log("pck.bTensionLine[" + i + "] " + pck.bTensionLine[i]);

            // Tension on reel i adds 3 s to reel i and to every later reel. With tension on reels
            // 1 and 3 of five, thrillTime becomes {0, 3, 3, 6, 6}.
            if (pck.bTensionLine[i] > 0)
            {
                for (int k = i; k < rillLines.Length; k++)
                {
                    thrillTime[k] += 1.5f + 1.5f;
                }
            }

            rillLines[i].setResult(resultData, markData, tensionMarkData, thrillTime[i]);
        }




        // A jackpot needs at least three marks of one kind; marks of different kinds are not added
        // together.
        if (miniJackpotSymbolCnt >= 3 ||
            normalJackpotSymbolCnt >= 3 ||
            megaJackpotSymbolCnt >= 3 ||
            monsterJackpotSymbolCnt >= 3)
            isJackPot = true;


        payLineResult = pck.bPayLine_Result;

        // Stopping is allowed as soon as the result is known; in free spin the spin button and
        // skip are left unchanged.
        wwManager.enableStopBtn = true;

        if (wwManager._espin != WOJManager.eSpin.FreeSpin)
        {
            wwObjManager.setSpinBt(WOJObjManager.BT_STATE.STOPABLE);
            wwManager.enableSkipBtn = true;
        }


        // Started by name so skip can cancel it with StopCoroutine("checkRollEnd").
        StartCoroutine("checkRollEnd");
    }




    public void showBulletMarkToLine(int p_line)
    {
        Debug.Log("showBulletMarkToLine " + p_line);

        // Only reels 0 to p_line-1 are affected.
        for (int j = 0; j < p_line; ++j)
        {
            rillLines[j].showAllBulletMark();
        }
    }


    public void setResult(MPSC_SL75_RESULT_INFO pck)
    {
        StartCoroutine(setResultInterval(pck));
    }


    /// <summary>
    /// Gives every reel its index and symbol prefabs; the 15 is passed on to initLine.
    /// </summary>
    void initRillLine()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].initLine(i, symbolPre, 15);
            rillLines[i].rillMarkEffPre = symbolMarkPre;
        }
            
    }


    /// <summary>
    /// Yields one frame at a time until every reel reports isRollEnd, then waits 0.5 s and turns
    /// off the stop and skip buttons.
    /// </summary>
    IEnumerator checkRollEnd()
    {
        while (true)
        {
            bool isAllLineStop = true;
            foreach (WOJRillLine slr in rillLines)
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
        wwManager.enableStopBtn = false;

        wwManager.enableSkipBtn = false;

        StopButtonSpineAni();

        // A win or a jackpot goes to spinEndInterval, which calls onSpinEnd itself. With no win,
        // the marks are shown and onSpinEnd is called right away.
        if (gainMoney > 0 || isJackPot)
        {
            WOJManager.sndPlayer.stopBGM();
            WOJManager.sndPlayer.playSound(WwSoundInfo.STOP_3);

            if (wwManager._espin != WOJManager.eSpin.FreeSpin)
            {
                wwObjManager.setSpinBt(WOJObjManager.BT_STATE.STOPABLE);
            }

            StartCoroutine(spinEndInterval(false));

            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            bonusSymbolIdx = 0;
            tempBellSymbolIdx = 0;
            for (int t = 0; t < rillLines.Length; t++)
                rillLines[t].showMark();
            if (wwManager._espin == WOJManager.eSpin.FreeSpin)
                WOJManager.sndPlayer.stopBGMContinue();
            wwManager.onSpinEnd();
        }
    }




    /// <summary>
    /// Shows one payline alone and, when allowed, shows bet chip × symbolBetArr[symbol] on the top
    /// display, with the symbol read from reel 0 on that line.
    /// </summary>
    void showMarkInPayLine(int p_payLine)
    {
        int ss = -1;
        showPayLineNum(p_payLine);

        if (!isHasBigWin && delay == 0 && !wwManager.isStopDisplay)
        {
            int symbol = rillLines[0].GetSymbolInPayline(p_payLine);
            wwManager.wojTopDisplayObj.StartDisplay(3, wwObjManager.getBetChip() * wwManager.symbolBetArr[symbol], symbol);
        }
    }

    public void showBonusMarks()
    {
        bonusSymbolIdx = 0;
        for (int j = 0; j < rillLines.Length; ++j)
        {
            rillLines[j].showAllBonusMark();
        }
    }

    /// <summary>
    /// Wild number marks are shown only when at least one payline paid.
    /// </summary>
    void showAllMark()
	{
		bonusSymbolIdx = 0;
		bool isWildin = false;
		
		for(int j=0; j<payLineResult.Length; j++)
		{
			if (payLineResult[j] > 0) {
				isWildin=true;
				break;
			}
		}
		
		bool isWild = false;
		bool isWildTripleMulty = false;
		tempBellSymbolIdx=0;
		for(int i=0; i<rillLines.Length; ++i)
		{
			rillLines[i].showMark();
			
			if(isWildin)
				isWildTripleMulty = rillLines[i].showAllWildNumMark();
		}
	}

	IEnumerator showPayLineInterval()
    {
        bool success = false;

        for (int i = 0; i < 5; i++)
        {
            if (payLineResult[i] > 0)
            {
                success = true;
                showMarkInPayLine(i);
                yield return new WaitForSeconds(2.0f);
            }
        }

        if (success)
            StartCoroutine("showPayLineInterval");
    }

    /// <summary>
    /// Turns on every paying line at the same time and sets isHasPayLine.
    /// </summary>
    void showAllPayLine()
	{
		long multipleValue = 0;
		for (int i = 0; i < 5; ++i)
		{
			if(payLineResult[i] > 0)
			{

				multipleValue = resultInfoPck.wPowPerLine[i] * wwManager.lastBetMoney;
				
				paylineAni[i].SetActive(true);
				
				paylineAni[i].SendMessage("showArrAni");
				isHasPayLine = true;
			}
		}
	}

	/// <summary>
	/// Cancels roll-end polling and goes straight to the end sequence with the skip flag set.
	/// </summary>
	public void skip()
	{
		StopCoroutine("checkRollEnd");
		StartCoroutine(spinEndInterval(true));
	}
	
	public void rillStop()
	{
		StartCoroutine("rillstop");	
	}
	
	/// <summary>
	/// Stops the reels left to right, 0.1 s apart.
	/// </summary>
	IEnumerator rillstop()
	{
		for(int j=0; j<rillLines.Length; ++j)
		{
			rillLines[j].stopRill();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void hideAllMark()
	{
		for (int k = 0; k < rillLines.Length; ++k)
		{
			rillLines[k].hideMark();
		}
	}

    /// <summary>
    /// Applies a double-up enable that was held back while a big win was showing.
    /// </summary>
    public void checkReservedEnableDoubleUpBtnForBigWin()
    {
        if (reservedEnableDoubleUpBtnForBigWin)
        {
            reservedEnableDoubleUpBtnForBigWin = false;
            wwObjManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup");
        }
    }

    /// <summary>
    /// End-of-spin sequence: hides marks, blocks spinning, shows paylines and electronic parts,
    /// shows the win, plays any jackpot popup and waits. It then re-enables buttons and calls
    /// onSpinEnd.
    /// </summary>
    IEnumerator spinEndInterval(bool p_isAniSkip)
	{
        for (int k = 0; k < rillLines.Length; ++k)
        {
            rillLines[k].hideMark();
        }
        
		
        if (wwManager._espin != WOJManager.eSpin.FreeSpin)
        {
            wwObjManager.setSpinBt(WOJObjManager.BT_STATE.NOT_SPINABLE);
        }
        
		wwManager.enableSkipBtn = false;
		wwManager.enableStopBtn = false;
		
		
		
		showAllPayLine();

        StartCoroutine("ElectronicAniStep");





        bool showWild = false;

        for (int j = 0; j < payLineResult.Length; j++)
        {
            if (payLineResult[j] > 0)
            {
                showWild = true;
                break;
            }
        }


        // If any line paid, the background music stops; otherwise it continues.
        if (showWild == true)
            WOJManager.sndPlayer.stopBGM();
        else
            WOJManager.sndPlayer.stopBGMContinue();

        tempBellSymbolIdx = 0;
        bonusSymbolIdx = 0;
        int mask = 0;

        for (int i = 0; i < rillLines.Length; ++i)
        {
            // Combines the mark bits returned by every reel; the jackpot branches below log their
            // bit from this mask.
            mask |= rillLines[i].showMark();
            
            if(showWild)
                rillLines[i].showAllWildNumMark();
        }



        // With no big win, the coin effect and win label show the amount now. During a big win in
        // free spin, the amount is added to totalFreeSpinMoney instead.
        if (N_AchieveManager.Instance.isHasBigWin() == false)
        {
            wwManager.showCointEffect(gainMoney);
            wwManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f, false);

            if (gainMoney > 0 && wwManager._espin != WOJManager.eSpin.FreeSpin)
                wwManager.wojTopDisplayObj.StartDisplay(WOJ_TOP_DISPLAY_STATE.TOP_POINT1, gainMoney, 0);
            gainMoney = 0;
        }
        else if (wwManager._espin == WOJManager.eSpin.FreeSpin)
        {
            wwManager.totalFreeSpinMoney += gainMoney;
        }


        gainMoney = 0;

        int test;
        delay = 0f;
        // Only the first kind that qualifies, in the order mini, normal, mega, monster, gets a
        // popup and sound, and delay becomes 2.733 s.
        if (miniJackpotSymbolCnt >= 3)
        {
            if (delay < 2.6f + 0.133f)
                delay = 2.6f + 0.133f;

            test = mask & (int)FPDefineSL75.ME_SL75_MARK.MINI_JACKPOT;
            Debug.Log("spinEndInterval MINI_JACKPOT mark : " + test);

            StartMsgPopupAni(0);
            QuestManager.Instance.CheckCompleteQuest(205, 1);
            WOJManager.sndPlayer.playSound(WwSoundInfo.BIG_WIN_03);
        }
        else if (normalJackpotSymbolCnt >= 3)
        {
            if (delay < 2.6f + 0.133f)
                delay = 2.6f + 0.133f;

            test = mask & (int)FPDefineSL75.ME_SL75_MARK.NORMAL_JACKPOT;
            Debug.Log("spinEndInterval NORMAL_JACKPOT mark : " + test);

            StartMsgPopupAni(1);
            WOJManager.sndPlayer.playSound(WwSoundInfo.BIG_WIN_02);
        }
        else if (megaJackpotSymbolCnt >= 3)
        {
            if (delay < 2.6f + 0.133f)
                delay = 2.6f + 0.133f;

            test = mask & (int)FPDefineSL75.ME_SL75_MARK.MEGA_JACKPOT;
            Debug.Log("spinEndInterval MEGA_JACKPOT mark : " + test);

            StartMsgPopupAni(2);
            WOJManager.sndPlayer.playSound(WwSoundInfo.BIG_WIN_01);
        }
        else if (monsterJackpotSymbolCnt >= 3)
        {
            if (delay < 2.6f + 0.133f)
                delay = 2.6f + 0.133f;

            test = mask & (int)FPDefineSL75.ME_SL75_MARK.MONSTER_JACKPOT;
            Debug.Log("spinEndInterval MONSTER_JACKPOT mark : " + test);

            StartMsgPopupAni(3);
            WOJManager.sndPlayer.playSound(WwSoundInfo.BIG_WIN_00);
        }

        if (delay > 0)
        {
            wwManager.wojTopDisplayObj.StartDisplay(WOJ_TOP_DISPLAY_STATE.JACKPOT, gainMoney, 0);
        }



        yield return new WaitForSeconds(delay);

        if (p_isAniSkip)
        {
            
        }


        // Manual play waits 2 s more. Auto spin waits 4 s only when lines paid and no jackpot
        // delay ran, then hides the electronic parts.
        if (wwManager.IsAutoSpin == false)
        {
            yield return new WaitForSeconds(2.0f);
        }
        else
        {
            if(delay == 0)
            {
                if (showWild)
                {
                    delay = 4;
                    yield return new WaitForSeconds(delay);
                }
            }

            wwManager.wojElectronic.HideAllPartsAni();
            
        }

        // Double-up is offered only in manual play, without a jackpot and with fewer than three
        // bonus symbols. During a big win it is reserved instead.
        if (wwManager.IsAutoSpin == false && !isJackPot && bonusSymbolCount < 3)
        {
            if (N_AchieveManager.Instance.isHasBigWin() == false)
            {
                wwObjManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup");
            }
            else
            {
                reservedEnableDoubleUpBtnForBigWin = true;
            }
        } 



        messageSpine.transform.gameObject.SetActive(false);

        wwManager.onSpinEnd();
        if (wwManager.IsAutoSpin == false && wwManager._espin != WOJManager.eSpin.FreeSpin)
        {
            wwObjManager.betBtSprite.SetSprite("wj_bt_bet");
        }

        yield return 0;
    }
	
	
	/// <summary>
	/// Restarts the payline cycle from the first line; in auto spin it only stops it.
	/// </summary>
	public void showPayLine()
	{
		isHasBigWin = false;


		StopCoroutine("showPayLineInterval");
		if(!wwManager.IsAutoSpin)
        {
            StartCoroutine("showPayLineInterval");
        }        
	}


    /// <summary>
    /// idx must be 0 to 3; the popup animation plays once.
    /// </summary>
    public void StartMsgPopupAni(int idx) {
        messageSpine.transform.gameObject.SetActive(true);
        messageSpine.state.SetAnimation(0, jackpotMsgAniNames[idx], false);
    }

    /// <summary>
    /// For each paying line, lights the electronic part that matches each symbol from reel 0's
    /// payline list. In normal spin RIGHT_BUTTON maps to MARK_7; in other modes only ids above 7
    /// light, and BLANK never does. After 0.1 s the win bar for the current mode starts.
    /// </summary>
    IEnumerator ElectronicAniStep()
    {
        int payLineCnt = 0;
        for (int j = 0; j < payLineResult.Length; j++)
        {
            if (payLineResult[j] > 0)
            {
                payLineCnt++;
            }
        }

        for (int j = 0; j < 5; j++)
        {
            if (payLineResult[j] > 0)
            {
                int[] symbolID = rillLines[0].GetPaylineSymbolIdx();


                for (int k = 0; k < symbolID.Length; k++)
                {
                    if (symbolID[k] == (int)WOJ_SYMBOL.RIGHT_BUTTON && wwManager._espin == WOJManager.eSpin.Normal)
                    {
                        wwManager.wojElectronic.ShowPartsAni((int)WOJ_ELECTRONIC.MARK_7);
                    }
                    else if (symbolID[k] != (int)WOJ_SYMBOL.BLANK)
                    {
                        if (wwManager._espin == WOJManager.eSpin.Normal)
                        {
                            wwManager.wojElectronic.ShowPartsAni(symbolID[k]);
                        }
                        else
                        {
                            if (symbolID[k] > 7)
                            {
                                wwManager.wojElectronic.ShowPartsAni(symbolID[k]);
                            }
                        }
                    }
                    
                }
            }
            
        }
        yield return new WaitForSeconds(0.1f);

        if (wwManager._espin == WOJManager.eSpin.FreeSpin)
        {
            wwManager.wojElectronic.StartAnimation((int)WOJ_ELECTRONIC.FREE_WIN_MARK_BAR_01, false);
        }
        else
        {
            wwManager.wojElectronic.StartAnimation((int)WOJ_ELECTRONIC.WIN_MARK_BAR_01, false);
        }
    }

    /// <summary>
    /// Creates five payline clones under paylineTran, resets their local position and scale, speeds
    /// their animation to 1.3 and hides them.
    /// </summary>
    void initPaylineObjs()
	{
		for(int i=0; i<5; ++i)
		{
			paylineAni[i] = (Instantiate(paylinePre) as Transform).gameObject;
			paylineAni[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
			paylineAni[i].transform.parent = paylineTran;
			paylineAni[i].transform.localPosition = Vector3.zero;
			paylineAni[i].transform.localScale = Vector3.one;
			paylineAni[i].GetComponent<WOJPayLine>().payLineId = i;
			paylineAni[i].gameObject.SetActive(false);
		}
	}
	

	public void stopPayLineInterval()
	{
		StopCoroutine("showPayLineInterval");
	}
	
	public void hideAllPayline()
	{
		foreach(GameObject objs in paylineAni)
			objs.SetActive(false);
	}
	
	/// <summary>
	/// Hides every other payline first, so only p_index is visible.
	/// </summary>
	public void showPayLineNum(int p_index)
	{
		hideAllPayline();
		
		paylineAni[p_index].SetActive(true);
		
		paylineAni[p_index].SendMessage("showArrAni");
	}

	/// <summary>
	/// Shows all five paylines with their normal animation.
	/// </summary>
	public void showPayLineGameType()
	{
		for(int i=0; i<5; ++i)
		{
			paylineAni[i].SetActive(true);
			
			paylineAni[i].SendMessage("showNomalAni");
		}
	}
	
	public void showAllTensionMarkToLine(int p_line)
	{
		// Only reels 0 to p_line-1 get tension marks.
		for (int i = 0; i < p_line; ++i)
		{
			rillLines[i].showAllTensionMark();
		}
	}
	
	
	IEnumerator testPayline()
	{
		yield return 0;
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			
			for(int i=0; i<10; ++i)
			{
				paylineAni[Random.Range(0, 30)].SetActive(true);
			}
			
			yield return new WaitForSeconds(3.0f);
			
			hideAllPayline();
		}
	}
}
