/*
 * Drives one slot-machine reel column. initLine builds a ring of symbol objects in rillObjs,
 * stacked rill_ItemYDis apart. spinLine lifts the header object, then moveHeaderSpin moves it down
 * each frame, and every other object follows; any object that falls past the bottom is moved back
 * to the top. setResult or setFakeThrillResult waits until spinTimer and thrillTime run out,
 * writes the result symbols around moveHeaderIndex, and switches to checkHeaderMoveDis so tweens
 * on the header carry the whole column into a small bounce. After that, the show and mark methods
 * read objMark row by row and reach the visible symbols through moveHeaderIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;

public class TOTRillLine : MonoBehaviour
{
    public Transform[] rillPreFabs; // 프리팹들..
    /// <summary>
    /// Ring of spawned symbols. Built by initLine, which must run before any other method. A higher
    /// index starts higher up, and checkObjBottom keeps that cyclic order while recycling.
    /// </summary>
    Transform[] rillObjs;

    public TOTRillManager rillManager; // 이놈이 매니저

    Transform myTransform;

    /// <summary>
    /// The only object moved directly, by moveHeaderSpin or a tween. The others copy its movement.
    /// After insertCurrectSymbol it is the middle row of the result.
    /// </summary>
    int moveHeaderIndex = 0; // 움직이는 헤더 인덱스

    /// <summary>
    /// Set to -1 once the landing sequence starts; from then on stopRill returns at once.
    /// </summary>
    int resultType = 0; // 0 결과, 1 페이크, -1 정지

    public float spinSpd = 0; // 회전 속도.

    public float rill_ItemYDis = 150f; // 아이템간 떨어진 간격.
    public float spinTime = 2f; // 회전 스핀 타임

    public float spinDelayTime = 0.0f;

    public float spinTimer = 0; // 스핀 타이머

    /// <summary>
    /// With the defaults (150 spacing, 3 here), slot 0 starts at y = -450, and objects below -450
    /// are recycled to the top.
    /// </summary>
    public int itemBottomCnt = 3; //3개만큼 하단으로 밀려간다.

    public int rillLineIndex = -1;

    public Transform[] rillMarkEffPre; // 마크 이펙트들!!!

    bool isHasScatter;

    public float thrillTime =0;

    public float baseSpd = 50f; // 기본 스핀스피드.
    public float spdIncrease = 50f; // 스핀스피드를 증가시키는 값.
    /// <summary>
    /// spinInterval passes spdIncrease * 5 over spdUpframe / 5 frames: 250 per frame for 12 frames,
    /// so speed climbs from baseSpd 50 to 3050 units per second.
    /// </summary>
    public int spdUpframe = 60; // 증가값이 몇 프래임동안.

    // 정보들
    public bool isRollEnd = true; // 스핀 끝인지 여부.

    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.07f;

    /// <summary>
    /// Slots 0 to 3 hold the fake landing tweens and slots 4 and 5 the normal landing. stopRill
    /// destroys every slot.
    /// </summary>
    private Tweener[] rillTweeners = new Tweener[10];

    /// <summary>
    /// Values are 1-based prefab ids; insertCurrectSymbol subtracts 1 before indexing rillPreFabs.
    /// </summary>
    public byte[] resultSymbols = new byte[3];
    // 마크정보
    byte[] objMark = new byte[3];

    byte[] fakeResultSymbols = new byte[3];

    public GameObject thrillBoxLine;

    void Start()
    {
        
    }

    /// <summary>
    /// These strings must match the coroutine method names exactly, because they are started and
    /// stopped by name.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    // Update is called once per frame
    void Update()
    {

    }

    // 정지.
    public void stopRill()
    {
        // Once landing has begun there is nothing to cut short.
        if (resultType == -1)
            return;

        // Zeroing both timers lets the restarted HeaderMoveCheckRollTime skip both waits and land
        // at once.
        spinTimer = 0;
        thrillTime = 0;

        // Also ends any running result or fake sequence and the movement coroutine. The landing
        // then restarts checkHeaderMoveDis itself.
        StopAllCoroutines();

        for (int n = 0; n < rillTweeners.Length; n++)
        {
            if (rillTweeners[n] != null)
                HotweenAnimation.DestoryAnimation(rillTweeners[n]);
            rillTweeners[n] = null;
        }

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    // 결과값 설정 [ 결과값, 심볼마크정보 ]
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
    {
        // Symbol value 11 is the one later counted into TOTRillManager.scatterRillStopCnt and used
        // to pick the stop sound.
        isHasScatter = false;

        foreach (byte g_bt in p_result)
        {
            if (g_bt == 11)
                isHasScatter = true;
        }

        // Resetting to 0 lets stopRill interrupt this result again.
        resultType = 0;
        // The arrays are stored as given, not copied.
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    // 특정 심볼을 가진 릴라인 설정
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        bool containsTargetSymbol = false;

        for (int n = 0; n < p_result.Length; n++)
        {
            if (p_result[n] == p_targetSymbol)
            {
                containsTargetSymbol = true;
                break;
            }
        }

        if (containsTargetSymbol == true)
        {
            // The fake landing then uses the same array as the real one.
            fakeResultSymbols = p_result;
        }
        else
        {
            for (int n = 0; n < p_result.Length; n++)
            {
                // Random.Range with ints excludes the maximum, so this gives ids 1 to
                // rillPreFabs.Length, matching the 1-based ids.
                fakeResultSymbols[n] = (byte) UnityEngine.Random.Range(1, rillPreFabs.Length + 1);
            }

            // Puts the target symbol into one random row, so the fake stop always shows it.
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
        }

        StartCoroutine(setFakeThrillResultInterval());
    }

    IEnumerator setFakeThrillResultInterval()
    {
        // spinTimer only goes down inside moveHeaderSpin, so this waits for the spin phase to
        // finish.
        while (spinTimer > 0)
        {
            yield return 0;
        }

        while (thrillTime > 1.3f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // Only shows the box when some suspense time is left. If thrillTime started at 0, the box
        // stays hidden.
        if (thrillTime > 0.00f && thrillTime < 1.35f)
        {
            if (thrillBoxLine)
            {
                thrillBoxLine.SetActive(true);
            }
        }

        while (thrillTime > 0)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // Blocks stopRill during the fake landing.
        resultType = -1;

        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // The fake landing uses a slower 1.5 s dip toward -rill_ItemYDis / 3 (-50 by default).
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 1.5f);

        yield return new WaitForSeconds(1.51f);

        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2f);
        // 중앙으로 복귀하는 애니메이션 시작

        yield return new WaitForSeconds(1.7f);
        // The 2 s return is cut off after 1.7 s, before the reel spins again.
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        // 속도 증가와 회전 재시작
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1f);

        // 결과 심볼들도 정렬
        insertCurrectSymbol(resultSymbols);
        // The real result replaces the fake one out of view while the reel spins, then lands with
        // a shorter 0.5 s dip.
        startCheckHeaderDis();

        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0, 0.5f);

        yield return new WaitForSeconds(0.51f);

        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration);

        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);

        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }

        // Unlike HeaderMoveCheckRollTime, this path does not call activeCurScatter.
        isRollEnd = true;
    }

    void insertCurrectSymbol(byte[] p_symbol)
    {
        // Picks the new header 10 slots past the current lowest object, then writes the symbols
        // centred on it. With 3 symbols, p_symbol.Length / 2 = 1, so they fill header-1, header
        // and header+1.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int n = 0; n < p_symbol.Length; n++)
        {
            // Each replaced slot keeps its old position, so the swap happens in place.
            insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + n), p_symbol[n] - 1);
        }
    }

    IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }

        // The last 1.2 s of thrillTime are spent in the next loop with the thrill box shown.
        // Anything above that passes silently.
        while (thrillTime > 1.2f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        while (thrillTime > 0)
        {
            // The activeSelf check plays the sound and shows the box once, not every frame.
            if (thrillBoxLine != null && thrillBoxLine.activeSelf == false)
            {
                TOTSlotManager.sndPlayer.playSound(21);
                thrillBoxLine.SetActive(true);
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        resultType = -1;

        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // The landing dip: the header is tweened toward -rill_ItemYDis / 3 over 0.25 s while
        // checkHeaderMoveDis drags the others along.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.25f);

        yield return new WaitForSeconds(0.1f);

        // This line's own scatters are only counted later, in activeCurScatter. So the count here
        // covers lines that stopped earlier, and the sound index is offset by rillLineIndex.
        if (isHasScatter && TOTRillManager.scatterRillStopCnt >= 2)
        {
            TOTSlotManager.sndPlayer.playSound(7 + rillLineIndex);
        }
        else
            TOTSlotManager.sndPlayer.playSound(2 + rillLineIndex);

        yield return new WaitForSeconds(0.16f);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration);

        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);

        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }

        isRollEnd = true;
        // Runs after isRollEnd so the scatter count includes this line.
        activeCurScatter();
    }

    void addFindScatterCnt()
    {
        for (int n = 0; n < resultSymbols.Length; n++)
        {
            // Every row holding 11 adds one, so a single line can add more than one.
            if (resultSymbols[n] == 11)
                TOTRillManager.scatterRillStopCnt++;
        }
    }

    void activeCurScatter()
    {
        // The value before this line is counted is kept, so crossing 2 is reported only once.
        // Example: previous count 1 plus one scatter here gives 2, which sends
        // showAllScatterMarkToLine.
        int tPrevScatterRillCnt = TOTRillManager.scatterRillStopCnt;

        addFindScatterCnt();

        if (rillLineIndex == 4 && TOTRillManager.scatterRillStopCnt < 3)
        {
            myTransform.parent.parent.SendMessage("hideAllMark");
        }
        else if (TOTRillManager.scatterRillStopCnt >= 2)
        {
            showAllScatterMark2();
            if (tPrevScatterRillCnt < 2)
            {
                myTransform.parent.parent.SendMessage("showAllScatterMarkToLine", rillLineIndex);
            }
        }
    }

    public void showAllScatterMark2()
    {
        // Shows the scatter mark on every visible row, whatever objMark holds.
        for (int n = 0; n < objMark.Length; n++)
        {
            TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
            tSymbol.viewLineIndex = n;
            tSymbol.showScatter(false, n);
        }
    }

    public void showAllWildMark2()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            if (objMark[n] > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = n;
                tSymbol.showWildMark(n);
            }
        }
    }

    // 모든마크를 보여준다.
    public void showMark(bool p_isLoopAni = false)
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            // Bits 0x01, 0x04 and 0x10 each qualify a row.
            if ((objMark[n] & 0x01) > 0 || (objMark[n] & 0x04) > 0 || (objMark[n] & 0x10) > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = n;
                // A child symbol is skipped when bit 0x04 is set; getChildSymbol returns exactly
                // those symbols.
                if (tSymbol.isChildSymbol() && (objMark[n] & 0x04) > 0)
                    continue;

                tSymbol.showMark(0, n, p_isLoopAni);
            }
        }
    }

    public void showStickyMark()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            Debug.Log("objMark[i] " + objMark[n]);
            if (objMark[n] > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = n;
                // Any non-zero mark qualifies here, and mode 1 is passed instead of 0.
                tSymbol.showMark(1, n, false);
            }
        }
    }

    public void showAllTOTMark()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            // Only rows with bit 0x08 set.
            if ((objMark[n] & 0x08) > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = n;
                tSymbol.showMark(0, n, false);
            }
        }
    }

    // 스캐터를 모두 보여준다.
    public void showAllScatterMark(bool p_isScale)
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            if ((objMark[n] & 0x02) > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = n;
                tSymbol.showScatter(p_isScale, 0);

                tSymbol.showFireBox(false);
            }
        }
    }

    public List<TOTSymbol> getChildSymbol()
    {
        List<TOTSymbol> res = new List<TOTSymbol>();

        for (int n = 0; n < objMark.Length; n++)
        {
            TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
            if (tSymbol.isChildSymbol() && (objMark[n] & 0x04) > 0)
            {
                // Depth grows by row: 0, 1.2, 2.4 for three rows.
                tSymbol.tDepth = n * 1.2f;
                res.Add(tSymbol);
            }
        }

        return res;
    }

    public TOTSymbol getTOTHouseSymbol()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
            // Returns the first row, from the top index down, whose symbolId is 9 and has bit 0x08
            // set; returns null if there is none.
            if (tSymbol.symbolId == 9 && (objMark[n] & 0x08) > 0)
                return tSymbol;
        }

        return null;
    }

    public void showBox()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            Debug.Log("objMark[i] " + objMark[n]);
            if (objMark[n] > 0)
            {
                // SendMessage requires a receiver by default, so each symbol prefab needs a
                // showBox method.
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("showBox");
            }
        }
    }

    // 해당 인덱스 마크를 보여준다.
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        // 마크가 있으면...
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        // 마크가 있으면...
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }

    public void showAllMoneyWheelMark()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("showMoneyWheelMark");
        }
    }

    public void showAllGateOpen()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("showGateOpen", n);
        }
    }

    public void showAllGateOpen2()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("showGateMark", n);
        }
    }

    public void playAllSymbolSnd()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].GetComponent<TOTSymbol>();
            tSymbol.playSymbolSound(9);
            tSymbol.playSymbolSound(10);
        }
    }

    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        // Replaces marks and result without spinning, so the show methods act on the symbols now
        // around moveHeaderIndex.
        objMark = p_objMark;
        resultSymbols = p_result;

    }

    public void showAllWildNumMark(bool p_isShot)
    {
        for (int n = 0; n < objMark.Length; n++)
        {   // 마크가 있으면...
            if (objMark[n] > 0)
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("showWildNumMark", p_isShot);
        }
    }

    public void hideMark()
    {
        for (int n = 0; n < objMark.Length; n++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + n)].SendMessage("hideMark");
        }
    }


    public void spinLine()
    {
        // The box is hidden at each spin start, so HeaderMoveCheckRollTime can show it again and
        // play its sound.
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }

        // Speed stays 0 until increaseRollSpd starts, so the reel does not move during the delay
        // and lift.
        spinSpd = 0;

        hideMark();
        isRollEnd = false;
        
        // spinTimer only drops once moveHeaderSpin runs, after the delay and the 0.2 s lift. With
        // defaults 2 + 0, the full spin lasts 2 s after the lift.
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }

    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);

        startCheckHeaderDis();
        // Small upward lift before the spin; checkHeaderMoveDis carries the other objects with it.
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, 0.2f);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);
        StartCoroutine(increaseRollSpd(spdIncrease * 5, spdUpframe / 5));
        startMoveHeaderSpin();
    }

    public void startMoveHeaderSpin()
    {
        // Each start method stops both movement coroutines first, so only one of them ever drives
        // the column.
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
        // The effect is not parented; the caller owns it.
        Transform res = Instantiate(rillMarkEffPre[p_id]) as Transform;

        return res;
    }

    // 라인 초기화..
    public void initLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30)
    {
        if (p_rillPrefabs != null)
        {
            rillPreFabs = p_rillPrefabs;
        }

        if (myTransform == null)
            myTransform = transform;

        // A new array starts empty, so insertRillObj places each slot by its index.
        rillObjs = new Transform[p_rillSize]; // 30개짤...

        for (int n = 0; n < rillObjs.Length; n++)
        { // 30개짤 회전시킨다.
            // The integer maximum is exclusive, so only prefab indices 0 to Length-3 are used as
            // filler; the last two never appear here.
            insertRillObj(n, Random.Range(0, rillPreFabs.Length - 2));
        }

        moveHeaderIndex = 0;
    }

    public void insertRillObj(int p_index, int p_id)
    {
        Vector3 tPos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            // Empty slot: y = rill_ItemYDis * index - rill_ItemYDis * itemBottomCnt, so slot 3
            // sits at 0 with the defaults.
            tPos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else
        {
            // Occupied slot: the new object takes the old position, so replacing it does not break
            // the spacing.
            tPos = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }

        rillObjs[p_index] = Instantiate(rillPreFabs[p_id]) as Transform;
        rillObjs[p_index].parent = myTransform;
        // Objects are named by their slot index.
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = tPos;

        rillObjs[p_index].localScale = Vector3.one;
    }

    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        spinSpd = baseSpd;
        // The increase happens after the yield, so the first step comes a frame later. Final speed
        // is baseSpd + p_frame * p_increase.
        for (int i = 0; i < p_frame; i++)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }

    // 회전하는 헤더관리
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            // Runs until stopped, so spinTimer can fall below zero.
            spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime;
            // The header is moved here, and moveRillObjs moves the others by the same distance.
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);

            yield return 0;
        }
    }

    // 회전하는 헤더관리
    IEnumerator checkHeaderMoveDis()
    {
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            // Positive when the header moved down since the last frame. The baseline is taken at
            // start, so tweens begun right after are followed exactly.
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs(headerMoveDis);
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;

            yield return 0;
        }
    }

    void moveRillObjs(float moveDis)
    {

        for (int n = 0; n < rillObjs.Length; n++)
        {
            // The header is skipped because the caller or a tween has already moved it.
            if (n != moveHeaderIndex)
                rillObjs[n].localPosition -= Vector3.up * moveDis;
        }



        checkObjBottom(); // 하단 아래로 떨어진놈 체크..
    }

    void checkObjBottom()
    {
        int bottomIndex = findBottomIndex();

        for (int n = 0; n < rillObjs.Length; n++)
        {
            // Walks from the lowest object upward in cyclic index order. Each object below
            // -rill_ItemYDis * itemBottomCnt goes one spacing above slot index-1, which is the
            // current top. Example with 30 slots: slot 0 goes above slot 29, then slot 1 above
            // slot 0.
            if (rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            { // 밑으로 떨어지면 위로 옮긴다..
                int prevIndex = bottomIndex - 1;
                if (prevIndex < 0)
                    prevIndex = rillObjs.Length - 1;

                // Only y is kept, so x and z are reset to 0.
                rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[prevIndex].localPosition.y + rill_ItemYDis);
            }

            bottomIndex++;
            if (bottomIndex >= rillObjs.Length)
                bottomIndex = 0;
        }
    }

    // 제일 아래 있는 인덱스 찾기..
    int findBottomIndex()
    {
        int bottomIndex = 0;

        for (int n = 1; n < rillObjs.Length; n++)
        {
            // The strict comparison keeps the earlier index when two are level.
            if (rillObjs[bottomIndex].localPosition.y > rillObjs[n].localPosition.y)
                bottomIndex = n;
        }

        return bottomIndex;
    }

    public void clearRill()
    {
        foreach (Transform tTrans in rillObjs)
        {
            // The objects are destroyed but rillObjs is not reset, so initLine must run before
            // further use.
            Destroy(tTrans.gameObject);
        }
    }
}
