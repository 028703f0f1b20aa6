/*
 * Runs one vertical reel of a slot machine. The reel is a ring of symbol objects spaced
 * rill_ItemYDis apart. One object, the header at moveHeaderIndex, is moved directly, and each
 * frame every other object is shifted by the same distance. Any object that drops below the bottom
 * limit is recycled to the top. spinLine starts the roll; setResult or setFakeThrillResult then
 * waits for spinTimer to run out and any thrillTime to elapse, writes the result symbols around a
 * new header and tweens it to rest with a small overshoot. After the stop, the cells around the
 * header are read and marked through objMark bit flags and messages sent to each symbol object, so
 * initLine must have built the ring beforehand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class WOJRillLine : MonoBehaviour
{
    private Transform myTransform;
    public int rillLineIndex;
    public Transform rillLineSpine;
    public Transform rillDarkBgObj;

    private WOJRillManager rillManager;
    private WOJManager wojManager;
    /// <summary>
    /// Per-cell flags from setResult; after a normal stop, showAllTensionMark shows the mark on
    /// each cell whose value is above zero.
    /// </summary>
    private byte[] tensionMark = new byte[3];
    /// <summary>
    /// Per-cell bit flags for the stopped cells: 1 is a payline cell, 2 a bonus cell, and 4, 8, 16
    /// and 32 pick which jackpot-mark message a cell receives; readers test them in a fixed order,
    /// so only the first matching bit counts.
    /// </summary>
    private byte[] objMark = new byte[3];

    public float thrillTime;
    /// <summary>
    /// Set to 0 by setResult, 1 by setFakeThrillResult and -1 once a stop sequence begins; stopRill
    /// returns early on -1, so a reel already coming to rest is not restarted.
    /// </summary>
    private int resultType;
    /// <summary>
    /// When true, both stop sequences skip the thrill box line and its tension sounds.
    /// </summary>
    private bool disableBoxLine;

    public GameObject thrillBoxLine;
    private byte[] resultSymbols = new byte[3];
    private byte[] fakeResultSymbols = new byte[3];

    private int resultSymbolID;
    private int tempSymbolID;

    public float spinDelayTime;
    private float stopDuration = 0.5f;
    private float stopUpDuration = 0.1f;
    /// <summary>
    /// Cleared by spinLine and set again only at the very end of a stop sequence.
    /// </summary>
    public bool isRollEnd = true;

    /// <summary>
    /// Counted down only inside moveHeaderSpin; both stop coroutines wait until it reaches zero
    /// before stopping.
    /// </summary>
    public float spinTimer;
    public tk2dSprite lineBgSpr;

    public Transform[] rillMarkEffPre;

    public Transform[] rillPreFabs;
    public float baseSpd;
    /// <summary>
    /// Ring order follows the index: insertRillObj lays index i out one spacing above index i-1,
    /// and checkObjBottom keeps that order when it recycles.
    /// </summary>
    private Transform[] rillObjs;
    private int moveHeaderIndex;
    private int tempPID;

    /// <summary>
    /// Slots 0 to 3 hold the fake-thrill stop tweens and 4 to 5 the normal stop tweens; stopRill
    /// destroys and clears every slot.
    /// </summary>
    private Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

    /// <summary>
    /// These must equal the coroutine method names, because the coroutines are started and stopped
    /// by string, and Unity's StopCoroutine(string) only stops coroutines started that way.
    /// </summary>
    private static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    private static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    private static string INCREASE_SPD = "increaseRollSpd";
    //릴속도
    public float spinSpd;
    //slot time add
    public float spinTime = 2.0f;
    //릴심볼 간격
    public float rill_ItemYDis = 150;
    //릴 아래 심볼갯수 기본위치 
    public int itemBottomCnt = 3;
    //증가 속도값
    public float spdIncrease = 50;
    //증가 프레임 속도
    public int spdUpframe = 60;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Only looks up the two managers; myTransform is cached later, in initLine.
    /// </summary>
    void Awake()
    {
        rillManager = FindObjectOfType<WOJRillManager>();
        wojManager = FindObjectOfType<WOJManager>();
    }
    //resultType : 0정상 , 1 리치 , -1 릴멈추는중

    void Update()
    {

    }

    /// <summary>
    /// Forces an immediate stop: with spinTimer and thrillTime at zero, the restarted
    /// HeaderMoveCheckRollTime skips both waits and goes straight to the stop tweens with the
    /// current resultSymbols. StopAllCoroutines also ends a running fake-thrill sequence, so a
    /// forced stop always lands on the real result.
    /// </summary>
    public void stopRill()
    {
        if (resultType == -1)
        {
            return;
        }
        spinTimer = 0;
        thrillTime = 0;
        StopAllCoroutines();
        for (int i = 0; i < rillTweeners.Length; i++)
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
    /// Stores the arrays by reference, not as copies, and starts the normal stop sequence, which
    /// waits for the spin time to run out before it acts.
    /// </summary>
    public void setResult(byte[] p_result, byte[] p_objMark, byte[] p_tentionMark, float p_thrillTime, bool disableBoxLine = false)
    {
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;
        tensionMark = p_tentionMark;
        thrillTime = p_thrillTime;
        this.disableBoxLine = disableBoxLine;
        StartCoroutine(HeaderMoveCheckRollTime());

    }

    /// <summary>
    /// Starts a stop that first lands on a fake row and then spins again. If p_targetSymbol is
    /// already in p_result, the fake row is p_result itself; otherwise it is a random row that
    /// contains the target in one cell.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime, bool disableBoxLine = false)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        bool isFind = false;
        this.disableBoxLine = disableBoxLine;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isFind = true;
                break;
            }
        }
        if (isFind)
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            for (int i = 0; i < p_result.Length; i++)
            {
                // The integer Random.Range excludes its upper bound, so this yields 1-based ids
                // from 1 to rillPreFabs.Length, matching the minus-one done in
                // insertCurrectSymbol.
                fakeResultSymbols[i] = (byte)Random.Range(1, rillPreFabs.Length + 1);
            }
            // Guarantees the target symbol shows up once in the fake stop.
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
        }
        StartCoroutine(setFakeThrillResultInterval());
    }
    IEnumerator setFakeThrillResultInterval()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }
        while (thrillTime > 1.3f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // The loop above leaves thrillTime at or below 1.3, so this shows the box line whenever a
        // positive thrill time was given and the box is enabled.
        if (thrillTime > 0 && thrillTime < 1.35f && thrillBoxLine && !disableBoxLine)
        {
            thrillBoxLine.SetActive(true);
        }

        while (thrillTime > 0)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        resultType = -1;
        // First stop lands on the fake row; resultType -1 makes stopRill ignore calls from here
        // on.
        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 1.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        // The 2 s return tween is destroyed after 1.7 s, so the header may not reach zero before
        // the reel spins again.
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2.0f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        // With the defaults, spdUpframe / 10 is 6 frames, each adding 500, so the speed climbs
        // from baseSpd to baseSpd + 3000.
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1.0f);

        // After one more second of spinning, the real result is written ten slots past the current
        // lowest object and rolled in with a shorter overshoot of a quarter spacing.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.51f);

        WOJManager.sndPlayer.playOneSound(3, 0.1f);
        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);


        yield return new WaitForSeconds(stopUpDuration);

        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }

        isRollEnd = true;
        // The fake path ends with the revolver check, whereas the normal stop path ends with
        // activeCurBonus.
        activeCurRevolver();
    }

    void insertCurrectSymbol(byte[] p_symbol)
    {
        // The new header is ten slots past the lowest object, so the result symbols are placed
        // clear of the bottom rows and the stop tween has distance to travel.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            // For three symbols this is header-1, header and header+1, so the middle symbol sits
            // on the header. Each cell's viewLineIndex is its position in p_symbol.
            int idx = N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i);
            WOJSlotSymbol temp_slotSymbol = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i),
                p_symbol[i] - 1).GetComponent<WOJSlotSymbol>();
            temp_slotSymbol.viewLineIndex = i;
            temp_slotSymbol.rillLineIndex = rillLineIndex;
        }
    }

    IEnumerator HeaderMoveCheckRollTime()
    {
        // spinTimer only falls while moveHeaderSpin runs; after stopRill it is already zero, so
        // this passes at once.
        while (spinTimer > 0)
        {
            yield return 0;
        }

        // The tension sound plays at the start only when more than 1.3 s of thrill remain; a
        // shorter thrill skips it but still gets the box line below.
        if (thrillTime > 1.3f && thrillBoxLine && !disableBoxLine)
        {
            WOJManager.sndPlayer.playSound(2);
        }

        while (thrillTime > 1.3f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // This second cue fires once the thrill time has dropped to 1.3 s or less, hiding the
        // reel's skeleton and showing the box for the remaining countdown.
        if (thrillTime > 0 && thrillTime < 1.35f && thrillBoxLine && !disableBoxLine)
        {
            rillLineSpine.SendMessage("hideSkelObj");
            thrillBoxLine.SetActive(true);
            WOJManager.sndPlayer.playSound(2);
        }

        while (thrillTime > 0)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        resultType = -1;
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Leaves the symbol objects in their sharp, non-blur state for the slow landing.
        BroadcastMessage("setBlurSpr", false);

        // The header slides over 0.5 s to a third of a spacing below zero (-50 with the default
        // 150), then returns to zero below, which gives the landing bounce.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3, 0, 0.5f, Holoville.HOTween.EaseType.Linear);

        // The landing sound plays at 0.31 s; the second wait brings the total to 0.52 s, just past
        // the 0.5 s tween.
        yield return new WaitForSeconds(0.31f);
        WOJManager.sndPlayer.playOneSound(1, 0);

        yield return new WaitForSeconds(0.21f);

        // Only reel index 2, and only in the Normal spin mode, stops the background music.
        if (rillLineIndex == 2 && wojManager._espin == WOJManager.eSpin.Normal)
        {
            WOJManager.sndPlayer.stopBGM();
        }
        bgFade(false);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
            rillDarkBgObj.gameObject.SetActive(false);
        }

        isRollEnd = true;

        if (rillLineSpine.gameObject.activeSelf)
        {
            rillLineSpine.SendMessage("hideSkelObj");
        }

        // Reels 0 and 1 always turn their dark background off here, even when no thrill box was
        // used.
        if (rillLineIndex == 0 || rillLineIndex == 1)
        {
            rillDarkBgObj.gameObject.SetActive(false);
        }
        activeCurBonus();
    }

    /// <summary>
    /// Reel 2 tells the object two levels up to hide all marks; every other reel shows its own
    /// tension marks.
    /// </summary>
    void activeCurBonus()
    {
        if (rillLineIndex == 2)
        {
            myTransform.parent.parent.SendMessage("hideAllMark");
        }
        else
        {
            showAllTensionMark();
        }
    }

    void activeCurJackpot()
    {
        if (rillLineIndex == 2)
        {
            myTransform.parent.parent.SendMessage("hideAllMark");
        }
        else
        {
            if (rillLineIndex == 1)
            {
                if (WOJRillManager.miniJackpotSymbolCnt >= 2)
                {
                    if (rillManager.rillLines[0].IsHasBonusMark() && rillManager.rillLines[1].IsHasBonusMark())
                    {
                    }
                }
            }
        }
    }

    public int getTotalJackpotCnt()
    {
        int getcnt = WOJRillManager.miniJackpotSymbolCnt + WOJRillManager.miniJackpotSymbolCnt + WOJRillManager.miniJackpotSymbolCnt + WOJRillManager.miniJackpotSymbolCnt;
        return getcnt;
    }

    /// <summary>
    /// Checks each cell around the header through getHasBonusMark and returns true if any cell
    /// reports one.
    /// </summary>
    public bool IsHasBonusMark()
    {
        bool isfind = false;
        for (int i = 0; i < objMark.Length; i++)
        {
            WOJSlotSymbol temp_slotSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WOJSlotSymbol>();
            if (temp_slotSymbol.getHasBonusMark(true, i))
            {
                isfind = true;
            }
        }
        return isfind;
    }

    public bool IsHasNormalJackpotMark()
    {
        bool isfind = false;
        for (int i = 0; i < objMark.Length; i++)
        {
            WOJSlotSymbol temp_slotSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WOJSlotSymbol>();
            if (temp_slotSymbol.getHasBonusMark(true, i))
            {
                isfind = true;
            }
        }
        return isfind;
    }


    /// <summary>
    /// Sends showBonusMark to each cell with bit 2 set and counts each such cell into the manager's
    /// bonusSymbolIdx.
    /// </summary>
    public void showAllBonusMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 2) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBonusMark", i);
                rillManager.bonusSymbolIdx += 1;
            }
        }
    }
    /// <summary>
    /// Adds this reel's bullet symbols to the static count shared by all reels, then reacts to the
    /// running total. For example, if reel 0 stops with one symbol 10, the count becomes 1 and reel
    /// 0 shows bullet marks on all its cells.
    /// </summary>
    void activeCurRevolver()
    {
        int prevStopCnt = WOJRillManager.bulletRillStopCnt;
        addWWSlotBulletCnt();

        if ((rillLineIndex == 4 && WOJRillManager.bulletRillStopCnt < 2))
        {
            myTransform.parent.parent.SendMessage("hideAllMark");
        }
        else
        {
            if (WOJRillManager.bulletRillStopCnt >= 1 && rillLineIndex == 0)
            {
                showAllBulletMark();
            }
        }
    }

    /// <summary>
    /// Counts every result symbol with id 10; the counter is static and is not reset here.
    /// </summary>
    void addWWSlotBulletCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 10)
            {
                WOJRillManager.bulletRillStopCnt += 1;
            }
        }
    }
    /// <summary>
    /// The row read is chosen by pLineIdx alone: 0 and 3 read cell 2, 1 reads cell 1, and 2 and 4
    /// read cell 0, whichever cell carried bit 1. If no cell has bit 1, the value from the previous
    /// call is returned, since resultSymbolID is a field.
    /// </summary>
    public int GetSymbolInPayline(int pLineIdx)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 1) > 0)
            {
                if (pLineIdx == 0)
                {
                    tempSymbolID = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                }
                else if (pLineIdx == 1)
                {
                    tempSymbolID = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + 1)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                }
                else if (pLineIdx == 2)
                {
                    tempSymbolID = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + 0)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                }
                else if (pLineIdx == 3)
                {
                    tempSymbolID = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + 2)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                }
                else if (pLineIdx == 4)
                {
                    tempSymbolID = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + 0)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                }
                resultSymbolID = tempSymbolID;
            }
        }
        return resultSymbolID;
    }

    /// <summary>
    /// Gives one entry per cell: a payline symbol id for bit 1, -1 for bonus cells or unmarked
    /// cells, and 8 to 11 for the jackpot bits 4, 8, 16 and 32. For example, objMark {1, 4, 0}
    /// gives {id, 8, -1}.
    /// </summary>
    public int[] GetPaylineSymbolIdx()
    {
        int[] temp = new int[] { -1, -1, -1 };
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 1) > 0)
            {
                int id = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WOJSlotSymbol>().getPayLineSymbolID();
                temp[i] = id;
            }
            else if ((objMark[i] & 2) > 0)
            {
                continue;
            }
            else if ((objMark[i] & 4) > 0)
            {
                temp[i] = 8;
            }
            else if ((objMark[i] & 8) > 0)
            {
                temp[i] = 9;
            }
            else if ((objMark[i] & 16) > 0)
            {
                temp[i] = 10;
            }
            else if ((objMark[i] & 32) > 0)
            {
                temp[i] = 11;
            }
        }
        return temp;
    }

    /// <summary>
    /// Shows each cell's first matching mark and returns the OR of the bits handled, ignoring bit
    /// 2; for example, objMark {1, 0, 16} returns 17.
    /// </summary>
    public int showMark()
    {
        int result = 0;
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("showMark objMark = " + objMark[i]);
            if ((objMark[i] & 1) > 0)
            {
                result |= 1;
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMark", i);

                WOJSlotSymbol _symb = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WOJSlotSymbol>();

                if (_symb.symbolId == 6)
                {

                    // Sound 4 plays only while tempBellSymbolIdx is 0; the increment keeps other
                    // cells and reels from replaying it until the manager resets the value.
                    if (rillManager.tempBellSymbolIdx == 0)
                    {
                        WOJManager.sndPlayer.playSound(4);
                        rillManager.tempBellSymbolIdx += 1;
                    }
                }
            }
            else if ((objMark[i] & 4) > 0)
            {
                result |= 4;
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMiniJackPotMark", i);
            }
            else if ((objMark[i] & 8) > 0)
            {
                result |= 8;
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showNormalJackPotMark", i);
            }
            else if ((objMark[i] & 16) > 0)
            {
                result |= 16;
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMegaJackPotMark", i);
            }
            else if ((objMark[i] & 32) > 0)
            {
                result |= 32;
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMonsterJackPotMark", i);
            }
        }

        return result;
    }

    /// <summary>
    /// Cell positions are offset by objMark.Length, so the tension cells line up with the mark
    /// cells only when both arrays have the same length.
    /// </summary>
    public void showAllTensionMark()
    {
        for (int i = 0; i < tensionMark.Length; i++)
        {
            if (tensionMark[i] > 0)
            {
                WOJSlotSymbol temp_slotSymbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<WOJSlotSymbol>();
                temp_slotSymbol.viewLineIndex = i;
                temp_slotSymbol.showMark(i);
            }
        }
    }

    /// <summary>
    /// Sends showBulletMark to every cell, whatever its flags.
    /// </summary>
    public void showAllBulletMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBulletMark", i);
        }
    }

    public IEnumerator showAllBulletAni()
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Shows a mark on one cell only when that cell has a bit of the p_extra mask, and passes the
    /// mask itself as the message argument.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }


    public bool showAllWildNumMark()
    {
        bool result = false;

        return result;
    }

    /// <summary>
    /// Sends at most one jackpot message per cell, testing 4, 8, 32 and then 16, which differs from
    /// the order used in showMark.
    /// </summary>
    public void showAllJackPotMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & 4) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMiniJackPotMark", i);
            }
            else if ((objMark[i] & 8) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showNormalJackPotMark", i);
            }
            else if ((objMark[i] & 32) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMonsterJackPotMark", i);
            }
            else if ((objMark[i] & 16) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMegaJackPotMark", i);
            }
        }
    }

    /// <summary>
    /// Clears marks on the cells around the current header; spinLine calls it before each roll.
    /// </summary>
    public void hideMark()
    {
        int result = 0;
        for (int i = 0; i < objMark.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length,
                    moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("hideMark");
        }
    }

    /// <summary>
    /// spinTimer includes the start delay, because moveHeaderSpin only begins after spinInterval
    /// has waited spinDelayTime.
    /// </summary>
    public void spinLine()
    {
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        spinSpd = 0f;
        hideMark();
        isRollEnd = false;
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        if (rillObjs[moveHeaderIndex] != null)
        {
            // The short wind-up lifts the header a third of a spacing before it falls;
            // checkHeaderMoveDis makes the rest of the ring follow.
            Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3, 0, 0.2f, Holoville.HOTween.EaseType.Linear);
            yield return new WaitForSeconds(0.2f);
            HotweenAnimation.DestoryAnimation(tTweener);
        }
        BroadcastMessage("setBlurSpr", true);
        bgFade(true);
        // With the default spdUpframe of 60, the integer division 60 / 1000 is 0, so the loop adds
        // nothing and the reel runs at baseSpd.
        StartCoroutine(increaseRollSpd(spdIncrease * 1000, spdUpframe / 1000));
        startMoveHeaderSpin();
    }


    /// <summary>
    /// Fades lineBgSpr with HotweenAnimation and plays the reel's Spine intro, slot&lt;n&gt;_front
    /// on spin start or slot&lt;n&gt;_back on stop, then queues the looping slot&lt;n&gt;. Here n
    /// is rillLineIndex + 1, so reel 0 uses slot1.
    /// </summary>
    public void bgFade(bool p_fadeIn)
    {
        if (p_fadeIn)
        {
            HotweenAnimation.AlphaFromTo(lineBgSpr, 0, 0.5f, 0, 0.3f, Holoville.HOTween.EaseType.Linear, 0, Holoville.HOTween.LoopType.Yoyo);
            rillLineSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "slot" + (rillLineIndex + 1) + "_front", false);
            rillLineSpine.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "slot" + (rillLineIndex + 1), true, 0f);

        }
        else
        {
            HotweenAnimation.AlphaFromTo(lineBgSpr, 0.5f, 0, 0, 0.3f, Holoville.HOTween.EaseType.Linear, 0, Holoville.HOTween.LoopType.Yoyo);
            rillLineSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "slot" + (rillLineIndex + 1) + "_back", false);
            rillLineSpine.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "slot" + (rillLineIndex + 1), true, 0f);


        }

    }
    /// <summary>
    /// This and startCheckHeaderDis each stop the other before restarting themselves, so only one
    /// coroutine drives the ring at a time.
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
    /// Returns a new instance that the caller owns, or null when that prefab slot is empty.
    /// </summary>
    public Transform makeRillMarkEff(int p_id)
    {
        if (rillMarkEffPre[p_id] == null)
        {
            return null;
        }
        Transform temp_obj = Instantiate(rillMarkEffPre[p_id]) as Transform;

        return temp_obj;
    }

    /// <summary>
    /// Builds a fresh ring of p_rillSize random symbols (prefab indices 0 to 6) in layout order and
    /// makes index 0 the header. It also caches myTransform, which the stop callbacks use through
    /// its parents.
    /// </summary>
    public void initLine(int idx, Transform[] p_rillPrefabs = null, int p_rillSize = 30)
    {
        if (p_rillPrefabs != null)
        {
            rillPreFabs = p_rillPrefabs;
        }

        if (myTransform == null)
        {
            myTransform = transform;
        }
        rillObjs = new Transform[p_rillSize];
        for (int i = 0; i < rillObjs.Length; i++)
        {
            int symbol = Random.Range(0, 7);
            insertRillObj(i, symbol);
        }

        moveHeaderIndex = 0;
    }

    public Transform insertRillObj(int p_index, int p_id)
    {
        Vector3 temp_pos = Vector3.zero;
        if (rillObjs[p_index] == null)
        { //최초한번
            // The first placement puts index i at (i - itemBottomCnt) spacings: with 150 and 3,
            // index 0 sits at -450 and index 3 at 0.
            temp_pos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else
        {
            // A replaced object keeps the old one's position, so writing results never disturbs
            // the ring spacing.
            temp_pos = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }
        Debug.Log("insertRillObj id " + p_index + " " + p_id);

        tempPID = p_id;
        // Ids of 11 or more fall back to prefab 1.
        if (p_id >= 11)
        {
            tempPID = 1;
        }
        rillObjs[p_index] = Instantiate(rillPreFabs[tempPID]) as Transform;
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index + "";
        rillObjs[p_index].localPosition = temp_pos;
        rillObjs[p_index].localScale = Vector3.one;

        return rillObjs[p_index];
    }

    /// <summary>
    /// Resets the speed to baseSpd, then adds p_increase once per frame for p_frame frames,
    /// starting one frame after the call.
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
    /// Runs until another coroutine stops it. At spinSpd 3000 and 60 fps, the header falls 50 units
    /// a frame and moveRillObjs shifts the others by the same amount.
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
    /// Follows a tween-driven header: each frame the rest of the ring moves by however far the
    /// header moved since the last frame.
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
    /// Skips the header, because the caller has already moved it.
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
    /// Walks the ring once, starting at the lowest object, and moves any object below
    /// -rill_ItemYDis * itemBottomCnt to one spacing above its predecessor. Starting at the bottom
    /// lets several objects that drop in the same frame restack in order.
    /// </summary>
    void checkObjBottom()
    {
        int headerIdx = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (headerIdx < rillObjs.Length)
            {
                if (rillObjs[headerIdx].localPosition.y < -rill_ItemYDis * itemBottomCnt)
                {
                    // Index 0 wraps to the last index, so in the starting layout it is placed
                    // above index 29 when it drops.
                    int idx = headerIdx - 1;
                    if (idx < 0)
                    {
                        idx = rillObjs.Length - 1;
                    }
                    rillObjs[headerIdx].localPosition =
                        Vector3.up * (rillObjs[idx].localPosition.y + rill_ItemYDis);
                }
            }
            headerIdx += 1;
            if (headerIdx >= rillObjs.Length)
            {
                headerIdx = 0;
            }
        }
    }

    /// <summary>
    /// Returns the index with the smallest local y; on ties the earlier index wins.
    /// </summary>
    int findBottomIndex()
    {
        int resultIdx = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            if (rillObjs[resultIdx].localPosition.y > rillObjs[i].localPosition.y)
            {
                resultIdx = i;
            }
        }
        return resultIdx;
    }

    /// <summary>
    /// Destroys every symbol object, but leaves their references in rillObjs.
    /// </summary>
    public void clearRill()
    {
        foreach (Transform obj in rillObjs)
        {
            if (obj != null)
            {
                Destroy(obj.gameObject);
            }
        }
    }

}
