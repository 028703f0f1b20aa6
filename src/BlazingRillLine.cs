/*
 * Drives one slot-reel column built as a ring of symbol objects, each one row of rill_ItemYDis
 * above the previous index and wrapped back to the top once it falls below the visible area. Only
 * the header object at moveHeaderIndex is moved directly, by moveHeaderSpin at spinSpd or by
 * HOTween tweens, and moveRillObjs shifts every other object by the same distance, so
 * moveHeaderSpin and checkHeaderMoveDis are always swapped rather than run together. initLine must
 * build the ring first; spinLine starts a spin, and setResult waits for spinTimer and thrillTime,
 * inserts the result above the bottom and tweens the header into a bounced stop. Per-row bit flags
 * in objMark and tensionMark then choose which of the three landed rows get marks, effects and
 * sounds.
 */
using UnityEngine;
using System.Collections;

public class BlazingRillLine : MonoBehaviour {

    /// <summary>
    /// Assigned in initLine, not Start; it parents every instantiated symbol, and its grandparent
    /// receives the jackpot and wild messages.
    /// </summary>
    private Transform myTransform;

    public int rillLineIndex;
    public GameObject[] symbolBoxArr;
    /// <summary>
    /// Per-row flags set by setResult: bit 4 gates the scatter and tension marks, bit 8 the marks
    /// shown by activeTensionBlazing.
    /// </summary>
    byte[] tensionMark = new byte[4];
    /// <summary>
    /// Per-row flags: bits 1 and 2 select ordinary marks, bit 2 also variable wilds, bit 8 blazing
    /// and bonus marks; its length sets how many rows, counted from header-1, the mark loops visit.
    /// </summary>
    byte[] objMark = new byte[3];

    private BlazingSlotManager slotManager;

    public float thrillTime;
    
    private bool isHasBonus;

    /// <summary>
    /// Reel-wide flags; bit 4 or 8 makes the thrill phase ask the manager to show tension marks on
    /// this line.
    /// </summary>
    private byte lineTensionMark;

    public bool isThrillBoxShow;

    public BlazingReelLight ReelLightAni;

    /// <summary>
    /// Reset by spinLine so the tension light and sound 7 fire at most once per spin.
    /// </summary>
    private bool isTensionSndPlay;

    public float spinDelayTime;
    /// <summary>
    /// Set by spinLine and counted down in moveHeaderSpin; the landing coroutines wait for it to
    /// reach zero, and stopRill forces it to zero.
    /// </summary>
    public float spinTimer;

    public Transform[] rillMarkEffPre;
    public Transform rillPreFab;
    public Transform[] symbolMarkEffPre;
    public float baseSpd;
    /// <summary>
    /// Ring of symbol transforms; wrapped objects are always placed one row above the previous
    /// index, so the index order follows the vertical order around the ring.
    /// </summary>
    private Transform[] rillObjs;
    public BlazingRillManager rillManager;
    /// <summary>
    /// The header is the middle visible row: with three rows objMark.Length / 2 is 1, so rows 0, 1
    /// and 2 are header-1, header and header+1. These offsets can leave 0..Length-1, which is why
    /// every lookup goes through N_Utils.makeArrIndex.
    /// </summary>
    int moveHeaderIndex = 0;
    public int rillSize;
    public float spinSpd;
    public Transform trsFeverTensionPos;

    /// <summary>
    /// Result ids are one higher than sprite ids; 10 is counted by ScatterCheck and picks stop
    /// sounds, 11 and 12 pick the fallback stop sounds.
    /// </summary>
    public byte[] resultSymbols = new byte[3];

    byte[] fakeResultSymbols = new byte[4];


    //0 : normal
    //1 : fake
    int resultType = -1;

    /// <summary>
    /// Slots 4 and 5 hold the overshoot and settle tweens of a landing.
    /// </summary>
    Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

    /// <summary>
    /// The three objects inserted for the latest result; an entry is cleared when its object
    /// scrolls past the bottom.
    /// </summary>
    public BlazingSymbol[] arrShowLineBlazingSymbol = new BlazingSymbol[3];

    private float stopDuration = 0.5f;
    /// <summary>
    /// Duration of the tween that settles the header back to zero after the overshoot.
    /// </summary>
    private float stopUpDuration = 0.07f;

