/*
 * Runs one reel of a slot machine as a ring of symbol objects that scroll vertically and wrap from
 * one end to the other. Motion is driven from one header object, rillObjs[moveHeaderIndex]. Either
 * moveHeaderSpin pushes it each frame at spinSpd, or a tween moves it and checkHeaderMoveDis
 * copies its per-frame shift to the others; moveRillObjs then recycles objects past the edge,
 * giving them new random sprites when allowed. A spin starts with spinLine, then setResult or
 * setFakeThrillResult, whose coroutines wait for spinTimer and thrillTime to run out, write the
 * result around a new header, tween it to rest and set isRollEnd. The mark, box and sound methods
 * all address the result window at moveHeaderIndex - objMark.Length / 2 + row, so they depend on
 * the header index left by the last result insert; initLine must run before any spin, and Start
 * needs rillManager assigned.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine.Unity;

public class AliceSlotRillLine : MonoBehaviour {
    Transform myTransform;
    public int rillLineIndex;
    public GameObject[] symbolBoxArr;
    public float thrillTime;
    byte reelStopType;
    /// <summary>
    /// Per-row bitmasks from setResult; showAllTensionMark ANDs each one with the requested mark to
    /// choose which rows light up.
    /// </summary>
    byte[] tensionMark = new byte[4];
    byte lineTensionMark;
    public GameObject thrillBoxLine;
    public bool isThrillBoxShow;
    /// <summary>
    /// Makes the tension sound and box start only once per spin; spinLine clears it.
    /// </summary>
    bool isTensionSndPlay;
    /// <summary>
    /// Set when the normal stop sequence begins; while true, checkObjBottom and checkObjTop still
    /// reposition wrapped objects but stop repainting them, so the inserted result is not
    /// overwritten.
    /// </summary>
    bool isStopSeq;
    public bool isTensionSpdUped;

    public float spinDelayTime;
    /// <summary>
    /// Seconds left before a stop may begin; only moveHeaderSpin counts it down, so it does not
    /// fall while the ring is driven by tweens.
    /// </summary>
    public float spinTimer;

    public Transform[] rillMarkEffPre;
    /// <summary>
    /// One bitmask per visible row: bits 1, 2 and 16 feed showMark, 4 showScatter, 8 showBonusMark,
    /// and any nonzero value showStickyMark and showBox. Its length also sets the width of the
    /// result window.
    /// </summary>
    public byte[] objMark = new byte[4];
    public byte[] resultSymbols = new byte[3];
    byte[] fakeResultSymbols = new byte[4];
    /// <summary>
    /// -1 means no stop is pending, so stopRill does nothing; setResult sets 0 and
    /// setFakeThrillResult 1, and both stop coroutines set it back to -1 as soon as they start
    /// placing symbols.
    /// </summary>
    private int resultType = -1;
    public Transform rillPreFab;
    public float baseSpd;
    /// <summary>
    /// Ring of symbol transforms built by initLine; index order matches vertical order, which the
    /// wrap code relies on when it attaches an object next to its index neighbour.
    /// </summary>
    Transform[] rillObjs;
    public AliceSlotRillmanager rillManager;
    public int rillSize;
    /// <summary>
    /// Next random sprite to place; resetSymbolLineCnt draws it and sets ranCnt to 1, so each
    /// placement that decrements ranCnt to zero triggers a fresh draw.
    /// </summary>
    byte ranSymbol;

    byte ranCnt;
    public float spinSpd;
    /// <summary>
    /// Slots 0 to 5 hold the stop paths' header tweens so stopRill can destroy them; spinInterval
    /// keeps its wind-up tween in a local instead.
    /// </summary>
    private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];
    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.14f;

    public Transform bigAliceAniObj;

    /// <summary>
    /// These strings are coroutine method names; Unity's StopCoroutine(string) only stops
    /// coroutines started with the same string, which is why both drivers are always started by
    /// name.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    /// 슬레드 라인별 룰완료 체크
    public bool isRollEnd = true;

    /// <summary>
    /// 1 moves objects downward and wraps them at the bottom; a negative value moves them upward
    /// and selects checkObjTop and the reversed result order.
    /// </summary>
    public int rillDirection = 1;

    public bool[] isThrillActive = new bool[3];

    public float spinTime = 2;

    /// <summary>
    /// Vertical spacing between neighbouring symbols; the settle offsets are fractions of it, e.g.
    /// at 150 the normal stop overshoots by 150 / 6 = 25 units.
    /// </summary>
    public float rill_ItemYDis = 150;

    /// <summary>
    /// Object i starts at rill_ItemYDis * (i - itemBottomCnt), and a downward object wraps once it
    /// passes -rill_ItemYDis * itemBottomCnt, -450 with the defaults.
    /// </summary>
    public int itemBottomCnt = 3;
    /// <summary>
    /// spinInterval ramps by spdIncrease * 10 for spdUpframe / 10 frames (500 for 6 frames) and the
    /// decoy replay by spdIncrease * 2 for spdUpframe / 2 frames (100 for 30), so with the defaults
    /// both end 3000 above baseSpd.
    /// </summary>
    public float spdIncrease = 50;
    public int spdUpframe = 60;

    /// <summary>
    /// Object that carries the motion and anchors the result window; initLine sets 6, and each
    /// result insert moves it.
    /// </summary>
    int moveHeaderIndex = 6;

    public byte minSymbolLinCnt = 3;
    public byte maxSymbolLinCnt = 7;
    public byte symbolNumSize = 8;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    /// <summary>
    /// Passed to insertRillObj one less, as 10 each, by changeObjToWildInterval.
    /// </summary>
    byte[] wildSymbolData = new byte[] {11, 11, 11 };

	// Use this for initialization
	void Start () {
        // Creates the row boxes; rillManager must already be set, since its symbolBoxPre is the
        // prefab.
        initSymbolBox();
	}
	
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Builds four row boxes at local y -250, -125, 0 and 125, hidden until a show method enables
    /// one; the box index matches the objMark row index.
    /// </summary>
    void initSymbolBox() {
        symbolBoxArr = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Transform symbolBoxObj = (Transform)GameObject.Instantiate(rillManager.symbolBoxPre);
            symbolBoxObj.parent = transform;
            symbolBoxObj.localPosition = new Vector3(0, -250 + (i * 125), -145);
            symbolBoxArr[i] = symbolBoxObj.gameObject;
            symbolBoxArr[i].SetActive(false);
        }
    }

    /// <summary>
    /// Forces the stop once a result is known, even after setFakeThrillResult. Zeroing both timers
    /// makes HeaderMoveCheckRollTime skip its waits. StopAllCoroutines also ends moveHeaderSpin,
    /// any speed ramp and any stop sequence already waiting, and each tween slot is destroyed and
    /// cleared before the stop sequence restarts from the top.
    /// </summary>
    public void stopRill()
    {
        if (resultType == -1)
        {
            return;
        }
        spinTimer = 0f;
        thrillTime = 0f;
        StopAllCoroutines();

        for (int i = 0; i < rillTweeners.Length; i++) {
            if (rillTweeners[i] != null) {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Stores the marks and result and starts the normal stop; the reel keeps spinning until
    /// spinTimer and thrillTime run out. On the early-return path only reelStopType and objMark
    /// change, so the stop places whatever resultSymbols held before.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        reelStopType = 0;
        objMark = p_objMark;
        // A first symbol of 0 is treated as "no result". The reel then stops at once through
        // stopRill. resultType is set first so that call is not ignored.
        if (p_result[0] == 0)
        {
            resultType = 0;
            stopRill();
            return;
        }
        lineTensionMark = p_lineTensionMark;

        resultType = 0;

        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        StartCoroutine(HeaderMoveCheckRollTime());

    }

    /// <summary>
    /// Stops first on a decoy that shows p_targetSymbol, then spins again and lands on p_result.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;


        bool isExistTarget = false;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isExistTarget = true;
                break;
            }
        }

        // When the target is already present, the decoy is the result array itself.
        if (isExistTarget)
        {
            fakeResultSymbols = p_result;
        }
        else {

            // Fills as many decoy entries as p_result has with values 1 to 9, since the int
            // overload of Random.Range excludes its upper bound.
            for (int i = 0; i < p_result.Length; i++)
            {

                fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, 10);
            }

            // The target goes to index 0 to Length - 2, e.g. 0, 1 or 2 for four entries, never the
            // last one.
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
                                 
        }

        StartCoroutine(setFakeThrillResultInterval());
    }

    /// <summary>
    /// Same waiting as HeaderMoveCheckRollTime, but tension covers only the last 1.2 s and shows
    /// just the box and sound. It then lands on the decoy, drifts a third of a spacing down over
    /// 1.5 s, spins again on a faster ramp for 1 s, writes and settles on the real result, and
    /// finally counts bonus symbols through activeCurBonus.
    /// </summary>
    IEnumerator setFakeThrillResultInterval() 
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

        while (thrillTime > 0)
        {
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow)
                {
                    AliceSlotManager.sndPlayer.playSound((byte)AliceSlotSound.ETower_THRILL);
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        Debug.Log("setFakeThrillResultInterval 1");
        resultType = -1;
        // insertCurrectSymbol moves moveHeaderIndex, so the tweens below drive the new header.
        // This path leaves isStopSeq as spinLine set it, so objects that wrap during these tweens
        // are still repainted.
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0, 1.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        // This 2 s return tween is destroyed after 1.7 s, when control goes back to
        // moveHeaderSpin.
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.7f);

        HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        Debug.Log("setFakeThrillResultInterval 2");
        // Restarting the ramp first resets spinSpd to baseSpd, so any tension doubling is lost
        // here.
        StartCoroutine(increaseRollSpd(spdIncrease * 2, spdUpframe/2));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1f);
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Settles a quarter spacing down, 37.5 units at 150, over 0.5 s, with the stop sound 0.1 s
        // in.
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.1f);

        AliceSlotManager.sndPlayer.playSound((byte)AliceSlotSound.ETower_SPIN_STOP);

        yield return new WaitForSeconds(0.41f);
        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        Debug.Log("setFakeThrillResultInterval 3");

        yield return new WaitForSeconds(0.1f);

        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);

        isRollEnd = true;
        isThrillBoxShow = false;
        activeCurBonus();
    }

    public void showThrillBox() {
        if (thrillBoxLine.activeSelf) {
            return;
        }
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Returns an index into rillObjs, not a symbol id: the ring slot that insertCurrectSymbol
    /// fills for row p_index of a four-entry result. Going down it is bottom + 10 - 2 + p_index,
    /// e.g. bottom 7 and row 1 give 16; with rillDirection -1 it is bottom + 1 - p_index.
    /// </summary>
    public int getCurrentSymbolWithIndex(int p_index) {
        if (rillDirection > 0)
        {
            int bottomIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
            int toIndex = N_Utils.makeArrIndex(rillObjs.Length, bottomIndex - 2 + p_index);
            return toIndex;
        }
        else
        {
            int bottomIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex());
            int toIndex = N_Utils.makeArrIndex(rillObjs.Length, bottomIndex + 1 + p_index * rillDirection);
            return toIndex;
        }

    }

    /// <summary>
    /// Writes a result around a newly chosen header and tags each written object with its row.
    /// Going down, the header becomes bottom + 10 and row i lands on header - Length / 2 + i, e.g.
    /// 30 objects, bottom 7 and four entries give header 17 and rows at 15 to 18. Going up, the
    /// header is the bottom object itself.
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {
        if (rillDirection > 0)
        {
            moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
            for (int i = 0; i < p_symbol.Length; i++)
            {
                int toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i);
                var curSym = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                // Before a slot is overwritten, a current id of 14 repaints the next index and the
                // matching row of the next reel, plus that row's next index, with ranSymbol; id 15
                // does the same with the previous indices. This needs a reel at rillLineIndex + 1.
                if (curSym.symbolId == 14)
                {
                    rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex + 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    int toIndex2 = rillManager.rillLines[rillLineIndex + 1].getCurrentSymbolWithIndex(i);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[toIndex2].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex2 + 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                }
                else if (curSym.symbolId == 15) {
                    rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex - 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    int toIndex2 = rillManager.rillLines[rillLineIndex + 1].getCurrentSymbolWithIndex(i);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[toIndex2].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex2 - 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                }

                // Each value is passed one less, e.g. result 5 becomes sprite id 4; viewLineIndex
                // records the row for later mark calls.
                var aliceSlotSymbol = insertRillObj(toIndex, (p_symbol[i] - 1), i).GetComponent<AliceSlotSymbol>();
                
                aliceSlotSymbol.viewLineIndex = i;
                aliceSlotSymbol.changeSymbolToUnVeiw();
            }
        }
        else {
            moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex());
            for (int i = 0; i < p_symbol.Length; i++)
            {
                // With rillDirection -1, rows go to header + 1, header, header - 1 and so on.
                int toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex + 1 + i * rillDirection);
                var curSym = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                if (curSym.symbolId == 14)
                {
                    rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex + 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    int toIndex2 = rillManager.rillLines[rillLineIndex + 1].getCurrentSymbolWithIndex(i);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[toIndex2].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex2 + 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                }
                else if (curSym.symbolId == 15)
                {
                    rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex - 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    int toIndex2 = rillManager.rillLines[rillLineIndex + 1].getCurrentSymbolWithIndex(i);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[toIndex2].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                    rillManager.rillLines[rillLineIndex + 1].rillObjs[N_Utils.makeArrIndex(rillObjs.Length, toIndex2 - 1)].GetComponent<AliceSlotSymbol>().changeSpr(ranSymbol);
                }

                // The result is read back to front from its last entry, so arrays of any length,
                // including the three-entry wildSymbolData, stay in range.
                var aliceSlotSymbol = insertRillObj(toIndex, (p_symbol[p_symbol.Length - 1 - i] - 1), i).GetComponent<AliceSlotSymbol>();
                
                aliceSlotSymbol.viewLineIndex = i;
                aliceSlotSymbol.changeSymbolToUnVeiw();
            }
        }
    }

 


    /// <summary>
    /// Repaints the ring from the lowest object upward, one entry per object. Without p_isAllCopy
    /// it skips the four slots at header - objMark.Length / 2 + 0 to 3 and any entry that
    /// isCentralSymbolWithId reports as central; because &amp;&amp; binds tighter than ||,
    /// p_isAllCopy true writes every entry.
    /// </summary>
    public void setSymbolArr(byte[] p_symbolArr, bool p_isAllCopy = false)
    {
        int curIndex = findBottomIndex();

        for (int i = 0; i < p_symbolArr.Length; i++)
        {
            if (curIndex != N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2)
                && curIndex != N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 1)
                && curIndex != N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)
                && curIndex != N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 3)
                && !AliceSlotSymbol.isCentralSymbolWithId(p_symbolArr[i])
                || p_isAllCopy)
            {
                var slotSymbol = rillObjs[curIndex].GetComponent<AliceSlotSymbol>();
                slotSymbol.changeSpr(p_symbolArr[i]);
            }
            curIndex++;
            curIndex = N_Utils.makeArrIndex(rillObjs.Length, curIndex);
        }
    }

    /// <summary>
    /// Reads every id from the lowest object upward, the same order setSymbolArr writes in.
    /// </summary>
    public byte[] getAllSymbolIds()
    {
        byte[] resultArr = new byte[rillObjs.Length];
        int curIndex = findBottomIndex();

        for (int i = 0; i < resultArr.Length; i++)
        {
            resultArr[i] = (byte)rillObjs[curIndex].GetComponent<AliceSlotSymbol>().symbolId;
            curIndex++;
            curIndex = N_Utils.makeArrIndex(rillObjs.Length, curIndex);
        }

        return resultArr;
    }

    /// <summary>
    /// Writes resultSymbols around a new header at once, with no waiting or tweens.
    /// </summary>
    public void setMultiSetCurrentSymbol() {
        insertCurrectSymbol(resultSymbols);
       
    }

    /// <summary>
    /// Normal stop. Waits until moveHeaderSpin has run spinTimer down, counts thrillTime down to
    /// 1.5, and spends the last 1.5 s in tension; with thrillTime 0 the tension phase is skipped.
    /// It then places the result and bounces the header down a sixth of a spacing, up a twelfth and
    /// down a twenty-fourth before returning it to rest, e.g. 25, 12.5 and 6.25 units at spacing
    /// 150.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }

        while (thrillTime > 1.5f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        while (thrillTime > 0)
        {
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;
                // Tension runs only if isThrillBoxShow was set before this point.
                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    thrillBoxLine.SetActive(true);
                    isTensionSpdUped = true;

                    

                    AliceSlotManager.sndPlayer.playSound((byte)AliceSlotSound.ETower_THRILL);
                    // Each case doubles the current speed. An even reel in free spin also doubles
                    // the next reel, flags it, and plays "2line" with the box moved 88.5 right; an
                    // even reel outside free spin plays "1line" at x 0; an odd reel only doubles
                    // itself.
                    if (rillLineIndex % 2 == 0 && rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin)
                    {
                        spinSpd *= 2;

                        rillManager.rillLines[rillLineIndex + 1].spinSpd *= 2;
                        rillManager.rillLines[rillLineIndex + 1].isTensionSpdUped = true;

                        var boxLineAni = thrillBoxLine.GetComponent<SkeletonAnimation>();
                        boxLineAni.state.SetAnimation(0, "2line", true);
                        thrillBoxLine.transform.localPosition = new Vector3(88.5f, thrillBoxLine.transform.localPosition.y , thrillBoxLine.transform.localPosition.z);
                    }
                    else if (rillLineIndex % 2 == 0) {
                        spinSpd *= 2;
                        var boxLineAni = thrillBoxLine.GetComponent<SkeletonAnimation>();
                        boxLineAni.state.SetAnimation(0, "1line", true);
                        thrillBoxLine.transform.localPosition = new Vector3(0, thrillBoxLine.transform.localPosition.y, thrillBoxLine.transform.localPosition.z);
                    }
                    else
                    {
                        spinSpd *= 2;
                    }
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // resultType -1 makes a late stopRill return early. isStopSeq is set before the insert so
        // wrapping cannot repaint the result. startCheckHeaderDis replaces moveHeaderSpin so the
        // tweens below drive the ring.
        resultType = -1;
        isStopSeq = true;

        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();

        float tensionSpdValue = 1;
        if (isTensionSpdUped)
        {
            tensionSpdValue = 2;
        }

        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 6f * rillDirection, 0, 0.25f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.26f);

        AliceSlotManager.sndPlayer.playSound((byte)AliceSlotSound.ETower_SPIN_STOP);
        // Plays the tension version of the scatter marks and sound on rows with bit 4 as the reel
        // lands.
        showScatter(false, true);

        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.up * rill_ItemYDis / 12f, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration + 0.01f);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 24f, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration + 0.01f);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration + 0.01f);




        yield return new WaitForSeconds(0.1f);


        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(0.16f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration + 0.01f);

        yield return new WaitForSeconds(0.1f);

        isRollEnd = true;
        isThrillBoxShow = false;


    }

    /// <summary>
    /// Asks the manager to show tension marks on this line only for a nonzero lineTensionMark.
    /// </summary>
    void checkTentionObj() {
        if (lineTensionMark > 0) {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }   
    }

    /// <summary>
    /// Adds one to the shared static jackpotCnt for each 11 in resultSymbols; this class only ever
    /// increments it.
    /// </summary>
    void addFindBonusCnt() {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 11) {
                
                AliceSlotRillmanager.jackpotCnt++;
            }
        }
    }

    /// <summary>
    /// After adding this reel's count, acts by reel index. Reel 4 below 5 and reel 3 below 4 hide
    /// the marks; reel 2 with at least 3, or reel 3 and up with at least 4, shows them here and
    /// through the grandparent. For example, reel 4 with a count of 4 hides, while reel 3 with a
    /// count of 4 shows. Reels 0 and 1 do nothing. SendMessage needs a receiver on
    /// myTransform.parent.parent.
    /// </summary>
    void activeCurBonus()
    {
        int lastBonusCnt = AliceSlotRillmanager.jackpotCnt;
        addFindBonusCnt();


        if ((rillLineIndex == 4 && AliceSlotRillmanager.jackpotCnt < 5) || (rillLineIndex == 3 && AliceSlotRillmanager.jackpotCnt < 4))
        {
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else if(rillLineIndex == 2 && AliceSlotRillmanager.jackpotCnt >= 3){
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        } 
        else if (rillLineIndex >= 3 && AliceSlotRillmanager.jackpotCnt >= 4)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
    }

    /// <summary>
    /// Shows the jackpot mark on every row, whatever objMark holds.
    /// </summary>
    public void showAllJackpotMark2()
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
            curSlotSymbol.viewLineIndex = i;
            curSlotSymbol.showJackpot(true, i);
        }
    }

    /// <summary>
    /// Rows whose tensionMark bits overlap p_tensionMark show tension marks, with central symbols
    /// playing their central animation; other rows lose their marks. For example, tensionMark 3
    /// with request 2 gives 2 and shows, while request 4 gives 0 and hides.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                if (curSlotSymbol.isCentralSymbol())
                {
                    curSlotSymbol.showCentralAni(i, true);
                }
                else {
                    curSlotSymbol.showMark(0, i, false, true);
                }
            }
            else {
                curSlotSymbol.hideMark();
            }
        }
    }

   

    /// <summary>
    /// A count of -1 switches counting off; otherwise each result value from 16 to 19 adds one.
    /// </summary>
    void addFindWildCnt()
    {
        if (AliceSlotRillmanager.wildRillStopCnt == -1) {
            return;
        }
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                AliceSlotRillmanager.wildRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Rows with bit 1, 2 or 16 qualify, e.g. mark 18 through bits 2 and 16, while 4 or 8 alone do
    /// not. Non-central symbols also enable their row box and central ones do not, so symbolBoxArr
    /// must already exist from Start.
    /// </summary>
    public void showMark(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (objMark[i] & 16) > 0)
            {
                var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                curSlotSymbol.viewLineIndex = i;
                if (curSlotSymbol.isCentralSymbol())
                {
                    curSlotSymbol.showCentralAni(i, false);
                }
                else {
                    curSlotSymbol.showMark(0, i, p_isLoopAni, false);
                    symbolBoxArr[i].SetActive(true);
                }
                
            }
        }
    }

    /// <summary>
    /// Rows with bit 4 show scatter marks. The tension variant plays the sound once per matching
    /// row and hides that row's box; otherwise the box is shown.
    /// </summary>
    public void showScatter(bool p_isLoopAni = false, bool p_isTension = false)
    {
        
        int scatterMark = 4;
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & scatterMark) > 0)
            {
                var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                curSlotSymbol.viewLineIndex = i;
                curSlotSymbol.showMark(0, i, p_isLoopAni, p_isTension);
                if (p_isTension)
                {
                    AliceSlotManager.sndPlayer.playSound((byte)AliceSlotSound.ETower_THRILL2);
                    symbolBoxArr[i].SetActive(false);
                }
                else
                {
                    symbolBoxArr[i].SetActive(true);
                    
                }
            }
        }
    }

    /// <summary>
    /// Rows with bit 8 show their mark.
    /// </summary>
    public void showBonusMark(bool p_isLoopAni = false) {
        for (int i = 0; i < objMark.Length; i++)
        {

            if ((objMark[i] & 8) > 0)
            {
                var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                curSlotSymbol.viewLineIndex = i;
                curSlotSymbol.showMark(0, i, p_isLoopAni);
            }
        }
    }

    /// <summary>
    /// Any nonzero row gets mark type 1 instead of the usual 0.
    /// </summary>
    public void showStickyMark() {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
                curSlotSymbol.viewLineIndex = i;
                curSlotSymbol.showMark(1, i);
            }
        }
    }


    /// <summary>
    /// Sends showBox to the symbol objects of every marked row, so those objects need a receiver.
    /// </summary>
    public void showBox() {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                rillObjs[toIndex].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// Tests a single row against the p_extra mask and forwards the mask itself, e.g. mark 6 with
    /// extra 4 sends 4, while extra 1 sends nothing. p_index must lie within objMark.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0 )
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index);
            rillObjs[toIndex].SendMessage("showMark", p_extra);
        }
    }

    /// <summary>
    /// Same test as showMarkWithIndex, but sends showMarkScale.
    /// </summary>
    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index);
            rillObjs[toIndex].SendMessage("showMarkScale", p_extra);
        }
    }

    /// <summary>
    /// Plays both emphasis sounds through every row's symbol.
    /// </summary>
    public void playAllSymbolSnd() {
        for (int i = 0; i < objMark.Length; i++)
        {

            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
            curSlotSymbol.playSymbolSound((byte)AliceSlotSound.ETOWER_EMPHASIS_SET_3);
            curSlotSymbol.playSymbolSound((byte)AliceSlotSound.ETOWER_EMPHASIS_SET_4);
        }
    }

    /// <summary>
    /// Swaps in the mark and result arrays by reference without starting anything; the next show
    /// calls read them.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result) {
        objMark = p_objMark;
        resultSymbols = p_result;
    }
    
    /// <summary>
    /// Covers objMark.Length + 2 objects, one past each edge of the window, e.g. header - 3 to
    /// header + 2 for four rows. Only the default -1 also passes symbolBoxArr to setObjActiveInArr.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        int len = objMark.Length + 2;
        for (int i = 0; i < len; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - len / 2 + i)].SendMessage("hideMark", p_symbol);
        }

        if (p_symbol == -1)
        {
            N_Utils.setObjActiveInArr(symbolBoxArr, -1);
        }
    }

    /// <summary>
    /// Covers the same widened span as hideMark.
    /// </summary>
    public void hideMarkExceptWith(int p_symbol = -1) {
        int len = objMark.Length + 2;
        for (int i = 0; i < len; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - len / 2 + i)].SendMessage("hideMarkExceptWith", p_symbol);
        }
    }

    /// <summary>
    /// Covers the same widened span as hideMark.
    /// </summary>
    public void hideWildBoxAniMark() {
        int len = objMark.Length + 2;
        for (int i = 0; i < len; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - len / 2 + i)].SendMessage("hideWildBoxAniMark");
        }
    }

    /// <summary>
    /// Clears every isThrillActive flag and hides the tension box.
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
    /// Resets the per-spin tension flags, draws a new random sprite, zeroes speed until the ramp
    /// starts, clears marks around the old header and arms spinTimer. The timer only falls inside
    /// moveHeaderSpin, which starts after the delay and a 0.2 s wind-up. For example, spinTime 2
    /// and spinDelayTime 0.3 give a timer of 2.3 that starts falling at 0.5 s, so the stop can
    /// begin at about 2.8 s.
    /// </summary>
    public void spinLine()
    {
        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);

        isTensionSndPlay = false;
        isTensionSpdUped = false;

        resetSymbolLineCnt();

        spinSpd = 0;
        hideMark();

        isRollEnd = false;

        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
        isStopSeq = false;
    }

    /// <summary>
    /// Wind-up: the header is tweened up a third of a spacing times rillDirection, 50 units at 150,
    /// while checkHeaderMoveDis carries the ring. The tween is then removed and the ramp and
    /// moveHeaderSpin take over; 0.1 s later the children get hideWildMark.
    /// </summary>
    IEnumerator spinInterval() {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f * rillDirection, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.2f);

        HotweenAnimation.DestoryAnimation(tTweener);
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Each of these two methods stops both name-started drivers before starting its own, so at
    /// most one moves the ring; with both running, every non-header object would move twice per
    /// frame.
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
    /// 심볼의 스페셜 이펙트 생성
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        var eff = (Transform)GameObject.Instantiate(rillMarkEffPre[p_id]);
        return eff;
    }

    /// <summary>
    /// The int Random.Range excludes its maximum, so size 8 draws 0 to 7.
    /// </summary>
    void resetSymbolLineCnt()
    {
        ranSymbol = (byte)UnityEngine.Random.Range(0, symbolNumSize);
        ranCnt = 1;
    }

    /// <summary>
    /// Every object gets its own random sprite, since ranCnt starts at 1. A fresh array means
    /// insertRillObj creates all new objects; objects of an earlier ring stay in the scene, and
    /// clearRill is what destroys them.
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
            myTransform = transform;
        }

        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        int symbolID;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            symbolID = ranSymbol;
            insertRillObj(i, symbolID);
            ranCnt--;
            if (ranCnt == 0)
            {
                resetSymbolLineCnt();
            }
        }

        moveHeaderIndex = 6;
    }

    /// <summary>
    /// Creates the object on first use at spacing * (index - itemBottomCnt), e.g. -450 for index 0
    /// and 450 for index 6 with the defaults, and links it back to this line; later calls only
    /// repaint.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 targetPos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            targetPos = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
            rillObjs[p_index] = (Transform)Transform.Instantiate(rillPreFab);
            rillObjs[p_index].parent = myTransform;
            rillObjs[p_index].name = p_index.ToString();
            rillObjs[p_index].localPosition = targetPos;
            rillObjs[p_index].localScale = Vector3.one;
            rillObjs[p_index].GetComponent<AliceSlotSymbol>().rillLine = this;
        }

        rillObjs[p_index].GetComponent<AliceSlotSymbol>().changeSpr(p_id);

        return rillObjs[p_index];
    }

    /// <summary>
    /// Starts from baseSpd and adds p_increase after each frame; spinSpd keeps the final value, and
    /// two ramps running together both add to it.
    /// </summary>
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        spinSpd = baseSpd;
        int i = 0;
        while (i < p_frame)
        {
            yield return 0;
            spinSpd += p_increase;
            i++;
        }
    }
    /// <summary>
    /// Each frame moves the header down by spinSpd * deltaTime * rillDirection and shifts the
    /// others by the same amount, e.g. 3000 at 60 fps is 50 units, a third of a spacing. Runs until
    /// stopped by name or by StopAllCoroutines.
    /// </summary>
    IEnumerator moveHeaderSpin() {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime * rillDirection;
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);

            yield return 0;
        }
    }
    /// <summary>
    /// Uses the header's own y change since the previous frame, positive when it moved down, which
    /// matches the sign of moveDis in moveHeaderSpin; the first frame yields zero.
    /// </summary>
    IEnumerator checkHeaderMoveDis()
    {
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs(headerMoveDis);
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }

    /// <summary>
    /// The header is skipped because whatever drives it has already moved it; the wrap pass then
    /// follows the direction.
    /// </summary>
    public void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }

        if (rillDirection > 0)
        {
            checkObjBottom();
        }
        else {
            checkObjTop();
        }
    }

    /// <summary>
    /// Walks the ring from the lowest object in index order. An object below -spacing *
    /// itemBottomCnt is placed one spacing above its previous index, e.g. with 30 objects object 0
    /// goes 150 above object 29.
    /// </summary>
    void checkObjBottom()
    {
        int curIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[curIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int attachIndex = curIndex - 1;
                if (attachIndex < 0)
                {
                    attachIndex = rillObjs.Length - 1;
                }
                rillObjs[curIndex].localPosition = Vector3.up * (rillObjs[attachIndex].localPosition.y + rill_ItemYDis);
                var slotSymbol = rillObjs[curIndex].GetComponent<AliceSlotSymbol>();
                // No repaint during the stop, none on odd reels in free spin (their even neighbour
                // paints them), and central symbols are kept in free spin. Even reels in free spin
                // paint the same sprite into the next reel at its bottom + i.
                if (!isStopSeq)
                {
                    if (!(rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && rillLineIndex % 2 == 1))
                    {
                        if (!(rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && slotSymbol.isCentralSymbol()))
                        {
                            insertRillObj(curIndex, ranSymbol);
                            if (rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && rillLineIndex % 2 == 0)
                            {
                                rillManager.rillLines[rillLineIndex + 1].insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, rillManager.rillLines[rillLineIndex + 1].findBottomIndex() + i), ranSymbol);
                            }
                            ranCnt--;
                            if (ranCnt == 0)
                            {
                                resetSymbolLineCnt();
                            }
                        }
                    }
                }

                // Passing a central symbol, repainted or not, forces a new random draw.
                if (slotSymbol.isCentralSymbol())
                {
                    ranCnt = 0;
                    resetSymbolLineCnt();
                }
            }
            curIndex++;
            if (curIndex >= rillObjs.Length)
            {
                curIndex = 0;
            }
        }
    }

    /// <summary>
    /// Mirror of checkObjBottom for upward motion: the limit is spacing * (length - itemBottomCnt),
    /// 4050 with 30 objects and the defaults. A wrapped object attaches one spacing below its next
    /// index, and the next reel is written at its top - i.
    /// </summary>
    void checkObjTop()
    {
        int curTopIndex = findTopIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[curTopIndex].localPosition.y > rill_ItemYDis * (rillObjs.Length -itemBottomCnt))
            {
                int attachIndex = curTopIndex + 1;
                if (attachIndex >= rillObjs.Length)
                {
                    attachIndex = 0;
                }
                rillObjs[curTopIndex].localPosition = Vector3.up * (rillObjs[attachIndex].localPosition.y - rill_ItemYDis);
                var slotSymbol = rillObjs[curTopIndex].GetComponent<AliceSlotSymbol>();
                if (!isStopSeq)
                {
                    if (!(rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && rillLineIndex % 2 == 1))
                    {
                        if (!(rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && slotSymbol.isCentralSymbol()))
                        {
                            insertRillObj(curTopIndex, ranSymbol);
                            if (rillManager.slotManager._espin == AliceSlotManager.eSpin.FreeSpin && rillLineIndex % 2 == 0)
                            {
                                rillManager.rillLines[rillLineIndex + 1].insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, rillManager.rillLines[rillLineIndex + 1].findTopIndex() - i), ranSymbol);
                            }
                            ranCnt--;
                            if (ranCnt == 0)
                            {
                                resetSymbolLineCnt();
                            }
                        }
                    }
                }

                if (slotSymbol.isCentralSymbol())
                {
                    ranCnt = 0;
                    resetSymbolLineCnt();
                }
            }
            curTopIndex--;
            if (curTopIndex < 0)
            {
                curTopIndex = rillObjs.Length - 1;
            }
        }
    }

    /// <summary>
    /// Linear scan for the lowest y; ties keep the smaller index because the comparison is strict.
    /// </summary>
    int findBottomIndex() {
        int curBottomIndex = 0;

        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[curBottomIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                curBottomIndex = i;
            }
        }

        return curBottomIndex;
    }

    /// <summary>
    /// Linear scan for the highest y; ties keep the smaller index.
    /// </summary>
    int findTopIndex()
    {
        int curTopIndex = 0;

        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[curTopIndex].localPosition.y < rillObjs[i].localPosition.y)
            {
                curTopIndex = i;
            }
        }

        return curTopIndex;
    }

    /// <summary>
    /// The array still holds the destroyed objects until initLine builds a new one.
    /// </summary>
    public void clearRill()
    {

        foreach (Transform child in rillObjs)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Takes a raw ring index, not a window row.
    /// </summary>
    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    /// <summary>
    /// Scans the window rows in order, setting depth to the row on each symbol visited, and returns
    /// the first symbol with id 11, or null.
    /// </summary>
    public AliceSlotSymbol getSGDragonBallSymbol() {
        for (int i = 0; i < objMark.Length; i++)
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
            curSlotSymbol.depth = i;
            if (curSlotSymbol.symbolId == 11)
            {
                return curSlotSymbol;
            }
        }

        return null;
    }

    public void changeObjToWild()
    {
        // Spins at spinSpd as it stands, since no ramp is started, then lands on wildSymbolData.
        StartCoroutine(changeObjToWildInterval());
    }

    IEnumerator changeObjToWildInterval()
    {
        thrillBoxLine.SetActive(true);
        hideMark();

        startMoveHeaderSpin();

        yield return new WaitForSeconds(1.25f);
        // wildSymbolData has only three entries, which both branches of insertCurrectSymbol
        // accept. isRollEnd is set at once, while the two settle tweens are still
        // running.
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0, 0.25f, Holoville.HOTween.EaseType.Linear);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        isRollEnd = true;
    }

    /// <summary>
    /// Shows mark type 0 on every window row, whatever objMark holds.
    /// </summary>
    public void showAllSymbolAni() {
        for (int i = 0; i < objMark.Length; i++)
        {
            var toIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            var curSlotSymbol = rillObjs[toIndex].GetComponent<AliceSlotSymbol>();
            curSlotSymbol.viewLineIndex = i;
            curSlotSymbol.showMark(0, i);
        }
    }
}
