/*
 * Drives one vertical slot reel built from a ring of instantiated symbol Transforms: initLine
 * builds the ring, spinLine starts the roll, and setResult or setFakeThrillResult schedule the
 * stop. The Transform at moveHeaderIndex is the header. It is either moved each frame at spinSpd
 * by moveHeaderSpin or tweened while checkHeaderMoveDis follows it. In both cases moveRillObjs
 * shifts every other symbol by the same distance, and checkObjBottom recycles symbols that fall
 * below the bottom line. Stop coroutines wait for spinTimer, count down thrillTime with optional
 * tension effects, write the result around the header, ease it to zero and set isRollEnd. Display
 * methods address the objMark.Length cells around moveHeaderIndex.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class SeaStoryRillLine : MonoBehaviour
{

    /// <summary>
    /// Cached in initLine; parent of every symbol object, and activeCurBonus sends messages to its
    /// grandparent.
    /// </summary>
    private Transform myTransform;

    //릴라인인덱스
    public int rillLineIndex;

    /// <summary>
    /// Seconds of extra rolling counted down by the stop coroutines once spinTimer reaches zero;
    /// stopRill zeroes it to land at once.
    /// </summary>
    public float thrillTime;

	/// <summary>
	/// 0 for a normal stop, 1 when the result holds 12, 2 when it holds 10; the later match in the
	/// array wins, and the value picks stop sound 16, 17 or 2.
	/// </summary>
	private byte reelStopType;
	
	// 매 스핀마다 새로 생성해줄때 텐션 계산이 잘못되는 문제가 생기니
	// 이전 스핀처리에서 이미 텐션값이 결정되었다면 이전 값을 사용하도록 하자
	private byte lineTensionMark;

    public GameObject thrillBoxLine;
    /// <summary>
    /// Set from outside; when true the stop coroutines show thrillBoxLine with a tension sound, and
    /// every landing clears it again.
    /// </summary>
    public bool isThrillBoxShow;

    /// <summary>
    /// Makes the tension effects start only once per spin; spinLine clears it.
    /// </summary>
    private bool isTensionSndPlay;

    /// <summary>
    /// Returns when no stop is pending. Otherwise it zeroes both timers and kills every coroutine
    /// and tween, including the roll and any stop already waiting. It then restarts
    /// HeaderMoveCheckRollTime, which skips its waits and lands at once. For a fake-thrill result
    /// this lands directly on resultSymbols through the ordinary path.
    /// </summary>
    public void stopRill()
    {
        if (this.resultType == -1)
        {
            return;
        }

        this.spinTimer = 0;
        this.thrillTime = 0;

        this.StopAllCoroutines();
        for (int i = 0; i < this.rillTweeners.Length; i++)
        {
            if (this.rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(this.rillTweeners[i]);
            }
            this.rillTweeners[i] = null;
        }
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    public float spinDelayTime;
    public float spinTimer;

    /// <summary>
    /// -1 means no stop is pending, 0 a real result, 1 a fake thrill. Landing sets it back to -1,
    /// so stopRill has no effect after that.
    /// </summary>
    private int resultType = -1;
    /// <summary>
    /// The arrays are kept as given, not copied. Example: a result {3, 12, 10} sets reelStopType to
    /// 1 and then to 2. The started coroutine waits for spinTimer, which only moveHeaderSpin
    /// decreases; if both timers are already zero, landing begins immediately.
    /// </summary>
    public void setResult(byte[] p_result,byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        this.reelStopType = 0;
        foreach (var stop in p_result)
        {
            if (stop == 12) this.reelStopType = 1;
            else if (stop == 10) this.reelStopType = 2;
        }

		this.lineTensionMark = p_lineTensionMark;
        resultType = 0;
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Lands first on fakeResultSymbols so that the target symbol shows, then rolls again and lands
    /// on the real result. If p_result already holds the target, it doubles as the fake set.
    /// Otherwise the fake set is random symbols 1 to 9 with the target at one cell. Unlike
    /// setResult, this leaves reelStopType, tensionMark and lineTensionMark from the last call.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        
        var recover = false;

        for (byte i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                recover = true;
                break;
            }
        }

        if (recover) fakeResultSymbols = p_result;
        else
        {
            fakeResultSymbols = new byte[p_result.Length];
            for (byte i = 0; i < p_result.Length; i++)
            {
                fakeResultSymbols[i] = (byte)Random.Range(1, 10);
            }
            // The integer Random.Range excludes its upper bound, so the target goes at index 0 to
            // Length-2; for length 3 that is index 0 or 1.
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }

        StartCoroutine(setFakeThrillResultInterval());
    }

    IEnumerator setFakeThrillResultInterval()
    {
        while (this.spinTimer > 0)
        {
            yield return null;
        }
        // Effects start only in the last 1.2 seconds of thrillTime; above that it just counts
        // down.
        while (this.thrillTime > 1.2f)
        {
			this.thrillTime -= Time.deltaTime;
            yield return null;
        }

        while (this.thrillTime > 0)
        {
            if (isTensionSndPlay == false)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow == true)
                {
                    SeaStoryManager.sndPlayer.playSound(3);
                    this.thrillBoxLine.SetActive(true);
                }
            }

			this.thrillTime -= Time.deltaTime;
            yield return null;
        }

        Debug.Log("setFakeThrillResultInterval 1");
        // Cleared before landing so that a stopRill arriving now no longer restarts the stop.
        resultType = -1;
        insertCurrectSymbol(fakeResultSymbols);

        // Switches the header from constant-speed rolling to tween control, with the other symbols
        // following it.
        startCheckHeaderDis();

        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.down * rill_ItemYDis / 3, 0, this.stopDuration * 3);
        yield return new WaitForSeconds(this.stopDuration * 3 + 0.01f);
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.zero, 0, this.stopDuration * 4);
        // With stopDuration 0.5, the return tween lasts 2 seconds but is destroyed after 1.7, so
        // the header does not settle before rolling resumes.
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        Debug.Log("setFakeThrillResultInterval 2");
        // Adds 100 per frame for 30 frames by default, so spinSpd climbs from baseSpd to 3000.
        StartCoroutine(increaseRollSpd(spdIncrease * 2, spdUpframe / 2));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1f);

        // Written around a new header chosen ten slots above the bottom, so the real symbols are
        // still out of view while the reel rolls for the preceding second.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
		
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.down * rill_ItemYDis / 4, 0, this.stopDuration);
        yield return new WaitForSeconds(0.1f);
        SeaStoryManager.sndPlayer.playSound(2);
        yield return new WaitForSeconds(0.41f);
        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.zero, 0, this.stopUpDuration);
        yield return new WaitForSeconds(this.stopUpDuration);

        Debug.Log("setFakeThrillResultInterval 3");
        yield return new WaitForSeconds(0.1f);
        if (this.thrillBoxLine) this.thrillBoxLine.SetActive(false);
        isRollEnd = true;
        isThrillBoxShow = false;
		// Jackpot counting and marking happen only at the end of this fake-thrill path.
		activeCurBonus();
    }

    /// <summary>
    /// Plays sound 21 only when the box is turned on, not when it is already showing.
    /// </summary>
    public void showThrillBox()
    {
        if (this.thrillBoxLine.activeSelf)
        {
            return;
        }
        this.thrillBoxLine.SetActive(true);
        SeaStoryManager.sndPlayer.playSound(21);
    }

    /// <summary>
    /// Symbol objects are in ascending height by index, so the slot ten past the bottom-most one
    /// lies above the visible window. Values are written one less than given into Length cells
    /// starting Length/2 below the header. Example: with a 30-slot ring, bottom index 5 and three
    /// symbols, the header is 15 and the cells are 14, 15 and 16.
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
			insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i)
                , p_symbol[i] - 1, i);
        }
    }

    /// <summary>
    /// Unity can stop a coroutine by name only when it was started by name, and these strings must
    /// match the method names exactly.
    /// </summary>
    private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    private static string INCREASE_SPD = "increaseRollSpd";
    
    IEnumerator HeaderMoveCheckRollTime()
    {
        while (this.spinTimer > 0)
        {
            yield return null;
        }

        while (this.thrillTime > 1.5f)
        {
            this.thrillTime -= Time.deltaTime;
            yield return null;
        }
        while (this.thrillTime > 0)
        {
            if (isTensionSndPlay == false)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow == true)
                {
                    checkTentionObj();
                    if (rillManager.slotManager._espin == SeaStoryManager.eSpin.ReSpin && rillLineIndex > 0 && rillLineIndex < 4)
                    {
                        SeaStoryManager.sndPlayer.playSound(5);
                    }
                    else if (rillLineIndex > 0 && rillLineIndex < 4)
                    {
                        SeaStoryManager.sndPlayer.playSound(3);
                    }
                    else
                    {
                        SeaStoryManager.sndPlayer.playSound(4);
                    }
                    this.thrillBoxLine.SetActive(true);
                }
            }

            this.thrillTime -= Time.deltaTime;
            yield return null;
        }

        resultType = -1;
        // The header ends at local y 0, so the result cells sit around zero with one item spacing,
        // as the display methods expect.
        insertCurrectSymbol(resultSymbols);

        startCheckHeaderDis();

        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.down * rill_ItemYDis / 6, 0, this.stopDuration);
        yield return new WaitForSeconds(this.stopDuration + 0.01f);

        if (this.reelStopType == 1) SeaStoryManager.sndPlayer.playSound(16);
        else if (this.reelStopType == 2) SeaStoryManager.sndPlayer.playSound(17);
        else SeaStoryManager.sndPlayer.playSound(2);

        if (this.thrillBoxLine) this.thrillBoxLine.SetActive(false);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.up * rill_ItemYDis / 12, 0, this.stopUpDuration);
        yield return new WaitForSeconds(this.stopUpDuration + 0.01f);
        // The slot is reused because the previous bounce tween has finished by the end of the
        // preceding wait.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.down * rill_ItemYDis / 24, 0, this.stopUpDuration);
        yield return new WaitForSeconds(this.stopUpDuration + 0.01f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.zero, 0, this.stopUpDuration);
        yield return new WaitForSeconds(this.stopUpDuration + 0.01f);

        yield return new WaitForSeconds(0.1f);
        isRollEnd = true;
        isThrillBoxShow = false;
    }

    void checkTentionObj()
    {
		// Zero means no tension applies to this line; any other value is passed on as the mark to
		// match.
		if (this.lineTensionMark > 0)
		{
			rillManager.showAllTensionMarkToLine(rillLineIndex, this.lineTensionMark);
		}
    }

    /// <summary>
    /// jackpotCnt is static and shared by every line; it gains one for each symbol 11 and is not
    /// reset here.
    /// </summary>
    void addFindBonusCnt()
    {
        for (var i = 0; i < resultSymbols.Length; i++)
            if (resultSymbols[i] == 11) SeaStoryRillmanager.jackpotCnt++;
    }

    void activeCurBonus()
    {
        addFindBonusCnt();
        {
            if (rillLineIndex == 4 && SeaStoryRillmanager.jackpotCnt < 5 // 2,3,4 릴
                || rillLineIndex == 3 && SeaStoryRillmanager.jackpotCnt < 4) // 0,1,2 릴
            {
                myTransform.parent.parent.SendMessage("hideJackpotMark");
            }
            else if (rillLineIndex == 2 && SeaStoryRillmanager.jackpotCnt >= 3)
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
            }
            else if (rillLineIndex >= 3 && SeaStoryRillmanager.jackpotCnt >= 4)
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
            }
        }
    }

    public void showAllJackpotMark2()
    {
        // Visible cell i is slot moveHeaderIndex - objMark.Length/2 + i, passed through
        // N_Utils.makeArrIndex; the same mapping is used by every display method below.
        for (int i = 0; i < objMark.Length; i++)
        {
            SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            sym.viewLineIndex = i;
            // 다른 모든 애들이 멈춘다음에 보이도록 true를 넘김
            sym.showJackpot(true, i);
        }
    }

    public void showAllWhale()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            sym.viewLineIndex = i;
            sym.showAllWhale(i);
        }
    }

    /// <summary>
    /// Each cell is matched by bitwise AND. Example: tensionMark 3 with p_tensionMark 2 gives 2, so
    /// the mark shows, while a tensionMark of 4 hides it. tensionMark must be at least as long as
    /// objMark.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                sym.showMark(0, i, false, true);
            }
            else
            {
                sym.hideMark();
            }
        }
    }

    void addFindWildCnt()
    {
        // wildStop 적중하면 SeaStoryRillManager.wildRillStopCnt가 -1아닌 상태
        if (SeaStoryRillmanager.wildRillStopCnt == -1) return;
        for (var i = 0; i < resultSymbols.Length; i++)
        {
            // Symbols 16 to 19 each add one to the shared count.
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
                SeaStoryRillmanager.wildRillStopCnt++;
        }
    }

	// 모든 랜덤 바톤 마크에 플레시효과
    public void showMark(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Tests bits 1, 2 and 8, which is the same as objMark[i] & 11. Bit 4 alone is left to
            // showScatter.
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (objMark[i] & 8) > 0)
            {
                SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
                sym.viewLineIndex = i;
                sym.showMark(0, i, p_isLoopAni);
            }
        }
    }

	// 모든 스캐터 바톤 마크에 플레시효과
    public void showScatter(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 4) > 0)
            {
                SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
                sym.viewLineIndex = i;
                sym.showMark(0, i, p_isLoopAni);
            }
        }
    }

    public void showStickyMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
			// Any nonzero mark qualifies, and it is shown with mode 1 instead of 0.
			if (objMark[i] > 0)
			{
                SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
                sym.viewLineIndex = i;
                sym.showMark(1, i);
			}
        }
    }

    public void showBox()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
            }
        }
    }

    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        // p_extra is a bit mask; the message is sent only if the cell carries one of its bits, and
        // the mask is passed on to the symbol.
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }

    /// <summary>
    /// Plays sounds 9 and 10 on every visible cell, whatever its mark.
    /// </summary>
    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SeaStorySymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            symbol.playSymbolSound(9);
            symbol.playSymbolSound(10);
        }
    }

    /// <summary>
    /// Replaces the mark and result references without starting a stop.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }

    public void hideMark(int p_symbol = -1)
    {
        // Covers one extra slot below and one above the visible cells. With 4 marks, n is 6 and
        // the slots run from header-3 to header+2.
        for (int i = 0, n = objMark.Length + 2; i < n; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - n / 2 + i)]
                .SendMessage("hideMark", p_symbol);
        }
    }

    public void hideMarkExceptWith(int p_symbol = -1)
    {
        for (int i = 0, n = objMark.Length + 2; i < n; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - n / 2 + i)]
                .SendMessage("hideMarkExceptWith", p_symbol);
        }
    }

    public void hideWildBoxAniMark()
    {
        for (int i = 0, n = objMark.Length + 2; i < n; i++)
        {
			rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - n / 2 + i)].SendMessage("hideWildBoxAniMark");
        }
    }

    public bool[] isThrillActive = new bool[3];

    public void hideThrillBox()
    {
        for (int i = 0; i < isThrillActive.Length; i++)
        {
            isThrillActive[i] = false;
        }
        thrillBoxLine.SetActive(false);
    }

    /// <summary>
    /// Only moveHeaderSpin decreases spinTimer, and it starts after the delay, so the reel rolls
    /// for spinTime + spinDelayTime. With the default 2 seconds and a 0.3 delay, that is 2.3
    /// seconds.
    /// </summary>
    public void spinLine()
    {
        if (this.thrillBoxLine) this.thrillBoxLine.SetActive(false);
        isTensionSndPlay = false;
        resetSymbolLineCnt();
        spinSpd = 0;
        hideMark();
        isRollEnd = false;
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }

    public float spinTime = 2f;
    /// <summary>
    /// Vertical distance between neighbouring symbols. With itemBottomCnt 3, the ring starts 450
    /// units below zero, and that is also the line below which symbols are recycled.
    /// </summary>
    public float rill_ItemYDis = 150;
    public int itemBottomCnt = 3;
    public float spdIncrease = 50f;
    public int spdUpframe = 60;
    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.14f;

    public bool isRollEnd = true;
    public float spinSpd;

    private byte[] tensionMark = new byte[4];
    public byte[] objMark = new byte[4];
    /// <summary>
    /// Filler symbols come in runs: ranSymbol repeats for ranCnt spawned objects, between
    /// minSymbolLinCnt and maxSymbolLinCnt inclusive.
    /// </summary>
    private byte ranSymbol;
    private byte ranCnt;
    public byte minSymbolLinCnt = 3;
    public byte maxSymbolLinCnt = 7;
    public byte symbolNumSize = 8;
    public byte[] resultSymbols = new byte[3];
    private byte[] fakeResultSymbols = new byte[4];
    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
    private byte[] wildSymbolData = { 11, 11, 11 };

    private Transform[] rillObjs;
    public Transform[] rillMarkEffPre;
    public Transform rillPreFab;
    public SeaStoryRillmanager rillManager;
    public float baseSpd = 0f;
    /// <summary>
    /// Slots 0 to 3 serve the fake-thrill path and slots 4 and 5 the normal and wild landings;
    /// stopRill destroys them all.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[10];

    /// <summary>
    /// After the delay, the header is kicked up a third of an item over 0.2 seconds. Speed then
    /// rises by 500 per frame for 6 frames, reaching 3000 like the fake-thrill restart.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);

        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, this.stopDuration / 2.5f);

        yield return new WaitForSeconds(this.stopDuration / 2.5f);
        HotweenAnimation.DestoryAnimation(tTweener);
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Both drivers are stopped before either starts, since running them together would shift the
    /// ring twice per frame.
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

    public Transform makeRillMarkEff(int p_id)
    {
        // The effect is returned without a parent; the caller places it.
        Transform t = (Transform)Instantiate(rillMarkEffPre[p_id]);
        return t;
    }

    public int rillSize;

    void resetSymbolLineCnt()
    {
        // Integer Random.Range excludes its maximum, so the symbol is 0 to symbolNumSize-1, and
        // adding 1 makes maxSymbolLinCnt reachable.
        ranSymbol = (byte)Random.Range(0, symbolNumSize);
        ranCnt = (byte)Random.Range(minSymbolLinCnt, maxSymbolLinCnt + 1);
    }

    /// <summary>
    /// Must run before any other method, because rillObjs is created here. New slots get y =
    /// rill_ItemYDis * (index - itemBottomCnt), so slot 0 sits at -450, slot 3 at 0 and slot 29 at
    /// 3900, and slot 0 starts as the header.
    /// </summary>
    public void initLine(Transform p_rillPrefab, int p_symbolNumSize, int p_rillSize = 30)
    {
        symbolNumSize = (byte)p_symbolNumSize;
        resetSymbolLineCnt();

        if (p_rillPrefab != null)
        {
            rillPreFab = p_rillPrefab;
        }
        if (myTransform == null)
        {
            myTransform = this.transform;
        }

        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        int tSymbol;
        for (int i = 0, n = rillObjs.Length; i < n; i++)
        {
            tSymbol = ranSymbol;
            insertRillObj(i, tSymbol);

            ranCnt--;
            if (ranCnt == 0)
            {
                resetSymbolLineCnt();
            }
        }

        moveHeaderIndex = 0;
    }

    /// <summary>
    /// An empty slot is placed by its index, while an occupied slot keeps the old object's
    /// position, so replacing a symbol never moves the ring.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 tInsertVector = Vector3.zero;

        if (rillObjs[p_index] == null)
        {
            tInsertVector = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else
        {
            tInsertVector = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }

        rillObjs[p_index] = (Transform)Instantiate(rillPreFab);
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();

        rillObjs[p_index].localPosition = tInsertVector;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<SeaStorySymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<SeaStorySymbol>().changeSpr(p_id);

        return rillObjs[p_index];
    }

    /// <summary>
    /// Resets to baseSpd, then adds p_increase once per frame after each yield.
    /// </summary>
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
		this.spinSpd = baseSpd;
        for (int i = 0; i < p_frame; i++)
        {
            yield return null;
            spinSpd += p_increase;
        }
    }

    /// <summary>
    /// At 3000 units per second and 60 frames per second, the header drops 50 units per frame, a
    /// third of an item.
    /// </summary>
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            this.spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime;
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;

            moveRillObjs(moveDis);
            yield return null;
        }
    }

    private int moveHeaderIndex;

    /// <summary>
    /// The tween moves the header, and the other symbols copy its change each frame. The change is
    /// negative when the header bounces upward, so they rise with it.
    /// </summary>
    IEnumerator checkHeaderMoveDis()
    {
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

        while (true)
        {
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;

            moveRillObjs(headerMoveDis);
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

            yield return null;
        }
    }

    void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // The header is skipped because its own driver has already moved it.
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }

        checkObjBottom();
    }

    /// <summary>
    /// Walks the ring once, starting at the lowest slot. Any symbol below the recycle line moves
    /// one item above the slot before it, wrapping from 0 to the last, and is rebuilt with the
    /// current filler symbol. Example: when slot 0 drops below -450, it goes on top of slot 29.
    /// Walking in order lets several symbols recycle in one frame.
    /// </summary>
    void checkObjBottom()
    {
        int tObjIndex = 0;
        tObjIndex = findBottomIndex();

        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[tObjIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int tBefIndex = tObjIndex - 1;
                if (tBefIndex < 0)
                {
                    tBefIndex = rillObjs.Length - 1;
                }
                rillObjs[tObjIndex].localPosition = Vector3.up * (rillObjs[tBefIndex].localPosition.y + rill_ItemYDis);
                insertRillObj(tObjIndex, ranSymbol);

                ranCnt--;
                if (ranCnt == 0)
                {
                    resetSymbolLineCnt();
                }
            }

            tObjIndex++;
            if (tObjIndex >= rillObjs.Length)
            {
                tObjIndex = 0;
            }
        }
    }

    int findBottomIndex()
    {
        // Ties keep the lowest index, since only a strictly lower y replaces the choice.
        int bottomIndex = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[bottomIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                bottomIndex = i;
            }
        }
        return bottomIndex;
    }
    public void clearRill()
    {
        // Destroys every symbol object; the array keeps its references.
        foreach (Transform t in rillObjs)
        {
            Destroy(t.gameObject);
        }

    }

    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    public SeaStorySymbol getSGDragonBallSymbol()
    {
        // Writes depth i into each cell it checks, and returns the first cell whose symbolId is
        // 11, or null.
        for (int i = 0; i < objMark.Length; i++)
        {
            SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            sym.depth = i;
            if (sym.symbolId == 11)
            {
                return sym;
            }
        }
        return null;
    }

    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }
    /// <summary>
    /// Rolls for 1.25 seconds at whatever spinSpd the last spin left, then lands three 11s. The
    /// header dips a third of an item and returns after a delay. isRollEnd is set as soon as the
    /// tweens start, not when they finish.
    /// </summary>
    IEnumerator changeObjToWildInterval()
    {
        thrillBoxLine.SetActive(true);
        hideMark();
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1.25f);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.down * rill_ItemYDis / 3, 0, this.stopDuration / 2);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex]
            , Vector3.zero, this.stopDuration / 2 + 0.01f, this.stopUpDuration);
        isRollEnd = true;
    }

    public void showAllSymbolAni()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Every visible cell animates, whatever its mark.
            SeaStorySymbol sym = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SeaStorySymbol>();
            sym.viewLineIndex = i;
            sym.showMark(0, i);
        }
    }
}
