/*
 * Coordinates the reel columns of a slot screen from spin start to spin end. startRoll clears
 * marks and paylines and sets every column spinning with staggered timing, and setResult passes a
 * server result packet to a delayed coroutine that gives each column its three symbols, marks and
 * extra stop time. checkRollEnd then waits until every column reports isRollEnd and picks the win
 * ending (spinEndInterval) or the no-win ending. resultInfoPck, gainMoney, payLineResult and
 * tttBulletCnt are written when the result is applied and read by the ending coroutines, so a
 * result must be applied before the roll ends. The 25 payline objects are built once in Start, and
 * their indices match payLineResult.
 */
using UnityEngine;
using System.Collections;

public class WWRillManager : MonoBehaviour
{
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;
	public Transform paylineTran, paylinePre;
	/// <summary>
	/// One animation object per payline, built in initPaylineObjs. Index i is also the payLineId
	/// given to its WWPayLine and the index into payLineResult.
	/// </summary>
	private GameObject[] paylineAni = new GameObject[25];

	public WWRillLine[] rillLines;
	/// <summary>
	/// Row i lists, for five columns, which of the three visible rows (0 to 2) payline i passes
	/// through; for example row 3, {2,1,0,1,2}, dips to row 0 in the middle column.
	/// </summary>
	public byte[,] g_bPayLine = new byte[25,5] {{1, 1, 1, 1, 1}, {2, 2, 2, 2, 2}, {0, 0, 0, 0, 0}, {2, 1, 0, 1, 2},
		{0, 1, 2, 1, 0}, {1, 2, 2, 2, 1}, {1, 0, 0, 0, 1}, {2, 2, 1, 0, 0}, {0, 0, 1, 2, 2},
		{1, 0, 1, 2, 1}, {1, 2, 1, 0, 1}, {2, 1, 1, 1, 2}, {0, 1, 1, 1, 0}, {2, 1, 2, 1, 2},
		{0, 1, 0, 1, 0}, {1, 1, 2, 1, 1}, {1, 1, 0, 1, 1}, {2, 2, 0, 2, 2}, {0, 0, 2, 0, 0},
		{2, 0, 0, 0, 2}, {0, 2, 2, 2, 0}, {1, 0, 2, 0, 1}, {1, 2, 0, 2, 1}, {2, 0, 2, 0, 2},
		{0, 2, 0, 2, 0}};

	WWManager wwManager;
	WWObjManager wwObjManager;
	long gainMoney;
	byte[] payLineResult;
	MPSC_SL67_RESULT_INFO resultInfoPck;
	/// <summary>
	/// Static, so it is shared by every instance; it is reset to 0 each time a result is applied.
	/// </summary>
	public static byte bulletRillStopCnt = 0;
	/// <summary>
	/// Incremented once for each applied result whose tttBulletCnt is 2 or more.
	/// </summary>
	int tBulletCnt;
	/// <summary>
	/// Count of cells holding symbol value 10 across all columns of the current result. At 2 or
	/// more the bullet marks and animations are played at spin end.
	/// </summary>
	int tttBulletCnt;
	/// <summary>
	/// Set only when exactly nine cells carry mark bit 8.
	/// </summary>
	bool isJackPot;
	
	void Start()
	{
		initPaylineObjs();
		initRillLine();
		wwManager = FindObjectOfType(typeof(WWManager)) as WWManager;
		wwObjManager = FindObjectOfType(typeof(WWObjManager)) as WWObjManager;
	}

	void Update()
	{

	}

	public void startRoll()
	{
		// Stops this manager's pending result, end and payline-cycling coroutines, so an earlier
		// spin's showPayLineInterval loop cannot keep running into the new spin.
		StopAllCoroutines();
		hideAllPayline();
		for(int i = 0; i < rillLines.Length; ++i)
			rillLines[i].hideMark();

		for(int i = 0; i < rillLines.Length; ++i)
		{
			// Staggers the columns; for example column 2 starts after 0.08 s and spins for 1.2 s,
			// so columns further right stop later.
			rillLines[i].spinDelayTime = i * 0.04f;
			rillLines[i].spinTime = 1f + 0.1f * i;
			rillLines[i].spinLine();
		}
	}

