/*
 * Drives one slot reel column made of a ring of symbol objects spaced rill_ItemYDis apart
 * vertically. initLine fills the ring with random symbols. spinLine waits, lifts the header
 * object, then runs moveHeaderSpin, which moves the header by spinSpd each frame and drags every
 * other item along; items that sink below the bottom wrap to the top. setResult or
 * setFakeThrillResult wait for spinTimer and thrillTime to run out, write the result around a new
 * header, and switch to checkHeaderMoveDis so tweens on the header carry the ring into place. The
 * mark and box methods then address the visible rows relative to moveHeaderIndex, using objMark
 * and resultSymbols.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class DerbyRillLine : MonoBehaviour
{
    Transform myTransform;
    /// <summary>
    /// These names are passed to the string overloads of StartCoroutine and StopCoroutine, so they
    /// must match the coroutine method names exactly.
    /// </summary>
    private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    private static string INCREASE_SPD = "increaseRollSpd";
    public int rillLineIndex;
    public float thrillTime = 0;
    private bool isHasBonus = false;
    /// <summary>
    /// Per-row bit flags; showAllTensionMark ANDs each one with the line's tension mask.
    /// </summary>
    private byte[] tensionMark = new byte[4];
    /// <summary>
    /// Per-row bit flags from the result. Its Length sets how many rows every mark method visits,
    /// centred on moveHeaderIndex.
    /// </summary>
    private byte[] objMark = new byte[4];
    private byte lineTensionMark;
    public byte[] resultSymbols = new byte[3];
    public GameObject thrillBoxLine;
    public bool isThrillBoxShow = false;
    /// <summary>
    /// -1 means no result is pending, and stopRill then does nothing. setResult sets it to 0 and
    /// setFakeThrillResult to 1. Both stop coroutines reset it to -1 before they begin settling.
    /// </summary>
    private int resultType = -1;
    private byte[] fakeResultSymbols = new byte[4];
    private bool isTensionSndPlay = false;

    public GameObject[] symbolBoxArr;

    /// <summary>
    /// Tween slots: 0–3 are used by the fake-thrill stop, and 4–5 by the normal stop and the wild
    /// change. stopRill destroys and clears every slot.
    /// </summary>
    private Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

    public bool isRillRoll = false;
    public float spinDelayTime = 0;
    public float spinTimer;
    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.07f;

    public Transform[] rillMarkEffPre;
    public Transform rillPreFab;
    public float spinSpd;
    public float baseSpd = 0;
    private Transform[] rillObjs;
    private int moveHeaderIndex;
    public int rillSize;
    public DerbyRillManager rillManager;

    public bool[] isThrillActive = new bool[3];
    public float spinTime = 1;
    public float rill_ItemYDis = 150;
    /// <summary>
    /// Items below -rill_ItemYDis * itemBottomCnt wrap to the top. With 150 and 3 that line is at y
    /// = -450, which is also where ring index 0 starts.
    /// </summary>
    public int itemBottomCnt = 3;

    public float spdIncrease = 50;
    public int spdUpframe = 60;
    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
    public bool isRollEnd = true;

    /// <summary>
    /// Written by changeObjToWildInterval; insertCurrectSymbol subtracts 1, so each becomes sprite
    /// id 11.
    /// </summary>
    private byte[] wildSymbolData = new byte[3] { 12, 12, 12 };
    void Start()
    {
        // Needs rillManager assigned before Start, because the boxes come from its prefab.
        initSymbolBox();
    }

    void Update()
    {
    }

    /// <summary>
    /// Forces an early stop. Zeroing both timers lets HeaderMoveCheckRollTime skip its waits.
    /// StopAllCoroutines also ends the spin and any fake-thrill sequence before the tweens are
    /// cleared and the normal stop is restarted.
    /// </summary>
    public void stopRill()
    {
        if (resultType == -1) {
            return;
        }
        spinTimer = 0;
        thrillTime = 0;
        StopAllCoroutines();
        for(int i=0; i < (rillTweeners.Length); i++) {
            if (rillTweeners[i] != null) {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
       
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Flags a bonus when any result byte equals 21, stores the result arrays by reference, and
    /// starts the stop coroutine. That coroutine waits until spinTimer runs out, so this may be
    /// called while the reel is still spinning.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        isHasBonus = false;
        foreach (var data in p_result)
        {
            if (data == 21)
            {
                isHasBonus = true;
            }
        }
        lineTensionMark = p_lineTensionMark;
        resultType = 0;
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Stores new marks and results and shows tension marks without moving the reel. No coroutine
    /// is started, and the roll is flagged as ended at once.
    /// </summary>
    public void setRespinResult(byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark)
    {
        lineTensionMark = p_lineTensionMark;
        resultType = 0;
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        resultSymbols = p_result;
        checkTentionObj();
        isRollEnd = true;
        isThrillBoxShow = false;
    }
    /// <summary>
    /// When the target symbol is already in the result, the fake stop shows the real symbols.
    /// Otherwise it shows random ids 1–9 (the int Random.Range excludes its maximum) with the
    /// target at an index from 0 to Length-2. For a 3-row line that is index 0 or 1.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;

        bool isHasJack = false;

        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isHasJack = true;
                break;
            }
        }
        if (isHasJack)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            fakeResultSymbols = new byte[p_result.Length];
            for (int i = 0; i < p_result.Length; i++)
            {
                fakeResultSymbols[i] = (byte)Random.Range(1, 10);
            }
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length - 1)] = p_targetSymbol;
        }
        StartCoroutine(setFakeThrillResultInterval());
    }

    /// <summary>
    /// Stops first on fakeResultSymbols, lets them creep a third of an item down and back, spins
    /// briefly, then stops again on the real resultSymbols. It finishes with activeCurWild instead
    /// of activeCurHorse.
    /// </summary>
    IEnumerator setFakeThrillResultInterval()
    {
        // spinTimer only counts down inside moveHeaderSpin.
        while (spinTimer > 0)
            yield return 0;
        // Time above 1.2 s passes with no effect, so the thrill box only appears for the last 1.2
        // s. For example, thrillTime 2 gives 0.8 s of silence and then 1.2 s with the box.
        while (thrillTime > 1.2f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        while (thrillTime > 0)
        {

            // The latch makes this run once per spin; spinLine clears it.
            if (isTensionSndPlay == false)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow == true)
                {
                    thrillBoxLine.SetActive(true);
                }
            }

            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        Debug.Log("setFakeThrillResultInterval 1");
        resultType = -1;
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // The waits below match the tween durations, so each move starts after the previous one
        // has ended.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0f, 1.5f, EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        Debug.Log("setFakeThrillResultInterval 2");
        // Integer division: with the default spdUpframe of 60, this adds spdIncrease*10 (500) per
        // frame for 6 frames, so spinSpd reaches baseSpd + 3000.
        StartCoroutine(increaseRollSpd((spdIncrease * 10), spdUpframe / 10));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1f);
        // The real symbols are written while the ring is still spinning, into the slots around a
        // freshly chosen header.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0f, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.1f);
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
        activeCurWild();
    }

    /// <summary>
    /// Does nothing if the box is already active.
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
    /// Picks as header the slot ten places above the current bottom item (mapped into the ring by
    /// N_Utils.makeArrIndex) and writes the symbols around it. Higher ring indices sit higher, so
    /// row 0 is the slot below the header. Ids are 1-based: for {5,7,2} with bottom index 8, slots
    /// 17, 18 and 19 get sprites 4, 6 and 1.
    /// </summary>
    private void insertCurrectSymbol(byte[] p_symbol)
    {
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            DerbySymbol tSymbol = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (p_symbol.Length / 2) + i), p_symbol[i] - 1, i).GetComponent<DerbySymbol>();

        }
    }


    /// <summary>
    /// Normal stop path. It waits out the spin and the silent part of the thrill time, shows
    /// tension marks, plays sound 5 and shows the thrill box during the last 1.2 s. It then writes
    /// the result and tweens the header down and back to the origin. Because the header-distance
    /// coroutine is running, the whole ring follows.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime()
    {
        while (spinTimer > 0)
            yield return 0;

        while (thrillTime > 1.2f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        while (thrillTime > 0)
        {
            if (isTensionSndPlay == false)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow == true)
                {
                    checkTentionObj();
                    DerbySlotManager.sndPlayer.playSound(5);
                    thrillBoxLine.SetActive(true);
                    
                }
              
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // Reset before settling, so a stopRill call arriving from here on is ignored.
        resultType = -1;
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0f, 0.25f, EaseType.Linear);
        DerbySlotManager.sndPlayer.playSound(4);

        // The two waits total 0.26 s, just past the 0.25 s drop tween, before the bounce back
        // starts.
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.16f);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }

        isRollEnd = true;
        isThrillBoxShow = false;
        activeCurHorse();
    }

   

    void activeCurHorse()
    {
        if (rillLineIndex == 4)
        {
            showAllTensionMark(lineTensionMark);
        }
    }

    /// <summary>
    /// The manager is only called when this line has a non-zero tension mask.
    /// </summary>
    void checkTentionObj()
    {
        if (lineTensionMark > 0)
        {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }
    }

    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            tSymbol.viewLineIndex = i;
            tSymbol.showJackpot(true, i);
        }

    }

    /// <summary>
    /// A row is marked when its tensionMark bits overlap the mask; otherwise its mark is hidden.
    /// For example, 5 &amp; 4 = 4 gives a mark, while 2 &amp; 4 = 0 hides it. tensionMark must be
    /// at least as long as objMark.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {

            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            Debug.Log(tensionMark[i] + " tension Mark " + p_tensionMark + "  " + (tensionMark[i] & p_tensionMark) + " index " + i + " ------>rillLine : " + rillLineIndex);
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                tSymbol.showMark(0, i, false, true, false);
            }
            else
            {
                tSymbol.hideMark(-1);
            }
        }
    }
    /// <summary>
    /// -1 in the shared static counter turns counting off. Otherwise each result symbol from 16 to
    /// 19 adds one.
    /// </summary>
    void addFindWildCnt()
    {
        if (DerbyRillManager.wildRillStopCnt == -1)
        {
            return;
        }
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] >= 16 && resultSymbols[i] <= 19)
            {
                DerbyRillManager.wildRillStopCnt++;
            }
        }
    }
    void activeCurWild()
    {
        int orgWild = DerbyRillManager.wildRillStopCnt;
        addFindWildCnt();
        if (rillLineIndex == 3 && DerbyRillManager.wildRillStopCnt < 8)
        {
            myTransform.parent.parent.SendMessage("hideDragonWildMark");
        }
        else
        {
            if (rillLineIndex == 1 && DerbyRillManager.wildRillStopCnt >= 4)
            {
                showAllDragonWildMark2();
            }
            if (rillLineIndex == 3 && DerbyRillManager.wildRillStopCnt >= 8)
            {
                showAllDragonWildMark2();
            }
        }
    }
    /// <summary>
    /// Builds three hidden win boxes at y = -120, 0 and 120, one per visible row, starting from the
    /// bottom. They are placed in front on z.
    /// </summary>
    void initSymbolBox()
    {
        symbolBoxArr = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Transform tObj = GameObject.Instantiate(rillManager.symbolBoxPre) as Transform;
            tObj.parent = transform;
            tObj.localPosition = new Vector3(0, -120 + (120 * i), -145);
            symbolBoxArr[i] = tObj.gameObject;
            symbolBoxArr[i].SetActive(false);
        }
    }
    
    public void showAllDragonWildMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            tSymbol.viewLineIndex = i;
            tSymbol.showCentralAni(i, true);
        }
    }

    public void showMark(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (objMark[i] & 8) > 0)
            {

                DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
                tSymbol.viewLineIndex = i;
                
                tSymbol.showMark(0, i, p_isLoopAni, false, false);



                if (rillLineIndex == 2)
                {
                    if (resultSymbols[i] == 8 || resultSymbols[i] == 9 ||
                        resultSymbols[i] == 10 || resultSymbols[i] == 11 || resultSymbols[i] == 12)
                    {
                        symbolBoxArr[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "win2",true);
                        symbolBoxArr[i].SetActive(true);
                        continue;
                    }                    
                }
                symbolBoxArr[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "win", true);
                symbolBoxArr[i].SetActive(true);

            }
        }

    }

    /// <summary>
    /// Any non-zero flag gets mark mode 1, where showMark uses mode 0.
    /// </summary>
    public void showStickyMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
                tSymbol.viewLineIndex = i;
                tSymbol.showMark(1, i, false, false, false);
            }
        }

    }

    /// <summary>
    /// Uses the TOTSymbol component rather than DerbySymbol, for rows with flag bit 8.
    /// </summary>
    public void showAllTOTMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                TOTSymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<TOTSymbol>();
                tSymbol.viewLineIndex = i;
                tSymbol.showMark(0, i, false);
            }

        }
    }
    /// <summary>
    /// Only tags rows with flag bit 8 with their row index.
    /// </summary>
    public void showAllBonusMark(bool p_isScale)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 8) > 0)
            {
                DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
                tSymbol.viewLineIndex = i;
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

                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// p_extra is a bit mask. The row is messaged only when its flags share a bit with it, and the
    /// mask is passed on in the message.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {

            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {

            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }

    public void playAllSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            tSymbol.playSymbolSound(9);
            tSymbol.playSymbolSound(10);
        }
    }

    public void setSymbolMark(byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }
    /// <summary>
    /// Covers one extra slot above and below the visible rows. With 3 rows that is 5 slots, from
    /// header-2 to header+2. The default -1 also resets every box to "win" and hides it.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        for (int i = 0; i < (objMark.Length + 2); i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - ((objMark.Length + 2) / 2) + i)].SendMessage("hideMark", p_symbol);
        }
        if (p_symbol == -1)
        {
            for (int i = 0; i < 3; i++)
            {

                symbolBoxArr[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "win",true);
                symbolBoxArr[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Results are 1-based while p_symbol is 0-based, hence the +1. With the default -1, only boxes
    /// whose result is 0 are hidden.
    /// </summary>
    public void hideHorseMark(int p_symbol = -1)
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == p_symbol+1)
            {
                symbolBoxArr[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the boxes for marked rows without changing their animation.
    /// </summary>
    public void showHorseMark(bool p_isLoopAni = false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 1) > 0 || (objMark[i] & 2) > 0 || (objMark[i] & 8) > 0)
            {
                DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
                tSymbol.viewLineIndex = i;

                symbolBoxArr[i].SetActive(true);

            }
        }

    }

    public void hideWildBoxAniMark()
    {
        for (int i = 0; i < (objMark.Length + 2); i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - ((objMark.Length + 2) / 2) + i)].SendMessage("hideWildBoxAniMark");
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
    /// spinTimer covers the delay too, but it is only decremented once moveHeaderSpin runs. With
    /// spinTime 1 and delay 0.3, the reel spins for about 1.3 s, starting 0.5 s after this call.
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
    /// After the delay, the header is lifted a third of an item, with the ring following, and then
    /// free spinning begins. With the default spdUpframe of 60, 60/1000 is 0 in integer division,
    /// so no frames are added and spinSpd stays at baseSpd.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + (Vector3.up * (rill_ItemYDis / 3)), 0, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);
        StartCoroutine(increaseRollSpd((spdIncrease * 1000), spdUpframe / 1000));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.1f);
        BroadcastMessage("hideWildMark");
    }

    /// <summary>
    /// Each starter stops both header coroutines first, so after either call only one of them moves
    /// the ring.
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
        return rillManager.getSymbolMark(p_id);
    }
    /// <summary>
    /// Slot i starts at y = rill_ItemYDis * i - rill_ItemYDis * itemBottomCnt with a random id in
    /// [0, symbolNumSize). A null prefab keeps the previous one, and the header is reset to slot 0.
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
        int tInt;
        for (int i = 0; i < rillObjs.Length; i++)
        {
            tInt = Random.Range(0, symbolNumSize);
            insertRillObj(i, tInt);
        }
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// An empty slot is placed by its index. An occupied slot is reset, destroyed and replaced at
    /// the same local position. The new object is named after its slot and linked back to this
    /// line.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1)
    {
        Vector3 p_targetPos = Vector3.zero;

        if (rillObjs[p_index] == null)
        {
            p_targetPos = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        }
        else
        {
            p_targetPos = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<DerbySymbol>().changeCentralSymbolToNomal(p_viewLine);
           GameObject.Destroy(rillObjs[p_index].gameObject);
        }


        rillObjs[p_index] = GameObject.Instantiate(rillPreFab) as Transform;



        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = p_targetPos;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<DerbySymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<DerbySymbol>().changeSpr(p_id);
        return rillObjs[p_index];
    }


    /// <summary>
    /// Starts from baseSpd and adds p_increase after each frame for p_frame frames, then leaves the
    /// speed there. For example, 500 per frame over 6 frames gives baseSpd + 3000.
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
    /// Moves the header directly and every other item by the same distance. This is also the only
    /// place spinTimer counts down, which the stop coroutines wait on.
    /// </summary>
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;
            float moveDis = (spinSpd * Time.deltaTime);
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);
            yield return 0;
        }
    }

    /// <summary>
    /// Copies each frame's header displacement, caused by tweens, to the rest of the ring. The
    /// starting y is sampled when the coroutine starts, so it follows whichever header is current
    /// at that moment.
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
    /// The header is skipped because its own mover has already displaced it.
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
    /// Walks the whole ring once, starting at the lowest item. Any item past the bottom line is put
    /// one spacing above its ring predecessor (index 0 wraps to the last slot). That predecessor
    /// was just wrapped or is already the top item, so several items that fall through in one frame
    /// stack in order.
    /// </summary>
    private void checkObjBottom()
    {
        int tBootomIndex = findBottomIndex();

        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (rillObjs[tBootomIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int tUpObjIndex = tBootomIndex - 1;
                if (tUpObjIndex < 0)
                {
                    tUpObjIndex = rillObjs.Length - 1;
                }
                rillObjs[tBootomIndex].localPosition = Vector3.up * (rillObjs[tUpObjIndex].localPosition.y + rill_ItemYDis);
            }

            tBootomIndex++;
            if (tBootomIndex >= rillObjs.Length)
            {
                tBootomIndex = 0;
            }
        }
    }

    /// <summary>
    /// Returns the item with the lowest y; on a tie, the earliest index is kept.
    /// </summary>
    private int findBottomIndex()
    {
        int tInt = 0;

        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[tInt].localPosition.y > rillObjs[i].localPosition.y)
            {
                tInt = i;
            }
        }
        return tInt;
    }

    /// <summary>
    /// Destroys the objects but leaves the array holding their references.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform obj in rillObjs)
        {
            Destroy(obj.gameObject);
        }
    }

    public Transform getRillObj(int p_index)
    {
        return rillObjs[p_index];
    }

    /// <summary>
    /// Returns the first visible row whose symbol id is 11, or null if there is none. It also
    /// stores each checked row's index in its depth field.
    /// </summary>
    public DerbySymbol getDerbyDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            tSymbol.depth = i;
            if (tSymbol.symbolId == 11)
            {
                return tSymbol;
            }
        }
        return null;
    }

    /// <summary>
    /// Spins, plays sound 26 after 0.7 s, and 0.55 s later writes three wilds and stops. The bounce
    /// tween is delayed 0.26 s so it follows the 0.25 s drop. isRollEnd is set before the tweens
    /// finish.
    /// </summary>
    public void changeObjToWild()
    {
        StartCoroutine(changeObjToWildInterval());
    }
    IEnumerator changeObjToWildInterval()
    {
        hideMark();
        startMoveHeaderSpin();
        yield return new WaitForSeconds(0.7f);
        DerbySlotManager.sndPlayer.playSound(26);
        yield return new WaitForSeconds(0.55f);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0f, 0.25f, EaseType.Linear);
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);
        isRollEnd = true;
    }

    /// <summary>
    /// Only tags each visible row's symbol with its row index.
    /// </summary>
    public void showAllSymbolAni()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            DerbySymbol tSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - (objMark.Length / 2) + i)].GetComponent<DerbySymbol>();
            tSymbol.viewLineIndex = i;
        }
    }

}
