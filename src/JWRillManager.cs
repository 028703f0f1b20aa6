/*
 * Coordinates the reel columns in rillLines through one spin. startRoll, or one of the respin
 * variants, sets each column's delay and spin time and starts it. setResult waits briefly, then
 * gives each column its three result symbols plus its mark and tension data. checkRollEnd then
 * polls until every column reports isRollEnd. A nonzero gainMoney or a jackpot then runs
 * spinEndInterval, which draws paying lines, plays marks and the coin effect, and calls
 * jwManager.onSpinEnd; a plain loss calls onSpinEnd at once. Payline objects are spawned under
 * paylineTran and cleared by removing its children.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class JWRillManager : MonoBehaviour
{
    public Transform symbolPres;
    public Transform[] symbolMarkPre;
    public Transform paylineTran;
    public Transform paylinePre;
	public JWRillLine[] rillLines;

    private JWManager jwManager;
    private JWObjManager jwObjManager;
   
    /// <summary>
    /// Win amount copied from the last result packet; zero on a losing spin, and set back to 0 by
    /// spinEndInterval before onSpinEnd.
    /// </summary>
    private long gainMoney;

    /// <summary>
    /// Per-line result bytes from the packet; a value above 0 at index i means line i pays. Indices
    /// 0 to 29 are read, so the array needs at least 30 entries.
    /// </summary>
    private byte[] payLineResult;

    private MPSC_SL76_RESULT_INFO resultInfoPck;

    /// <summary>
    /// Spine timeScale given to every newly made payline; skip raises existing lines to 10.3.
    /// </summary>
    private float paylineAniTimeScale = 1.3f;

    private int tBulletCnt;
    
    private bool isJackPot;

    /// <summary>
    /// Reset to 0 in setResultInterval and compared against 5 once every column has stopped;
    /// nothing in this class increments it.
    /// </summary>
    public static int jackpotCnt = 0;

    public static int wildRillStopCnt;
    public GameObject blackBg;
    public tk2dSpriteCollectionData commonSymbolCollectionData;
	public bool isAllPayLindeSnd = false;

    /// <summary>
    /// Marks and the atlas load before the columns are initialised, because initRillLine hands
    /// symbolMarkPre to every column.
    /// </summary>
    private void Start()
    {
         loadCommonSymbolMark();
		initRillLine();
        jwManager = FindObjectOfType<JWManager>();
        jwObjManager = FindObjectOfType<JWObjManager>();
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Fills symbolMarkPre slots 0 to 4 from the bundle, so the inspector array needs at least five
    /// entries; each loaded object is parked at x = -1200 and deactivated.
    /// </summary>
    void loadCommonSymbolMark()
    {
        string[] rewardMarkEffNum = { "10", "j", "q", "k", "a" };
        for(int i = 0; i < rewardMarkEffNum.Length; i++)
        {
            symbolMarkPre[i] = AndroidManager.Instance.bundleManager.Load("slotgamesymbol/" + rewardMarkEffNum[i]).transform;
            symbolMarkPre[i].localPosition = Vector3.left * 1200;
            symbolMarkPre[i].gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// StopAllCoroutines cancels any pending result, roll-end watcher or payline cycle from the
	/// previous spin before its lines and marks are cleared.
	/// </summary>
	public void startRoll()
	{
        blackBg.SetActive(false);
        StopAllCoroutines();
		hideAllPayline();

		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].hideMark();
        }

		// Column i waits i*0.04 s and spins 1 + 0.1*i s; for example, column 4 waits 0.16 s and
		// spins 1.4 s, so later columns finish later.
		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].spinDelayTime = i*0.04f;
			rillLines[i].spinTime = 1f+ (0.1f * i);
            rillLines[i].spinLine();
        }
	}

    /// <summary>
    /// Same staggered start as startRoll, but columns 1 and 3 keep their symbols. Only the named
    /// payline cycle is stopped, so other coroutines keep running.
    /// </summary>
    public void startRollRespin()
	{
        blackBg.SetActive(false);
        StopCoroutine("showPayLinePerInterval");
		hideAllPayline();

		for(int i=0; i<rillLines.Length; i++)
		{
			rillLines[i].hideMark();
        }

		for(int i=0; i<rillLines.Length; i++)
		{
            if (i!=1 && i!=3)
            {
                rillLines[i].spinDelayTime = i * 0.04f;
                rillLines[i].spinTime = 1f + (0.1f * i);
                rillLines[i].spinLine();
            }
        }
	}

    public void initRollRespin()
    {
        StartCoroutine(ChangeRespinModeInterval());
    }
    /// <summary>
    /// Spins only columns 1 and 3, the reverse of startRollRespin, with longer times: column 1
    /// waits 0.04 s and spins 2.3 s, column 3 waits 0.12 s and spins 2.9 s.
    /// </summary>
    IEnumerator ChangeRespinModeInterval()
    {
        blackBg.SetActive(false);
        StopCoroutine("showPayLinePerInterval");
        hideAllPayline();

        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }

        for (int i = 0; i < rillLines.Length; i++)
        {

            if (i == 1 || i == 3)
            {
                rillLines[i].spinDelayTime = i * 0.04f;
                rillLines[i].spinTime = 2f + (0.3f * i);
                rillLines[i].spinLine();
            }
        }

        yield return 0;
    }
    IEnumerator setResultInterval(MPSC_SL76_RESULT_INFO pck)
	{
		//스핀가속후 0.21초후에 결과표시
		yield return new WaitForSeconds(0.21f);
        isJackPot = false;
        resultInfoPck = pck;
        gainMoney = pck.n64GainMoney;
        float[] thrillTime = new float[5];
        jackpotCnt = 0;
        wildRillStopCnt = 0;

        bool isBulletThrill = false;
        bool isJackPotThrill = false;
        int jackpotSymbolCnt = 0;

        for (int i = 0; i < rillLines.Length; i++)
        {
            // Rows 0 to 2 of column i are copied from the 2-D packet arrays; tensionMarkData has
            // five slots but only the first three are filled.
            byte[] resultData = new byte[3];
            byte[] markData = new byte[3];
            byte[] tensionMarkData = new byte[5];
            int ttBulletCnt = 0;

            rillLines[i].isThrillBoxShow = false;
			for(int j=0; j<resultData.Length; j++)
			{
				resultData[j] = pck.bSymbols[i,j];
                markData[j] = pck.bMarkedSymbols[i,j];
                tensionMarkData[j] = pck.bTensionSymbols[i, j];
                Debug.LogWarning(" tensionMarkData[" + j + "] " + tensionMarkData[j]);
            }
            Debug.LogWarning("pck.bTensionLine : " + pck.bTensionLine.Length);
            Debug.LogWarning("pck.bTensionLine[" + i + "] " + pck.bTensionLine[i]);
            // A tension flag on column i adds 3 s to column i and to every column after it, and
            // shows their thrill boxes. Flags add up: flags on columns 1 and 3 give thrillTime 0,
            // 3, 3, 6, 6.
            if (pck.bTensionLine[i] > 0)
            {
                for (int a = i; a < rillLines.Length; a++)
                {
                    thrillTime[a] += 3;
                    rillLines[a].isThrillBoxShow = true;
                }
            }
            rillLines[i].setResult(resultData, markData, tensionMarkData, thrillTime[i], false);
            
        }
        payLineResult = pck.bPayLine_Result;

		// The roll-end watcher starts only after every column has its result, and the stop button
		// stays visible while the columns slow down.
		StartCoroutine(checkRollEnd());
        jwManager.stopBt.SetActive(true);
    }

    /// <summary>
    /// Affects columns 0 to p_line-1 only; p_line must not exceed rillLines.Length.
    /// </summary>
    public void showBulletMarkToLine(int p_line)
    {
        Debug.Log("showBulletMarkToLine " + p_line);
        for (int i = 0; i < p_line; i++)
        {  
            rillLines[i].showAllBulletMark();
        }        
    }
	/// <summary>
	/// Returns at once; the packet is applied 0.21 s later by setResultInterval.
	/// </summary>
	public void setResult(MPSC_SL76_RESULT_INFO pck)
	{	
        StartCoroutine(setResultInterval(pck));
    }

	void initRillLine()
	{
        commonSymbolCollectionData = AndroidManager.Instance.bundleManager.Load("slotgamesymbol/commonSymbolAtlas").GetComponent<tk2dSpriteCollectionData>();

        for (int i = 0; i < rillLines.Length; i++) 
		{
			// Slot 0 of each column's symbolCollections gets the shared atlas; JWSymbol.changeSpr
			// reads slot 0 for symbol ids below 5 and slot 1 for the rest.
			rillLines[i].symbolCollections[0] = commonSymbolCollectionData;
			rillLines[i].initLine(symbolPres, 8, 14);
            rillLines[i].rillMarkEffPre = symbolMarkPre;

        }
	}

	/// <summary>
	/// Yields one frame per pass until no column reports !isRollEnd; the jackpot is decided only
	/// after that, from jackpotCnt reaching 5 or more.
	/// </summary>
	IEnumerator checkRollEnd()
	{	
		while(true)
		{
			bool isAllLineStop = true;

			foreach(JWRillLine slr in rillLines)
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

        if (jackpotCnt >= 5)
        {
            isJackPot = true;
        }

        // After a 0.5 s pause a win or jackpot dims the board, shows skip and starts
        // spinEndInterval by name, so skip() can stop it with StopCoroutine(string).
        yield return new WaitForSeconds(0.5f);
        jwManager.stopBt.SetActive(false);

        if (gainMoney > 0 || isJackPot)
        {
            blackBg.SetActive(true);
            JWManager.sndPlayer.stopBGM();
            if (!jwManager.isInFreeSpin)
            {
                JWManager.sndPlayer.stopBGM();
                jwObjManager.setSpinBt((int)JWObjManager.eSpinBtState.None);
            }

            jwManager.skipBt.SetActive(true);
            StartCoroutine("spinEndInterval", false);
            yield return new WaitForSeconds(2);
        }
        else
        {
            // A losing spin lets the music continue and ends the spin immediately.
            JWManager.sndPlayer.stopBGMContinue();
            jwManager.onSpinEnd();
        }
    }

    void showMarkInPayLine(int p_payLine)
    {
        int _viewLineIndex = -1;
        showPayLineNum(p_payLine);
    }

	/// <summary>
	/// The high-symbol sound check runs only while jwManager.isCheckedHighSnd is set and clears it.
	/// Later calls in the same spin, such as the second call on spinEndInterval's normal path, only
	/// animate.
	/// </summary>
	public void showAllMark(bool p_isLoopAni)
	{
        for (int i = 0; i < rillLines.Length; i++)
		{
			rillLines[i].showMark(p_isLoopAni);
        }
        if(jwManager.isCheckedHighSnd){
            
            CheckHighSymbolSnd();
            jwManager.isCheckedHighSnd = false;
        }
    }

    /// <summary>
    /// Runs four scans in order, for Son, Pig, Sao and low symbols; each scan plays its sound for
    /// the first column that matches and then stops that scan.
    /// </summary>
    void CheckHighSymbolSnd()
    {
        bool isPlayedSnd = false;
        for (int i = 0; i < rillLines.Length; i++)
        {
            if(rillLines[i].CheckSonSymbolSnd()){
               
                    JWManager.sndPlayer.playSound((int)JWSndPlayer.eKumHighSymbolSnd.eSonGokHighSnd);
                    break;
                
            }
        }
        
        if(!isPlayedSnd){
            for (int i = 0; i < rillLines.Length; i++)
            {
                if(rillLines[i].CheckPigSymbolSnd()){
                    
                        JWManager.sndPlayer.playSound((int)JWSndPlayer.eKumHighSymbolSnd.ePigHighSnd);
                        break;
                    
                }
            }
        }
        
        if(!isPlayedSnd){
            for (int i = 0; i < rillLines.Length; i++)
            {
                if(rillLines[i].CheckSaoSymbolSnd()){
                    
                        JWManager.sndPlayer.playSound((int)JWSndPlayer.eKumHighSymbolSnd.eSaoSaoSnd);
                        break;
                    
                }
            }
        } 
        
        if(!isPlayedSnd){
            for (int i = 0; i < rillLines.Length; i++)
            {
                if(rillLines[i].CheckLowSymbolSnd()){
                    
                        JWManager.sndPlayer.playSound((int)JWSndPlayer.eSndList.eKum_LowSymbol_Snd);
                        break;
                    
                }
            }
        }
        
    }
    
    /// <summary>
    /// With no win, hides skip and stop and resets the spin button for free spin or respin. With a
    /// win, starts spinEndInterval one frame later.
    /// </summary>
    IEnumerator showPayLineInterval()
    {

        if(gainMoney == 0)
        {
            jwManager.skipBt.SetActive(false);
            jwManager.stopBt.SetActive(false);
            if(jwManager._espin == JWManager.eSpin.FreeSpin)
            {
                jwObjManager.setSpinBt((int)JWObjManager.eSpinBtState.FreeSpinStop);
            }
            else if(jwManager._espin == JWManager.eSpin.ReSpin)
            {
                jwObjManager.setSpinBt((int)JWObjManager.eSpinBtState.ReState);
            }

            if((jwManager._espin == JWManager.eSpin.FreeSpin || jwManager._espin == JWManager.eSpin.ReSpin))
            {//리스핀이랑 프리스핀일때는 여기 들어오면 배경사운드 쉰다.
                JWManager.sndPlayer.stopBGMContinue();
            }

            yield break;
        }

        yield return 0;
        StartCoroutine("spinEndInterval", false);
    }
	/// <summary>
	/// Spawns one payline with its arrow animation for each of the 30 indices whose result byte is
	/// positive.
	/// </summary>
	void showAllPayLine()
    {
        long tPowSum = 0;
        for (int i = 0; i < 30; i++) 
		{ 
            if (payLineResult[i] > 0)
            { 
                tPowSum = resultInfoPck.wPowPerLine[i] * jwManager.lastBetMoney;
                makePayline(i).SendMessage("showArrAni");
            }
        }        
    }

    /// <summary>
    /// Cancels both named coroutines and restarts spinEndInterval with p_isAniSkip true, which
    /// speeds up existing paylines instead of waiting.
    /// </summary>
    public void skip()
    {
        Debug.Log("click Skip ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~! ");
        StopCoroutine("showPayLineInterval");
        StopCoroutine("spinEndInterval");
        StartCoroutine("spinEndInterval", true);
    }

    /// <summary>
    /// During a respin only columns other than 1 and 3 are stopped, immediately; otherwise stopping
    /// goes through rillStopInterval.
    /// </summary>
    public void rillStop()
    {
        for (int i = 0; i < rillLines.Length; i++) {
            if (jwManager._espin == JWManager.eSpin.ReSpin)
            {
                if (i != 1 && i != 3)
                {
                    rillLines[i].stopRill();
                }
            }
            else 
            {
                StartCoroutine(rillStopInterval());
            }
        }
    }
    /// <summary>
    /// Stops columns left to right, 0.1 s apart: column i stops i*0.1 s after the call, so column 4
    /// stops at 0.4 s.
    /// </summary>
    IEnumerator rillStopInterval()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].stopRill();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void hideAllMark()
	{
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark();
        }
    }

    /// <summary>
    /// The skip path sets every existing payline's timeScale to 10.3. The normal path waits 0.8 s
    /// before hiding skip.
    /// </summary>
    IEnumerator spinEndInterval(bool p_isAniSkip)
    {
        {
            showAllPayLine();
            showAllMark(true);
            jwManager.stopBt.SetActive(false);

            if (p_isAniSkip)
            {
                foreach (Transform tPayline in paylineTran)
                { 
                    tPayline.GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 10.3f;
                }
                if (!jwManager.isInFreeSpin)
                {
                    jwObjManager.setSpinBt((int)JWObjManager.eSpinBtState.FreeSpinStop);
                }
            }
            else
            {
                
                showAllMark(true);
                if (!jwManager.isInFreeSpin)
                {
                    jwObjManager.setSpinBt((int)JWObjManager.eSpinBtState.FreeSpinEnd);
                }                    
                
                yield return new WaitForSeconds(0.8f);
                jwManager.skipBt.SetActive(false);
            }   

            if (isJackPot)
            {
                JWManager.sndPlayer.playSound((int)JWSndPlayer.eSndList.eWildLine_Snd);
            }

            // The coin effect plays only when no big win is pending and gainMoney is positive,
            // followed by a 3.2 s wait; gainMoney is zeroed on both paths before onSpinEnd.
            if (!N_AchieveManager.Instance.isHasBigWin() && gainMoney > 0) {
                
                jwManager.showCointEffect(gainMoney);
                gainMoney = 0;

                yield return new WaitForSeconds(3.2f);
            }

            gainMoney = 0;
            isAllPayLindeSnd = true;
            jwManager.onSpinEnd();

            yield return 0;
        }
    }

    /// <summary>
    /// Places a new payline under paylineTran at local origin and unit scale, with id p_lineId and
    /// timeScale 1.3; callers start its animation.
    /// </summary>
    GameObject makePayline(int p_lineId)
    {

        GameObject tObj = ((Transform)Instantiate(paylinePre)).gameObject;
		tObj.GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = paylineAniTimeScale;

        tObj.transform.parent = paylineTran;
        tObj.transform.localPosition = Vector3.zero;
        tObj.transform.localScale = Vector3.one;

        tObj.GetComponent<JWPayLine>().payLineId = p_lineId;

        return tObj;
    }

    public void hideAllPayline()
    {
        N_Utils.removeAllChild(paylineTran);
    }

    /// <summary>
    /// Stopping before starting keeps a single showPayLinePerInterval running.
    /// </summary>
    public void showPayLinePer()
    {
		StopCoroutine("showPayLinePerInterval");
		StartCoroutine("showPayLinePerInterval");
    }
    
    public void showPayLineNum(int p_index)
    {
        hideAllPayline();

        GameObject tObj = makePayline(p_index);
        tObj.GetComponent<JWPayLine>().showPayLine();
    }

	/// <summary>
	/// Draws all 30 lines at once with their normal animation without clearing lines already shown.
	/// </summary>
	public void showPayLineGameType()
    {
        for(int i=0; i<30; i++)
		{
            makePayline(i).SendMessage("showNomalAni");
        } 
    }
    
    /// <summary>
    /// Endless cycle: each paying line is shown alone for 1.5 s in index order, then the pass
    /// repeats. With no paying line, each pass yields one frame. It runs until stopped by name.
    /// </summary>
    IEnumerator showPayLinePerInterval()
    {
        while (true)
        {
            for (int i = 0; i < 30; i++)
            {
                if (payLineResult[i] > 0)
                {
                    showPayLineNum(i);
                    yield return new WaitForSeconds(1.5f);
                }
            }

            yield return 0;
        }
    }

    public void hideJackpotMark()
	{
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(10);
        }
    }

    /// <summary>
    /// Affects columns 0 to p_line-1 only.
    /// </summary>
    public void showAllJackpotMarkToLine(int p_line)
    {
        
        for (int i = 0; i < p_line; i++)
        {
            rillLines[i].showAllJackpotMark2();
        }
    }

    public void showAllWildMarkToLine(int p_line)
    {
        Debug.LogWarning("activeCurWild ++++++++++++++   Line3");
        for (int i = 0; i < p_line; i++)
        {
            rillLines[i].showAllJWWildMark2();
        }
    }

    /// <summary>
    /// Passes ids 11, 12 and 13; JWSymbol.hideMark clears a symbol only when its symbolId equals
    /// the argument or the argument is -1.
    /// </summary>
    public void hideJWWildMark()
    {
        for (int i = 0; i < rillLines.Length; i++)
        {
            rillLines[i].hideMark(11);
            rillLines[i].hideMark(12);
            rillLines[i].hideMark(13);
        }
    }
}