    /// <summary>
    /// False from spinLine until the landing sequence or changeObjToWildInterval finishes.
    /// </summary>
    public bool isRollEnd = true;

    public bool[] isThrillActive = new bool[3];

    //roll 유지 시간.
    public float spinTime = 2f;

    //roll 간의 간격.
    public float rill_ItemYDis = 150f;

    //roll 총 symbol 갯수
    public int itemBottomCnt = 3;

    public float spdIncrease = 50;
    public int spdUpframe = 60;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    /// <summary>
    /// Inserted by changeObjToWild; since insertCurrectSymbol subtracts one, every row gets sprite
    /// id 10.
    /// </summary>
    private byte[] wildSymbolData = { 11, 11, 11 };

    /// <summary>
    /// Scratch vector reused by CheckRillObj.
    /// </summary>
    Vector3 v3ObjPos = new Vector3(0, 0, 0);

    #region Methods

    private void Start()
    {
        // Start only finds the manager; rillObjs stays null until initLine is called, and every
        // spin and mark method indexes it.
        slotManager = FindObjectOfType<BlazingSlotManager>();

        initSymbolBox();
    }

    void Update()
    {

    }

    void initSymbolBox()
    {
    }

    /// <summary>
    /// Fast stop, ignored unless a result is pending. StopAllCoroutines halts moveHeaderSpin and
    /// any earlier landing coroutine so the result cannot land twice, and with both timers at zero
    /// the new coroutine passes its waits on the first frame.
    /// </summary>
    public void stopRill()
    {
        if (resultType == -1) return;
        spinTimer = 0;
        thrillTime = 0;
        StopAllCoroutines();
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    //roll 결과 설정.
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        // The arrays are stored by reference, not copied; the landing coroutine starts now but
        // moves on only after spinTimer reaches zero.
        lineTensionMark = p_lineTensionMark;
        
        resultType = 0;

        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Fake near-miss: if p_result already holds p_targetSymbol it is reused as fakeResultSymbols,
    /// otherwise a random row set is built with the target forced in.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        bool isFoundTargetSymbol = false;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isFoundTargetSymbol = true;
                break;
            }
        }

        if (isFoundTargetSymbol)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so filler ids are 1 to 9 and the
            // target goes to index 0 up to Length-2; for three rows, index 0 or 1.
            fakeResultSymbols = new byte[p_result.Length];
            for (int i = 0; i < p_result.Length; i++)
            {
                fakeResultSymbols[i] = (byte)Random.Range(1, 10);
            }

            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }

        // Unlike setResult, no landing coroutine is started here; this helper only waits for
        // spinTimer to reach zero.
        StartCoroutine(setFakeThrillResultInterval());
    }

    IEnumerator setFakeThrillResultInterval()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }
    }

    public void showThrillBox()
    {
    }

    /// <summary>
    /// The new header is placed ten slots past the current bottom object, so the result rows sit
    /// about ten rows up and must scroll in. Example on a 30-slot ring: bottom index 5 gives header
    /// 15, and result[0..2] replace objects 14, 15 and 16 with sprite ids result-1.
    /// </summary>
    void insertCurrectSymbol(byte[] p_symbol)
    {
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            arrShowLineBlazingSymbol[i] = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - ((p_symbol.Length / 2) - i)), p_symbol[i] - 1, i).GetComponent<BlazingSymbol>();
        }
    }

    /// <summary>
    /// Landing sequence: wait out spinTimer, run the thrill phase while the reel keeps spinning,
    /// insert the result, then overshoot and settle the header, play stop sounds, remove blur and
    /// trigger marks.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }
        // Thrill time above 2.4 s passes silently; only the last 2.4 s, or all of it if shorter,
        // shows tension. Example: thrillTime 3.0 gives 0.6 s of plain spin, then 2.4 s with the
        // reel light and sound 7 when isThrillBoxShow is set.
        while (thrillTime > 2.4f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        bool isThrillTime = false;
        while (thrillTime > 0)
        {
            if (!isTensionSndPlay)
            {
                isTensionSndPlay = true;

                if (isThrillBoxShow)
                {
                    isThrillTime = true;
                    ReelLightAni.StartLightAni(1);
                    checkTentionObj();

                    BlazingSlotManager.sndPlayer.playSound(7);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        // Clearing resultType makes later stopRill calls no-ops for this spin.
        resultType = -1;


        // The result is inserted before switching to checkHeaderMoveDis, so the follower captures
        // the new header's starting height on its first run.
        insertCurrectSymbol(resultSymbols);

        startCheckHeaderDis();
        slotManager.SkipBtnOff();
        // Third argument is the delay and fourth the duration (compare changeObjToWildInterval);
        // with a spacing of 150 the header overshoots to y = -50 in 0.25 s while the other objects
        // follow.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis/3, 0f, 0.25f);

        yield return new WaitForSeconds(0.1f);

        ReelLightAni.EndLightAni();

        BlazingSlotManager.sndPlayer.playSound(2);

        //symbol stop Snd.
        activeCurSymbolSound();

        // The 0.1 s and 0.15 s waits add up to the 0.25 s overshoot, so the settle tween starts as
        // the overshoot ends.
        yield return new WaitForSeconds(0.15f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration);

        yield return new WaitForSeconds(stopUpDuration);

        BlurEffect(false);

        yield return new WaitForSeconds(0.1f);

        // Marks and scatter counting wait until the reel has settled; ScatterCheck runs after
        // activeCurSymbolSound, so the sounds see only the scatters counted from earlier-landed
        // reels.
        activeTensionBlazing();

        ScatterCheck();

        isRollEnd = true;
        isThrillBoxShow = false;

        ExitTensionLine();

    }

    #region Book Of Toto

    //Thrill에 들어가는 기준.
    void checkTentionObj()
    {
        // Either tension bit is enough: lineTensionMark 12, 8 or 4 asks the manager, 3 does not.
        if ((lineTensionMark & 8) > 0 || (lineTensionMark & 4) > 0)
        {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }
    }
    /// <summary>
    /// jackpotCnt is static and shared by every reel; each result id 11 on this line adds one.
    /// </summary>
    void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 11)
            {
                BlazingRillManager.jackpotCnt++;
            }
        }
    }

    /// <summary>
    /// After adding this line's count: reel 4 below 5 or reel 3 below 4 hides the jackpot mark;
    /// reel 2 with 3 or more, or reel 3 or 4 with 4 or more, shows it. Example: a count of 5 on
    /// reel 4 skips the first branch and lands in the last one.
    /// </summary>
    void activeCurBonus()
    {
        int checkCnt = BlazingRillManager.jackpotCnt;

        addFindBonusCnt();
        if ((rillLineIndex == 4 && BlazingRillManager.jackpotCnt < 5) || (rillLineIndex == 3 && BlazingRillManager.jackpotCnt < 4))
        {//잭팟 시점.
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else if (rillLineIndex == 2 && BlazingRillManager.jackpotCnt >= 3)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
        else if (rillLineIndex >= 3 && BlazingRillManager.jackpotCnt >= 4)
        {
            showAllJackpotMark2();
            myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
        }
    }

    //보유마크 기준.
    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            bs.viewLineIndex = (byte)i;
            bs.showJackpot(true, i);
        }
    }

    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            if ((4 & p_tensionMark) > 0 && (4 & tensionMark[i]) > 0)
            {
                bs.showMark(0, i, false, true);
            }
        }
    }

    #endregion

    #region Epic Of Gold

    void addFindWildCnt()
    {
        // A counter value of -1 turns counting off; otherwise each result id from 16 to 19 adds
        // one.
        if (BlazingRillManager.wildRillStopCnt == -1) return;
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                BlazingRillManager.wildRillStopCnt++;
            }

        }
    }

    /// <summary>
    /// Reel 3 below 8 hides the wild mark; reel 1 with 4 or more, or reel 3 with 8 or more, shows
    /// it on every row.
    /// </summary>
    void activeCurWild()
    {
        int checkCnt = BlazingRillManager.wildRillStopCnt;
        addFindWildCnt();
        if ((rillLineIndex == 3) && BlazingRillManager.wildRillStopCnt < 8)
        {//와일드 시점.
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == 1 && BlazingRillManager.wildRillStopCnt >= 4)
            {  //2, 4 와일드.
                showAllDragonWildMark2();
            }
            if (rillLineIndex == 3 && BlazingRillManager.wildRillStopCnt >= 8)
            {  //2, 4 와일드.
                showAllDragonWildMark2();
            }
        }
    }

    //보유마크 기준.
    public void showAllDragonWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            bs.viewLineIndex = (byte)i;
            bs.showCentralAni(i, true);
        }
    }
    /// <summary>
    /// A row qualifies when its result id is above 12 and the manager's free-spin check passes; the
    /// check is repeated for each such row.
    /// </summary>
    void activeCurFreeSpinWild()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (resultSymbols[i] > 12 && rillManager.FreespinCheck())
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, true, true);
            }
        }
    }

    /// <summary>
    /// Result id 10 is passed to the symbol as sprite id 9.
    /// </summary>
    public void ShowScatterMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (resultSymbols[i] == 10)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showScatterMark(resultSymbols[i] - 1, i);
            }
        }
    }

    /// <summary>
    /// Adds one to the manager's shared scatter counter for each result 10 on this line.
    /// </summary>
    void ScatterCheck()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 10)
            {
                rillManager.addedScatterCnt++;
            }
        }
    }

    /// <summary>
    /// Rows with tension bit 4 get a looping mark.
    /// </summary>
    void activeCurScatter()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((tensionMark[i] & 4) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, true);
            }
        }
    }
    #endregion

    #region General
    void activeTensionBlazing()
    {
        // Works only in the normal spin mode; rows with tension bit 8 get a looping mark.
        if (slotManager._espin != BlazingSlotManager.eSpin.Normal) return;
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((tensionMark[i] & 8) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, true);
            }
        }
    }
    #endregion

    /// <summary>
    /// A result 10 plays a reel-specific sound: 11 on reel 0, 12 on reel 2 when one scatter was
    /// counted before, 13 on reel 4 when two were. Example: one scatter each on reels 0 and 2 makes
    /// reel 4's scatter play 13. A row holding 10 is never checked for 11 or 12.
    /// </summary>
    void activeCurSymbolSound()
    {
        bool isWaterCheck = false;
        bool isMotelCheck = false;
        bool isStop = false;
        for (int i = 0; i < objMark.Length; i++)
        {
            if (resultSymbols[i] == 10)
            {            
                    if (rillLineIndex == 0)
                    {//스캐터 시점.
                        isStop = true;
                        BlazingSlotManager.sndPlayer.playSound(11);
                        break;
                    }
                    else if (rillLineIndex == 2 && rillManager.addedScatterCnt == 1)
                    {
                        isStop = true;
                        BlazingSlotManager.sndPlayer.playSound(12);
                        break;
                    }
                    else if (rillLineIndex == 4 && rillManager.addedScatterCnt == 2)
                    {
                        isStop = true;
                        BlazingSlotManager.sndPlayer.playSound(13);
                        break;
                }
            }
            else if (resultSymbols[i] == 11 && !isWaterCheck)
            {
                isWaterCheck = true;
            }
            else if (resultSymbols[i] == 12 && !isMotelCheck)
            {
                isMotelCheck = true;
            }
        }
        // Without a scatter sound, sound 8 wins over sound 18 when both 11 and 12 are present.
        if (!isStop)
        {
            if (isWaterCheck)
            {
                BlazingSlotManager.sndPlayer.playSound(8);
            }
            else if (isMotelCheck)
            {
                BlazingSlotManager.sndPlayer.playSound(18);
            }
            else return;
        }
    }

    //평범한 선위에 찍힌 심볼
    public void showMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
    {
        // Rows whose mark has bit 1 or bit 2 set, such as 1, 2, 3 or 10, get a mark; 8 alone does
        // not.
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, p_isLoopAni, false, p_isSymbolLine);
            }
        }
    }

    //평범한 선위에 찍힌 심볼
    public void showBlazingMark(bool p_isLoopAni = false, bool p_isSymbolLine = false)
    {
        // Same as showMark, but selects rows with bit 8.
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, p_isLoopAni, false, p_isSymbolLine);
            }
        }
    }

    //평범한 선위에 찍힌 심볼
    public BlazingSymbol GetShowMark(int _nYpos)
    {
        // _nYpos 0 is row header-1, 1 the header, 2 header+1; the mark bits are not checked.
        BlazingSymbol bs = null;
            bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + _nYpos)]).GetComponent<BlazingSymbol>();

        return bs;
    }

    /// <summary>
    /// Collects rows with mark bit 2 and gives each a depth of row × 1.2, so rows 0, 1 and 2 get 0,
    /// 1.2 and 2.4.
    /// </summary>
    public System.Collections.Generic.List<BlazingSymbol> getVariableWildSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<BlazingSymbol> bsList = new System.Collections.Generic.List<BlazingSymbol>();
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            if ((objMark[i] & 2) > 0)
            {
                Debug.LogWarning("ScatterParticle   start   44444");
                bs.tDepth = i * 1.2f;
                bsList.Add(bs);
            }
        }
        return bsList;
    }

    /// <summary>
    /// Returns a new empty list on each call.
    /// </summary>
    public System.Collections.Generic.List<BlazingSymbol> getVariableSymbol()
    {
        Debug.LogWarning("ScatterParticle   start   3333");
        System.Collections.Generic.List<BlazingSymbol> bsList = new System.Collections.Generic.List<BlazingSymbol>();
        return bsList;
    }

    /// <summary>
    /// Fails on the first mark below 2, so [2, 3, 8] passes and [2, 1, 8] fails; an empty mark
    /// array passes.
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

    int CheckSymbolId()
    {
        return 0;
    }

    /// <summary>
    /// Rows with mark bit 2 get a non-looping mark drawn as a symbol-line mark.
    /// </summary>
    public void FreeSpinWild(int rillLineNum)
    {
        Debug.LogWarning("showAllSymbolAni");
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 2) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, false, false, true);
            }
        }
    }

    /// <summary>
    /// Any non-zero mark selects the row, using mark type 1.
    /// </summary>
    public void showStickyMark()
    {
        Debug.LogWarning("showAllSymbolAni");
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if ((objMark[i]) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(1, i);
            }
        }
    }
    

    /// <summary>
    /// Looks up TOTSymbol rather than BlazingSymbol on rows with mark bit 8.
    /// </summary>
    public void showAllTOTMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                TOTSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<TOTSymbol>();
                bs.viewLineIndex = (byte)i;
                bs.showMark(0, i, false);
            }
        }
    }
    /// <summary>
    /// Only records the row index on rows with mark bit 8.
    /// </summary>
    public void showAllBonusMark(bool p_isScale)
    {
        for(int i=0; i< objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
                bs.viewLineIndex = (byte)i;
            }
        }
    }
    

    /// <summary>
    /// Sends showBox by name to each row object with a non-zero mark.
    /// </summary>
    public void showBox()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if ((objMark[i]) > 0)
            {
                ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// p_extra is a bit mask: with a mark of 10, p_extra 2 gives 10 &amp; 2 = 2 and sends
    /// showMark(2), while p_extra 4 sends nothing.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + ((objMark[p_index]) & p_extra));

        if ((objMark[p_index] & p_extra) > 0)
        {
            ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)]).SendMessage("showMark", p_extra);
        }
    }
    /// <summary>
    /// Same bit test as showMarkWithIndex, but sends showMarkScale.
    /// </summary>
    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + ((objMark[p_index]) & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)]).SendMessage("showMarkScale", p_extra);
        }
    }

    /// <summary>
    /// Each of the three rows plays symbol sounds 9 and 10 in turn.
    /// </summary>
    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            bs.playSymbolSound(9);
            bs.playSymbolSound(10);
        }
    }

    /// <summary>
    /// Replaces marks and results without moving the reel, so later mark calls read the new flags
    /// at the rows already shown.
    /// </summary>
    public void setSymbolMark(byte[] p_objMark, byte[] p_result) {
        objMark = p_objMark;
        resultSymbols = p_result;  
    }

    /// <summary>
    /// Always visits three rows from header-1, whatever the length of objMark.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        for (int i = 0; i < 3; i++)
        {
            if (((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>().hideMark(p_symbol))
            {
            }
        }
    }

    /// <summary>
    /// Stops at the first row with result 13 even when that symbol has no animation to remove.
    /// </summary>
    public void HideScatterMark()
    {
        for (int i = 0; i < 3; i++)
        {
            if (resultSymbols[i] == 13)
            {
                BlazingSymbol bs = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();

                if (bs != null && bs.aniObj != null)
                {
                    bs.spr.gameObject.SetActive(true);
                    bs.aniDestroy(bs.aniObj.gameObject);
                    bs.symbolMask.SetActive(false);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Visits objMark.Length + 2 rows, header-1 up to header+3 for three marks.
    /// </summary>
    public void hideWildBoxAniMark()
    {
        for (int i = 0, theObjsLength = (objMark.Length+2); i < theObjsLength; i++)
        {
            ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).SendMessage("hideWildBoxAniMark");
        }
    }

    public void hideThrillBox()
    {
        for (int i = 0; i < isThrillActive.Length; i++)
        {
            isThrillActive[i] = false;
        }
    }

    /// <summary>
    /// Example: spinTime 2 and spinDelayTime 0.3 give spinTimer 2.3, which then counts down only
    /// while moveHeaderSpin runs.
    /// </summary>
    public void spinLine()
    {
        isTensionSndPlay = false;
        spinSpd = 0;
        hideMark();
        isRollEnd = false;
        spinTimer = spinTime + spinDelayTime;


        Transform trTarget = null;
        for (int i = 0; i < 3; i++)
        {
            trTarget = ((UnityEngine.Component)rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).transform;
            // A visible row pushed off z = 0 is reset to x = 0 and z = 0, keeping its y.
            if (trTarget.localPosition.z != 0) trTarget.localPosition = new Vector3(0, trTarget.localPosition.y, 0);
        }
        trTarget = null;

        StartCoroutine(spinInterval());
    }

    /// <summary>
    /// Wind-up: after the delay, blur on, and the header lifts a third of a row in 0.2 s while
    /// checkHeaderMoveDis drags the others along.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        BlurEffect(true);
        startCheckHeaderDis();
        Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * (rill_ItemYDis / 3), 0, 0.2f);
        yield return new WaitForSeconds(0.2f);

        // The lift tween is discarded before spinning takes over the header.
        HotweenAnimation.DestoryAnimation(tTweener);

        StartCoroutine(increaseRollSpd(spdIncrease * 1000f, spdUpframe / 1000));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        // Sent to every child of this reel once the spin is under way.
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Started by name so StopCoroutine(string) can end it; Unity stops only coroutines started
    /// with the string overload.
    /// </summary>
    public void startMoveHeaderSpin()
    {
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StopCoroutine(MOVE_HEADER_SPIN);
        StartCoroutine(MOVE_HEADER_SPIN);
    }

    /// <summary>
    /// These strings must match the coroutine method names exactly, since StartCoroutine(string)
    /// looks methods up by name.
    /// </summary>
    private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    private static string INCREASE_SPD = "increaseRollSpd";

    /// <summary>
    /// The follower mode, used whenever a tween rather than the spin moves the header.
    /// </summary>
    public void startCheckHeaderDis()
    {
        
        StopCoroutine(MOVE_HEADER_SPIN);
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StartCoroutine(CHECK_HEADER_MOVEDIS);
    }

    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }

    /// <summary>
    /// Builds p_rillSize objects with random sprite ids 0 to symbolNumSize-1. With spacing 150 and
    /// itemBottomCnt 3, index 0 sits at -450, index 3 at 0 and index 29 at 3900.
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
        this.rillSize = p_rillSize;
        int updownNum;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            updownNum = Random.Range(0, symbolNumSize);
            insertRillObj(i, updownNum);
        }
        // Index 0, the lowest object, starts as header.
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// An empty slot gets its stacked position; an occupied one keeps the old object's position,
    /// lets it reset its central symbol, and is destroyed before the new prefab takes its place.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 insertPos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            insertPos = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        }
        else
        {
            insertPos = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<BlazingSymbol>().changeCentralSymbolToNomal(p_viewLine);
            Destroy(rillObjs[p_index].gameObject);
        }
        rillObjs[p_index] = (Transform)Instantiate(rillPreFab);

        rillObjs[p_index].parent = myTransform;
        // Objects are named by their slot index.
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = insertPos;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<BlazingSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<BlazingSymbol>().changeSpr(p_id);

        return rillObjs[p_index];
    }

    /// <summary>
    /// Sets spinSpd to baseSpd and then adds p_increase once per frame for p_frame frames.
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
    /// Runs until stopped: moves the header down by spinSpd × deltaTime each frame and the rest by
    /// the same amount, and it is the place that counts spinTimer down.
    /// </summary>
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime;
            rillObjs[moveHeaderIndex].localPosition -= (Vector3.up * moveDis);
            this.moveRillObjs(moveDis);
            yield return 0;
        }
    }

    /// <summary>
    /// Moves the others by how far the header moved since the last frame: header going from 100 to
    /// 80 moves every other object down 20.
    /// </summary>
    IEnumerator checkHeaderMoveDis()
    {
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            float headerMoveDis = (beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y);
            moveRillObjs(headerMoveDis);
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }

    //rill objs array index 0, 1, 2, ... 뉴메이션 은 차례대로 쌓인형태이다 0 index가 제일 먼저 생성됨으로 header라 생각하자.
    //심볼 파악시 array에 - 가 있을수 있기때문에 (+)로 변경해서 실제 배열의 -방향으로 파악해나간다.
    void moveRillObjs(float moveDis)
    {
        // The header is skipped because its caller or its tween has already moved it.
        for (int i = 0; i < rillObjs.Length; i++) {

            //rill최상심볼 index는 제외 하고
            if (i != moveHeaderIndex)
            { 
                //x,y,z 값을 subtract array값을 빼준다.
                rillObjs[i].localPosition -= (Vector3.up * moveDis);
            }
        }
        //심볼이 imgScreenSize이탈한것 체크.
        checkObjBottom();
    }

    //심볼이 이탈한거 체크해서 맨 위에 넣어준다.
    void checkObjBottom() {
        //맨 아래 심볼이 화면속에 있는지 체크하는 위해서
        //header를 찾는 이유는 순서대로 symbol이 쌓여있음으로 0,1,2 0->2까지 
        //맨 상단 심볼 index를 찾으면 index-1이 while 시작 마지막 심볼 index가 된다.
        int bottomIndex = findBottomIndex();

        // Walks the ring upward from the lowest object, wrapping at the end; each object below
        // -(rill_ItemYDis × itemBottomCnt) goes one row above the previous index. Example: spacing
        // 150, object 5 at -460 and object 4 at 3890 puts object 5 at 4040.
        for (int i = 0; i < rillObjs.Length; i++) {
            //symbol이 (-) 방향으로 스크린 imgScreenSize를 지나칠경우.
            if (rillObjs[bottomIndex].localPosition.y < -(rill_ItemYDis * itemBottomCnt))
            {

                int index = bottomIndex - 1;
                if (index < 0)
                {
                    index = rillObjs.Length - 1;
                }
            rillObjs[bottomIndex].localPosition = (new Vector3(0f, rillObjs[index].localPosition.y + this.rill_ItemYDis, 0f));
                
            //빠질때 tension이 있는지 체크
                for (int k = 0; k < arrShowLineBlazingSymbol.Length; k++)
                {
                    if (arrShowLineBlazingSymbol[k] != null)
                    {
                        // A landed result symbol leaving the bottom gets a random sprite 0 to 7
                        // and its slot is cleared, so it does not show up again when it comes
                        // round.
                        if (this.rillObjs[bottomIndex] == arrShowLineBlazingSymbol[k].transform)
                        {
                            //transform에 symbol이 있고 rill의 object가 tension symbol과 같을 경ㅁ
                            //변경될 symbol을 만들어주고
                            arrShowLineBlazingSymbol[k].changeSpr(Random.Range(0, 8), true);
                            //array를 비워준다
                            arrShowLineBlazingSymbol[k] = null;

                            break;
                        }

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

    //최하단 심벌의 index를 찾음.
    int findBottomIndex()
    { //최하단 심벌을 찾기 위해서 rillObjs array 0, 1, 2, 3, 4, 5...
      //0번이 header로 header >->lastIndex까지 커지면서 index number순서대로 쌓여있음으로 한칸씩 비교해 나간다.
        int index = 0;
        // Returns the index with the lowest y; on equal heights the lower index is kept.
        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[index].localPosition.y > rillObjs[i].localPosition.y)
            {
                index = i;

            }
        }
        return index;
    }
    #endregion

    /// <summary>
    /// Destroys every object's GameObject; the array keeps its references.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform obj in rillObjs)
        {
            Destroy(obj.gameObject);
        }

    }

    /// <summary>
    /// The index is used as given, without wrapping.
    /// </summary>
    public Transform getRillObj(int p_index) {
        return rillObjs[p_index];
    }


    /// <summary>
    /// Returns the first of the three rows whose symbolId is 11, setting depth on each row checked
    /// up to it, or null when none matches.
    /// </summary>
    public BlazingSymbol getBlazingDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<BlazingSymbol> ();
            bs.depth = i;
            if (bs.symbolId == 11)
            {
                return bs;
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
    //wild으로 바꿀때. wild오라 선보여주고 wild 심벌로 바꿈.
    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }
    /// <summary>
    /// Spins for 1.25 s at the current spinSpd, then lands the three wild rows with the same
    /// overshoot and settle as a normal stop; the settle tween's 0.26 s delay chains it after the
    /// 0.25 s overshoot.
    /// </summary>
    IEnumerator changeObjToWildInterval()
    {
        hideMark();
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1.25f);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0f, 0.25f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration);
        // Set as soon as the tweens are started, not when they finish.
        isRollEnd = true;
    }

    //메시지 ShowBonusAll 로 인한 이펙트 적용
    public void showAllSymbolAni()
    {
        // Every row gets a non-looping mark, with no mark-bit filter.
        Debug.LogWarning("showAllSymbolAni");
        for (int i = 0; i < objMark.Length; i++)
        {
            BlazingSymbol bs = (rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)]).GetComponent<BlazingSymbol>();
            bs.viewLineIndex = (byte)i;
            bs.showMark(0, i, false);
        }
    }

    public void setRillFreeSpin() {

        // Offsets from 3 upward skip the three visible rows and reach every other object in the
        // ring.
        for (int i = 3; i < rillObjs.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("OffBlazing", SendMessageOptions.DontRequireReceiver);
        }

        float randomGen = Random.Range(0f, 1f);

        // Random.Range(0f, 1f) above 0.3, about 70% of calls, always places the run; otherwise it
        // is placed only when a row has mark bit 8.
        if (randomGen > 0.3f)
        {
            // Integer Random.Range gives 6 to 9; with 6, objects header+5 to header+8 get sprite
            // 11 and the first of them is checked against trsFeverTensionPos.
            int randomIndex = Random.Range(6, 10);

            for (int j = 0; j < 4; j++)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (randomIndex + j))].GetComponent<BlazingSymbol>().changeSpr(11);
            }

            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + randomIndex)].GetComponent<BlazingSymbol>().CheckPosRillTension(trsFeverTensionPos);
        }
        else
        {
            bool IsTensionPosition = false;

            for (int i = 0; i < objMark.Length; i++)
            {
                if ((objMark[i] & 8) > 0)
                {
                    IsTensionPosition = true;
                    break;
                }
            }
            if (IsTensionPosition)
            {
                int randomIndex = Random.Range(6, 10);

                for (int j = 0; j < 4; j++)
                {
                    rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + (randomIndex + j))].GetComponent<BlazingSymbol>().changeSpr(11);
                }

                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + randomIndex)].GetComponent<BlazingSymbol>().CheckPosRillTension(trsFeverTensionPos);
            }
        }
    }
    public void ExitTensionLine()
    {
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // Sent to every object in the ring, not only the visible rows.
            rillObjs[i].SendMessage("TensionChkOff");
        }
    }

    /// <summary>
    /// DontRequireReceiver lets objects without a setBlurSpr handler ignore the message.
    /// </summary>
    public void BlurEffect(bool _isOn)
    {
        if (_isOn)
        {
            for (int i = 0; i < rillObjs.Length; i++)
            {
                rillObjs[i].SendMessage("setBlurSpr", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            for (int i = 0; i < rillObjs.Length; i++)
            {
                rillObjs[i].SendMessage("setBlurSpr", false, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Lays the ring out from row header-1: offset i gets y = spacing × (i - 1), so header-1 sits
    /// at -150, the header at 0 and header+1 at 150 for a spacing of 150, while the last three
    /// offsets are all parked at -spacing × 3.
    /// </summary>
    public void CheckRillObj() {
        v3ObjPos.x = 0f;
        v3ObjPos.y = 0f;
        v3ObjPos.z = 0f;
        int topPadCnt = 3;
        int Cnt = 0;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (i < (rillObjs.Length - topPadCnt))
            {
                v3ObjPos.y = rill_ItemYDis * (i - 1);
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].localPosition = v3ObjPos;
            }
            else
            {
                v3ObjPos.y = -(rill_ItemYDis * topPadCnt);
				rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].localPosition = v3ObjPos;
            }            
        }
    }
}