	public byte bulletCnt{
		get {
			// Reads the packet stored by setResultInterval, so it only holds a value once a result
			// has been applied.
			return resultInfoPck.bBulletsCnt[wwManager.SentBetIndex];
		}
	}

	IEnumerator setResultInterval(MPSC_SL67_RESULT_INFO pck)
	{
		// Applies the result after 0.21 s (0.13 + 0.08).
		yield return new WaitForSeconds(1 * 0.13f + 0.08f);
		
		bulletRillStopCnt = 0;
		isJackPot = false;
		resultInfoPck = pck;
		gainMoney = pck.n64GainMoney;

        for (int a = 0; a < 5; a++)
        {
            for (int b = 0; b < 3; b++)
            {
                Debug.Log(" symbol  " + pck.bSymbols[a, b] + "  " + pck.bMarkedSymbols[a, b]);
            }
        }

        for (int a = 0; a < 25; a++)
        {
            Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[a]);
        }

	    // Extra spin seconds per column, passed to each column's setResult; only indices 3 and 4
	    // are ever raised.
	    var thrillTime = new float[5];
	    tttBulletCnt = 0;

	    var isBulletThrill = false;
	    var isJackPotThrill = false;
	    var ttJackPot = new int[3];
	    int jackpotSymbolCnt = 0;
	    
	    // Column i takes its cells from bSymbols[i, 0..2] and bMarkedSymbols[i, 0..2].
	    for(int i = 0; i < rillLines.Length; ++i){

		    byte[] resultData = new byte[3];
		    byte[] markData = new byte[3];
	        int ttBulletCnt = 0;

	        for (int j = 0; j < resultData.Length; j++)
	        {
	            resultData[j] = pck.bSymbols[i, j];
	            markData[j] = pck.bMarkedSymbols[i, j];

	            // Symbol value 10 counts toward both bullet totals; if it appears in column 0, the
	            // last column gets its own slow-down further below.
	            if (resultData[j] == 10) 
	            {
	                ttBulletCnt++;
	                tttBulletCnt++;

	                if(i == 0){
	                    isBulletThrill = true;
	                }
	            }

	            // 잭팟 표정
	            if (resultData[j] == 13 && (markData[j] & 8) > 0)
	            {
	                // Flag k records a marked 13 in column k+1, so ttJackPot[0] to [2] cover
	                // columns 1 to 3.
	                ttJackPot[i - 1] = 1;
	            }


	            if((markData[j] & 8) > 0)
	                jackpotSymbolCnt++;
	        }


		    // Checked while column Length-3 is processed, after columns 0 to 2 have been scanned.
		    if (i == rillLines.Length - 3 && ttJackPot [0] == 1) 
		    {
			    isJackPotThrill = true;
		    }

		    // With five columns, Length-2 is 3, so thrillTime[3] is raised here before this same
		    // iteration hands it to column 3 below. Moving this check after the setResult calls
		    // would leave column 3 without its extra time.
		    if (i == rillLines.Length - 2 && ttJackPot [0] == 1 && ttJackPot [1] == 1) 
		    {
			    thrillTime [3] += 1.5f; // [4] 릴 시간
			    thrillTime [4] += 1.5f; // [5] 릴 시간
		    }

		    // Last column: on a bullet slow-down that is not overridden by a jackpot slow-down, it
		    // gets 1.5 s more (3.0 s if the jackpot addition also applied) and a final argument of
		    // false. The break skips the default call below it.
		    if (i == rillLines.Length - 1) {
			    if (tttBulletCnt >= 2) {
				    tBulletCnt = 0;

			    }

			    if (isBulletThrill) {
				    if (isJackPotThrill && ttJackPot [1] == 1) {

				    } else {
					    thrillTime [4] += 1.5f;
					    rillLines [i].setResult (resultData, markData, thrillTime [i], false);
					    break; 
				    }
			    }

			    // 잭팟만 썰렸을 경우 또는 보너스 안에서 잭팟이 썰렸을 경우.
			    rillLines [i].setResult (resultData, markData, thrillTime [i], true);

				    
		    } else if (i == rillLines.Length - 2) {

			    // When columns 1, 2 and 3 all hold a marked 13, about one result in ten (tRan
			    // below 0.1) shows a fake slow-down result with symbol 13 instead of the plain
			    // result.
			    if (isJackPotThrill && ttJackPot [0] == 1 && ttJackPot [1] == 1) {
				    if (ttJackPot [2] == 1) {
					    float tRan = Random.Range (0, 1f);
					    if (tRan < 0.1f) {
						    rillLines [i].setFakeThrillResult (resultData, markData, 13, thrillTime [i], false);
					    } else {
						    rillLines [i].setResult (resultData, markData, thrillTime [i], false);
					    }

				    } else {
					    // 그 외에는 노말 썰린 값을 넣어주자
					    rillLines [i].setResult (resultData, markData, thrillTime [i], false);
				    }
			    } else {
				    // 그 외에는 노말 썰린 값을 넣어주자
				    rillLines [i].setResult (resultData, markData, thrillTime [i], true);
			    }

		    } else {
			    // 그 외에는 노말 썰린 값을 넣어주자
			    rillLines[i].setResult(resultData, markData, thrillTime[i], true);
		    }
	    }
	    
