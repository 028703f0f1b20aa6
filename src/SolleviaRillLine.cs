/*
 * Drives one vertical reel of a slot machine. A ring of symbol objects is spaced rill_ItemYDis
 * apart and scrolls downward, and any object that drops below the bottom limit is placed above the
 * object before it in the array. All motion comes from one header object. Either moveHeaderSpin
 * pushes it each frame, or a tween moves it while checkHeaderMoveDis copies its per-frame
 * displacement to every other object; the two coroutines are swapped by name so only one runs.
 * spinLine winds the reel up and spins it until spinTimer runs out. setResult or stopRill starts
 * HeaderMoveCheckRollTime, which waits out the timer and any tension time, writes the result
 * symbols around the header and plays the bounce stop. objMark, tensionMark and resultSymbols
 * describe the rows around the header, and the mark, sound and wild-transformation methods read
 * them after the reel stops.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;

public class SolleviaRillLine : MonoBehaviour
{
    /// <summary>
    /// Cached transform, assigned in initLine. It is the parent of every reel object, and its
    /// grandparent receives the SendMessage calls in activeCurBonus and activeCurWild.
    /// </summary>
    Transform myTransform;

    /// <summary>
    /// Position of this reel. Many methods branch on specific values from 0 to 4, so the numbering
    /// must match the reel order the manager expects.
    /// </summary>
    public int rillLineIndex;
    SolleviaSlotManager slotManager;
    SolleviaSlotObjManager objManager;

    [SerializeField]
    private Spine.Unity.SkeletonAnimation ska3WildAni;

    /// <summary>
    /// These strings must equal the coroutine method names exactly. Unity's StopCoroutine(string)
    /// only stops coroutines that were started with the same string, which is why
    /// startMoveHeaderSpin and startCheckHeaderDis always start them by name.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    /// <summary>
    /// Extra seconds the reel keeps spinning after spinTimer reaches zero. Only the final 1.5
    /// seconds show the tension box and play its sound.
    /// </summary>
    public float thrillTime = 0;

    bool isHasBonus = false;
    /// <summary>
    /// Per-row bit flags. showAllTensionMark ANDs them with the tension code it is given, and
    /// setResult replaces the array by reference.
    /// </summary>
    byte[] tensionMark = new byte[4];
    /// <summary>
    /// Per-row ME_SL89_MARK bit flags that select which visible rows get marks. Its Length also
    /// sets how many rows around the header most mark methods visit.
    /// </summary>
    byte[] objMark = new byte[4];
    /// <summary>
    /// Result symbol ids are one higher than the sprite ids: insertCurrectSymbol subtracts one
    /// before calling changeSpr.
    /// </summary>
    public byte[] resultSymbols = new byte[3];
    /// <summary>
    /// Bit flags for the whole reel. Bit 4 asks for extra scatter sprites during the spin, and bit
    /// 8 asks for extra wild sprites plus the camera sway while the thrill box is shown.
    /// </summary>
    byte lineTensionMark = 0;

    byte[] fakeResultSymbols = new byte[4];

    public GameObject thrillBoxLine = null;
    public bool isThrillBoxShow = false;


    bool isTensionSndPlay = false;

    /// <summary>
    /// -1 means no result is pending. setResult sets it to 0, and the stop sequence sets it back to
    /// -1 once it commits to the result, so stopRill only acts in between.
    /// </summary>
    int resultType = -1;
    /// <summary>
    /// Slots 4 and 5 hold the two stop tweens and slot 0 holds the FakeRillMove tween. stopRill
    /// destroys every non-null slot before restarting the stop.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[10];

    public float spinDelayTime = 0;
    float stopDuration = 0.5f;
    float stopUpDuration = 0.07f;

    /// <summary>
    /// Counts down only inside moveHeaderSpin, so the delay and wind-up before the reel starts
    /// moving do not consume it.
    /// </summary>
    public float spinTimer = 0;
    /// <summary>
    /// Cleared by spinLine and set again at the end of the stop sequence or of
    /// changeObjToWildInterval.
    /// </summary>
    public bool isRollEnd = true;

    public bool[] isThrillActive = new bool[3] { false, false, false };

    public Transform[] rillMarkEffPre;
    public float spinTime = 2;
    public Transform rillPreFab;
    public Transform[] symbolMarkEffPre;
    public float baseSpd = 35;
    /// <summary>
    /// Vertical distance between neighbouring symbols. One third of it is the size of the wind-up
    /// lift and the stop overshoot.
    /// </summary>
    public float rill_ItemYDis = 150;
    /// <summary>
    /// Objects whose y falls below -rill_ItemYDis * itemBottomCnt are recycled to the top. For
    /// example, 150 * 3 gives a limit of -450.
    /// </summary>
    public int itemBottomCnt = 3;

    public float spdIncrease = 50;
    public int spdUpframe = 60;

    /// <summary>
    /// Ring of symbol transforms. The header plus its neighbours at offsets -objMark.Length/2
    /// onward are the visible rows.
    /// </summary>
    private Transform[] rillObjs;

    public SolleviaRillManager rillManager;

    public int rillSize;

    public float spinSpd = 0;
    /// <summary>
    /// Index of the object that drives the reel's motion. insertCurrectSymbol moves it ten places
    /// above the current bottom object before each stop.
    /// </summary>
    int moveHeaderIndex = -1;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    public SolleviaSymbol[] arrShowDummyWildSolleviaSymbol = new SolleviaSymbol[3] { null, null, null };

    public bool isWildTensionShaking = false;

    /// <summary>
    /// Symbols written onto the reel for the one-line wild transformation. The three-line branch
    /// overwrites all three entries with random symbols around a middle WILD.
    /// </summary>
    byte[] wildSymbolData = new byte[3] { (byte)SolleviaRillManager.SYMBOL_RILL.WILD_DRAGON, (byte)SolleviaRillManager.SYMBOL_RILL.WILD, (byte)SolleviaRillManager.SYMBOL_RILL.WILD_TIGER }; //드레곤, 본문자, 타이거

    /// <summary>
    /// Holds the camera tweens of the current shake step so the tween objects stay referenced while
    /// they run.
    /// </summary>
    Tweener[] arrTweCameraForWild = new Tweener[16];

    /// <summary>
    /// While true, checkObjBottom may swap recycled objects to scatter or wild sprites until the
    /// counts chosen in CheckImportantSymbol are reached. The stop sequence clears it.
    /// </summary>
    public bool isImportatnSymbolChange = false;
    /// <summary>
    /// Parallel arrays: index 0 tracks SCATTER with tension bit 4, and index 1 tracks WILD with
    /// tension bit 8.
    /// </summary>
    int[] arrNImportantSymbolID = new int[2] { (int)SolleviaRillManager.SYMBOL_RILL.SCATTER, (int)SolleviaRillManager.SYMBOL_RILL.WILD };

    int[] arrNTensionLineCode = new int[2] { 0, 0 };
    /// <summary>
    /// Number of each important sprite currently on the reel, plus those added during the spin.
    /// </summary>
    int[] arrNImportantSymbolCnt = new int[2] { 0, 0 };
    /// <summary>
    /// Target count for each important sprite: 2 or 3 if its tension bit is set, otherwise 0, which
    /// disables swapping for that symbol.
    /// </summary>
    int[] arrNNeedViewImportantSymbolCnt = new int[2] { 0, 0 };

    // Use this for initialization
    void Start()
    {
        // Looked up once by type. Several methods need slotManager's spin mode and stop button, so
        // Start must run before them.
        slotManager = FindObjectOfType<SolleviaSlotManager>();
        objManager = FindObjectOfType<SolleviaSlotObjManager>();

        if (ska3WildAni != null)
        {
            // The three-reel wild animation starts hidden.
            ska3WildAni.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void stopRill()
    {
        // Without a pending result there is nothing to stop toward. This also blocks a second stop
        // once the sequence has committed.
        if (resultType == -1) return;
        // Zeroing both timers makes the restarted HeaderMoveCheckRollTime skip its spin wait and
        // the whole tension phase, so the reel lands at once.
        spinTimer = 0;
        thrillTime = 0;
        // Stops the spin and header-check coroutines as well as any stop sequence already running,
        // so only the new sequence below moves the reel.
        StopAllCoroutines();
        for (int i = 0; i < rillTweeners.Length; i++)
        {
            if (rillTweeners[i] != null) { HotweenAnimation.DestoryAnimation(rillTweeners[i]); }
            rillTweeners[i] = null;
        }

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Stores the result and marks, then starts the stop sequence unless this reel is held for a
    /// respin. The arrays are kept by reference, not copied.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        lineTensionMark = p_lineTensionMark;
        resultType = 0;

        objMark = p_objMark;
        tensionMark = p_tensionMark;

        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        // During a one-line respin, reel 2 is not stopped here.
        if (slotManager._espin == SolleviaSlotManager.eSpin.ReSpin && rillLineIndex == 2 && rillManager.ReSpinType == ME_SL89_RESPIN_TYPE.ONE_LINE)
        {
            return;
        }

        // During a three-line respin, reels 1 to 3 are not stopped here, so their isRollEnd stays
        // false until something else finishes them.
        if (slotManager._espin == SolleviaSlotManager.eSpin.ReSpin && rillManager.ReSpinType == ME_SL89_RESPIN_TYPE.THREE_LINE)
        {
            if (rillLineIndex == 1 || rillLineIndex == 2 || rillLineIndex == 3)
            {
                return;
            }
        }

        if (lineTensionMark > 0 )
        {
            // Must run before the stop sequence begins. It seeds the counts that checkObjBottom
            // uses to add scatter and wild sprites while the reel keeps spinning.
            CheckImportantSymbol();
        }

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    public void showThrillBox()
    {
        if (thrillBoxLine.activeSelf) return;
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Writes the result sprites centred on a new header chosen ten objects above the bottom, where
    /// they are still off screen, so they scroll into view as the reel stops. With three symbols
    /// they land at header-1, header and header+1, because 3/2 is 1.
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {

        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            // Result ids are one-based, so one is subtracted to get the sprite id.
            Transform tTran = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1, i);

            SolleviaSymbol tTargetSymbol = tTran.GetComponent<SolleviaSymbol>();
        }

        if (rillManager.isUseFakeRill)
        {
            // With the fake reel, one extra object near the result gets a random sprite from 0 to
            // 7. The fake stop shifts the reel by a full row, so that object becomes visible.
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + rillObjs.Length - 1)].GetComponent<SolleviaSymbol>().changeSpr(UnityEngine.Random.Range(0, 8));
        }
    }

    /// <summary>
    /// Stop sequence: wait for the spin, run the tension phase, insert the result, then bounce the
    /// header to rest. Every other object follows because checkHeaderMoveDis is restarted first.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {

        // moveHeaderSpin decrements spinTimer, so this wait ends when the planned spin time has
        // been used.
        while (spinTimer > 0)
        {
            yield return 0;
        }

        // Tension time above 1.5 seconds is spent spinning without any effects.
        while (thrillTime > 1.5f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        while (thrillTime > 0)
        {
            // isTensionSndPlay makes the thrill box, tension marks and sound start once per spin;
            // spinLine resets it.
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;

                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.RILL_FAST_STOP);

                    thrillBoxLine.SetActive(true);

                    // Tension bit 8 starts the looping camera sway of shake type 2, which runs
                    // until isWildTensionShaking is cleared below.
                    if ((lineTensionMark & 8) > 0)
                    {
                        isWildTensionShaking = true;
                        StartCoroutine(ShakeCameraForWild(2));
                    }
                }

            }

            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        isWildTensionShaking = false;

        // From here the stop is committed, so stopRill can no longer restart it.
        resultType = -1;
        insertCurrectSymbol(resultSymbols);
        // Switches motion from self-driven spinning to following the header, so the tweens below
        // move the whole reel.
        startCheckHeaderDis();



        if (!rillManager.isUseFakeRill || rillLineIndex != 2)
        {
            // Normal stop: overshoot a third of a row below rest over 0.35 seconds. The result
            // counters and sounds fire 0.19 seconds in, and the header returns to zero after 0.35
            // seconds.
            rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0.0f, 0.35f, EaseType.Linear);
            SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.RILL_STOP);

            yield return new WaitForSeconds(0.19f);
            activeCurScatter();
            activeCurScatterSound(false);

            yield return new WaitForSeconds(0.16f);
            rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
            yield return new WaitForSeconds(stopUpDuration);
        }
        else if (rillManager.isUseFakeRill && rillLineIndex == 2)
        {
            // Fake-reel stop on reel 2: rest one full row higher and use a quicker 0.11-second
            // overshoot. activeCurScatterSound is told the fake reel is in use.
            rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.up * rill_ItemYDis + Vector3.down * rill_ItemYDis / 3, 0.0f, 0.11f, EaseType.Linear);
            SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.RILL_STOP);

            yield return new WaitForSeconds(0.03f);
            activeCurScatter();
            activeCurScatterSound(true);

            yield return new WaitForSeconds(0.08f);
            rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.up * rill_ItemYDis, 0, stopUpDuration, EaseType.Linear);
            yield return new WaitForSeconds(stopUpDuration);
            if (thrillBoxLine)
            {
                thrillBoxLine.SetActive(false);
            }

        }

        yield return new WaitForSeconds(0.1f);

        isImportatnSymbolChange = false;

        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        // Marks the reel finished, hides the stop button and clears the thrill flag, so the next
        // spin starts from a plain state.
        isRollEnd = true;

        slotManager.stopBt.SetActive(false);
        isThrillBoxShow = false;

    }

    /// <summary>
    /// Tension marks are shown across lines only when the reel carries a tension code.
    /// </summary>
    void checkTentionObj()
    {
        if (lineTensionMark > 0)
        {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }
    }

    /// <summary>
    /// Adds one to the shared static jackpotCnt for each WILD result. That counter is shared by
    /// every reel, so its value depends on how many reels stopped before this one.
    /// </summary>
    void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == (int)SolleviaRillManager.SYMBOL_RILL.WILD)
            {
                SolleviaRillManager.jackpotCnt++;
            }
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the first test reads (reel 4 with fewer than 5) or
    /// (reel 3 with fewer than 4). For example, reel 3 with a count of 3 hides the marks, while
    /// reel 2 with a count of 3 shows them.
    /// </summary>
    void activeCurBonus()
    {
        int beforCount = SolleviaRillManager.jackpotCnt;
        addFindBonusCnt();
        if (rillLineIndex == 4 && SolleviaRillManager.jackpotCnt < 5 || rillLineIndex == 3 && SolleviaRillManager.jackpotCnt < 4)
        {
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else if (rillLineIndex == 2 && SolleviaRillManager.jackpotCnt >= 3)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
        else if (rillLineIndex >= 3 && SolleviaRillManager.jackpotCnt >= 4)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
    }

    /// <summary>
    /// Shows the jackpot effect on every visible row and tags each symbol with its row index.
    /// </summary>
    public void showAllJackpotMark2()
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            cSolleviaSymbol.viewLineIndex = i;
            cSolleviaSymbol.showJackpot(true, i);
        }
    }

    /// <summary>
    /// A row shows the tension mark when any bit of its tensionMark entry matches p_tensionMark.
    /// Rows without a match have their mark hidden, so a second call replaces the earlier display.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                cSolleviaSymbol.showMark(0, i, false, true);
            }
            else
            {
                cSolleviaSymbol.hideMark();
            }
        }

    }

    /// <summary>
    /// A count of -1 switches counting off. Otherwise each result id from 16 to 19 adds one to the
    /// shared wildRillStopCnt.
    /// </summary>
    void addFindWildCnt()
    {
        if (SolleviaRillManager.wildRillStopCnt == -1) return;
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                SolleviaRillManager.wildRillStopCnt++;
            }
        }
    }

    void activeCurWild()
    {
        int beforCount = SolleviaRillManager.wildRillStopCnt;
        addFindWildCnt();
        // Reel 3 hides the dragon wild marks until the total reaches 8. Reel 1 shows them from 4,
        // and reel 3 from 8.
        if (rillLineIndex == 3 && SolleviaRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == 1 && SolleviaRillManager.wildRillStopCnt >= 4)
            {
                showAllDragonWildMark2();
            }
            if (rillLineIndex == 3 && SolleviaRillManager.wildRillStopCnt >= 8)
            {
                showAllDragonWildMark2();
            }
        }
    }

    public void showAllDragonWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            cSolleviaSymbol.viewLineIndex = i;
            cSolleviaSymbol.showCentralAni(i, true);
        }
    }


    /// <summary>
    /// Adds this reel's scatter and wild results to the manager totals. activeCurScatterSound reads
    /// those totals right after, so the order of the two calls matters.
    /// </summary>
    void activeCurScatter()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == (int)SolleviaRillManager.SYMBOL_RILL.SCATTER)
            {
                rillManager.addedScatterCnt++;
            }
            else if (resultSymbols[i] == (int)SolleviaRillManager.SYMBOL_RILL.WILD)
            {
                rillManager.addedWildCnt++;
            }
        }
    }

    /// <summary>
    /// Picks a light-off sound from the reel index and the running totals. For example, reel 2
    /// plays the wild sound when addedWildCnt is 2, or on row 1 when no fake reel is used, and reel
    /// 4 plays the bonus-3 sound when addedScatterCnt reaches 3.
    /// </summary>
    void activeCurScatterSound(bool _isFakeRillUse)
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if (resultSymbols[i] == (int)SolleviaRillManager.SYMBOL_RILL.WILD)
            {

                if (rillLineIndex == 1)
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.WILD_2_LIGHT_OFF);
                }
                else if (rillLineIndex == 2 && rillManager.addedWildCnt == 2)
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.WILD_2_LIGHT_OFF);
                }
                else if (rillLineIndex == 2 && !_isFakeRillUse && i == 1)   //2번릴 2개 나오는게 불가능해서 페이크 릴없을때 1번심볼에 한개많다고 표시
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.WILD_2_LIGHT_OFF);
                }
                else if (rillLineIndex == 3 && rillManager.addedWildCnt == 3)
                {

                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.WILD_3_LIGHT_OFF);
                }
            }
            else if (resultSymbols[i] == (int)SolleviaRillManager.SYMBOL_RILL.SCATTER)
            {

                if (rillLineIndex == 0)
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.BONUS_1_LIGHT_OFF);
                }
                else if (rillLineIndex == 2 && rillManager.addedScatterCnt == 2)
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.BONUS_1_LIGHT_OFF);
                }
                else if (rillLineIndex == 4 && rillManager.addedScatterCnt == 3)
                {
                    SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.BONUS_3_LIGHT_OFF);
                }
            }
        }
    }

    /// <summary>
    /// Shows marks on rows flagged NORMAL or WILD.
    /// </summary>
    public void showMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (byte)ME_SL89_MARK.NORMAL) > 0 || (objMark[i] & (byte)ME_SL89_MARK.WILD) > 0)
            {
                SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
                cSolleviaSymbol.viewLineIndex = i;
                // Once a symbol with id 10 is met, p_isLoopAni stays true for that row and every
                // later row in this loop.
                if (cSolleviaSymbol.symbolId == 10)
                {
                    p_isLoopAni = true;
                }


                if (p_isSymbolLine)
                {
                    cSolleviaSymbol.showMark(0, i, p_isLoopAni, false, p_isSymbolLine);
                }
                else
                {
                    cSolleviaSymbol.showMark(0, i, p_isLoopAni);
                }

            }
        }
    }

    /// <summary>
    /// Like showMark, but only rows whose objMark has a bit of _showMark set are marked.
    /// </summary>
    public void showSelectMark(bool p_isLoopAni = false, bool p_isSymbolLine = false, ME_SL89_MARK _showMark = ME_SL89_MARK.NORMAL)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (byte)_showMark) > 0)
            {
                SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
                cSolleviaSymbol.viewLineIndex = i;

                if (p_isSymbolLine)
                {
                    cSolleviaSymbol.showMark(0, i, p_isLoopAni, false, p_isSymbolLine);
                }
                else
                {
                    cSolleviaSymbol.showMark(0, i, p_isLoopAni);
                }
            }
        }
    }

    /// <summary>
    /// Collects the rows flagged WILD and gives each a depth of row * 1.2, so lower rows sort in
    /// front.
    /// </summary>
    public System.Collections.Generic.List<SolleviaSymbol> getVariableWildSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<SolleviaSymbol> wildSymbols = new System.Collections.Generic.List<SolleviaSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();

            if ((objMark[i] & (byte)ME_SL89_MARK.WILD) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                cSolleviaSymbol.tDepth = i * 1.2f;
                wildSymbols.Add(cSolleviaSymbol);
            }
        }
        return wildSymbols;
    }

    public System.Collections.Generic.List<SolleviaSymbol> getVariableSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<SolleviaSymbol> wildSymbols = new System.Collections.Generic.List<SolleviaSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();

            if ((objMark[i] & (byte)ME_SL89_MARK.WILD) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                cSolleviaSymbol.tDepth = i * 1.2f;
                wildSymbols.Add(cSolleviaSymbol);
            }
        }
        return wildSymbols;
    }

    /// <summary>
    /// Bit 2 of objMark selects the rows shown as free-spin wilds.
    /// </summary>
    public void FreeSpinWild(int rillLineNum)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 2) > 0)
            {
                SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
                cSolleviaSymbol.viewLineIndex = i;
                cSolleviaSymbol.showMark(0, i, false, false, true);
            }
        }
    }

    /// <summary>
    /// Only rows whose objMark equals exactly 4 are marked, so a row with 4 combined with other
    /// bits is skipped.
    /// </summary>
    public void showAllBonusMark(bool p_isScale)
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if (objMark[i] == 4)
            {
                SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
                cSolleviaSymbol.viewLineIndex = i;
                cSolleviaSymbol.showMark(0, i);
            }
        }
    }

    /// <summary>
    /// Plays the wild loop sound and then the wild-off sound on each visible symbol.
    /// </summary>
    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            cSolleviaSymbol.playSymbolSound((byte)SolleviaRillManager.SND.WILD_FX_LOOP);
            cSolleviaSymbol.playSymbolSound((byte)SolleviaRillManager.SND.WILD_FX_OFF);
        }
    }

    /// <summary>
    /// Replaces the marks and result without starting a stop. Later mark calls use these arrays.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }

    public void hideMark(int p_symbol = -1)
    {
        // Covers one extra row beyond the visible rows on each side. For example, with
        // objMark.Length 4, markCnt is 6 and the loop runs from header-3 to header+2.
        int markCnt = objMark.Length + 2;
        for (int i = 0; i < markCnt; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - markCnt / 2 + i)].SendMessage("hideMark", p_symbol);
        }
    }

    public void hideWildBoxAniMark()
    {
        int markCnt = objMark.Length + 2;
        for (int i = 0; i < markCnt; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - markCnt / 2 + i)].SendMessage("hideWildBoxAniMark");
        }
    }

    public void hideThrillBox()
    {

        for (int i = 0; i < isThrillActive.Length; i++)
        {
            isThrillActive[i] = false;
        }
        thrillBoxLine.SetActive(false);


    }

    /// <summary>
    /// Starts a spin. It clears marks and the tension flag and sets spinTimer to spinTime +
    /// spinDelayTime, for example 2 + 0.3 = 2.3 seconds of movement.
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
	/// After the delay, the header is lifted a third of a row over 0.2 seconds while the rest
	/// follow it. The wind-up tween is then destroyed before self-driven spinning takes over, so
	/// the two do not fight over the header.
	/// </summary>
	IEnumerator spinInterval()
	{
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);

        HotweenAnimation.DestoryAnimation(tTweener);
        StartCoroutine(increaseRollSpd(spdIncrease * 1000, spdUpframe / 1000));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(0.1f);
    }

    public void startMoveHeaderSpin()
    {
        // The two motion coroutines each move the non-header objects, so one is always stopped
        // before the other starts.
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
    /// Symbol marks come from the manager's pool, while makeSymbolMarkEff instantiates a new copy
    /// of the prefab.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }
    public Transform makeSymbolMarkEff(int p_id)
    {
        Transform pTran = (Transform)Instantiate(symbolMarkEffPre[p_id]);
        return pTran;
    }

    /// <summary>
    /// Fills the ring with p_rillSize random sprites in the range 0 to symbolNumSize-1. Every slot
    /// is empty at first, so each object gets its computed stacked position, and index 0 becomes
    /// the header.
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
        int randRillId;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            randRillId = UnityEngine.Random.Range(0, symbolNumSize);

            insertRillObj(i, randRillId);
        }

        moveHeaderIndex = 0;
    }

    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 pos = Vector3.zero;
        // A new slot is placed at row p_index counted from the bottom limit. For example, with a
        // spacing of 150 and 3 bottom rows, index 0 sits at -450 and index 29 at 3900.
        if (rillObjs[p_index] == null)
        {
            pos = Vector3.up * (rill_ItemYDis * p_index + (-rill_ItemYDis * itemBottomCnt));
        }
        else
        {
            pos = rillObjs[p_index].localPosition;
            // A replaced object passes its position on and is reverted from its central symbol
            // form before it is destroyed.
            rillObjs[p_index].GetComponent<SolleviaSymbol>().changeCentralSymbolToNomal(p_viewLine);

            Destroy(rillObjs[p_index].gameObject);
        }

        rillObjs[p_index] = (Transform)Instantiate(rillPreFab);
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index + "";
        rillObjs[p_index].localPosition = pos;
        rillObjs[p_index].localScale = Vector3.one;
        // Each symbol keeps a back reference to this reel.
        rillObjs[p_index].GetComponent<SolleviaSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<SolleviaSymbol>().changeSpr(p_id);

        return rillObjs[p_index];
    }
    /// <summary>
    /// Sets spinSpd to baseSpd, then adds p_increase once per frame for p_frame frames.
    /// </summary>
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        spinSpd = baseSpd;
        for (int i = 0; i < p_frame; i++)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }
    /// <summary>
    /// Self-driven spinning. The header moves spinSpd * deltaTime down each frame and the rest move
    /// the same distance, which keeps the spacing fixed.
    /// </summary>
    IEnumerator moveHeaderSpin()
    {

        while (true)
        {
            spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime;

            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);
            yield return 0;
        }
    }

    /// <summary>
    /// Follower mode. Each frame, the header's drop since the last frame is applied to the others.
    /// For example, a header going from 0 to -50 moves every other object down by 50.
    /// </summary>
    IEnumerator checkHeaderMoveDis()
    {

        // The start value is read once, so motion already present when this coroutine starts is
        // not copied.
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
    /// Walks the ring once, starting at the lowest object. Each object below the limit is moved one
    /// spacing above the object before it in the array, wrapping from index 0 to the last index,
    /// which keeps the ring contiguous.
    /// </summary>
    void checkObjBottom()
    {
        int bottomIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int upIndex = bottomIndex - 1;
                if (upIndex < 0)
                {
                    upIndex = rillObjs.Length - 1;
                }

                rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[upIndex].localPosition.y + rill_ItemYDis);

                // ChangeDeleteSymbol receives true in a normal spin and false in any other spin
                // mode.
                if (slotManager._espin == SolleviaSlotManager.eSpin.Normal)
                {
                    rillObjs[bottomIndex].SendMessage("ChangeDeleteSymbol", true, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    rillObjs[bottomIndex].SendMessage("ChangeDeleteSymbol", false, SendMessageOptions.DontRequireReceiver);
                }

                if (isImportatnSymbolChange)
                {
                    for (int j = 0; j < arrNImportantSymbolID.Length; j++)
                    {

                        if (arrNImportantSymbolCnt[j] >= arrNNeedViewImportantSymbolCnt[j])
                        {
                            continue;
                        }

                        // Each recycled object has a 25% chance per important symbol to become it,
                        // as long as that symbol is still below its target count. Sprite ids are
                        // the symbol ids minus one.
                        if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.75f)
                        {
                            continue;
                        }
                        rillObjs[bottomIndex].SendMessage("changeSpr", arrNImportantSymbolID[j] - 1, SendMessageOptions.DontRequireReceiver);
                        arrNImportantSymbolCnt[j]++;
                    }
                }
            }
            bottomIndex++;
            if (bottomIndex >= rillObjs.Length)
            {
                bottomIndex = 0;
            }
        }
    }

    /// <summary>
    /// Returns the object with the lowest y. On equal heights the earlier index wins.
    /// </summary>
    int findBottomIndex()
    {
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

    /// <summary>
    /// Destroys every object. The array keeps the destroyed references, so initLine must run before
    /// the reel is used again.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform t in rillObjs)
        {
            Destroy(t.gameObject);
        }
    }

    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    /// <summary>
    /// Returns the first visible row whose symbol is the dragon ball, or null if there is none. It
    /// sets depth on each row it checks along the way.
    /// </summary>
    public SolleviaSymbol getSolleviaDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            cSolleviaSymbol.depth = i;
            if (cSolleviaSymbol.symbolId == (int)SolleviaRillManager.ANI.DRAGON_BALL)
            {
                return cSolleviaSymbol;
            }
        }
        return null;
    }

    public void showAllVarialbleMarks(bool p_isLoop)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
        }
    }

    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }

    /// <summary>
    /// Runs the respin wild transformation and ends by setting isRollEnd. In the one-line mode only
    /// reel 2 acts. On the first spin it spins again for 0.7 seconds, lands wildSymbolData, and
    /// flashes one row for 2.5 seconds before the explosion.
    /// </summary>
    IEnumerator changeObjToWildInterval()
    {
        if (rillManager.ReSpinType == ME_SL89_RESPIN_TYPE.ONE_LINE)
        {
            if (rillLineIndex != 2)
            {
                yield break;
            }

            if (slotManager.isFirstSpin)
            {
                hideMark();
                startMoveHeaderSpin();
                yield return new WaitForSeconds(0.7f);
                insertCurrectSymbol(wildSymbolData);
                startCheckHeaderDis();

                rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0.0f, 0.25f, EaseType.Linear);
                // The return tween has a delay of 0.26 seconds, so it starts just after the
                // 0.25-second overshoot ends.
                rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);

                yield return new WaitForSeconds(1.5f);
                if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_2)
                {
                    if (!slotManager.isFirstSpin)
                    {
                        rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 1)].GetComponent<SolleviaSymbol>().showMark(0, 1, false, true);
                    }
                    else
                    {
                        rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<SolleviaSymbol>().showMark(0, 1, false, true);
                    }
                }

                yield return new WaitForSeconds(2.5f);
                hideMark();
            }

            rillManager.skaBoomAni.AnimationName = "3box";
            rillManager.skaBoomAni.Reset();
            rillManager.skaBoomAni.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.7f);

            if (slotManager.isFirstSpin)
            {
                arrShowDummyWildSolleviaSymbol[0] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 1)].GetComponent<SolleviaSymbol>();
                arrShowDummyWildSolleviaSymbol[1] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<SolleviaSymbol>();
                arrShowDummyWildSolleviaSymbol[2] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 3)].GetComponent<SolleviaSymbol>();
                // Three rows get sprites 11, 12 and 13. On the first spin they are one row lower
                // in the ring, matching where insertCurrectSymbol put the results.
                arrShowDummyWildSolleviaSymbol[0].changeSpr(11);
                arrShowDummyWildSolleviaSymbol[1].changeSpr(12);
                arrShowDummyWildSolleviaSymbol[2].changeSpr(13);

            }
            else
            {

                arrShowDummyWildSolleviaSymbol[0] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2)].GetComponent<SolleviaSymbol>();
                arrShowDummyWildSolleviaSymbol[1] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 1)].GetComponent<SolleviaSymbol>();
                arrShowDummyWildSolleviaSymbol[2] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<SolleviaSymbol>();
                arrShowDummyWildSolleviaSymbol[0].changeSpr(11);
                arrShowDummyWildSolleviaSymbol[1].changeSpr(12);
                arrShowDummyWildSolleviaSymbol[2].changeSpr(13);
            } ;

            yield return new WaitForSeconds(0.15f);
            rillManager.ska3BoxBoomAni.loop = false;
            rillManager.ska3BoxBoomAni.AnimationName = "01";
            rillManager.ska3BoxBoomAni.Reset();
            SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.BIG_WILD_EXPLOSION);
            rillManager.ska3BoxBoomAni.gameObject.SetActive(true);
            StartCoroutine(ShakeCameraForWild());

            yield return new WaitForSeconds(2.2f);
            rillManager.ska3WinAni.gameObject.SetActive(true);
        }
        else if (rillManager.ReSpinType == ME_SL89_RESPIN_TYPE.THREE_LINE)
        {
            if (slotManager.isFirstSpin)
            {
                hideMark();
                startMoveHeaderSpin();
                yield return new WaitForSeconds(0.7f);

                // Random.Range with int bounds excludes the upper bound, so each side symbol is an
                // id from 1 to 7 and the middle is always WILD.
                byte[] arrBSymbolData = new byte[2] { (byte)UnityEngine.Random.Range(1, 8), (byte)UnityEngine.Random.Range(1, 8) };
                wildSymbolData[0] = arrBSymbolData[0];
                wildSymbolData[1] = (byte)SolleviaRillManager.SYMBOL_RILL.WILD;
                wildSymbolData[2] = arrBSymbolData[1];
                insertCurrectSymbol(wildSymbolData);
                startCheckHeaderDis();

                rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0.0f, 0.25f, EaseType.Linear);
                rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);

                yield return new WaitForSeconds(1.5f);

                if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_1 || rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_2 || rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_3)
                {
                    if (!slotManager.isFirstSpin)
                    {
                        rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 1)].GetComponent<SolleviaSymbol>().showMark(0, 1, false, true);
                    }
                    else
                    {
                        rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<SolleviaSymbol>().showMark(0, 1, false, true);
                    }
                }

                yield return new WaitForSeconds(2.5f);
                hideMark();

                rillManager.ska3WinAni.gameObject.SetActive(true);
            }




            // The nine-box animation and explosion sound start for any reel in three-line mode.
            // Only reels CHANGE_WILD_1 to CHANGE_WILD_3 swap to their fake wild sprites below.
            rillManager.skaBoomAni.AnimationName = "9box";
            rillManager.skaBoomAni.Reset();
            rillManager.skaBoomAni.gameObject.SetActive(true);

            SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.BIG_WILD_EXPLOSION);

            yield return new WaitForSeconds(0.7f);

            if (slotManager.isFirstSpin)
            {
                if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_1)
                {
                    for (int i=0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (i+1))].GetComponent<SolleviaSymbol>();

                        // Each reel uses its own three consecutive fake wild ids, FAKE_WILD_n plus
                        // 0 to 2, one per row.
                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_1 + i);
                    }
                }
                else if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_2)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (i + 1))].GetComponent<SolleviaSymbol>();

                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_2 + i);
                    }
                }
                else if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (i + 1))].GetComponent<SolleviaSymbol>();

                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_3 + i);
                    }
                }
            }
            else
            {
                if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();

                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_1 + i);
                    }
                }
                else if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_2)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();

                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_2 + i);
                    }
                }
                else if (rillLineIndex == (int)SolleviaRillManager.RILL_TYPE.CHANGE_WILD_3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        arrShowDummyWildSolleviaSymbol[i] = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();

                        arrShowDummyWildSolleviaSymbol[i].changeFakeSpr((int)SolleviaRillManager.SYMBOL_RILL.FAKE_WILD_3 + i);
                    }
                }
            }


            yield return new WaitForSeconds(0.15f);

            rillManager.ska9BoxBoomAni.loop = false;
            rillManager.ska9BoxBoomAni_2.loop = false;
            // During the burst, the second animation sits at z -2, in front of the symbols. For
            // the loop it moves back to z -0.1.
            rillManager.ska9BoxBoomAni_2.transform.localPosition = new Vector3(0f, 0f, -2f);
            rillManager.ska9BoxBoomAni.AnimationName = "01_mask";
            rillManager.ska9BoxBoomAni_2.AnimationName = "01";
            rillManager.ska9BoxBoomAni.Reset();
            rillManager.ska9BoxBoomAni_2.Reset();
            rillManager.ska9BoxBoomAni.gameObject.SetActive(true);
            rillManager.ska9BoxBoomAni_2.gameObject.SetActive(true);

            slotManager.isHideBigScaleRill = true;
            StartCoroutine(ShakeCameraForWild(1));
            yield return new WaitForSeconds(2.2f);

            // After the one-shot burst, both animations switch to looping versions that stay
            // active.
            rillManager.ska9BoxBoomAni.loop = true;
            rillManager.ska9BoxBoomAni_2.loop = true;
            rillManager.ska9BoxBoomAni.AnimationName = "loop_mask";
            rillManager.ska9BoxBoomAni_2.AnimationName = "loop";
            rillManager.ska9BoxBoomAni_2.transform.localPosition = new Vector3(0f, 0f, -0.1f);
            rillManager.ska9BoxBoomAni.Reset();
            rillManager.ska9BoxBoomAni_2.Reset();
            rillManager.ska9BoxBoomAni.gameObject.SetActive(true);
            rillManager.ska9BoxBoomAni_2.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        rillManager.ska3BoxBoomAni.gameObject.SetActive(false);
        isRollEnd = true;
    }

    public void showAllSymbolAni()
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            SolleviaSymbol cSolleviaSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<SolleviaSymbol>();
            cSolleviaSymbol.viewLineIndex = i;
            cSolleviaSymbol.showMark(0, i);

        }
    }



    /// <summary>
    /// Shakes the object named Shake. Type 0 gives five bursts whose swing grows from 5 to 25
    /// units, with pauses of 0.55, 0.65 and 0.05 seconds at the default delay. Type 1 gives two
    /// short fixed bursts. Any other type sways by 1 to the right and 2 to the left in a
    /// 0.28-second cycle until isWildTensionShaking is cleared.
    /// </summary>
    public IEnumerator ShakeCameraForWild(int _nShakeType = 0, float _fShakeDistance = 5, float _fDelay = 0.01f)
    {
        // GameObject.Find runs on each call, so the shake target must exist and be active by that
        // name.
        Transform trsShake = GameObject.Find("Shake").gameObject.transform;
        float fShakeDistance = _fShakeDistance;
        float fDelay = _fDelay;

        if (_nShakeType == 0)
        {
            // The default delay of 0.01 gives a wait of 0.2 seconds before the first burst.
            yield return new WaitForSeconds(_fDelay * 20);

            arrTweCameraForWild[0] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[1] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 2, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[2] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 55);

            arrTweCameraForWild[3] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance * 2, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[4] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 4, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[5] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 65);

            arrTweCameraForWild[6] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance * 3, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[7] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 6, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[8] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 5);

            arrTweCameraForWild[9] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance * 4, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[10] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 8, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[11] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 5);

            arrTweCameraForWild[12] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance * 5, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[13] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 10, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[14] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
        }
        else if (_nShakeType == 1)
        {

            yield return new WaitForSeconds(0.15f);

            arrTweCameraForWild[0] = HotweenAnimation.MoveTo(trsShake, Vector3.right * 5, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[1] = HotweenAnimation.MoveTo(trsShake, Vector3.left * 10, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[2] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.02f, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[0] = HotweenAnimation.MoveTo(trsShake, Vector3.right * 5, 0, fDelay * 2, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 2);

            arrTweCameraForWild[1] = HotweenAnimation.MoveTo(trsShake, Vector3.left * 10, 0, fDelay * 1, EaseType.EaseOutBack);
            yield return new WaitForSeconds(fDelay * 1);

            arrTweCameraForWild[2] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, fDelay * 2, EaseType.EaseOutBack);
        }

        else
        {
            while (isWildTensionShaking)
            {
                arrTweCameraForWild[0] = HotweenAnimation.MoveTo(trsShake, Vector3.right * fShakeDistance * 0.2f, 0, fDelay * 7, EaseType.Linear);
                yield return new WaitForSeconds(fDelay * 7);

                arrTweCameraForWild[1] = HotweenAnimation.MoveTo(trsShake, Vector3.left * fShakeDistance * 0.4f, 0, fDelay * 14, EaseType.Linear);
                yield return new WaitForSeconds(fDelay * 14);

                arrTweCameraForWild[2] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, fDelay * 7, EaseType.Linear);
                yield return new WaitForSeconds(fDelay * 7);
            }

            // Once the sway stops, the target is tweened back to zero so it does not rest off
            // centre.
            arrTweCameraForWild[6] = HotweenAnimation.MoveTo(trsShake, Vector3.zero, 0, 0.01f, EaseType.Linear);
        }
    }

    /// <summary>
    /// Prepares the spin-time swaps before the result lands. A symbol with its tension bit set gets
    /// a target of 2 or 3, since Random.Range with ints excludes 4, and the sprites of that symbol
    /// already on the reel count toward the target.
    /// </summary>
    void CheckImportantSymbol()
    {
        SolleviaSymbol cSolleviaSymbol = null;

        isImportatnSymbolChange = true;

        arrNTensionLineCode[0] = 4;
        arrNTensionLineCode[1] = 8;


        for (int j = 0; j < arrNImportantSymbolID.Length; j++)
        {
            arrNImportantSymbolCnt[j] = 0;

            if ((arrNTensionLineCode[j] & lineTensionMark) > 0)
            {
                arrNNeedViewImportantSymbolCnt[j] = UnityEngine.Random.Range(2, 4);
            }
            else
            {
                arrNNeedViewImportantSymbolCnt[j] = 0;
            }
        }


        for (int j = 0; j < rillObjs.Length; j++)
        {
            cSolleviaSymbol = rillObjs[j].GetComponent<SolleviaSymbol>();
            for (int i = 0; i < arrNImportantSymbolID.Length; i++)
            {
                if (cSolleviaSymbol.symbolId == arrNImportantSymbolID[i] - 1)
                {
                    arrNImportantSymbolCnt[i]++;
                }
            }

        };
        cSolleviaSymbol = null;

    }

    /// <summary>
    /// Randomises the sprites from offset header - objMark.Length/2 + 3 onward with ids 0 to 7, so
    /// the first three rows from that offset keep their sprites.
    /// </summary>
    public void SetInitRill()
    {
        for (int i = 3; i < rillObjs.Length; i++)
        {
            int nSaveSingNum = UnityEngine.Random.Range(0, 8);
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (i))].SendMessage("changeSpr", nSaveSingNum, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Asks every object to restore its sprite from before the fake change. Objects without a
    /// receiver are ignored.
    /// </summary>
    public void BackAgainFakeSymobl()
    {
        for (int i = 0; i < rillObjs.Length; i++)
        {
            rillObjs[i].SendMessage("ChangeBackAginSpr", SendMessageOptions.DontRequireReceiver);
        }

    }

    /// <summary>
    /// Settles the header back to zero with an EaseOutBack bounce over 0.5 seconds and plays the
    /// stop sound. The others follow only if checkHeaderMoveDis is running.
    /// </summary>
    public void FakeRillMove()
    {

        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.0f, 0.5f, EaseType.EaseOutBack);
        SolleviaSlotManager.sndPlayer.playSound((byte)SolleviaRillManager.SND.RILL_STOP, 0.1f);
    }
}
