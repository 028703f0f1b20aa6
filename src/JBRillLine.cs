/*
 * Drives one slot reel: a circular strip of symbol objects that spins, lands on given result
 * symbols and then shows marks and animations on the visible symbols. initLine or initWildLine
 * must run first, because they build rillObjs and set myTransform, which most other methods index
 * or use. Scrolling is driven through one header object at moveHeaderIndex: either moveHeaderSpin
 * pushes it down at spinSpd, or HOTween tweens move it while checkHeaderMoveDis copies its
 * displacement to the rest. checkObjBottom wraps symbols that fall past the bottom back to the
 * top. A spin starts with spinLine; setResult or setFakeThrillResult then starts a stop coroutine
 * that waits out spinTimer and thrillTime, writes the result around a new header and tweens it
 * into place. The mark methods read objMark bit flags and address visible position i as
 * moveHeaderIndex - objMark.Length / 2 + i.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class JBRillLine : MonoBehaviour
{
    /// <summary>
    /// Cached in initLine and initWildLine rather than in Awake; insertRillObj parents new symbols
    /// to it, and showAllBonusMark and activeCurWild message its grandparent, so those need an init
    /// call first.
    /// </summary>
    Transform myTransform;
    public int rillLineIndex;
    JBSlotManager jbSlotManager;
    /// <summary>
    /// Extra seconds the stop sequence spends after spinTimer runs out; counted down per frame
    /// there, and only the last 1.2 s plays tension effects.
    /// </summary>
    public float thrillTime = 0;
    /// <summary>
    /// Passed to rillManager's tension display when above zero; zero means no tension display for
    /// this reel.
    /// </summary>
    byte lineTensionMark;
    /// <summary>
    /// Set to -1 when the landing step of a stop sequence begins, and back to 0 by setResult and
    /// setFakeThrillResult; stopRill returns early on -1, so a late stop call does not insert the
    /// result a second time.
    /// </summary>
    int resultType = 0;
    bool isHasBonus = false;

    public GameObject thrillBoxLine;
    /// <summary>
    /// Read only in the stop coroutines: when true on entering the last 1.2 s, tension marks and
    /// the Tension1 sound play. Cleared after each landing, so it must be set again for the next
    /// spin.
    /// </summary>
    public bool isThrillBoxShow;
    /// <summary>
    /// Makes the tension step run once per spin; spinLine and spinLine2 reset it.
    /// </summary>
    bool isTensionSndPlay = false;

    byte[] tensionMark = new byte[4];

    /// <summary>
    /// Bit flags per visible position from GameConfig.symbolMarks, such as SCATTER, BONUS, JACKPOT,
    /// CENTRAL and NROMAL_EARNING. Its length sets the size of the visible window that the mark
    /// methods walk.
    /// </summary>
    byte[] objMark = new byte[4];
    /// <summary>
    /// Result symbol ids per visible position, one higher than the sprite id passed to changeSpr,
    /// since insertCurrectSymbol subtracts 1.
    /// </summary>
    public byte[] resultSymbols = new byte[3];
    /// <summary>
    /// Delay before the reel starts moving; it is also added to spinTimer, so a reel with a bigger
    /// delay spins for the same time but stops later.
    /// </summary>
    public float spinDelayTime = 0;
    /// <summary>
    /// Set in spinLine to spinTime + spinDelayTime and reduced only inside moveHeaderSpin; stop
    /// sequences wait while it is above zero. With the defaults and no delay it starts at 2.
    /// </summary>
    public float spinTimer = 0;

    public Transform[] rillMarkEffPre;

    public Transform rillPreFab;

    public float baseSpd;

    /// <summary>
    /// Symbol objects in circular order: each index sits one rill_ItemYDis above the one before it,
    /// and the last index wraps round to index 0.
    /// </summary>
    Transform[] rillObjs;

    public JBRillManager rillManager;
    /// <summary>
    /// The one object that movement is applied to directly; all the others follow it by the same
    /// distance.
    /// </summary>
    int moveHeaderIndex = 0;
    public int rillSize;

    public float spinSpd = 0;

    byte[] fakeResultSymbols = new byte[4];

    public bool isRollEnd = true;
    public bool[] isThrillActive = new bool[3]{false, false, false};
    /// <summary>
    /// Keeps landing tweens so stopRill and stopRillRespin can destroy them; the stop coroutines
    /// use slots 4 and 5.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[10];

    float stopDuration = 0.5f;
    /// <summary>
    /// Duration of the final bounce from the overshoot back to rest.
    /// </summary>
    float stopUpDuration = 0.07f;
    /// <summary>
    /// String names are used so StopCoroutine can stop these coroutines, since StopCoroutine with a
    /// string only affects coroutines started by that same name.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    public float spinTime = 2;
    /// <summary>
    /// Vertical spacing between neighbouring symbols; the landing overshoot and the spin wind-up
    /// are a third of it, 50 at the default 150.
    /// </summary>
    public float rill_ItemYDis = 150;
    /// <summary>
    /// How many spacings below the origin a symbol may drop before it wraps; with the defaults an
    /// object below -450 is moved to the top.
    /// </summary>
    public int itemBottomCnt = 3;
    public float spdIncrease = 50f;
    public int spdUpframe = 60;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    /// <summary>
    /// Result ids for changeObjToWild; after the minus one in insertCurrectSymbol they become
    /// sprite ids 16, 17 and 18.
    /// </summary>
    byte[] wildSymbolData = {17,18,19};
    /// <summary>
    /// Result ids for changeObjToSingleWild, which become sprite ids 13, 14 and 15, the same range
    /// initWildLine draws from.
    /// </summary>
    byte[] singlewildSymbolData = {14,15,16};

    void Awake()
    {
        // Needed by setResult and setFakeThrillResult to check for free spin mode.
        jbSlotManager = FindObjectOfType<JBSlotManager>();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Forces an immediate stop: with both timers zeroed, the restarted stop sequence skips its
    /// waits and goes straight to landing.
    /// </summary>
    public void stopRill()
    {
        if (resultType == -1)
        {
            return;
        }
        spinTimer = thrillTime = 0;
        // This also ends moveHeaderSpin and spinInterval, so the strip stands still until the
        // landing switches to checkHeaderMoveDis.
        StopAllCoroutines();
        for (int i =0; i<rillTweeners.Length; i++)
        {
            if (rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Stores the spin result and starts the normal stop sequence; isHasBonus is set when any
    /// result equals the BONUS line type.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        isHasBonus = false;
        foreach (byte thisResult in p_result)
        {
            if (thisResult == (byte)GameConfig.lineTypes.BONUS)
            {
                isHasBonus = true;
            }
        }
        lineTensionMark = p_lineTensionMark;
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;
        tensionMark = p_tensionMark;
        thrillTime = p_thrillTime;
        // In free spin, reel 4 is not stopped here.
        if (jbSlotManager._espin == JBSlotManager.eSpin.FreeSpin)
        {
            if (rillLineIndex != 4)
            {
                StartCoroutine(HeaderMoveCheckRollTime());
            }
        }
        else
        {
            StartCoroutine(HeaderMoveCheckRollTime());
        }
    }

	/// <summary>
	/// Like setResult, but it runs setFakeThrillResultInterval, only outside free spin, and leaves
	/// isHasBonus unchanged.
	/// </summary>
	public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
	{
		lineTensionMark = p_lineTensionMark;
		resultType = 0;
		objMark = p_objMark;
		resultSymbols = p_result;
		tensionMark = p_tensionMark;
		thrillTime = p_thrillTime;
		if (jbSlotManager._espin != JBSlotManager.eSpin.FreeSpin)
		{
			StartCoroutine(setFakeThrillResultInterval());
		}
	}

	/// <summary>
	/// Variant of HeaderMoveCheckRollTime: the thrill box stays shown through the whole extra time
	/// above 1.2 s, tension goes through showAllTensionMarkToLine2, and no scatter marks follow the
	/// landing.
	/// </summary>
	IEnumerator setFakeThrillResultInterval()
	{
		// If any visible position has a SCATTER or BONUS flag, the coroutine ends here without
		// landing the reel.
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & (byte)GameConfig.symbolMarks.SCATTER) > 0 ||
				(objMark[i] & (byte)GameConfig.symbolMarks.BONUS) > 0)
			{
				yield break;
			}
		}

		while (spinTimer > 0)
		{
			yield return 0;
		}

		while (thrillTime > 1.2f)
		{
			thrillBoxLine.SetActive(true);
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		while (thrillTime > 0.0f)
		{
			if (!isTensionSndPlay)
			{
				isTensionSndPlay = true;
				if (isThrillBoxShow)
				{
                    checkTentionObj2();
					JBSlotManager.sndPlayer.playSound((int)SoundPlayer.ESndId.Tension1);
				}
			}
			thrillTime -= Time.deltaTime;
			yield return 0;
		}

		resultType = -1;

		// Writes the result around a new header, then switches to follower mode so the header
		// tween drags the whole strip.
		insertCurrectSymbol(resultSymbols);
		startCheckHeaderDis();
		BroadcastMessage("setBlurSpr", false);

		// Tweens the header down to a third of a spacing below rest. Example at spacing 150: a
		// bottom at -420 puts the header ten places up at 1080, so the strip slides about 1130 in
		// 0.25 s and overshoots by 50.
		rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.25f, EaseType.Linear);


		JBSlotManager.sndPlayer.playSound((int)SoundPlayer.ESndId.Stop1);

		// The two waits add up to 0.26 s, just past the 0.25 s slide, before the bounce back
		// starts.
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.16f);

		rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
		yield return new WaitForSeconds(stopUpDuration);
		yield return new WaitForSeconds(0.1f);

		if (thrillBoxLine)
		{
			thrillBoxLine.SetActive(false);
		}
		// Tells other code this reel has finished; the thrill box flag is cleared so the next spin
		// must set it again.
		isRollEnd = true;
		isThrillBoxShow = false;
    }

    /// <summary>
    /// Turns the thrill box on only when it is not already active.
    /// </summary>
    public void showThrillBox()
    {
        if (thrillBoxLine.activeSelf)
            return;
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Replaces the symbols centred on a newly chosen header with the given result, one per entry;
    /// with three entries they go to header - 1, header and header + 1.
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {
        // Taking the header ten places above the current bottom puts the result well above view,
        // which gives the landing tween a long slide.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            // Result ids are one-based, so the sprite id is the id minus one; i is passed along as
            // the view line.
            Transform _insertedTrans = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i);
            JBSymbol _jbSymbol = _insertedTrans.GetComponent<JBSymbol>();
            _jbSymbol.viewLineIndex = i;
            _jbSymbol.changeSymbolToUnVeiw();
        }
    }

    /// <summary>
    /// Stop sequence. It waits until spinTimer runs out, then spends thrillTime. Above 1.2 s it is
    /// plain extra spin time. The last 1.2 s play the tension effects once per spin, guarded by
    /// isTensionSndPlay, which spinLine resets.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }

        while (thrillTime > 1.2f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        while (thrillTime > 0.0f)
        {
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    JBSlotManager.sndPlayer.playSound((int)SoundPlayer.ESndId.Tension1);
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // Marks that the landing has begun, which makes stopRill ignore further calls.
        resultType = -1;

        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        BroadcastMessage("setBlurSpr", false);

        // Same slide as the fake path: from about ten spacings above the bottom down to a third of
        // a spacing below rest in 0.25 s.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.25f, EaseType.Linear);


        JBSlotManager.sndPlayer.playSound((int)SoundPlayer.ESndId.Stop1);

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.16f);

        // Bounces from the overshoot back to rest at y 0 over stopUpDuration.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);

        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isRollEnd = true;
        isThrillBoxShow = false;
        // Scatter marks are shown with looping animation only after the reel has come to rest.
        activeCurBonus();
    }

    /// <summary>
    /// Asks rillManager for tension marks on this reel only when lineTensionMark is nonzero;
    /// checkTentionObj2 does the same for the fake thrill path through the second manager method.
    /// </summary>
    void checkTentionObj()
    {
        if(lineTensionMark > 0)
        {
            Debug.Log("HeaderMoveCheckRollTime -> checkTentionObj : "+rillLineIndex);
            rillManager.showAllTensionMarkToLine(rillLineIndex,lineTensionMark);
        }
    }

    void checkTentionObj2()
    {
        if(lineTensionMark > 0)
        {
            Debug.Log("HeaderMoveCheckRollTime -> checkTentionObj : "+rillLineIndex);
            rillManager.showAllTensionMarkToLine2(rillLineIndex,lineTensionMark);
        }
    }

    /// <summary>
    /// Adds the number of scatter results on this reel to the shared static
    /// JBRillManager.scatterCnt; nothing in this class resets it.
    /// </summary>
    void addFindBonusCnt()
    {
        for (int i=0; i<resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == (int)GameConfigBS.NumType.scatter)
            {
                JBRillManager.scatterCnt++;
            }
        }
    }

    void activeCurBonus()
    {
        showAllBonusMark(true);
    }

    /// <summary>
    /// Each visible position with the SCATTER flag shows its mark; each position without it sends
    /// hideScatterMark to the grandparent, so that message can go out several times in one call.
    /// </summary>
    public void showAllBonusMark(bool p_isLoopAni = false)
    {
        for (int i=0; i<objMark.Length; i++)
        {
            if ((objMark[i] & (byte)GameConfig.symbolMarks.SCATTER) > 0)
            {
                JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
                _symbolObj.viewLineIndex = i;
                _symbolObj.showMark(0, i, p_isLoopAni, false, false);
            }
            else
            {
                myTransform.parent.parent.SendMessage("hideScatterMark");
            }
        }
    }

    public void showAllJackpotMark2()
    {
        for (int i=0; i<objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            _symbolObj.viewLineIndex = i;
            _symbolObj.showJackpot(true,i);
        }
    }

    /// <summary>
    /// Adds this reel's dragon wild results, ids wild_dragon_01 to wild_dragon_04 inclusive, to the
    /// shared static count; a value of -1 switches counting off.
    /// </summary>
    void addFindWildCnt()
    {
        if (JBRillManager.wildRillStopCnt == -1)
            return;
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= (int)GameConfigBS.NumType.wild_dragon_01 && resultSymbols[i] <= (int)GameConfigBS.NumType.wild_dragon_04)
            {
                JBRillManager.wildRillStopCnt++;
            }
        }
    }

    void activeCurWild()
    {
        addFindWildCnt();

        // Wild animations depend on the shared count after this reel is added: reel 1 plays them
        // at 4 or more, and reel 3 at 8 or more, otherwise sending hideDragonWildMark. Example: if
        // reels 0 and 1 each add two, the count reaches 4 and reel 1 animates its window.
        if (rillLineIndex == 3 && JBRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");

        }


        if (rillLineIndex == 1 && JBRillManager.wildRillStopCnt >= 4)
        {
            showAllDragonWildMark2();
        }

        if (rillLineIndex == 3 && JBRillManager.wildRillStopCnt >= 8)
        {
            showAllDragonWildMark2();
        }
    }

    /// <summary>
    /// Plays the looping central animation on every visible position, whatever its flags.
    /// </summary>
    public void showAllDragonWildMark2()
    {
        for (int i=0; i<objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            _symbolObj.viewLineIndex = i;
            _symbolObj.showCentralAni(i, true);
        }
    }

    /// <summary>
    /// Highlights positions with JACKPOT, CENTRAL or NROMAL_EARNING set; central symbols get their
    /// central animation instead of the common mark.
    /// </summary>
    public void showMark(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (byte)GameConfig.symbolMarks.JACKPOT) > 0 || (objMark[i] & (byte)GameConfig.symbolMarks.CENTRAL) > 0 || (objMark[i] & (byte)GameConfig.symbolMarks.NROMAL_EARNING) > 0)
            {
                JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
                _symbolObj.viewLineIndex = i;
                if (_symbolObj.isCentralSymbol())
                {
                    _symbolObj.showCentralAni(i, p_isLoopAni);
                }
                else
                {
                    _symbolObj.showMark(0, i, p_isLoopAni, false, false);
                }
            }
        }
    }

    public void showMarkBonus(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (byte)GameConfig.symbolMarks.BONUS) > 0)
            {
                JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
                _symbolObj.viewLineIndex = i;
                _symbolObj.showMark(0, i, p_isLoopAni, false, false);
            }
        }
    }

    public void showMarkScatter(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (byte)GameConfig.symbolMarks.SCATTER) > 0)
            {
                JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
                _symbolObj.viewLineIndex = i;
                _symbolObj.showMark(0, i, p_isLoopAni, false, true);
            }
        }
    }

    /// <summary>
    /// Shows mark type 1 on every visible position whose flags are nonzero.
    /// </summary>
    public void showStickyMark()
    {
        for(int i=0; i<objMark.Length; i++)
        {
            Debug.Log("objMark[i] "+objMark[i]);
            if(objMark[i] > 0)
            {
                JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
                _symbolObj.viewLineIndex = i;
                _symbolObj.showMark(1, i, false, false, false);
            }
        }
    }

    /// <summary>
    /// Same walk as showMarkBonus, but on TOTSymbol components.
    /// </summary>
    public void showAllTOTMark()
    {
        for (int i=0; i<objMark.Length; i++)
        {
            if ((objMark[i] & (byte)GameConfig.symbolMarks.BONUS) > 0)
            {
                TOTSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>();
                _symbolObj.viewLineIndex = i;
                _symbolObj.showMark(0,i);
            }
        }
    }

    public void showBox()
    {
        for(int i=0; i<objMark.Length; i++)
        {
            Debug.Log("objMark[i] "+objMark[i]);
            if(objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// Sends p_extra as the showMark message argument to the symbol at view position p_index, only
    /// when that position's flags share a bit with p_extra.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
        }
    }

	public void showMarkWithIndexScaleUp(int p_index, int p_extra)
	{
        Debug.Log("showMarkWithIndexScaleUp mark "+objMark[p_index]+" markvalue "+(objMark[p_index] & p_extra));
		if ((objMark[p_index] & p_extra) > 0)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
		}
	}

    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
        }
    }
    
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }

    public void hideMark(int p_symbol = -1)
    {
		// Walks two more positions than the visible window, one past each end for odd lengths.
		// With three visible positions i is 5, so offsets -2 to +2 from the header are cleared.
		for (int i = objMark.Length + 2, j = 0; j < i; j++)
		{
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - i / 2 + j)].SendMessage("hideMark", p_symbol);
		}
    }

    public void hideScatterWildMark()
    {
        for (int i = objMark.Length + 2, j = 0; j < i; j++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - i / 2 + j)].SendMessage("DestroyScatterWildAni");
        }
    }

	public void hideSingleWildMark(int p_symbol = -1)
	{
		for (int i = objMark.Length + 2, j = 0; j < i; j++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - i / 2 + j)].SendMessage("hideMark", p_symbol);
		}
	}

	public void hideWildBoxAniMark()
    {
		for (int i = objMark.Length + 2, j = 0; j < i; j++)
		{
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - i / 2 + j)].SendMessage("hideWildBoxAniMark");
		}
	}

	/// <summary>
	/// Clears every isThrillActive flag and hides the thrill box.
	/// </summary>
	public void hideThrillBox()
	{
		for (int i = 0; i < isThrillActive.Length; i++)
		{
			isThrillActive[i] = false;
		}
		thrillBoxLine.SetActive(false);
	}

	/// <summary>
	/// Starts a spin: clears marks and tension state, arms spinTimer, and lets spinInterval start
	/// moving after spinDelayTime; spinSpd is zeroed here and set again in increaseRollSpd.
	/// </summary>
	public void spinLine()
    {
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isTensionSndPlay = false;
        spinSpd = 0;
        hideMark();
        isRollEnd = false;
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }

    /// <summary>
    /// Runs the same start as spinLine for each visible position whose flags include CENTRAL or
    /// NROMAL_EARNING; with none, the reel stays where it is.
    /// </summary>
    public void spinLine2()
    {
        for(int i=0; i<objMark.Length; i++)
        {
            if((objMark[i] & (byte)GameConfig.symbolMarks.CENTRAL) > 0 || (objMark[i] & (byte)GameConfig.symbolMarks.NROMAL_EARNING) > 0)
            {
                if (thrillBoxLine)
                {
                    thrillBoxLine.SetActive(false);
                }
                isTensionSndPlay = false;
                spinSpd = 0;
                hideMark();
                isRollEnd = false;
                spinTimer = spinTime + spinDelayTime;
                StartCoroutine(spinInterval());
            }
        }
    }

    /// <summary>
    /// In follower mode a 0.2 s tween lifts the header a third of a spacing as a wind-up; then
    /// speed is ramped and the reel switches to constant downward spinning.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        // The wind-up tween is destroyed before moveHeaderSpin takes over, so the two never move
        // the header at once.
        HotweenAnimation.DestoryAnimation(tTweener);
        BroadcastMessage("setBlurSpr", true);
        StartCoroutine(increaseRollSpd(spdIncrease * 1000, spdUpframe / 1000));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// The two movement modes exclude each other: each one stops both named coroutines before
    /// starting its own, so only one driver moves the strip.
    /// </summary>
    public void startMoveHeaderSpin()
    {
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StopCoroutine(MOVE_HEADER_SPIN);
        StartCoroutine(MOVE_HEADER_SPIN);
    }
    public void startCheckHeaderDis()
    {
        StopCoroutine(MOVE_HEADER_SPIN);
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StartCoroutine(CHECK_HEADER_MOVEDIS);
    }

    /// <summary>
    /// Instantiates a copy of the given mark effect prefab and returns it; placing and destroying
    /// it is up to the caller.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        Transform _markTrans = (Transform)Instantiate(rillMarkEffPre[p_id]);
        return _markTrans;
    }
    /// <summary>
    /// Builds the strip from p_rillSize random symbols in [0, symbolNumSize). Since the new array
    /// is empty, each symbol gets a fresh position: with defaults, index 0 sits at -450 and index
    /// 29 at 3900.
    /// </summary>
    public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
    {
        if (p_rillPrefab != null)
        {
            rillPreFab = p_rillPrefab;
        }
        if (myTransform == null)
        {
            myTransform = transform;
        }

        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            int _rndSymbol = Random.Range(0, symbolNumSize);
            insertRillObj(i, _rndSymbol);

        }
        moveHeaderIndex = 0;
    }
	public void initWildLine(Transform p_rillPrefab, int p_rillSize = 30)
	{
		if (p_rillPrefab != null)
		{
			rillPreFab = p_rillPrefab;
		}
		if (myTransform == null)
		{
			myTransform = transform;
		}

		rillObjs = new Transform[p_rillSize];
		rillSize = p_rillSize;
		for (int i = 0; i < rillObjs.Length; i++)
		{
			// Integer Random.Range excludes its upper bound, so only 13, 14 and 15 are drawn.
			int _rndSymbol = Random.Range(13, 16); 
			insertRillObj(i, _rndSymbol);

		}
		moveHeaderIndex = 0;
	}


    /// <summary>
    /// Creates a symbol at p_index with sprite id p_id and returns its transform. An occupied slot
    /// keeps its position and loses its old object; an empty slot gets its home position from its
    /// index, the spacing and itemBottomCnt.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {

        Vector3 _pos = Vector3.zero;
        if(rillObjs[p_index] == null)
        {
            _pos = Vector3.up * (rill_ItemYDis*p_index - rill_ItemYDis*itemBottomCnt);
        }
        else
        {
            _pos = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }
        rillObjs[p_index] = (Transform)Instantiate(rillPreFab);

        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = _pos;

        // Symbol ids up to DIAMOND are shown 1.2 times larger; all others use normal scale.
        if (p_id <= (int)GameConfig.symbols.DIAMOND)
		{
			rillObjs[p_index].localScale = Vector3.one * 1.2f;
		}
		else
		{
			rillObjs[p_index].localScale = Vector3.one;
        }
        
        rillObjs[p_index].GetComponent<JBSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<JBSymbol>().changeSpr(p_id);

        return rillObjs[p_index];
    }

    /// <summary>
    /// Sets spinSpd to baseSpd, then adds p_increase after each of p_frame frames.
    /// </summary>
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        spinSpd = baseSpd;
        for (int i=0; i<p_frame; i++)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }
    /// <summary>
    /// Spin mode: each frame counts down spinTimer and moves the header down by spinSpd times
    /// deltaTime, then moves every other object the same amount. It runs until stopped by name or
    /// by StopAllCoroutines.
    /// </summary>
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            float _moveDis = spinSpd * Time.deltaTime;
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * _moveDis;
            moveRillObjs(_moveDis);
            yield return 0;
        }
    }
    /// <summary>
    /// Follower mode: tweens move the header, and each frame this copies how far it went down since
    /// the last frame to all other objects. Example: the header moving from 600 to 560 gives 40, so
    /// each other object drops 40.
    /// </summary>
    IEnumerator checkHeaderMoveDis()
    {
        float _beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            float _headerMoveDis = _beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs(_headerMoveDis);
            _beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }

    /// <summary>
    /// Skips the header, which its driver has already moved, then wraps any object that fell off
    /// the bottom.
    /// </summary>
    void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }
        checkObjBottom();
    }

    /// <summary>
    /// Goes once round the circle starting at the lowest object. An object below the limit moves to
    /// one spacing above its predecessor; starting at the bottom means a predecessor wrapped in
    /// this pass is already on top, so several wraps in one frame stack in order.
    /// </summary>
    void checkObjBottom()
    {
        int _index = findBottomIndex();

        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[_index].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int _topIndex = _index - 1;
                if (_topIndex < 0)
                {
                    _topIndex = rillObjs.Length - 1;
                }
                // Example at spacing 150: an object at -460 whose predecessor is at 3890 moves to
                // 4040.
                rillObjs[_index].localPosition = Vector3.up * (rillObjs[_topIndex].localPosition.y + rill_ItemYDis);
            }

            _index++;
            if (_index >= rillObjs.Length)
            {
                _index = 0;
            }

        }
    }

    /// <summary>
    /// Returns the index of the lowest object; on equal heights the lower index wins.
    /// </summary>
    int findBottomIndex()
    {
        int _findIndex = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[_findIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                _findIndex = i;
            }
        }
        return _findIndex;
    }

    /// <summary>
    /// Destroys every symbol object, but the destroyed references stay in rillObjs until an init
    /// call builds a new array.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform destroyTrans in rillObjs)
        {
            Destroy(destroyTrans.gameObject);
        }
    }

    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    /// <summary>
    /// Collects visible symbols whose symbolId equals bonus, in view order, and sets every visible
    /// symbol's depth to its position on the way, including those not collected.
    /// </summary>
    public System.Collections.Generic.List<JBSymbol> getJBBonusSymbol()
    {
        System.Collections.Generic.List<JBSymbol> _bonusSymbolList = new System.Collections.Generic.List<JBSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            _symbolObj.depth = i;
            if (_symbolObj.symbolId == (int)GameConfigBS.NumType.bonus)
            {
                _bonusSymbolList.Add(_symbolObj);
            }
        }
        return _bonusSymbolList;
    }

    public void showAllVarialbleMarks(bool p_isScale)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
			if ((objMark[i] & (byte)GameConfig.symbolMarks.CENTRAL) > 0) 
			{
				JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex (rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol> ();
				_symbolObj.viewLineIndex = i;
				_symbolObj.depth = i;
                if (p_isScale)
                {
                    _symbolObj.changeVariableMark(true);
                }
                else
                {
                    _symbolObj.changeVariableMark(false);
                }
			}
        }
    }
	public void variableSymbolScaleDown(bool p_isAni)
	{
		for (int i = 0; i < objMark.Length; i++)
		{
			if ((objMark[i] & (byte)GameConfig.symbolMarks.CENTRAL) > 0) 
			{
				JBSymbol _symbolObj = rillObjs [N_Utils.makeArrIndex (rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol> ();
				_symbolObj.scaleDown (p_isAni);
			}
		}
	}

    /// <summary>
    /// Collects visible symbols with the BONUS flag, giving each a tDepth of 1.2 per position: 0,
    /// 1.2, 2.4.
    /// </summary>
    public System.Collections.Generic.List<JBSymbol> getVariableSymbol()
    {
        System.Collections.Generic.List<JBSymbol> _bonusSymbolList = new System.Collections.Generic.List<JBSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            if ((objMark[i] & (byte)GameConfig.symbolMarks.BONUS) > 0)
            {
                _symbolObj.tDepth = i * 1.2f;
                _bonusSymbolList.Add(_symbolObj);
            }
        }
        return _bonusSymbolList;
    }

    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }

    /// <summary>
    /// Hides marks and waits 0.5 s, then in one frame briefly enters spin mode, writes the wild
    /// result and goes back to follower mode for the same slide and bounce as a landing.
    /// </summary>
    IEnumerator changeObjToWildInterval()
    {
        hideMark();
        yield return new WaitForSeconds(0.5f);
        startMoveHeaderSpin();
        BroadcastMessage("setBlurSpr", true);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        BroadcastMessage("setBlurSpr", false);

        Tweener _down = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.25f, EaseType.Linear);
        // The bounce tween starts at once with a 0.26 s delay instead of being waited for.
        Tweener _up = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);

        JBSlotManager.sndPlayer.playSound((int)SoundPlayer.ESndId.Stop1);
        // Set as soon as the tweens start, before the slide has finished.
        isRollEnd = true;

    }

	/// <summary>
	/// Same sequence as changeObjToWild, but with the single wild ids and no stop sound.
	/// </summary>
	public void changeObjToSingleWild()
	{
		StartCoroutine(changeObjToSingleWildInterval());
	}

	IEnumerator changeObjToSingleWildInterval()
	{
		hideMark();
		yield return new WaitForSeconds(0.5f);
		startMoveHeaderSpin();
		BroadcastMessage("setBlurSpr", true);
		insertCurrectSymbol(singlewildSymbolData);
		startCheckHeaderDis();
		BroadcastMessage("setBlurSpr", false);

		Tweener _down = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.25f, EaseType.Linear);
		Tweener _up = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);

		isRollEnd = true;
	}

    public void showAllSymbolAni()
    {
        for(int i=0; i<objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            _symbolObj.viewLineIndex = i;
            _symbolObj.showCentralAni(i, true);
        }
    }

    public void showWildIdleSymbolAni()
    {
        for(int i=0; i<objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[ N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length/2 + i) ].GetComponent<JBSymbol>();
            _symbolObj.viewLineIndex = i;
            _symbolObj.showCentralIdleAni(i,true);
        }
    }

    /// <summary>
    /// Halts the reel where it is: like stopRill it clears timers, coroutines and tweens, but it
    /// ignores resultType and starts no stop sequence.
    /// </summary>
    public void stopRillRespin()
    {
        spinTimer = thrillTime = 0;
        StopAllCoroutines();
        for (int i = 0; i < rillTweeners.Length; i++)
        {
            if (rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
    }

    /// <summary>
    /// Positions with a tension flag loop the central animation on central symbols and show a
    /// tension mark on others, except bonus and scatter results; positions without the flag are
    /// cleared unless their result is bonus.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            if (tensionMark[i] > 0)
            {
                if (_symbolObj.isCentralSymbol())
                {
                    _symbolObj.showCentralAni(i, true);
                }
                else if (resultSymbols[i] != (int)GameConfigBS.NumType.bonus && resultSymbols[i] != (int)GameConfigBS.NumType.scatter)
                {
                    _symbolObj.showMark(0, i, false, true, false);
                }
            }
            else if(resultSymbols[i] != (int)GameConfigBS.NumType.bonus)
            {
                _symbolObj.hideMark();
            }
        }
    }

    /// <summary>
    /// Same as showAllTensionMark, except only bonus results are left out of the mark, and symbols
    /// use showMark2.
    /// </summary>
    public void showAllTensionMark2(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            JBSymbol _symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<JBSymbol>();
            if (tensionMark[i] > 0)
            {
                if (_symbolObj.isCentralSymbol())
                {
                    _symbolObj.showCentralAni(i, true);
                }
                else if (resultSymbols[i] != (int)GameConfigBS.NumType.bonus)
                {
                    _symbolObj.showMark2(0, i, false, true, false);
                }
            }
            else if (resultSymbols[i] != (int)GameConfigBS.NumType.bonus)
            {
                _symbolObj.hideMark();
            }
        }
    }

    public void DestroyScatterWild()
    {

    }

}