	    // The jackpot needs exactly nine marked cells; eight or ten do not count.
	    if(jackpotSymbolCnt == 9)
		    isJackPot = true;

	    // 보너스 2개 이상 임으로 보너스 카운트 1개 쌓아줌
	    if (tttBulletCnt >= 2)
		    tBulletCnt++;
	    
	    // Per-payline results; any value above 0 counts as a paid line in the methods below.
	    payLineResult = pck.bPayLine_Result;

	    // Started only after every column has its result, so the poll in checkRollEnd waits for
	    // this spin's stops.
	    StartCoroutine(checkRollEnd());
	    wwManager.enableStopBtn = true;
    }

    /// <summary>
    /// Shows bullet marks on columns 0 to p_line-1, so p_line must not exceed the number of
    /// columns.
    /// </summary>
    public void showBulletMarkToLine(int p_line)
    {
        Debug.Log("showBulletMarkToLine " + p_line);
        for (int i = 0; i < p_line; i++)
            rillLines[i].showAllBulletMark();
    }

    public void setResult(MPSC_SL67_RESULT_INFO pck)
    {
	    // Returns at once; the packet is applied after the delay in setResultInterval.
	    StartCoroutine(setResultInterval(pck));
    }

    void initRillLine()
    {
	    for(int i = 0; i < rillLines.Length; ++i)
	    {
		    // Each column gets its index, the symbol prefabs and the value 12.
		    rillLines[i].initLine(i, symbolPre, 12);
		    rillLines[i].rillMarkEffPre = symbolMarkPre;
	    }
    }
    
    IEnumerator checkRollEnd()
    {
	    // Polls once per frame until every column's isRollEnd is true.
	    while(true)
	    {
		    bool isAllLineStop = true;
		    foreach(WWRillLine slr in rillLines)
		    {
			    if(!slr.isRollEnd)
			    {
				    isAllLineStop = false;
				    break;
			    }
		    }
            
		    if(isAllLineStop)
			    break;

		    yield return 0;
	    }

	    yield return new WaitForSeconds(0.5f);

	    wwManager.enableStopBtn = false;
	    
	    // A payout or the nine-mark jackpot leads to the full win ending. Otherwise the manager
	    // reports spin end directly, after the bullet animations if two or more bullets landed.
	    if(gainMoney > 0 || isJackPot)
	    {
		    WWManager.sndPlayer.stopBGM();
		    StartCoroutine(spinEndInterval(false));
	    }
	    else
	    {
		    WWManager.sndPlayer.stopBGMContinue();
		    Debug.Log("tttBulletCnt : " + tttBulletCnt);
		    if (tttBulletCnt >= 2)
		    {
			    WWManager.sndPlayer.playSound(5);
			    StartCoroutine(rillLines[0].showAllBulletAni());
			    // Only column 4's animation is awaited, while column 0's runs alongside it; this
			    // needs at least five columns.
			    yield return StartCoroutine(rillLines[4].showAllBulletAni());
		    }

		    wwManager.onSpinEnd();
	    }
    }
    
    void showMarkInPayLine(int p_payLine)
    {
	    int payLineMask = -1;
	    showPayLineNum(p_payLine);
    }

    /// <summary>
    /// Every column shows its marks, and wild-number marks are added only when at least one payline
    /// paid.
    /// </summary>
    void showAllMark()
    {
	    bool showWild = false;
	    for(int i = 0; i < payLineResult.Length; ++i)
	    {
		    if(payLineResult[i] > 0)
		    {
			    showWild = true;
			    break;
		    }
	    }

	    bool isJackPot = false;
	    bool isWild = false;
	    for(int i = 0; i < rillLines.Length; ++i)
	    {
		    rillLines[i].showMark();

		    if(showWild)
                isWild = rillLines[i].showAllWildNumMark();
	    }
    }

    /// <summary>
    /// Shows each paid payline for 2 s in index order, then restarts itself by name, so it loops
    /// until a StopCoroutine by that name or StopAllCoroutines. With no paid lines it ends at once.
    /// </summary>
    IEnumerator showPayLineInterval()
    {
	    bool success = false;
	    for( int i = 0; i < paylineAni.Length; i++)
	    {
		    if(payLineResult[i] > 0)
		    {
			    success = true;
			    showMarkInPayLine(i);
			    yield return new WaitForSeconds(2);
		    }
	    }
	    
	    if(success)
		    StartCoroutine("showPayLineInterval");
    }

    /// <summary>
    /// Turns on every paid payline at the same time and starts its arrow animation by message.
    /// </summary>
    void showAllPayLine()
    {
	    long gainMoney = 0;
	    for(int i = 0; i < paylineAni.Length; ++i)
		    if(payLineResult[i] > 0)
		    {
			    gainMoney = resultInfoPck.wPowPerLine[i] * wwManager.lastBetMoney;
			    paylineAni[i].SetActive(true);
			    paylineAni[i].SendMessage("showArrAni");
		    }
    }

    public void skip()
    {
	    wwObjManager.setSpinBt(4);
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
	    for(int i = 0; i < rillLines.Length; ++i)
	    {
		    rillLines[i].hideMark();
	    }
    }

    /// <summary>
    /// Win ending. It resets marks, lights paid paylines and marks, shows the coin win, waits by
    /// mark type, reports spin end and, in manual play, starts cycling the paylines.
    /// </summary>
    IEnumerator spinEndInterval(bool p_isAniSkip)
    {
	    for(int i = 0; i < rillLines.Length; ++i)
		    rillLines[i].hideMark();

	    // The spin button moves to state 2 only when the animation is not skipped and the mode is
	    // not FreeSpin.
	    if(!p_isAniSkip && wwManager._espin != WWManager.eSpin.FreeSpin)
		    wwObjManager.setSpinBt(2);
	    
	    wwManager.enableStopBtn = false;
	    wwManager.setSkipDisable();
	    showAllPayLine();

	    bool showWild = false;
	    for(int i = 0; i < payLineResult.Length; ++i)
	    {
		    if(payLineResult[i] > 0)
		    {
			    showWild = true;
			    break;
		    }
	    }

	    if (showWild)
	    {
		    WWManager.sndPlayer.stopBGM();
		    WWManager.sndPlayer.playSound(4);
	    }
	    else
		    WWManager.sndPlayer.stopBGMContinue();

	    // Bitwise OR of the flags returned by each column's showMark; it decides the wait below.
	    int mask = 0;
	    for(int i = 0; i < rillLines.Length; ++i)
	    {
		    if (tttBulletCnt >= 2)
		    {
			    rillLines[i].showAllBulletMark();
		    }

		    mask |= rillLines[i].showMark();
        
		    if(showWild)
                rillLines[i].showAllWildNumMark();
	    }
	    // The coin effect and win label tween run only when no big win is pending; gainMoney is
	    // cleared either way.
	    if (!N_AchieveManager.Instance.isHasBigWin())
	    {
		    wwManager.showCointEffect(gainMoney);
		    wwManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0, 0.7f, false);
		    gainMoney = 0;
	    }
	    gainMoney = 0;

	    
	    Debug.Log("tttBulletCnt : " + tttBulletCnt);

	    if (tttBulletCnt >= 2)
	    {
		    WWManager.sndPlayer.playSound(1);

		    StartCoroutine(rillLines[0].showAllBulletAni());
		    yield return StartCoroutine(rillLines[4].showAllBulletAni());
	    }

	    // Picks the longest matching wait. Mask 12 gives 3.567 s, mask 8 alone gives 2.733 s, any
	    // other nonzero low byte gives 1.5 s, and 0 gives no wait.
	    float delay = 0;
	    if((mask & 8) != 0 &&  delay < 2.733f)
		    delay = 2.733f;
	    if((mask & 4) != 0 && delay < 3.567f)
		    delay = 3.567f;
	    if((mask & 255) != 0 && delay < 1.5f)
		    delay = 1.5f;

	    yield return new WaitForSeconds(delay);

	    // The double-up button animates only in manual play while bulletCollectCnt is below 7.
	    if (!wwManager.IsAutoSpin && wwManager.bulletCollectCnt < 7) {
		    wwObjManager.doubleUpBt.AnimationName = "doubleup";
		    wwObjManager.doubleUpBt.loop = true;
		    wwObjManager.doubleUpBt.Reset ();
	    }
	    wwManager.onSpinEnd();
        
	    // Started by name so that the loop can also be stopped by name.
	    if(!wwManager.IsAutoSpin)
		    StartCoroutine("showPayLineInterval");
    	yield return 0;
    }

    void initPaylineObjs()
    {
	    for(int i = 0; i < paylineAni.Length; ++i)
	    {
		    // paylinePre must carry both a Spine SkeletonAnimation and a WWPayLine, or the
		    // GetComponent calls below fail.
		    paylineAni[i] = ((Transform)Instantiate(paylinePre)).gameObject;
		    paylineAni[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1.3f;
		    paylineAni[i].transform.parent = paylineTran;
		    paylineAni[i].transform.localPosition = Vector3.zero;
		    paylineAni[i].transform.localScale = Vector3.one;
		    paylineAni[i].GetComponent<WWPayLine>().payLineId = i;
		    paylineAni[i].gameObject.SetActive(false);
	    }
    }

    public void hideAllPayline()
    {
	    // Only active objects get the message; each object handles its own hiding.
	    foreach(GameObject paylineObj in paylineAni)
		    if(paylineObj.activeSelf)
			    paylineObj.SendMessage("hideSkelObj");
    }

    public void showPayLineNum(int p_index)
    {
	    hideAllPayline();
	    // The hide messages are sent first; the chosen line is switched on two frames later in
	    // showPayLineNumInterval.
	    StartCoroutine(showPayLineNumInterval(p_index));
    }

    IEnumerator showPayLineNumInterval(int p_index)
    {
	    yield return 0;
	    yield return 0;
	    paylineAni[p_index].SetActive(true);
	    paylineAni[p_index].SendMessage("showArrAni");
    }

    /// <summary>
    /// Turns on all 25 paylines with their normal animation at once.
    /// </summary>
    public void showPayLineGameType()
    {
    	for (int i = 0; i < paylineAni.Length; i++)
        {
	        paylineAni[i].SetActive(true);
	        paylineAni[i].SendMessage("showNomalAni");
        }
    }

    /// <summary>
    /// Loops forever: every 4 s it turns on up to ten random paylines (the same one may be picked
    /// twice) for 3 s, then hides them.
    /// </summary>
    IEnumerator testPayline()
    {
	    yield return 0;
	    while(true)
	    {
		    yield return new WaitForSeconds(1);
		    for(int i = 0; i < 10; ++i)
			    paylineAni[Random.Range(0, paylineAni.Length)].SetActive(true);
		    yield return new WaitForSeconds(3);
		    hideAllPayline();
	    }
    }
}
