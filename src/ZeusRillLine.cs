/*
 * Animates one slot reel as a looping column of symbol objects and manages what lands in its three
 * visible rows. initLine builds the column and spinLine starts it scrolling. setResult or
 * setFakeThrillResult then hands in the outcome, and a coroutine waits out the spin and thrill
 * time, writes the result symbols into the column, tweens them to rest and sets isRollEnd. Two
 * mutually exclusive coroutines move the column: one scrolls it at spinSpd, the other copies a
 * tweened header object's motion to every other object, and both send objects that fall off the
 * bottom back to the top. After a stop, the show/hide methods use objMark, resultSymbols and the
 * header index to find the visible rows and drive their ZeusSymbol effects, partly through
 * counters shared with ZeusRillManager.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

public class ZeusRillLine : MonoBehaviour
{
    /// <summary>
    /// Cached in initLine; it is the parent of every symbol object and the start of the two-level
    /// SendMessage path to the parent's parent.
    /// </summary>
    private Transform myTransform;
    public int rillLineIndex = 0;
    public GameObject[] symbolBoxArr;
    [SerializeField] private GameObject goScaleWildEffect;
    [SerializeField] private GameObject goScaleWildMarkEffect;
    
    private ZeusSlotManager slotManager;
    public float thrillTime = 0.0f;
    private bool isHasBonus = false;
    /// <summary>
    /// Per-row bit masks from setResult, ANDed against a line mask in showAllTensionMark.
    /// </summary>
    private byte[] tensionMark = new byte[4];
    public GameObject thrillBoxLine;
    public bool isThrillBoxShow;
    /// <summary>
    /// A non-zero value makes the thrill phase ask the manager to show tension marks for this line.
    /// </summary>
    private byte lineTensionMark;
    /// <summary>
    /// Makes the thrill-phase start actions run once per spin; spinLine resets it.
    /// </summary>
    bool isTensionSndPlay = false;

    private ZeusThunderManager ThunderManager;

    // 스피닝관련 변수 //
    public float spinDelayTime = 0.0f;
    public float spinTime = 2.0f;
    /// <summary>
    /// Set to spinTime + spinDelayTime by spinLine and decremented only inside moveHeaderSpin; both
    /// stop sequences wait for it to reach zero before doing anything.
    /// </summary>
    public float spinTimer = 0.0f;
    public Transform[] rillMarkEffPre;
    public Transform rillPreFab; // 릴에 들어가는 BaseSymbol이 들어감.
    public Transform[] symbolMarkEffPre; // Symbol 마크이펙트 모음.
    public float baseSpd;

    public bool isRollEnd = true;
    public bool[] isThrillActive = new bool[3];

    /// <summary>
    /// Ring of symbol objects; vertical order follows index order, each object one rill_ItemYDis
    /// above the previous index, wrapping from the last index back to 0.
    /// </summary>
    private Transform[] rillObjs;
    public ZeusRillManager rillManager;
    /// <summary>
    /// The object that the spin or a tween moves directly; every other object follows its per-frame
    /// displacement.
    /// </summary>
    private int moveHeaderIndex = 0;
    public int rillSize;
    public float spinSpd;

    /// <summary>
    /// Vertical distance between neighbouring symbols, used for initial layout, recycling and the
    /// overshoot tweens.
    /// </summary>
    public float rill_ItemYDis = 150.0f;
    /// <summary>
    /// Objects lower than -rill_ItemYDis * itemBottomCnt are recycled to the top; with the defaults
    /// that threshold is -450.
    /// </summary>
    public int itemBottomCnt = 3; // 화면이 총 5칸이니. 하위가 3이면 상위2
    public float spdIncrease = 50.0f;
    public int spdUpframe = 60;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    /// <summary>
    /// 1-based symbol values, one per visible row, lowest row first; insertCurrectSymbol subtracts
    /// 1 to get sprite ids.
    /// </summary>
    public byte[] resultSymbols = new byte[3];
    byte[] fakeResultSymbols = new byte[4];

    /// <summary>
    /// Per-row bit flags tested by the show methods; its Length also sets how many rows around the
    /// header are addressed.
    /// </summary>
    byte[] objMark = new byte[3];
    /// <summary>
    /// Besides marking a finished result, -1 makes stopRill ignore calls, and both stop sequences
    /// set it right before inserting symbols.
    /// </summary>
    private int resultType = -1; // -1 : 결과 삽입계산 끝나고 나타내기만 하면 됨 / 0 : 리얼 결과 / 1 : 공짜 결과
    /// <summary>
    /// Slots 0-3 hold the fake-thrill tweens; slots 4-5 are shared by the real stop and
    /// changeObjToWild.
    /// </summary>
    private Tweener[] rillTweeners = new Tweener[10];
    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.07f;

    /// <summary>
    /// Three rows of value 11, which become sprite id 10 after the 1-based conversion.
    /// </summary>
    byte[] wildSymbolData = { 11, 11, 11 };

    /// <summary>
    /// The coroutines are started by name so that StopCoroutine(string) can stop them; these
    /// strings must match the method names exactly.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    void Start()
    {
        // Looked up only when not already assigned; ScaleUpWild calls into it.
        if (ThunderManager == null)
        {
            ThunderManager = FindObjectOfType<ZeusThunderManager>();
        }
        initSymbolBox();
        
    }

    void Update()
    {

    }

    private void initSymbolBox()
    {
    }


    /// <summary>
    /// Skips the remaining spin and thrill time and lands the result at once.
    /// </summary>
    public void stopRill()
    {
        // -1 means no result is pending or the result symbols are already rolling in, so there is
        // nothing to cut short.
        if (resultType == -1)
            return;

        spinTimer = 0.0f;
        thrillTime = 0.0f;
        // This also ends moveHeaderSpin, increaseRollSpd and any running fake-thrill sequence;
        // with both timers at zero, the restarted HeaderMoveCheckRollTime skips its waits and
        // inserts resultSymbols right away.
        StopAllCoroutines();
        StartCoroutine(HeaderMoveCheckRollTime());
    }



    /// 실제 게임 리절트 전용
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        // The arrays are stored by reference, not copied; the started coroutine waits out the
        // current spin and thrill time by itself.
        lineTensionMark = p_lineTensionMark;
        resultType = 0;
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// 가짜 결과 적용
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        // A fake thrill first lands on fakeResultSymbols, then spins again and lands on p_result.
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        // Looks for the target symbol among the real results.
        bool isInnnerResult = false;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isInnnerResult = true;
                break;
            }
        }

        if (isInnnerResult)
        {
            // When the target is already there, the fake stop shows the real symbols, sharing the
            // same array.
            fakeResultSymbols = p_result;
        }
        else
        {
            fakeResultSymbols = new byte[p_result.Length];
            for (int i = 0; i < p_result.Length; i++)
            {
                // The int overload of Random.Range excludes its upper bound, so each filler value
                // is 1 to 9.
                fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, 10);
            }
            // For a 3-row result, Random.Range(0, 2) puts the target in row 0 or row 1.
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }


        StartCoroutine(setFakeThrillResultInterval());
    }

    /// <summary>
    /// Fake-thrill sequence: wait for the spin, show the thrill box, land on the fake symbols,
    /// respin, then land on the real ones.
    /// </summary>
    IEnumerator setFakeThrillResultInterval()
    {

        while (spinTimer > 0.0f)
            yield return 0;

        // Thrill time runs down without effects until 0.8 s remain; for example, 2.0 gives 1.2 s
        // of plain spinning first.
        while (thrillTime > 0.8f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        //풀기
        while (thrillTime > 0.0f)
        {
            // On the first tension frame only the thrill box is shown; unlike the real stop, there
            // is no sound and no tension marks.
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

        // From here on, stopRill returns early, so it cannot restart the rest of this sequence.
        resultType = -1;
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // The header sits ten slots above the lowest object. Tweening it to a third of a slot
        // below rest drags the whole column down so the fake symbols roll in and overshoot; with
        // 150 spacing that overshoot is 50 units.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3.0f), 0.0f, 1.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.0f, 2.0f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        // The 2.0 s return tween is destroyed after 1.7 s, so the column is left wherever it has
        // reached when the respin starts.
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        Debug.Log("setFakeThrillResultInterval 2");

        // With spdIncrease 50 and spdUpframe 60, this adds 500 per frame for 6 frames, ending at
        // baseSpd + 3000.
        StartCoroutine(increaseRollSpd(spdIncrease * 10.0f, spdUpframe / 10));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1.0f);
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // The real result rolls in with a smaller overshoot of a quarter slot (37.5 units at 150
        // spacing) over 0.5 s; the two waits below add up to 0.51 s before the bounce back.
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 4.0f), 0.0f, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.41f);

        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.0f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        Debug.Log("setFakeThrillResultInterval 3");

        yield return new WaitForSeconds(0.1f);
        // Unity's bool conversion on the GameObject skips this when the box is unassigned or
        // destroyed.
        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);

        // The fake sequence ends without the scatter, scatter-sound or free-spin wild steps that
        // the real stop runs.
        isRollEnd = true;
        isThrillBoxShow = false;
    }

    //릴 처리  
    public void showThrillBox()
    {
        // Returns early when the box is already active, so repeated calls change nothing.
        if (thrillBoxLine.activeSelf)
            return;
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Writes symbols into the rows centred on a newly chosen header; the following tween on that
    /// header brings them into view.
    /// </summary>
    private void insertCurrectSymbol(byte[] p_symbol)
    {

        // The new header is ten ring positions past the lowest object, which puts it about ten
        // slots above the bottom, well above the rows near y = 0, so symbols are swapped out of
        // view.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            // Rows are centred on the header: for 3 symbols the offsets are -1, 0 and +1, so
            // p_symbol[0] becomes the lowest visible row.
            int tGap = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i);
            // Result values are 1-based, so value 5 becomes sprite id 4.
            Transform tNowTran = insertRillObj(tGap, (p_symbol[i] - 1), i);
            ZeusSymbol tNowSymbol = tNowTran.GetComponent<ZeusSymbol>();
        }
    }

    /// <summary>
    /// Real stop sequence: wait for the spin, run the tension phase, roll in resultSymbols, then
    /// apply scatter and wild effects.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {

        while (spinTimer > 0.0f)
            yield return 0;
        //풀기
        while (thrillTime > 2.4f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        //풀기
        while (thrillTime > 0.0f)
        {
            // Runs once per spin, and only when isThrillBoxShow is true: it shows the tension
            // marks, plays sound 11 and shows the thrill box.
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    ZeusSlotManager.sndPlayer.playSound(11);
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        resultType = -1;
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // This is the same roll-in as the fake stop but faster: a third-of-a-slot overshoot over
        // 0.25 s, which matches the 0.1 + 0.15 s of waits, and then a bounce back over
        // stopUpDuration.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3.0f), 0.0f, 0.25f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
        //플레이 라스트사운드
        ZeusSlotManager.sndPlayer.playSound(5);
        // This runs before activeCurScatter adds this line's count, so the sound choice sees only
        // what earlier stopped lines added.
        activeCurScatterSound();
        yield return new WaitForSeconds(0.15f);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.0f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        yield return new WaitForSeconds(0.1f);
        // These run only after the bounce plus 0.1 s, so they act on rows that have settled at
        // their final positions.
        activeCurScatter();
        activeCurFreeSpinWild();

        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);
        // Callers read isRollEnd to know that this line has stopped.
        isRollEnd = true;
        isThrillBoxShow = false;
    }

    void checkTentionObj()
    {
        // Zero means this line has no tension rows, so the manager is not called.
        if (lineTensionMark > 0)
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
    }

    private void addFindBonusCnt()
    {
        // Each row with value 11 increments the static jackpotCnt shared by all lines; calling
        // this twice for one stop counts the same rows twice.
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 11) // 보너스
            {
                ZeusRillManager.jackpotCnt++;
            }
        }
    }

    private void activeCurBonus()
    {
        int tNowBackUpCnt = ZeusRillManager.jackpotCnt;
        addFindBonusCnt();
        if ((rillLineIndex == 4 && ZeusRillManager.jackpotCnt < 5) || (rillLineIndex == 3 && ZeusRillManager.jackpotCnt < 4))
        {
            // The message goes to the object two levels above this line.
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else if (rillLineIndex == 2 && ZeusRillManager.jackpotCnt >= 3)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
        else if (rillLineIndex >= 3 && ZeusRillManager.jackpotCnt >= 4)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
    }

    /// <summary>
    /// Plays the jackpot effect on every visible row and records each row's index on its symbol.
    /// </summary>
    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            tScaleTranMove.viewLineIndex = i;
            tScaleTranMove.showJackpot(true,i);
        }
    }

    /// <summary>
    /// Highlights rows whose stored tension mask shares a bit with p_tensionMark; a row mask of 3
    /// and an argument of 2 give 2, so that row shows.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            Debug.Log(tensionMark[i] + " tension Mark " + p_tensionMark + "  " + (tensionMark[i] & p_tensionMark) + " index " + i);
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                tScaleTranMove.showMark(0, i, false, true);
            }
        }
    }

    private void addFindWildCnt()
    {
        // A counter of -1 turns wild counting off for every line.
        if (ZeusRillManager.wildRillStopCnt == -1)
            return;

        for (int i = 0; i < resultSymbols.Length; i++)
        {
            // Values 16 to 19 inclusive count as wild stops, one per row.
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                ZeusRillManager.wildRillStopCnt++;
            }
        }
    }

    private void activeCurWild()
    {
        int tNowBackUpCnt = ZeusRillManager.wildRillStopCnt;
        addFindWildCnt();
        if (rillLineIndex == 3 && ZeusRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == 1 && ZeusRillManager.wildRillStopCnt >= 4)
            {
                showAllDragonWildMark2();
            }
            if (rillLineIndex == 3 && ZeusRillManager.wildRillStopCnt >= 8)
            {
                showAllDragonWildMark2();
            }
        }
    }

    public void showAllDragonWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            tScaleTranMove.viewLineIndex = i;
            tScaleTranMove.showCentralAni(i,true);
        }
    }

    private void activeCurFreeSpinWild()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Any value above 12 qualifies, including 13; FreespinCheck is asked again for each
            // qualifying row.
            if (resultSymbols[i] > 12)
            {
                if (rillManager.FreespinCheck())
                {
                    int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                    ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                    tScaleTranMove.viewLineIndex = i;
                    tScaleTranMove.showMark(0, i, true, true);
                }
            }
        }
    }


    public void ShowScatterMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Only rows whose result value is 13 get the scatter mark.
            if (resultSymbols[i] == 13)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tShowMarkLine = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                tShowMarkLine.viewLineIndex = i;
                tShowMarkLine.showScatterMark(0, i, false);
            }
        }
    }


    private void activeCurScatter()
    {
        // Every row with value 13 adds to the manager's addedScatterCnt.
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 13)
            {
                rillManager.addedScatterCnt++;
            }
        }

        if (rillLineIndex < 3)
        {

            bool tResultScatter = false;
            for (int i = 0; i < objMark.Length; i++)
            {
                if (resultSymbols[i] == 12)
                {
                    int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                    ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                    tScaleTranMove.viewLineIndex = i;
                    tScaleTranMove.showMark(0, i, true);
                }
            }            
        }
        else if (rillLineIndex == 3)
        {
            rillManager.hideScatterMark();
        }
    }

    private void activeCurScatterSound()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (resultSymbols[i] == 12)
            {
                ZeusSlotManager.sndPlayer.playSound(15);
            }
            else if (resultSymbols[i] == 13)
            {
                if (rillLineIndex == 1)
                {
                    ZeusSlotManager.sndPlayer.playSound(6);
                }
                else if (rillLineIndex == 2)
                {
                    if (rillManager.addedScatterCnt == 1)
                        ZeusSlotManager.sndPlayer.playSound(7);
                }
                else if (rillLineIndex == 3)
                {
                    if (rillManager.addedScatterCnt == 2)
                        ZeusSlotManager.sndPlayer.playSound(8);
                }
            }
        }
    }

    public void showMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // A row qualifies when its mark has bit 1, bit 2 or bit 32 set.
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (((objMark[i] & 32) > 0) && (objMark[i] != 8 || objMark[i] != 16)))
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                tScaleTranMove.viewLineIndex = i;
                if (p_isSymbolLine == true)
                {
                    // The loop stops at the first symbol whose showMark returns true, and that row
                    // starts the shared mark effect with animation "01".
                    if (tScaleTranMove.showMark(0, i, p_isLoopAni, false, p_isSymbolLine) == true)
                    {
                        Spine.Unity.SkeletonAnimation skaMarkAni;
                        skaMarkAni = goScaleWildMarkEffect.GetComponent<Spine.Unity.SkeletonAnimation>();
                        skaMarkAni.AnimationName = "01";
                        skaMarkAni.Reset();
                        goScaleWildMarkEffect.gameObject.SetActive(true);
                        break;
                    }
                }
                else
                {
                    if (tScaleTranMove.showMark(0, i, p_isLoopAni, false) == true)
                    {
                        Spine.Unity.SkeletonAnimation skaMarkAni;
                        skaMarkAni = goScaleWildMarkEffect.GetComponent<Spine.Unity.SkeletonAnimation>();
                        skaMarkAni.AnimationName = "01";
                        skaMarkAni.Reset();
                        goScaleWildMarkEffect.gameObject.SetActive(true);
                        break;
                    }
                }                
            }
        }
    }

    /// <summary>
    /// Row 0 is the lowest visible row; the index is used without a range check.
    /// </summary>
    public ZeusSymbol GetShowMark(int _nYpos)
    {
        ZeusSymbol tScaleTranMove = null;
        int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + _nYpos);
        tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();

        return tScaleTranMove;
    }

    /// <summary>
    /// Collects the rows whose mark has bit 2 set and gives each a tDepth of row × 1.2, so 0, 1.2
    /// or 2.4.
    /// </summary>
    public System.Collections.Generic.List<ZeusSymbol> getVariableWildSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<ZeusSymbol> tNowVaiableSymbol = new System.Collections.Generic.List<ZeusSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            if ((objMark[i] & 2) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                tScaleTranMove.tDepth = i * 1.2f;
                tNowVaiableSymbol.Add(tScaleTranMove);
            }
        }
        return tNowVaiableSymbol;
    }
    /// <summary>
    /// Same as getVariableWildSymbol but for mark bit 4.
    /// </summary>
    public System.Collections.Generic.List<ZeusSymbol> getVariableSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<ZeusSymbol> tNowVaiableSymbol = new System.Collections.Generic.List<ZeusSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            if ((objMark[i] & 4) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                tScaleTranMove.tDepth = i * 1.2f;
                tNowVaiableSymbol.Add(tScaleTranMove);
            }
        }
        return tNowVaiableSymbol;
    }

    /// <summary>
    /// This is a numeric compare, not a bit test: it is true only when every row's mark is at least
    /// 2, and true for an empty array.
    /// </summary>
    public bool WildCheck()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (objMark[i] < 2)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Plays the thunder effect across the three rows, then a scale effect anchored on the wild
    /// row, and swaps the rows' sprites; the waits set how long the sequence takes.
    /// </summary>
    public IEnumerator ScaleUpWild()
    {
        int nWildPos = 0;
        ZeusSymbol[] arrSymbolObj = new ZeusSymbol[3];
        if (slotManager == null)
        {
            slotManager = FindObjectOfType<ZeusSlotManager>();
        }
        Spine.Unity.SkeletonAnimation skaAni = null;

        for (int i = 0; i < arrSymbolObj.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            arrSymbolObj[i] = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            // The wild row is the one whose symbolId minus 3 equals selectBonus; the last match
            // wins, and row 0 is used if none matches.
            if (arrSymbolObj[i].symbolId - 3 == slotManager.selectBonus)
                nWildPos = i;
        }

        ThunderManager.StartThunderEffectToFreeSpin(arrSymbolObj[nWildPos], arrSymbolObj);
        yield return new WaitForSeconds(2.2f);

        skaAni = goScaleWildEffect.GetComponent<Spine.Unity.SkeletonAnimation>();
        // The animation name follows the wild row: "bot" for row 0, "mid" for row 1, "top" for row
        // 2.
        if (nWildPos == 0)
        {
            skaAni.AnimationName = "bot";
        }
        else if (nWildPos == 1)
        {
            skaAni.AnimationName = "mid";
        }
        else if (nWildPos == 2)
        {
            skaAni.AnimationName = "top";
        }
        skaAni.Reset();
        goScaleWildEffect.gameObject.SetActive(true);
        ZeusSlotManager.sndPlayer.playSound(14);
        yield return new WaitForSeconds(0.6f);

        // Bottom to top, the rows switch to sprite ids 15, 14 and 13.
        arrSymbolObj[0].changeSpr(15);
        arrSymbolObj[1].changeSpr(14);
        arrSymbolObj[2].changeSpr(13);


    // Waits 3.3 s, or 5.5 s when the manager reports five of a kind, before the mark effect
    // switches to its "loop" animation.
    if(!rillManager.isFiveOfAKind)
        yield return new WaitForSeconds(3.3f);
    else
        yield return new WaitForSeconds(5.5f);

        Spine.Unity.SkeletonAnimation skaMarkAni;
        skaMarkAni = goScaleWildMarkEffect.GetComponent<Spine.Unity.SkeletonAnimation>();
        skaMarkAni.AnimationName = "loop";
        skaMarkAni.Reset();
    }

    int CheckSymbolId()
    {
        return 0;
    }

    public void FreeSpinWild(int rillLineNum)
    {
        Debug.LogWarning("showAllSymbolAni");
        for (int i = 0; i < objMark.Length; i++)
        {
            // Rows whose mark has bit 2 set show their mark with the last flag true.
            if ((objMark[i] & 2) > 0)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                tScaleTranMove.viewLineIndex = i;
                tScaleTranMove.showMark(0, i, false, false, true);
            }
        }
    }

    public void showStickyMark()
    {
        Debug.LogWarning("showAllSymbolAni");
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            // Any non-zero mark qualifies; the first showMark argument is 1 here, while every
            // other showMark call in this class passes 0.
            if (objMark[i] > 0)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                tScaleTranMove.viewLineIndex = i;
                tScaleTranMove.showMark(1, i, false, false);
            }
        }
    }



    public void showAllTOTMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            // Bit 8 rows are driven through their TOTSymbol component instead of ZeusSymbol.
            if ((objMark[i] & 8) > 0)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                TOTSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<TOTSymbol>();
                tScaleTranMove.viewLineIndex = i;
                tScaleTranMove.showMark(0, i);
            }
        }
    }


    public void showAllBonusMark(bool p_isScale)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                tScaleTranMove.viewLineIndex = i;
            }
        }
    }

    public void showBox()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            // Every row with a non-zero mark gets a "showBox" message.
            if (objMark[i] > 0)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                rillObjs[nAddLine].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// p_extra is a bit mask: it is tested against one row's mark and passed on as the message
    /// argument.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + (objMark[p_index]) + " markvalue " + ((objMark[p_index]) & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index);
            rillObjs[nAddLine].SendMessage("showMark", p_extra);
        }
    }
    /// <summary>
    /// Same test as showMarkWithIndex, but the message sent is "showMarkScale".
    /// </summary>
    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + (objMark[p_index]) + " markvalue " + ((objMark[p_index]) & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index);
            rillObjs[nAddLine].SendMessage("showMarkScale", p_extra);
        }
    }
    /// <summary>
    /// Every visible row plays symbol sounds 9 and 10, whatever its mark.
    /// </summary>
    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            tScaleTranMove.playSymbolSound(9);
            tScaleTranMove.playSymbolSound(10);
        }
    }

    /// <summary>
    /// Replaces the marks and results by reference without starting any coroutine; later show/hide
    /// calls read these arrays.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }

    /// <summary>
    /// Always covers three rows, whatever the length of objMark; if any symbol reports that it hid
    /// a mark, the shared mark effect is switched off.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        for (int i = 0; i < 3; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            if (rillObjs[nAddLine].GetComponent<ZeusSymbol>().hideMark( p_symbol))
            {
                goScaleWildMarkEffect.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends "ChangeTabSprDepth" with false to the three visible rows.
    /// </summary>
    public void ChangeSymbolPanelDepth()
    {
        for (int i = 0; i < 3; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            rillObjs[nAddLine].SendMessage("ChangeTabSprDepth", false);
        }
    }

    /// <summary>
    /// Handles only the first row with value 13: the loop breaks there even when that symbol has no
    /// animation to remove.
    /// </summary>
    public void HideScatterMark()
    {
        for (int i = 0; i < 3; i++)
        {
            if (resultSymbols[i] == 13)
            {
                int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
                ZeusSymbol tShowMarkLine = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
                if (tShowMarkLine != null && tShowMarkLine.aniObj!=null)
                {
                    tShowMarkLine.spr.gameObject.SetActive(true);
                    tShowMarkLine.aniDestroy(tShowMarkLine.aniObj.gameObject);
                    tShowMarkLine.symbolMask.SetActive(false);
                }
                break;
            }
        }
    }

    public void hideWildBoxAniMark()
    {
        // Covers objMark.Length + 2 positions starting one below the header; for 3 rows that is
        // header-1 through header+3, two past the visible rows.
        int tLimit = objMark.Length + 2;
        for (int i = 0; i < tLimit; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            rillObjs[nAddLine].SendMessage("hideWildBoxAniMark");
        }
    }

    /// <summary>
    /// Clears every thrill flag as well as hiding the box.
    /// </summary>
    public void hideThrillBox()
    {
        for (int i = 0; i < isThrillActive.Length; i++)
        {
            isThrillActive[i] = false;
        }
        thrillBoxLine.SetActive(false);
    }

    public void spinLine()
    {
        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);

        // Re-arms the once-per-spin tension start and sets the speed to zero until spinInterval
        // ramps it up.
        isTensionSndPlay = false;
        spinSpd = 0;

        hideMark();

        isRollEnd = false;
        // The timer includes the start delay, so with the default 2.0 and no delay the line spins
        // for about 2 s before a stop sequence can proceed.
        spinTimer = spinTime + spinDelayTime;
        Transform tNowTran = null;

        for (int i = 0; i < 3; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            tNowTran = rillObjs[nAddLine].transform;
            // Visible rows whose z was changed are moved back to x = 0 and z = 0 while keeping
            // their y.
            if (tNowTran.localPosition.z != 0)
                tNowTran.localPosition = new Vector3(0, tNowTran.localPosition.y, 0);
        }
        tNowTran = null;
        StartCoroutine(spinInterval());
    }

    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        // Before spinning, the header is lifted a third of a slot over 0.2 s in follow mode, and
        // the whole column goes up with it.
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * (rill_ItemYDis / 3.0f), 0.0f, 0.2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);

        StartCoroutine(increaseRollSpd(spdIncrease * 1000.0f, spdUpframe / 1000));
        startMoveHeaderSpin();
        // After 0.1 s of spinning, "hideWildMark" is broadcast to this object and all of its
        // children.
        yield return new WaitForSeconds(0.1f);
        // 오브젝트 고정
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Switches from following a tween to free spinning; only one of the two movers runs at a time.
    /// </summary>
    public void startMoveHeaderSpin()
    {
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StopCoroutine(MOVE_HEADER_SPIN);
        StartCoroutine(MOVE_HEADER_SPIN);
    }

    /// <summary>
    /// Switches from free spinning to following the header's tween.
    /// </summary>
    public void startCheckHeaderDis()
    {
        StopCoroutine(MOVE_HEADER_SPIN);
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StartCoroutine(CHECK_HEADER_MOVEDIS);
    }

    /// <summary>
    /// Mark effects come from the manager's pool by id.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }

    // 초기화 및 자신의 라인 아트 지정
    public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
    {

        // A null prefab keeps the previously assigned rillPreFab.
        if (p_rillPrefab != null)
        {
            rillPreFab = p_rillPrefab;
        }
        // myTransform must be set before insertRillObj parents new objects to it.
        if (myTransform == null)
            myTransform = transform;

        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        int tSymbolId;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // Random.Range(0, symbolNumSize) gives 0 to symbolNumSize-1, which are already 0-based
            // sprite ids, unlike result values.
            tSymbolId = UnityEngine.Random.Range(0, symbolNumSize);
            insertRillObj(i, tSymbolId);
        }
        // Index 0 is the lowest object after layout, so it starts as the header.
        moveHeaderIndex = 0;
    }

    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 tLocalVec = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            // An empty slot is laid out by index: with the defaults, index 0 sits at -450, index 3
            // at 0 and index 29 at 3900.
            tLocalVec = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        }
        else
        {
            // A replacement keeps the old object's position, lets it reset its central symbol for
            // row p_viewLine, then destroys it; Unity defers the destruction to the end of the
            // frame.
            tLocalVec = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<ZeusSymbol>().changeCentralSymbolToNomal(p_viewLine);
            Destroy(rillObjs[p_index].gameObject);
        }
        rillObjs[p_index] = Instantiate(rillPreFab) as Transform;
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = tLocalVec;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<ZeusSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<ZeusSymbol>().changeSpr(p_id);
        return rillObjs[p_index];
    }

    /// <summary>
    /// Starts at baseSpd, then adds p_increase once per frame, after each yield, p_frame times.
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

    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            // The distance per frame is speed × frame time; at a speed of 3000 and 0.016 s per
            // frame the column drops 48 units.
            float moveDis = spinSpd * Time.deltaTime;
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);
            yield return 0;
        }
    }

    IEnumerator checkHeaderMoveDis()
    {
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            // This is the header's drop since the last frame, positive when it moves down; the
            // first frame gives 0.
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
            // The header is skipped because its caller has already moved it.
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }
        checkObjBottom();
    }

    void checkObjBottom()
    {
        // The walk starts at the lowest object, so when several fall out in one frame each is
        // placed above a predecessor that has already been moved up.
        int tBottomIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[tBottomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int tAboveIndex = tBottomIndex - 1;
                if (tAboveIndex < 0)
                {
                    tAboveIndex = rillObjs.Length - 1;
                }
                // An object below the threshold goes exactly one slot above the previous index,
                // wrapping from index 0 to the last index, which keeps the spacing exact.
                rillObjs[tBottomIndex].localPosition = Vector3.up * (rillObjs[tAboveIndex].localPosition.y + rill_ItemYDis);
            }
            tBottomIndex++;
            if (tBottomIndex >= rillObjs.Length)
            {
                tBottomIndex = 0;
            }
        }
    }

    int findBottomIndex()
    {
        int tBottomIndex = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            // Strict comparison, so on equal y the lower index is kept.
            if (rillObjs[tBottomIndex].localPosition.y > rillObjs[i].localPosition.y)
            {
                tBottomIndex = i;
            }
        }
        return tBottomIndex;
    }

    public void clearRill()
    {
        // Destroys every object but leaves the destroyed references in rillObjs; initLine
        // allocates a new array.
        foreach (Transform tRillObj in rillObjs)
        {
            Destroy(tRillObj.gameObject);
        }
    }

    public Transform getRillObj(int p_index)
    {
        // Takes a raw ring index, not a visible row.
        return rillObjs[p_index];
    }

    public ZeusSymbol getZeusDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            // Sets depth to the row index on each row checked before returning the first symbol
            // with id 11, or null when none has it.
            tScaleTranMove.depth = i;
            if (tScaleTranMove.symbolId == 11)
            {
                return tScaleTranMove;
            }
        }
        return null;
    }
    public void showAllVarialbleMarks(bool p_isLoop)
    {
        for (int i = 0; i < objMark.Length; i++)
        {}

    }

    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }

    IEnumerator changeObjToWildInterval()
    {

        // Shows the thrill box and respins this line, then lands it on three wild symbols.
        thrillBoxLine.SetActive(true);

        hideMark();
        // Spins at whatever spinSpd currently is; no speed ramp is started here.
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1.25f);

        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3.0f), 0.0f, 0.25f, Holoville.HOTween.EaseType.Linear);
        // Both tweens are created together: the bounce gets 0.26 in the argument where the other
        // calls pass 0.0, instead of a WaitForSeconds between the two.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        // isRollEnd is set before either tween has finished, and the thrill box is left visible.
        isRollEnd = true;
    }

    public void showAllSymbolAni()
    {
        Debug.LogWarning("showAllSymbolAni");
        // Shows the mark animation on every visible row, whatever its mark bits.
        for (int i = 0; i < objMark.Length; i++)
        {
            int nAddLine = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i);
            ZeusSymbol tScaleTranMove = rillObjs[nAddLine].GetComponent<ZeusSymbol>();
            tScaleTranMove.viewLineIndex = i;
            tScaleTranMove.showMark(0, i, false, false);
        }
    }
}
