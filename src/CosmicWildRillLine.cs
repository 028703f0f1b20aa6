/*
 * Runs one slot reel: a ring of symbol Transforms (rillObjs) that scroll down, wrap from the
 * bottom back to the top, and stop on results from the reel manager. spinLine kicks the reel up
 * and speeds it up, then moveHeaderSpin moves one header symbol and drags every other symbol by
 * the same amount. setResult or setFakeThrillResult queues a stop, which waits out spinTimer and
 * thrillTime, writes the result around the header, and tweens the header into place while
 * checkHeaderMoveDis makes the rest follow. After stopping, the reel updates static counters on
 * CosmicWildRillManager and sends messages to its grandparent, while the GameObject named
 * "rillLine3" acts as the bonus wild reel. initLine must run before any spin or stop.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;

public class CosmicWildRillLine : MonoBehaviour
{
    /// <summary>
    /// Mark flags, one per visible row. Its length sets how many slots around the header count as
    /// the visible window, and the row offsets used below depend on it.
    /// </summary>
    byte[] objMark = new byte[4];
    public byte[] resultSymbols = new byte[3];
    /// <summary>
    /// Symbols shown at the first, fake stop of a thrill sequence before the real result replaces
    /// them.
    /// </summary>
    byte[] fakeResultSymbols = new byte[4];

    Transform myTransform;
    public int rillLineIndex;
    public float thrillTime;
    /// <summary>
    /// Set false by spinLine, and set true again only at the end of a stop sequence.
    /// </summary>
    public bool isRollEnd = true;
    /// <summary>
    /// 0 means a real result is pending, 1 a fake thrill result, and -1 that the symbols are
    /// already written; stopRill ignores calls once it is -1.
    /// </summary>
    int resultType;
    bool isHasBonus;
    public GameObject thrillBoxLine;
    public bool isThrillBoxShow;
    bool isTensionSndPlay;
    public float spinDelayTime;
    /// <summary>
    /// Set to spinTime + spinDelayTime by spinLine and lowered each frame only inside
    /// moveHeaderSpin; the stop coroutines wait until it reaches 0 or below.
    /// </summary>
    public float spinTimer;
    public Transform[] rillMarkEffPre;

    public Transform rillPreFab;
    public Transform rillPreFabJackPot;
    public float spinTime = 0.5f;
    /// <summary>
    /// Vertical spacing between neighbouring slots; the tween offsets below are fractions of it.
    /// </summary>
    public float rill_ItemYDis = 150f;
    /// <summary>
    /// Slots below -rill_ItemYDis * itemBottomCnt wrap to the top; with 150 and 3 that happens
    /// below y = -450.
    /// </summary>
    public int itemBottomCnt = 3;
    /// <summary>
    /// Per-frame speed step. spinInterval uses 5x this for spdUpframe/5 frames, which with the
    /// defaults adds 250 for 12 frames, 3000 above baseSpd.
    /// </summary>
    public float spdIncrease = 50f;
    public int spdUpframe = 60;
    public float baseSpd;
    public bool[] isThrillActive = new bool[3];

    Transform[] rillObjs;

    public CosmicWildRillManager rillManager;

    /// <summary>
    /// The fake stop uses slots 0–3 and the real stop slots 4–5; stopRill kills every stored tween.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[10];
    /// <summary>
    /// The slot moved directly, by speed or by tween; every other slot copies its vertical
    /// displacement.
    /// </summary>
    int moveHeaderIndex;

    public int rillSize;
    float stopDuration = 0.5f;
    float stopUpDuration = 0.07f;

    /// <summary>
    /// Jackpot overlay created by InsJackPotAni; DeleteJackPotAni destroys it.
    /// </summary>
    GameObject goJackpotSymbol;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
    //0 : 일반심볼 / 1 : wild심볼

    public float spinSpd;

    /// <summary>
    /// Chosen in Awake from the GameObject name; it changes the symbol range, sounds, thrill box
    /// and end-of-stop behaviour.
    /// </summary>
    bool isBonusWildReelLine;

    public CosmicWildReelLightAni ReelLightAni;

    // Use this for initialization
    void Awake()
    {
        // Runs before initLine can be called, so initLine already knows which symbol range to use.
        CheckWildReelLine();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 멈추기
    /// </summary>
    public void stopRill()
    {
        // A value of -1 means the result is already on screen, so stopping again would do nothing
        // useful.
        if (resultType == -1)
        {
            return;
        }

        // Zeroing both timers makes HeaderMoveCheckRollTime skip its waits and stop at once.
        spinTimer = 0;
        thrillTime = 0;

        // This also ends moveHeaderSpin, increaseRollSpd and any running fake sequence, so the
        // reel freezes where it is before the stop starts.
        StopAllCoroutines();
        for (int i = 0; i < rillTweeners.Length; ++i)
        {
            if (rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
        // Always runs the real-result stop on resultSymbols, even if a fake thrill stop was
        // queued.
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
    {
        isHasBonus = false;
        // Any value of 21 in the result sets isHasBonus.
        for (int i = 0; i < p_result.Length; ++i)
        {
            if (p_result[i] == 21)
            {
                isHasBonus = true;
            }
        }
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        // The stop coroutine waits for spinTimer and thrillTime, so the reel stops only after the
        // spin and thrill time have passed.
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        // If the target symbol already appears, the fake stop shows the real result unchanged.
        bool isSameHas = false;
        for (int i = 0; i < p_result.Length; ++i)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isSameHas = true;
                break;
            }
        }
        if (isSameHas)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            fakeResultSymbols = new byte[p_result.Length];
            for (int i = 0; i < p_result.Length; ++i)
            {
                // Random.Range with ints excludes the maximum, so each fake value is 1 to 9.
                fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, 10);
            }

            // The index is drawn from 0 up to Length-2; for three symbols that is 0 or 1.
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }
        StartCoroutine(setFakeThrillResultInterval());
    }


    /// <summary>
    /// 그림맞추기 위한 인터벌
    /// </summary>
    IEnumerator setFakeThrillResultInterval()
    {
        // Same waiting as the real stop; only the last 1.2s of thrill time shows the thrill box.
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
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        Debug.Log("setFakeThrillResultInterval 1");
        resultType = -1;
        // First, fake stop: the header slides down a third of the spacing over 1.5s, then is
        // tweened back toward zero and cut off after 1.7s.
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        rillTweeners[0] = rillObjs[moveHeaderIndex].MoveTo(Vector3.down * rill_ItemYDis / 3, 0, 1.5f, EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        rillTweeners[1] = rillObjs[moveHeaderIndex].MoveTo(Vector3.zero, 0f, 2f, EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        Debug.Log("setFakeThrillResultInterval 2");
        // The reel speeds up again at ten times the step for a tenth of the frames: with the
        // defaults that is 500 per frame for 6 frames, followed by 1s of spinning.
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));

        startMoveHeaderSpin();
        yield return new WaitForSeconds(1f);
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Second stop on the real symbols: a dip of a quarter spacing, 0.61s of waiting in all,
        // then a snap back to zero in stopUpDuration.
        rillTweeners[2] = rillObjs[moveHeaderIndex].MoveTo(Vector3.down * rill_ItemYDis / 4, 0, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f + 0.31f);
        rillTweeners[3] = rillObjs[moveHeaderIndex].MoveTo(Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        Debug.Log("setFakeThrillResultInterval 3");
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine != null)
        {
            if (!isBonusWildReelLine)
                thrillBoxLine.SetActive(false);
        }
        // Only this path updates the jackpot and wild counters after the reel settles.
        isRollEnd = true;
        activeCurBonus();
        activeCurWild();
    }

    /// <summary>
    /// 기대감을 위한 박스 애니메이션
    /// </summary>
    public void showThrillBox()
    {
        // Returns early if the box is already showing.
        if (thrillBoxLine.activeSelf)
        {
            return;
        }
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// 현재 라인 결과 적용
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {
        // The header becomes the slot ten positions after the current bottom, passed through
        // N_Utils.makeArrIndex with the ring length.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        int curId = rillObjs[moveHeaderIndex].GetComponent<CosmicWildSymbol>().symbolId;
        // initLine fills even slots with id -1 (blank), and a result value of 0 becomes id -1
        // below. If p_symbol[2], which lands on the header when there are four entries, is
        // blank-or-not differently from the header, the header moves one slot so the pattern lines
        // up.
        if ((curId == -1 && p_symbol[2] != 0) || (curId != -1 && p_symbol[2] == 0))
        {
            moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex + 1);
        }
        for (int i = 0; i < p_symbol.Length; ++i)
        {
            // For four symbols and header 12, slots 10, 11, 12 and 13 receive entries 0–3 before
            // the index helper is applied.
            var tTransForm = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i);

            var tSymbol = tTransForm.GetComponent<CosmicWildSymbol>();
            if (tSymbol != null)
            {
                tSymbol.viewLineIndex = i;
            }
        }

        InsJackPotAni();
    }

    void InsJackPotAni()
    {
        // Only on the bonus reel when the manager reports a jackpot count of 3. With four marks,
        // the row offset +2 is the header itself, and the overlay sits slightly in front at z
        // -0.01.
        if (rillManager.GetJackPotCnt == 3 && isBonusWildReelLine)
        {
            goJackpotSymbol = Instantiate(rillPreFabJackPot).gameObject;
            goJackpotSymbol.transform.parent = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].transform;
            goJackpotSymbol.transform.localPosition = new Vector3(0, 0, -0.01f);
            goJackpotSymbol.transform.localScale = Vector3.one;
            CosmicWildSlotManager.sndPlayer.playSound(9);
        }
    }
    /// <summary>
    /// 헤더 이동시 루아틴중지, 박스위치까지 도착시 스핀랜덤 중지후 루아틴 다시 시작
    /// </summary>
    /// <returns>The header move check spin.</returns>
    IEnumerator HeaderMoveCheckRollTime()
    {
        // Blur is on for the whole stop and is turned off only after the settle bounce.
        BlurEffect(true);
        while (spinTimer > 0)
        {
            yield return 0;
        }
        // Thrill time above 1.2s passes quietly; the remaining 1.2s starts the tension sound and
        // light once, guarded by isTensionSndPlay, which spinLine resets.
        while (thrillTime > 1.2f) //스핀시간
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
                    CosmicWildSlotManager.sndPlayer.playSound(7);
                    ReelLightAni.StartLightAni(1);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        resultType = -1;
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();

        // After writing the result, the header overshoots down by a tenth of the spacing over
        // 0.25s.
        rillTweeners[4] = rillObjs[moveHeaderIndex].MoveTo(Vector3.down * rill_ItemYDis / 10, 0f, 0.25f, EaseType.Linear);

        if (!isBonusWildReelLine)
            WildSoundPlay();
        else
            CosmicWildSlotManager.sndPlayer.playSound(17);

        yield return new WaitForSeconds(0.25f + 0.01f);

        // On regular reels other than index 2, a non-zero tension entry for this reel shows the
        // wild result mark with magnification 1.
        if (rillLineIndex != 2 && !isBonusWildReelLine)
        {
            if (rillManager.arrTensionSymbol[rillLineIndex] != 0)
            {
                showWildReelResultMark(1, string.Empty);
            }
        }

        // The tween to zero and an upward bounce of an eighth spacing start together; the bounce
        // and the return are not stored, so stopRill cannot kill them.
        rillTweeners[5] = rillObjs[moveHeaderIndex].MoveTo(Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
        rillObjs[moveHeaderIndex].MoveTo(Vector3.up * rill_ItemYDis / 8, 0f, 0.07f, EaseType.Linear);
        yield return new WaitForSeconds(0.07f);
        rillObjs[moveHeaderIndex].MoveTo(Vector3.zero, 0f, 0.07f, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        BlurEffect(false);
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine != null)
        {
            ReelLightAni.EndLightAni();
        }
        isRollEnd = true;

        // On the bonus reel, the manager's wild result animation runs unless the jackpot count is
        // exactly 3, the case in which InsJackPotAni has already added the overlay.
        if (isBonusWildReelLine)
        {
            if (rillManager.GetJackPotCnt != 3)
            {
                rillManager.SetWildResultAni();
            }
        }
    }

    //문양사용시 1개당 bonus 사용 카운트 증가
    void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; ++i)
        {
            // jackpotCnt is static and shared by all reels, so it adds up as reels stop in turn.
            if (resultSymbols[i] == 11)
            {
                CosmicWildRillManager.jackpotCnt++;
            }
        }
    }
    void activeCurBonus()
    {
        addFindBonusCnt();

        // Example: with jackpotCnt 4 on reel 4, the first test matches (4 < 5) and the marks are
        // hidden. Reel 3 needs at least 4 and reel 2 at least 3 to light all jackpot symbols.
        if ((rillLineIndex == 4 && CosmicWildRillManager.jackpotCnt < 5) || (rillLineIndex == 3 && CosmicWildRillManager.jackpotCnt < 4))
        {
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else if (rillLineIndex == 2 && CosmicWildRillManager.jackpotCnt >= 3)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
        else if (rillLineIndex >= 3 && CosmicWildRillManager.jackpotCnt >= 4)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }

    }

    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; ++i)
        {
            // Walks the visible window: row i is the slot i - objMark.Length/2 away from the
            // header.
            var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<CosmicWildSymbol>();
            tCatMark.viewLineIndex = i;
            tCatMark.showJackpot(true, i);
        }
    }
    //문양사용시 1개당 wild 사용 카운트 증가
    void addFindWildCnt()
    {
        // -1 turns counting off; only values 16 to 19 inclusive are counted.
        if (CosmicWildRillManager.wildRillStopCnt == -1)
        {
            return;
        }
        for (int i = 0; i < resultSymbols.Length; ++i)
        {
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                CosmicWildRillManager.wildRillStopCnt++;
            }
        }
    }

    void activeCurWild()
    {
        addFindWildCnt();
        // Reel 3 hides the dragon wild marks below 8; reel 1 at 4 or more, or reel 3 at 8 or more,
        // shows them on this reel.
        if (rillLineIndex == 3 && CosmicWildRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == 1 && CosmicWildRillManager.wildRillStopCnt >= 4)
            {
                showAllDragonWildMark2();
            }
            if (rillLineIndex == 3 && CosmicWildRillManager.wildRillStopCnt >= 8)
            {
                showAllDragonWildMark2();
            }
        }
    }

    public void showAllDragonWildMark2()
    {

        for (int i = 0; i < objMark.Length; ++i)
        {
            var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<CosmicWildSymbol>();
            tCatMark.viewLineIndex = i;
            tCatMark.showCentralAni(i, true);
        }

    }

    /// <summary>
    /// 비칠 표시 보여주기
    /// </summary>
    public void showMark(bool p_isLoopAni = false)
    {
        // With four marks, the row offset +2 is the header slot.
        var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<CosmicWildSymbol>();
        tCatMark.viewLineIndex = 1;
        tCatMark.showMark(0, 1, p_isLoopAni, false);
    }

    public void showStickyMark()
    {

        for (int i = 0; i < objMark.Length; ++i)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<CosmicWildSymbol>();
                tCatMark.viewLineIndex = i;
                tCatMark.showMark(1, i, false, false);
            }
        }
    }

    public void showAllTOTMark()
    {

        for (int i = 0; i < objMark.Length; ++i)
        {
            // Only marks with bit value 8 set get the TOTSymbol mark.
            if ((objMark[i] & 8) > 0)
            {
                var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>();
                tCatMark.viewLineIndex = i;
                tCatMark.showMark(0, i, false);
            }
        }

    }
    //모든 보너스 심볼 에니메이션
    public void showAllBonusMark(bool p_isScale)
    {
        for (int i = 0; i < objMark.Length; ++i)
        {
            // Only assigns the row index to symbols whose mark has bit value 8 set.
            if ((objMark[i] & 8) > 0)
            {
                var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<CosmicWildSymbol>();
                tCatMark.viewLineIndex = i;
            }
        }
    }

    /// <summary>
    /// 박스 표시 보여주기
    /// </summary>
    public void showBox()
    {
        for (int i = 0; i < objMark.Length; ++i)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// 인덱스별 비침표시 보여주기
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {

        Debug.Log("showMarkWithIndex mark " + objMark[p_index] +
                  " markvalue " + (objMark[p_index] & p_extra));
        // p_extra works as a bit mask: a mark of 9 with p_extra 8 gives 8 and shows the mark,
        // while 9 with 2 gives 0 and skips it.
        if ((objMark[p_index] & p_extra) > 0)
        {
            var tTransForm = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)];
            tTransForm.SendMessage("showMark", p_extra);
        }
    }
    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {

        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] +
                  " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            var tTransForm = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)];
            tTransForm.SendMessage("showMarkScale", p_extra);
        }
    }


    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; ++i)
        {
            var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<CosmicWildSymbol>();
            tCatMark.playSymbolSound(9);
            tCatMark.playSymbolSound(10);
        }
    }

    //릴 결과 비침 마크 
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;

        resultSymbols = p_result;
    }

    /// <summary>
    /// 숨기기
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        // Covers one extra slot on each side of the window; for four marks that is six slots, from
        // header-3 to header+2.
        int size = objMark.Length + 2;
        for (int i = 0; i < size; ++i)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - size / 2 + i)].SendMessage("hideMark", p_symbol);
        }
    }

    public void hideWildBoxAniMark()
    {
        int size = objMark.Length + 2;
        for (int i = 0; i < size; ++i)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - size / 2 + i)].SendMessage("hideWildBoxAniMark");
        }
    }


    public void hideThrillBox()
    {
        for (int i = 0; i < isThrillActive.Length; ++i)
        {
            isThrillActive[i] = false;
        }
        thrillBoxLine.SetActive(false);
    }

    /// <summary>
    /// 회전시작
    /// </summary>
    public void spinLine()
    {
        // The bonus reel keeps its thrill box across spins.
        if (thrillBoxLine != null)
        {
            if (!isBonusWildReelLine)
                thrillBoxLine.SetActive(false);
        }

        isTensionSndPlay = false;
        spinSpd = 0;
        hideMark(-1);
        isRollEnd = false;
        // For example, spinTime 0.5 with a delay of 0.2 counts down from 0.7s.
        spinTimer = spinTime + spinDelayTime;

        StartCoroutine(spinInterval());
    }

    IEnumerator spinInterval()
    {
        // After the delay, the header kicks up a third of the spacing over 0.2s while
        // checkHeaderMoveDis drags the rest, then the reel speeds up and spins.
        yield return new WaitForSeconds(spinDelayTime);
        //이동거리 체크시작
        startCheckHeaderDis();

        var tTweener = rillObjs[moveHeaderIndex].MoveTo(rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);

        StartCoroutine(increaseRollSpd(spdIncrease * 5, spdUpframe / 5));

        //이동거리체크후 스핀시작
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
    }

    const string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    const string MOVE_HEADER_SPIN = "moveHeaderSpin";
    const string INCREASE_SPD = "increaseRollSpd";

    /// <summary>
    /// 헤더 이동
    /// </summary>
    public void startMoveHeaderSpin()
    {
        // Both movement coroutines shift the other slots, so only one may run at a time; they are
        // started by name so StopCoroutine(string) can stop them.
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
    /// 비칠표시애니메이션 생성
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }

    /// <summary>
    /// 릴 그림 초기화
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

        int randSybol;
        if (!isBonusWildReelLine)
        {
            for (int i = 0; i < rillObjs.Length; ++i)
            {
                // Even slots are blank (-1). Regular reels draw ids from 0 to symbolNumSize-1,
                // while the bonus reel draws from 11 to 13.
                if (i % 2 == 0)
                    randSybol = -1;
                else
                    randSybol = UnityEngine.Random.Range(0, symbolNumSize);

                insertRillObj(i, randSybol);
            }
        }
        //보너스릴
        else
        {
            for (int i = 0; i < rillObjs.Length; ++i)
            {
                if (i % 2 == 0)
                    randSybol = -1;
                else
                    randSybol = UnityEngine.Random.Range(11, 14);//11~13
                insertRillObj(i, randSybol);
            }
        }

        // Starts with the first slot as the header.
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// 심볼인서트
    /// </summary>
    /// <returns>The rillobj.</returns>
    /// <param name="p_index">인덱스.</param>
    /// <param name="p_id">아이디 0부터 시작.</param>
    /// <param name="p_viewLine">해당되는 라인.</param>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 pos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            // A new slot is placed by its index: slot 0 at -450 and slot 3 at 0 with the defaults.
            pos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else
        {
            // A replaced slot keeps its old position, so the ring's spacing is kept while symbols
            // change.
            pos = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }

        rillObjs[p_index] = Instantiate(rillPreFab) as Transform;
        rillObjs[p_index].SetParent(myTransform);
        rillObjs[p_index].name = "" + p_index;
        rillObjs[p_index].localPosition = pos;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<CosmicWildSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<CosmicWildSymbol>().changeSpr(p_id);
        return rillObjs[p_index];
    }

    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        // Speed restarts at baseSpd and grows once per frame, then stays constant when the loop
        // ends.
        spinSpd = baseSpd;
        for (int i = 0; i < p_frame; ++i)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }

    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            //헤더 오브젝트 움직이기
            float moveDis = spinSpd * Time.deltaTime;

            // The header moves by speed × frame time, and moveRillObjs shifts every other slot by
            // the same distance.
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;

            moveRillObjs(moveDis);

            yield return 0;
        }

    }

    IEnumerator checkHeaderMoveDis()
    {
        // Measures how far tweens moved the header since the last frame and applies the same
        // change to the other slots.
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs(headerMoveDis);

            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }

    void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length; ++i)
        {
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }
        //가장 낮은 곳 찾기
        checkObjBottom();
    }

    void checkObjBottom()
    {
        int bottomIndex = findBottomIndex();

        for (int i = 0; i < rillObjs.Length; ++i)
        {
            // The walk starts at the lowest slot. A slot below the limit goes one spacing above
            // its predecessor in index order, which wraps from 0 to the last index, so the order
            // of the ring is kept.
            if (rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int topIndex = bottomIndex - 1;
                if (topIndex < 0)
                {
                    topIndex = rillObjs.Length - 1;
                }
                rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[topIndex].localPosition.y + rill_ItemYDis);
            }

            bottomIndex++;
            if (bottomIndex >= rillObjs.Length)
            {
                bottomIndex = 0;
            }

        }
    }

    /// <summary>
    /// 제일 아래 본체 찾기
    /// </summary>
    int findBottomIndex()
    {
        int fixedIndex = 0;

        for (int i = 1; i < rillObjs.Length; ++i)
        {
            // On a tie, the lower index is kept.
            if (rillObjs[fixedIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                fixedIndex = i;
            }
        }

        return fixedIndex;
    }

    /// <summary>
    /// 릴 삭제
    /// </summary>
    public void clearRill()
    {
        foreach (var tTransform in rillObjs)
        {
            // The array still holds the destroyed references afterwards; initLine builds a new
            // one.
            Destroy(tTransform.gameObject);
        }
    }

    /// <summary>
    /// 릴 그림 가져오기
    /// </summary>
    /// <returns>The rill object.</returns>
    /// <param name="p_index">인덱스</param>
    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }


    //=================================================================================
    // showWildMark
    //=================================================================================	
    public void showWildReelResultMark(int _nWildMagnification, string _strToTalAniName)
    {
        var tCatMark = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<CosmicWildSymbol>();
        tCatMark.viewLineIndex = 1;
        tCatMark.Magnification = _nWildMagnification;
        // Passed on to the symbol, which uses it with the magnification for its result animation.
        tCatMark.strTotalWinName = _strToTalAniName; //"_100_10x10x"
        tCatMark.showMark(0, 1, false, true);
    }

    void CheckWildReelLine()
    {
        // The bonus role depends only on this exact object name.
        if (gameObject.name == "rillLine3")
        {
            isBonusWildReelLine = true;
            ReelLightAni.isWildReel = true;
        }
        else
        {
            isBonusWildReelLine = false;
        }
    }

    public void SetResultAni()
    {
        // Targets the header slot, which with four marks sits at offset +2.
        rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponentInChildren<CosmicWildResultAni>().LoopLightAniCheck();
    }

    /// <summary>
    /// Uses DontRequireReceiver, so symbols without a SetBlur or EndBlur handler are skipped
    /// without an error.
    /// </summary>
    public void BlurEffect(bool _isOn)
    {
        if (_isOn)
        {
            for (int i = 0; i < rillObjs.Length; i++)
            {
                rillObjs[i].SendMessage("SetBlur", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            for (int i = 0; i < rillObjs.Length; i++)
            {
                rillObjs[i].SendMessage("EndBlur", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void WildSoundPlay()
    {
        if (rillManager.arrTensionSymbol[rillLineIndex] != 0)
        {
            // Counts the non-zero tension entries from reel 0 up to this reel. For entries 1, 0, 1
            // on reel 2 the count is 2, so sound 2 plays; a count of 4 or more plays none of these
            // sounds.
            int soundCount = 0;
            for (int i = 0; i < rillLineIndex + 1; ++i)
            {
                if (rillManager.arrTensionSymbol[i] == 0 && i == rillLineIndex)
                {
                    soundCount++;
                    break;
                }
                else
                {
                    if (rillManager.arrTensionSymbol[i] == 0)
                        continue;
                    else
                        soundCount++;
                }
            }
            if (soundCount == 1)
                CosmicWildSlotManager.sndPlayer.playSound(1);
            else if (soundCount == 2)
                CosmicWildSlotManager.sndPlayer.playSound(2);
            else if (soundCount == 3)
                CosmicWildSlotManager.sndPlayer.playSound(3);
        }
        else
        {
            CosmicWildSlotManager.sndPlayer.playSound(17);
        }
    }

    public void DeleteJackPotAni()
    {
        // Safe to call when no overlay exists.
        if (goJackpotSymbol != null)
        {
            Destroy(goJackpotSymbol);
        }
    }

}
