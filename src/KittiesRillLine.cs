/*
 * Drives one vertical reel of the slot: a ring of symbol objects spaced rill_ItemYDis apart that
 * scroll down, with the lowest one moved above the highest and given a new sprite from random runs
 * of repeated symbols. spinLine starts the roll. setResult or setFakeThrillResult queues a landing
 * coroutine that waits for spinTimer, which counts down only while moveHeaderSpin runs, and then
 * for thrillTime. It then writes the result sprites around moveHeaderIndex and tweens that header
 * cell into place with HOTween, while the other cells follow it through moveHeaderSpin or
 * checkHeaderMoveDis, which are kept from running together. After landing, the mark, wild, bonus
 * and sound methods all address the same window of cells centred on the header, whose row i
 * matches objMark[i] and resultSymbols[i].
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class KittiesRillLine : MonoBehaviour
{
    /// <summary>
    /// Cached in initLine; used as the parent of every reel cell and to reach the grandparent
    /// object that receives the jackpot and wild SendMessage calls.
    /// </summary>
    private Transform myTransform;
    /// <summary>
    /// These strings must match the coroutine method names exactly, because startMoveHeaderSpin and
    /// startCheckHeaderDis start and stop those coroutines by name.
    /// </summary>
    private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    private static string INCREASE_SPD = "increaseRollSpd";
    /// <summary>
    /// Compared with the sprite ids inserted while building and refilling the reel; a run of this
    /// id is cut to one cell.
    /// </summary>
    private const int SCATTER_SYMBOL = 9;
    private const int MARK_DEFAULT = 0;
    private const int MARK_STICKY = 1;

    /// <summary>
    /// Compared against KittiesSymbolData.RillLineId values to decide which reel may show or hide
    /// jackpot, wild and scatter marks.
    /// </summary>
    public int rillLineIndex;
    /// <summary>
    /// Counted down by the landing coroutines after spinTimer reaches zero; the last 1.5 s, or 1.2
    /// s on the fake path, form the tension phase.
    /// </summary>
    public float thrillTime;
    private bool isHasBonus = false;
    /// <summary>
    /// Bit flags forwarded to the manager by checkTentionObj; zero means no tension marks for this
    /// reel.
    /// </summary>
    private byte lineTensionMark;
    /// <summary>
    /// Set from setResult's big-symbol flag; switches showMark and hideMark to the full-size
    /// animated symbols in bigSymbols.
    /// </summary>
    private bool isTransCheck = false;
    /// <summary>
    /// Raised during the tension phase and consumed by resetSymbolLineCnt, which then forces a
    /// scatter run if the manager already counts three or more scatters.
    /// </summary>
    private bool isScatterThrill = false;

    public bool[] isThrillActive = new bool[3];

    public GameObject thrillBoxLine;
    /// <summary>
    /// Read once per spin when the tension phase begins; the landing coroutines clear it after the
    /// reel stops.
    /// </summary>
    public bool isThrillBoxShow = false;
    /// <summary>
    /// Replaced by reference in setResult; showAllTensionMark reads one entry per window row, so it
    /// must be at least as long as objMark.
    /// </summary>
    private byte[] tensionMark = new byte[4];                                          //tension 마크 시작라인
    /// <summary>
    /// Per-row bit flags for the result; its length sets how many rows the window around the header
    /// covers.
    /// </summary>
    private byte[] objMark = new byte[4];

    /// <summary>
    /// Makes the tension sound and box fire only once per spin; spinLine clears it.
    /// </summary>
    private bool isTensionSndPlay = false;
    private GameObject subBigAnimation;

    /// <summary>
    /// False from spinLine until a landing sequence finishes.
    /// </summary>
    public bool isRollEnd = true;
    public float spinDelayTime;
    /// <summary>
    /// Starts at spinTime + spinDelayTime and drops only inside moveHeaderSpin; landing waits for
    /// it to reach zero.
    /// </summary>
    public float spinTimer;
    public float spinTime = 2f;
    public Transform[] rillMarkEffPre;
    public Transform rillPreFab;
    public Transform[] symbolMarkEffPre;
    /// <summary>
    /// Vertical gap between cells. Cell p_index starts at rill_ItemYDis * (p_index -
    /// itemBottomCnt), so with 150 and 3, cell 0 sits at -450 and cell 3 at 0.
    /// </summary>
    public float rill_ItemYDis = 150f;
    public float baseSpd;
    /// <summary>
    /// Cells whose y drops below -rill_ItemYDis * itemBottomCnt are recycled to the top.
    /// </summary>
    public int itemBottomCnt = 3;
    /// <summary>
    /// Added per frame by increaseRollSpd; spdUpframe sets how many frames, after division by the
    /// caller.
    /// </summary>
    public float spdIncrease = 50f;
    public int spdUpframe = 60;

    /// <summary>
    /// The reel ring. Neighbouring indices are neighbouring cells, with the higher index above and
    /// wrapping around: the lowest cell b is always moved just above cell b - 1.
    /// </summary>
    private Transform[] rillObjs;
    public KittiesRillManager rillManager;
    /// <summary>
    /// The one cell moved directly, by speed or tween; result symbols are laid out around it, and
    /// it ends each stop at y 0.
    /// </summary>
    private int moveHeaderIndex;
    public int rillSize;
    /// <summary>
    /// The current run: ranSymbol is the sprite id being fed in and ranCnt how many more cells get
    /// it.
    /// </summary>
    private byte ranSymbol;
    private byte ranCnt;
    public tk2dSpriteCollectionData lowSymbolEdge;
    /// <summary>
    /// Run lengths are drawn from minSymbolLinCnt to maxSymbolLinCnt inclusive, so 2 to 5 with the
    /// defaults.
    /// </summary>
    public byte minSymbolLinCnt = 2;
    public byte maxSymbolLinCnt = 5;
    /// <summary>
    /// Random run symbols are drawn from 0 to symbolNumSize - 1.
    /// </summary>
    public byte symbolNumSize = 8;
    public float spinSpd;
    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
    /// <summary>
    /// Result ids are one-based; insertCurrectSymbol subtracts 1 to get the sprite id.
    /// </summary>
    public byte[] resultSymbols = new byte[3];
    /// <summary>
    /// Symbols shown on the fake-thrill stop before the reel spins on to resultSymbols.
    /// </summary>
    private byte[] fakeResultSymbols = new byte[4];
    /// <summary>
    /// The id last written by checkObjBottom; used to keep two scatter cells from following each
    /// other.
    /// </summary>
    private int checkSymbols;
    private int randomPointer;
    /// <summary>
    /// Replacement ids taken in turn when a scatter would repeat; randomPointer wraps after the
    /// twelfth entry, and the set holds no 9.
    /// </summary>
    private int[] randomSetSymbol = { 0, 1, 2, 3, 4, 5, 6, 7, 8 ,10, 11, 12};
	/// <summary>
	/// One-based ids laid into the window by changeObjToWild.
	/// </summary>
	private byte[] wildSymbolData = { 11, 11, 11};
    /// <summary>
    /// Indexed by symbolId - SymbolData.SWORD, so big-symbol rows need ids from SWORD upward within
    /// this array's length.
    /// </summary>
    public GameObject[] bigSymbols;
    public GameObject bigSymbolEff;
    /// <summary>
    /// -1 means no landing is pending, and stopRill then does nothing; each landing sequence sets
    /// it back to -1 when it begins writing the result.
    /// </summary>
    private int resultType = -1;
    /// <summary>
    /// Slots 0 to 5 are filled by the landing sequences; stopRill kills every non-null slot.
    /// </summary>
    private Tweener[] rillTweeners = new Tweener[10];
    private float stopDuration = 0.5f;

    /// <summary>
    /// Duration of the bounce back to y 0 at the end of a stop.
    /// </summary>
    public float stopUpDuration = 0.07f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Forces an early stop. Zeroing spinTimer and thrillTime makes the restarted
    /// HeaderMoveCheckRollTime skip both waits and land at once. StopAllCoroutines also ends the
    /// spin and any fake-thrill sequence, so a fake-thrill reel lands directly on resultSymbols.
    /// </summary>
    public void stopRill()
    {
        // Either no result has arrived yet or landing has already begun, so there is nothing to
        // stop.
        if (resultType == -1)
        {
            return;
        }
        spinTimer = 0;
        thrillTime = 0f;
        StopAllCoroutines();
        // Tweens are not coroutines, so they are killed separately before the new landing tween
        // takes over the header.
        for (int i = 0; i < rillTweeners.Length; i++)
        {
            if(rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Stores the result by reference and starts the landing coroutine, which itself waits on the
    /// spin, so this can be called while the reel is still rolling.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark, bool p_isbigSymbol = false)
    {
        lineTensionMark = p_lineTensionMark;
        resultType = (int)KittiesSymbolData.KittiesResultType.Normal;
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        isTransCheck = p_isbigSymbol;
        isScatterThrill = false;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Sets up a stop that first lands on a near miss showing p_targetSymbol, then spins briefly
    /// and lands on the real result.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = (int)KittiesSymbolData.KittiesResultType.FakeThrill;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        // If the real result already holds the target, the fake stop uses that same array.
        bool check = false;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                check = true;
                break;
            }
        }
        if (check)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            // Otherwise the fake stop is random ids 1 to 9, one of which becomes the target. For a
            // length of 4, Random.Range(0, 3) puts the target in row 0, 1 or 2.
            for (int i = 0; i < p_result.Length; i++)
            {
                fakeResultSymbols[i] = (byte)Random.Range(1, 10);
            }
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }
        StartCoroutine(setFakeThrillResultInterval());
    }

    /// <summary>
    /// Same waits as HeaderMoveCheckRollTime, but with a 1.2 s tension phase. Then come two
    /// landings: a slow drop onto fakeResultSymbols, a one-second fast spin, and a stop on
    /// resultSymbols followed by the bonus and wild checks.
    /// </summary>
    private IEnumerator  setFakeThrillResultInterval()
    {
        // spinTimer only falls while moveHeaderSpin runs, so this waits for the normal spin to
        // finish.
        while(spinTimer > 0)
        {
            yield return 0;
        }
        while(thrillTime > 1.2f)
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
                    KittiesSlotManager.sndPlayer.playSound((int)SymbolSoundType.SOUND_BONUSHAVE);
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        Debug.Log("setFakeThrillResultInterval 1");
        // From here on, stopRill returns early.
        resultType = -1;
        // The header moves to the cell ten above the current bottom before the fake symbols are
        // written around it.
        insertCurrectSymbol(fakeResultSymbols);
        // checkHeaderMoveDis must be running so the other cells follow the header tween.
        startCheckHeaderDis();
        // Slow drop of a third of a cell over 1.5 s; the tween back to zero that follows is cut
        // after 1.70 s.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3.down * rill_ItemYDis) / 3f, 0, 1.5f, EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2, EaseType.Linear);
        yield return new WaitForSeconds(1.70f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        Debug.Log("setFakeThrillResultInterval 2");
        // With the default spdIncrease 50 and spdUpframe 60, this adds 500 on each of 6 frames,
        // ending at baseSpd + 3000.
        StartCoroutine(increaseRollSpd((spdIncrease * 10), spdUpframe / 10));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1.0f);

        // Written after one second of spinning, again around a new header ten cells above the
        // bottom.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Final stop: the header dips a quarter cell over 0.5 s with the stop sound 0.1 s in, then
        // bounces back to zero over stopUpDuration.
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3.down * rill_ItemYDis) /4f, 0, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
        KittiesSlotManager.sndPlayer.playSound((int)SymbolSoundType.SOUND_ROLLSTOP);
        yield return new WaitForSeconds(0.41f);

        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        Debug.Log("setFakeThrillResultInterval 3");
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isRollEnd = true;
        isThrillBoxShow = false;

        // Bonus runs before wild. Both add to static counters shared with the other reels and
        // check this reel's line index, so the order in which reels stop decides when the
        // thresholds are met.
        activeCurBonus();

        activeCurWild();

    }

    /// <summary>
    /// Returns early if the box is already active.
    /// </summary>
    public void showThrillBox()
    {
        if (thrillBoxLine.activeSelf)
        {
            return;
        }
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Writes p_symbol around a new header placed ten cells above the lowest one. Rows start at
    /// moveHeaderIndex - Length / 2, so three symbols go to header - 1, header and header + 1
    /// before makeArrIndex, with row 0 lowest.
    /// </summary>
    private void insertCurrectSymbol(byte[] p_symbol)
    {
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, (findBottomIndex() + 10));
        for (int i = 0; i < p_symbol.Length; i++)
            insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - p_symbol.Length / 2 + i)), p_symbol[i] -1, i).GetComponent<KittiesSymbol>();
    }

    /// <summary>
    /// Normal landing: waits for the spin, counts thrillTime down to 1.5 s, runs the tension phase
    /// for the rest, then writes resultSymbols and plays the stop tweens.
    /// </summary>
    private IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }
        // With thrillTime 3 this spends 1.5 s here before the tension phase; with 0, both loops
        // are skipped.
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
                // Tension marks, sound and box appear only when isThrillBoxShow is set; the box
                // stays up until landing ends.
                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    KittiesSlotManager.sndPlayer.playSound((int)SymbolSoundType.SOUND_BONUSHAVE);
                    thrillBoxLine.SetActive(true);
                }
            }

            thrillTime -= Time.deltaTime;
            // From thrillTime 1 onward, isScatterThrill is raised, so a run refilled while the
            // reel still rolls can become a forced scatter run.
            if (thrillTime <= 1f)
            {
                isScatterThrill = true;
            }

            if (thrillTime <= 0.4f)
            {
                isScatterThrill = true;
            }
            yield return 0;
        }

		// Clearing resultType first means a stopRill call during the stop tweens returns early
		// instead of restarting the landing.
		resultType = -1;
		insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Dip a quarter cell over 0.25 s with the stop sound 0.1 s in, then bounce the header back
        // to y 0.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3.down * rill_ItemYDis) / 4f, 0, 0.25f, EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
        KittiesSlotManager.sndPlayer.playSound((int)SymbolSoundType.SOUND_ROLLSTOP);
        yield return new WaitForSeconds(0.16f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isRollEnd = true;
        isThrillBoxShow = false;
    }

    /// <summary>
    /// Passes the flags to the manager only when at least one is set.
    /// </summary>
    private void checkTentionObj()
    {
        if(lineTensionMark > 0)
        {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }

    }

    /// <summary>
    /// Counts the T_BONUS ids in this reel's result into the static jackpotCnt shared by every
    /// reel; this class only ever adds to it.
    /// </summary>
    private void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == SymbolData.T_BONUS)
            {
                KittiesRillManager.jackpotCnt++;
            }
        }
    }
    /// <summary>
    /// After counting, Line3 and Line4 hide the jackpot marks if the running total is under 4 and 5
    /// respectively. Otherwise Line2 shows them from 3, and Line3 or later from 4. For example, a
    /// total of 3 shows the marks when Line2 stops, then hides them if it is still 3 when Line3
    /// stops.
    /// </summary>
    private void activeCurBonus()
    {
        addFindBonusCnt();

        if ((rillLineIndex == (int)KittiesSymbolData.RillLineId.Line4 && KittiesRillManager.jackpotCnt < 5) ||
            (rillLineIndex == (int)KittiesSymbolData.RillLineId.Line3 && KittiesRillManager.jackpotCnt < 4))
        {
            // SendMessage goes to the grandparent object, so the reel must sit two levels under
            // the object that handles the jackpot marks.
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else
        {
            if (rillLineIndex == (int)KittiesSymbolData.RillLineId.Line2 && KittiesRillManager.jackpotCnt >= 3)
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
            }

            if (rillLineIndex >= (int)KittiesSymbolData.RillLineId.Line3 && KittiesRillManager.jackpotCnt >= 4)
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);

            }
        }
    }
    /// <summary>
    /// Plays the jackpot mark on every cell of the window, row by row.
    /// </summary>
    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Same window mapping as insertCurrectSymbol, so row i is the cell that received
            // resultSymbols[i].
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.viewLineIndex = i;
            kittiesSymbol.showJackpot(true, i);
        }
    }

    /// <summary>
    /// A row is marked when its tensionMark bits overlap p_tensionMark and its MaskBigScaleUpdown
    /// bit is clear. For example, 3 &amp; 2 gives 2, so that row is marked unless the big-scale bit
    /// is also set; rows that fail are hidden.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {

        for (int i = 0; i < objMark.Length; i++)
        {

            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            Debug.LogWarning(tensionMark[i] + " tension Mark " + p_tensionMark + "  " + (tensionMark[i] & p_tensionMark) + " index " + i);
            if ((tensionMark[i] & p_tensionMark) > 0 && (tensionMark[i] & (int)KittiesSymbolData.KittiesHide.MaskBigScaleUpdown) <= 0)
            {
                kittiesSymbol.showMark(MARK_DEFAULT, i, false, true);
            }
            else
            {
                kittiesSymbol.hideMark();
            }
        }
    }

    /// <summary>
    /// A value of -1 in the static wildRillStopCnt turns counting off; otherwise each result id
    /// from DRAGONWILD to BLACKTIGERWILD inclusive adds one.
    /// </summary>
    private void addFindWildCnt()
    {
        if (KittiesRillManager.wildRillStopCnt == -1)
        {
            return;
        }
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= SymbolData.DRAGONWILD && resultSymbols[i] <= SymbolData.BLACKTIGERWILD)
            {
                KittiesRillManager.wildRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Line3 hides the dragon wild marks while the total is under 8; Line1 plays them from 4 and
    /// Line3 from 8.
    /// </summary>
    private void activeCurWild()
    {
        addFindWildCnt();

        if (rillLineIndex == (int)KittiesSymbolData.RillLineId.Line3 && KittiesRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == (int)KittiesSymbolData.RillLineId.Line1 && KittiesRillManager.wildRillStopCnt >= 4)
            {
                showAllDragonWildMark2();
            }

            if (rillLineIndex == (int)KittiesSymbolData.RillLineId.Line3 && KittiesRillManager.wildRillStopCnt >= 8)
            {
                showAllDragonWildMark2();
            }

        }

    }

    /// <summary>
    /// Sets each window row's viewLineIndex and plays its central animation.
    /// </summary>
    public void showAllDragonWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.viewLineIndex = i;
            kittiesSymbol.showCentralAni(i, true);
        }
    }

    /// <summary>
    /// Reels before Line3 mark each scatter cell; from Line3 on, the manager's scatter marks are
    /// hidden when it has counted fewer than 2. resultSymbols must be at least as long as objMark
    /// here.
    /// </summary>
    private void activeCurScatter()
    {
        if (rillLineIndex < (int)KittiesSymbolData.RillLineId.Line3)
        {
            for (int i = 0; i < objMark.Length; i++)
            {

                if (resultSymbols[i] == SymbolData.T_SCATTER)
                {
                    KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                    kittiesSymbol.viewLineIndex = i;
                    kittiesSymbol.showMark(MARK_DEFAULT, i, true);
                }
            }
        }
        else
        {
            if (rillManager.addedScatterCnt < 2)
            {
                rillManager.hideScatterMark();
            }
        }
    }


    #region 
    /// <summary>
    /// Marks every row whose objMark has a symbol-line, wild, scatter or trans bit. In big-symbol
    /// mode the row's big animation is shown instead: without looping it plays "01" once, queues
    /// "loop" and shows the "sub" child; with looping it plays "loop" at once and hides "sub".
    /// </summary>
    public void showMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
             if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskSymbolLine) > 0 ||
                 (objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWild) > 0  ||
                 (objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskScatter) > 0 ||
                 (objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskTrans) > 0 )
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;

                if (isTransCheck)
                {
                    bigSymbolEff.SetActive(false);
                    // The burst effect is hidden so only the big symbol shows.
                    bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].SetActive(true);
                    bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
                    subBigAnimation = bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].transform.FindChild("sub").gameObject;
                    if (!p_isLoopAni)
                    {

                        bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "01", false);
                        bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0f);
                        subBigAnimation.SetActive(true);
                        subBigAnimation.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
                    }
                    else
                    {
                        bigSymbols[kittiesSymbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "loop", true);
                        subBigAnimation.SetActive(false);
                    }
                }
                else
                {
                    kittiesSymbol.showMark(MARK_DEFAULT, i,p_isLoopAni);
                }
                

            }
        }
    }

    /// <summary>
    /// Starts one TransAnimSymbol per window row when both p_isTrans and isTransCheck hold. The
    /// quest counts once per call, not per row, and only if the window has rows.
    /// </summary>
    public void showTransBigSymbol(bool p_isTrans = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (p_isTrans && isTransCheck)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                // Started by name so the symbol can be passed through the string overload.
                StartCoroutine("TransAnimSymbol", kittiesSymbol);
            }
        }
        if (p_isTrans && isTransCheck && objMark.Length > 0)
        {
            QuestManager.Instance.CheckCompleteQuest(QuestWork.e_BIG_WIN_SPIN, 1);
        }
    }
    /// <summary>
    /// Burst effect first, the big symbol after 0.8 s, and the burst hidden 0.3 s later. The quest
    /// progress is counted once in showTransBigSymbol.
    /// </summary>
    private IEnumerator TransAnimSymbol(KittiesSymbol p_symbol)
    {
        bigSymbolEff.SetActive(true);
        bigSymbolEff.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        yield return new WaitForSeconds(0.8f);
        bigSymbols[p_symbol.symbolId - SymbolData.SWORD].SetActive(true);
        bigSymbols[p_symbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "idle", true);
        bigSymbols[p_symbol.symbolId - SymbolData.SWORD].GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        yield return new WaitForSeconds(0.3f);
        bigSymbolEff.SetActive(false);
        
        // Each running copy of this coroutine walks the whole window, so every row gets
        // showBigScaleMark once per copy started.
        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.viewLineIndex = i;
            kittiesSymbol.showBigScaleMark(MARK_DEFAULT, i);
        }
    }
    #endregion

    #region Get Details
    /// <summary>
    /// Collects the wild-flagged rows from bottom to top, giving each a tDepth of 1.2 per row (0,
    /// 1.2 and 2.4 for rows 0 to 2). Returns an empty list when no row is flagged.
    /// </summary>
    public System.Collections.Generic.List<KittiesSymbol> getVariableWildSymbol()
    {

        System.Collections.Generic.List<KittiesSymbol> ksymbol = new System.Collections.Generic.List<KittiesSymbol>(); 
        Debug.LogWarning("ScatterParticle   start   3333");

        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWild) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                kittiesSymbol.tDepth = (i * 1.2f);
                ksymbol.Add(kittiesSymbol);
            }
        }
        return ksymbol;
    }


    /// <summary>
    /// Same as getVariableWildSymbol, but selects the rows with the MaskTrans bit.
    /// </summary>
    public System.Collections.Generic.List<KittiesSymbol> getVariableSymbol()
    {

        System.Collections.Generic.List<KittiesSymbol> ksymbol = new System.Collections.Generic.List<KittiesSymbol>();
        Debug.LogWarning("ScatterParticle   start   3333");

        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskTrans) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                kittiesSymbol.tDepth = (i * 1.2f);
                ksymbol.Add(kittiesSymbol);
            }
        }
        return ksymbol;
    }

    /// <summary>
    /// True when any row carries the MaskWild bit; the loop does not stop at the first hit, so
    /// every hit is logged.
    /// </summary>
    public bool WildCheck()
    {
        bool check = false;
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWild) > 0)
            {
                Debug.LogWarning("clone Wild firstLionWild44444444 : ");
                check = true;
            }
        }
        Debug.LogWarning("clone Wild firstLionWild44444444 : " + check);
        return check;
    }

    /// <summary>
    /// Plays the scale-up mark on each wild-flagged row.
    /// </summary>
    public void ScaleUpWild(int rillLineNum)
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWild) > 0)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;
                kittiesSymbol.showScaleMark(MARK_DEFAULT, i, false, false, true);
            }
        }
    }

    /// <summary>
    /// Plays the default mark with its fifth flag set on each wild-flagged row.
    /// </summary>
    public void FreeSpinWild(int rillLineNum)
    {

        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWild) > 0)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;
                kittiesSymbol.showMark(MARK_DEFAULT, i, false, false, true);
            }
        }
    }




    /// <summary>
    /// Any nonzero flag byte counts, whatever its bits.
    /// </summary>
    public void showStickyMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;
                kittiesSymbol.showMark(MARK_STICKY, i);
            }
        }
    }


    /// <summary>
    /// Uses the TOTSymbol component of bonus-flagged rows, so those cells must carry one.
    /// </summary>
    public void showAllTOTMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskSymbolBonus) > 0)
            {
                TOTSymbol totSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<TOTSymbol>();
                totSymbol.viewLineIndex = i;
                totSymbol.showMark(MARK_DEFAULT, i);
            }
        }
    }

    /// <summary>
    /// Only records the row number in each bonus-flagged cell.
    /// </summary>
    public void showAllBonusMark(bool p_isScale)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskSymbolBonus) > 0)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;
            }
        }
    }

    /// <summary>
    /// Sends showBox to every row with any flag set.
    /// </summary>
    public void showBox()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].SendMessage("showBox");
            }
        }
    }
    /// <summary>
    /// p_index is a row of the window and p_extra a bit mask. For example, with objMark 5 and
    /// p_extra 4 the AND is 4 and the cell receives showMark(4), while p_extra 2 sends nothing.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {


        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + p_index))].SendMessage("showMark", p_extra);
        }

    }
    /// <summary>
    /// Same test as showMarkWithIndex, but sends showMarkScale instead.
    /// </summary>
    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + p_index))].SendMessage("showMarkScale", p_extra);
        }
    }


    /// <summary>
    /// Each row plays the Line sound, then the Run sound.
    /// </summary>
    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.playSymbolSound((int)Effect.Line);
            kittiesSymbol.playSymbolSound((int)Effect.Run);
        }
    }

    /// <summary>
    /// Replaces both arrays by reference without touching the cells; later mark calls read them.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;

    }

    /// <summary>
    /// Covers the window plus one cell above and one below: with 3 rows, size is 5 and the offsets
    /// run from header - 2 to header + 2. p_symbol is passed through to each cell's hideMark.
    /// </summary>
    public void hideMark(int p_symbol =-1)
    {
        int size = objMark.Length + 2;
        for (int i = 0; i < size; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - size / 2 + i))].SendMessage("hideMark", p_symbol);
        }
        if (isTransCheck)
        {
            for (int j = 0; j < bigSymbols.Length; j++)
            {
                bigSymbols[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rows with the MaskWildBoxAni bit play the variable-symbol transition with bVariableSymbol.
    /// </summary>
    public void TransAniSymbol(int bVariableSymbol)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)KittiesSymbolData.KittiesHide.MaskWildBoxAni) > 0)
            {
                KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
                kittiesSymbol.viewLineIndex = i;
                kittiesSymbol.showTransVariableMark(MARK_DEFAULT, i, bVariableSymbol);
            }
        }
    }


    /// <summary>
    /// Same five-cell span as hideMark for three rows.
    /// </summary>
    public void hideWildBoxAniMark()
    {
        int size = objMark.Length + 2;
        for (int i = 0; i < size; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - size / 2 + i))].SendMessage("hideWildBoxAniMark");
        }
    }

    #endregion

    #region Spin
    /// <summary>
    /// Clears every thrill flag and hides the box.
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
    /// Order matters: spinSpd is zeroed so nothing moves until increaseRollSpd runs, a fresh run is
    /// chosen for refills, marks are hidden around the old header before it moves, and spinTimer
    /// covers the delay plus the roll.
    /// </summary>
    public void spinLine()
    {
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isTensionSndPlay = false;
        spinSpd = 0f;
        resetSymbolLineCnt();
        hideMark();
        isRollEnd = false;
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }

    /// <summary>
    /// After spinDelayTime the header rises a third of a cell in 0.2 s with the other cells
    /// following it, then the roll starts.
    /// </summary>
    private IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);

        // spdUpframe / 1000 is integer division, giving 0 for the default 60, so the ramp adds
        // nothing and the roll runs at baseSpd.
        StartCoroutine(increaseRollSpd(spdIncrease * 1000f, spdUpframe / 1000));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        // Broadcast to this object and its children.
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Stopping both coroutines before starting one keeps the two follow modes from running
    /// together, since moveHeaderSpin moves all the cells itself.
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
    #endregion

    #region RillLine Renewal 

    /// <summary>
    /// Mark effects come from the manager, not from rillMarkEffPre.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }

    /// <summary>
    /// Each call creates a new instance, which the caller owns.
    /// </summary>
    public Transform makeSymbolMarkEff(int p_id)
    {
        Transform eft = (Transform)Instantiate(symbolMarkEffPre[p_id]);
        return eft;
    }

    /// <summary>
    /// A forced scatter run uses up the flag; otherwise any id below symbolNumSize is chosen. The
    /// run length is drawn in both cases.
    /// </summary>
    private void resetSymbolLineCnt()
    {
        if (rillManager.GetScatterCnt >= 3 && isScatterThrill)
        {
            ranSymbol = SymbolData.T_SCATTER;
            isScatterThrill = false;
        }
        else
        {
            ranSymbol = (byte)Random.Range(0, (int)symbolNumSize);
        }

        ranCnt = (byte)Random.Range((int)minSymbolLinCnt, maxSymbolLinCnt + 1);
    }

    /// <summary>
    /// Builds the reel from scratch and puts the header at index 0.
    /// </summary>
    public void initLine(Transform p_rillPrefab, int p_symbolNumSize, int p_rillSize = 30)
    {
        if (p_rillPrefab != null)
        {
            rillPreFab = p_rillPrefab;
        }
        symbolNumSize = (byte)p_symbolNumSize;
        if (myTransform == null)
        {
            myTransform = transform;
        }
        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        int ranTempResult;
        int beforeSymbol = 0;
        // If the current run's symbol equals the previous run's, i is stepped back so the next
        // cell overwrites this slot; a run repeating the previous symbol is thus overwritten by
        // the run after it. A scatter ends its run after one cell.
        for (int i = 0; i < rillObjs.Length; i++)
        {
            ranTempResult = ranSymbol;
            insertRillObj(i, ranTempResult);
            if (beforeSymbol == (int)ranSymbol)
            {
                i--;
            }


            if (ranTempResult != SCATTER_SYMBOL)
            {
                ranCnt--;
            }
            else
            {
                ranCnt = 0;
            }
            if (ranCnt == 0)
            {
                beforeSymbol = (byte)ranTempResult;
                resetSymbolLineCnt();
            }

        }
        // The header restarts at 0 on every build.
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// A new slot is positioned by its index. An existing slot keeps its position, is reset with
    /// changeCentralSymbolToNomal and destroyed, and a fresh instance takes its place. The cell is
    /// named after its slot, parented to this reel and given p_id as its sprite.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {

        Vector3 beforeRillObjLoc = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            beforeRillObjLoc = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        }
        else
        {
            beforeRillObjLoc = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<KittiesSymbol>().changeCentralSymbolToNomal(p_viewLine);
            Destroy(rillObjs[p_index].gameObject);
        }
        rillObjs[p_index] = (Transform)Instantiate(rillPreFab);
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = beforeRillObjLoc;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<KittiesSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<KittiesSymbol>().changeSpr(p_id);
        rillObjs[p_index].GetComponent<KittiesSymbol>().VariableSymbolCheck = false;
        return rillObjs[p_index];
    }

    /// <summary>
    /// Sets spinSpd to baseSpd at once, then adds p_increase after each of p_frame frames; a
    /// p_frame of 0 leaves it at baseSpd.
    /// </summary>
    private IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        spinSpd = baseSpd;
        for (int i = 0; i < p_frame; i++)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }

    /// <summary>
    /// Runs until stopped. spinTimer falls only here, so the landing waits end only while this runs
    /// or after stopRill.
    /// </summary>
    private IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;

            float moveDis = spinSpd * Time.deltaTime;
            // The header moves here, and moveRillObjs moves every other cell by the same amount.
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);
            yield return 0;
        }
    }

    /// <summary>
    /// Copies the header's per-frame drop onto the other cells; a rise gives a negative distance
    /// and lifts them too.
    /// </summary>
    private IEnumerator checkHeaderMoveDis()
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
    /// Shifts every cell except the header, then recycles any that fell out of the bottom.
    /// </summary>
    private void moveRillObjs(float moveDis)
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
    /// Makes up to Length passes per frame. Each pass takes the lowest cell and, if it is below
    /// -rill_ItemYDis * itemBottomCnt, places it one gap above cell bottomIndex - 1, its ring
    /// neighbour and the current top, and then refills it.
    /// </summary>
    private void checkObjBottom()
    {
        int bottomIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {

            if (rillObjs[bottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int topIndex = bottomIndex - 1;
                if (topIndex < 0)
                {
                    topIndex = rillObjs.Length - 1;
                }
                rillObjs[bottomIndex].localPosition = Vector3.up * (rillObjs[topIndex].localPosition.y + rill_ItemYDis);

                // Normal runs feed ranSymbol while ranCnt lasts; a moved cell with ranCnt at 0
                // keeps its old sprite.
                if (ranSymbol != SCATTER_SYMBOL)
                {
                    if (ranCnt > 0)
                    {
                        ranCnt--;
                        insertRillObj(bottomIndex, ranSymbol);
                        checkSymbols = ranSymbol;
                        bottomIndex++;
                        if (bottomIndex >= rillObjs.Length)
                        {
                            bottomIndex = 0;
                        }
                    }
                }
                else if (checkSymbols != ranSymbol)
                {

                    insertRillObj(bottomIndex, ranSymbol);
                    checkSymbols = ranSymbol;
                    ranCnt = 0;
                    bottomIndex++;
                    if (bottomIndex >= rillObjs.Length)
                    {
                        bottomIndex = 0;
                    }
                }
                else
                {
                    // In that case the next id from randomSetSymbol is used instead.
                    ranSymbol = (byte)randomSetSymbol[randomPointer];
                    randomPointer++;
                    if (randomPointer >= 12)
                    {
                        randomPointer = 0;
                    }
                    insertRillObj(bottomIndex, ranSymbol); ;
                    checkSymbols = ranSymbol;
                    ranCnt = 0;
                    bottomIndex++;
                    if (bottomIndex >= rillObjs.Length)
                    {
                        bottomIndex = 0;
                    }
                }

            }
            // An exhausted run picks a new one, which may be a forced scatter run.
            if (ranCnt <= 0)
            {
                resetSymbolLineCnt();
            }


        }
    }

    /// <summary>
    /// Finds the lowest localPosition.y; on ties, the earliest index wins.
    /// </summary>
    private int findBottomIndex()
    {
        int resultIndex = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[resultIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                resultIndex = i;
            }
        }
        return resultIndex;
    }

    #endregion
    /// <summary>
    /// Destroys every cell; the array keeps the destroyed references until initLine rebuilds it.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform t in rillObjs)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Indexes the ring directly, not a window row.
    /// </summary>
    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    #region etc
    /// <summary>
    /// Returns the first window row from the bottom that holds KITTIE_GLOBE, or null. Rows up to
    /// that one get depth set to their row number.
    /// </summary>
    public KittiesSymbol getKittiesDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.depth = i;
            if (kittiesSymbol.symbolId == SymbolData.KITTIE_GLOBE)
            {
                return kittiesSymbol;
            }
        }
        return null;
    }

    public void showAllVarialbleMarks(bool p_isLoop)
    {
    }

    /// <summary>
    /// Spins the reel on and lands it on three wild cells.
    /// </summary>
    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }

    private IEnumerator changeObjToWildInterval()
    {
        thrillBoxLine.SetActive(true);
        hideMark();
        // spinSpd is not reset here, so the reel rolls at whatever speed it last had.
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1.25f);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        // The two tweens are started together, and isRollEnd is set as soon as they start, not
        // when they finish.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], (Vector3.down * rill_ItemYDis) / 3f, 0, 0.25f, EaseType.Linear);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);
        isRollEnd = true;
    }
    #endregion

    /// <summary>
    /// Plays the default mark on every window row.
    /// </summary>
    public void showAllSymbolAni()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            KittiesSymbol kittiesSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2 + i))].GetComponent<KittiesSymbol>();
            kittiesSymbol.viewLineIndex = i;
            kittiesSymbol.showMark(MARK_DEFAULT, i);
        }
    }
}
