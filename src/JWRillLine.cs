/*
 * Drives one reel column: a ring of symbol objects stacked rill_ItemYDis apart scrolls downward,
 * and any object that falls below the bottom limit is moved back above its ring predecessor.
 * spinLine lifts the column and then lets moveHeaderSpin move the header object and all others by
 * spinSpd per second. setResult or setFakeThrillResult stores the outcome, and a coroutine waits
 * for spinTimer and thrillTime to run out, writes the result sprites around a new header and
 * tweens that header into place while checkHeaderMoveDis drags the rest along. The two movers
 * share moveHeaderIndex and are never run together. After a normal stop the column adds its
 * jackpot and wild counts to static counters on JWRillManager and, by rillLineIndex, shows or
 * hides the matching marks.
 */
using UnityEngine;
using System.Collections;

// HOTween
using Holoville.HOTween;

public class JWRillLine : MonoBehaviour
{
    // Sprite ids (result mark - 1): the jackpot is mark 11 (FPDefineSL76.SL76_MARK_OF_JACKPOT), the three wild parts marks 12 to 14
    public enum JWSymbolType
    {
        Jackpot = FPDefineSL76.SL76_MARK_OF_JACKPOT - 1,
        Wild_Bottom,
        Wild_Middle,
        Wild_Top,
        Bullet,
    }

    /// <summary>
    /// Indexed by makeRillMarkEff; an empty slot makes it return null instead of instantiating.
    /// </summary>
    public Transform[] rillMarkEffPre;
    Transform myTransform;
    public int rillLineIndex;
    JWManager jwManager;
    
    /// <summary>
    /// Seconds of extra tension after spinTimer runs out, counted down by the stop coroutines; time
    /// above 1.5 (1.3 on the fake path) passes without the thrill box.
    /// </summary>
    public float thrillTime;
    /// <summary>
    /// 0 after setResult, 1 after setFakeThrillResult, -1 once a stop sequence has started writing
    /// symbols; stopRill does nothing while it is -1.
    /// </summary>
    int resultType = 0;

    /// <summary>
    /// Only gates the tension sound in HeaderMoveCheckRollTime; whether the box appears depends on
    /// isThrillBoxShow.
    /// </summary>
    bool disableBoxLine = false;
    
    public GameObject thrillBoxLine;
    public bool isThrillBoxShow = false;
    /// <summary>
    /// Makes the thrill box activation happen once per spin; spinLine clears it.
    /// </summary>
    bool isTensionSndPlay = false;
    public float spinDelayTime = 0;
    /// <summary>
    /// Set by spinLine and decreased only inside moveHeaderSpin, so it counts actual spinning time;
    /// both stop coroutines wait until it reaches zero or below.
    /// </summary>
    public float spinTimer = 0;
    public Transform[] rillPreFabs;
    public Transform rillPreFab;
    public float baseSpd = 0;
    /// <summary>
    /// Ring of symbol objects: slot i+1 sits rill_ItemYDis above slot i, and checkObjBottom keeps
    /// that order across the wrap from the last slot to slot 0.
    /// </summary>
    Transform[] rillObjs;
    /// <summary>
    /// The slot that is driven directly, by moveHeaderSpin or by a tween, while every other slot
    /// copies its movement; after a stop the three result rows are header-1, header and header+1.
    /// </summary>
    int moveHeaderIndex = 0;
    public int rillSize = 30;
    public bool isRollEnd = true;
    public float spinSpd = 1500.0f;
    public float spinTime = 2.0f;
    float stopDuration = 0.5f;
    /// <summary>
    /// Duration of the bounce back up to local zero at the end of each stop.
    /// </summary>
    float stopUpDuration = 0.1f;

    public float rill_ItemYDis = 150.0f;

    /// <summary>
    /// Slot itemBottomCnt starts at local y 0; anything lower than -rill_ItemYDis * itemBottomCnt
    /// (-450 with the defaults) is recycled to the top.
    /// </summary>
    public int itemBottomCnt = 3;

    public float spdIncrease = 50;

    /// <summary>
    /// Divided per call before use: spinInterval passes spdUpframe / 150 frames and the fake stop
    /// passes spdUpframe / 10.
    /// </summary>
    public int spdUpframe = 60;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];

    /// <summary>
    /// These arrays are replaced by the caller's own arrays in setResult, so changes the caller
    /// makes afterwards are seen here.
    /// </summary>
    byte[] tensionMark = new byte[5];
    byte[] objMark = new byte[3];
    byte[] resultSymbols = new byte[3];
    byte[] fakeResultSymbols = new byte[3];

    /// <summary>
    /// Slots 0 to 3 hold the fake-stop tweens and slots 4 and 5 the normal and respin stop tweens;
    /// stopRill and stopRillRespin destroy every slot.
    /// </summary>
    Tweener[] rillTweeners = new Tweener[10];

    /// <summary>
    /// The movers are started by name because StopCoroutine with a string only stops coroutines
    /// that were started with that same string.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    // Use this for initialization
    void Start()
    {
    }
    void Awake()
    {
        // setResult reads jwManager._espin and playSndToSymbol reads its rillManager, so both need
        // this lookup to have found a manager.
        jwManager = GameObject.FindObjectOfType<JWManager>();
    }
    void Update()
    {
    }

   
    /// <summary>
    /// Forces an immediate stop: cancels the spin and all tweens, then runs the normal stop
    /// sequence with zero waits.
    /// </summary>
    public void stopRill()
    {
        // A stop sequence is already writing the result, so a second one would overwrite it
        // mid-tween.
        if (resultType == -1) { return; }
        spinTimer = 0;
        thrillTime = 0;
        // Also kills any stop coroutine already waiting from setResult, so only the one started
        // below runs.
        StopAllCoroutines();
        for (int i = 0; i < rillTweeners.Length; i++)
        {
            if (rillTweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
            rillTweeners[i] = null;
        }
        // With spinTimer and thrillTime at zero its waits pass at once and the tension sound is
        // skipped; it lands on the resultSymbols from the last setResult.
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Same teardown as stopRill but without the resultType check, ending in the respin landing
    /// instead.
    /// </summary>
    public void stopRillRespin()
    {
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
        StartCoroutine(HeaderMoveCheckRollTimeForRespin());
    }

    public void setResult(byte[] p_result, byte[] p_objMark, byte[] p_tentionMark, float p_thrillTime, bool disableBoxLine = false)
    {
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;
        tensionMark = p_tentionMark;
        thrillTime = p_thrillTime;

        this.disableBoxLine = disableBoxLine;
        
        if (jwManager._espin == JWManager.eSpin.ReSpin)
        {
            if(rillLineIndex != 1 && rillLineIndex != 3)
                StartCoroutine(HeaderMoveCheckRollTime());
        }
        else {
            StartCoroutine(HeaderMoveCheckRollTime());
        }
    }

    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime, bool disableBoxLine = false)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        bool isSymbol = false;

        this.disableBoxLine = disableBoxLine;

        // Checks whether the real result already contains the teased symbol.
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isSymbol = true;
                break;
            }
        }

        if (isSymbol)
        {
            // The fake stop then shows the real result, and this field refers to the caller's
            // array.
            fakeResultSymbols = p_result;
        }
        else {
            for (int i = 0; i < p_result.Length; i++)
            {
                // Random.Range with ints excludes the maximum, so each row gets a mark from 1 to
                // rillPreFabs.Length; with 12 prefabs, 1 to 12.
                fakeResultSymbols[i] = (byte)(Random.Range(1, rillPreFabs.Length + 1));
            }
            // One random row is overwritten so the teased symbol is always shown in the fake stop.
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
        }

        StartCoroutine(setFakeThrillResultInterval());
    }

    public void showAllTensionMark()
    {
        for (int i = 0; i < tensionMark.Length; i++)
        {
            if (tensionMark[i] > 0)
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                symbol.showMark(i, i, false);
            }
        }
    }
    
    /// <summary>
    /// Fake stop: lands on fakeResultSymbols, slowly slides as if settling, spins up again for a
    /// second, then lands on the real result.
    /// </summary>
    IEnumerator setFakeThrillResultInterval()
    {
        while (spinTimer > 0)
        {
            yield return 0;
        }
        // Threshold 1.3 here against 1.5 on the normal path, so the box appears slightly later.
        while (thrillTime > 1.3f)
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

        // From here on stopRill is ignored.
        resultType = -1;

        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // Slides the column to -rill_ItemYDis / 3 (-50 with 150) over 1.5 s so the fake symbols
        // crawl into view.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3), 0, 1.5f, EaseType.Linear);
        yield return new WaitForSeconds(1.51f);

        // Heads back toward zero over 2.0 s but is destroyed after 1.7 s, before it arrives.
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, 2.0f, EaseType.Linear);
        yield return new WaitForSeconds(1.7f);

        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        // With the defaults this adds 500 per frame for 60 / 10 = 6 frames, so spinSpd reaches
        // baseSpd + 3000.
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();

        yield return new WaitForSeconds(1.0f);
        // The real result is written about ten items above the bottom while spinning, then brought
        // in with the normal drop and bounce.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 4), 0, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.51f);

        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);

        }
        // Unlike the normal stop, this path does not update the jackpot or wild counters.
        isRollEnd = true;
    }

    // 마지막 멈출때 표시될 심볼 갱신&고정
    void insertCurrectSymbol(byte[] p_symbol)
    {
        // The new header is ten slots past the lowest object, wrapped by ring length; with 30
        // slots and bottom 7 it becomes 17 and rows go to 16, 17 and 18.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);
        for (int i = 0; i < p_symbol.Length; i++)
        {
            Debug.Log(" insert Current Symbol : "+i+" "+(p_symbol[i] - 1));
           
            // Marks are 1-based, so mark m becomes sprite m - 1; insertRillObj keeps the slot's
            // current position.
            JWSymbol symbol = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, ((moveHeaderIndex - p_symbol.Length / 2) + i)), (p_symbol[i] - 1)).GetComponent<JWSymbol>();
            symbol.viewLineIndex = i;
        }
    }

    // 서서히 감속할때 멈춰지는 심볼로 갱신하는 과정
    IEnumerator HeaderMoveCheckRollTime()
    {
        // Waits for moveHeaderSpin to use up the spin time.
        while (spinTimer > 0)
        {
            yield return 0;
        }
        while (thrillTime > 1.5f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        // Plays the tension sound once, only when thrill time is left, a box object exists and the
        // caller did not disable it.
        if ((thrillTime > 0.0f)&& (thrillBoxLine) && !disableBoxLine)
        {
            JWManager.sndPlayer.playSound(3);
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
            //thrill 이펙트
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        // Marks the stop as started so stopRill will not restart it.
        resultType = -1;

        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // The header was about ten items up; tweening it to -rill_ItemYDis / 3 over 0.5 s slides
        // the whole column down into place, slightly overshooting.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3), 0, 0.5f, EaseType.Linear);

        // The two waits total 0.51 s, just outlasting the 0.5 passed to the drop tween, before the
        // stop sound.
        yield return new WaitForSeconds(0.40f);
        yield return new WaitForSeconds(0.11f);
        JWManager.sndPlayer.playSound(2);

        // Bounce back to y 0, leaving the result rows at -rill_ItemYDis, 0 and +rill_ItemYDis if
        // spacing is even.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        
        yield return new WaitForSeconds(0.1f);
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);

        } 
        // Set before the counter updates so anything polling isRollEnd sees the stop even if the
        // mark logic follows.
        isRollEnd = true;

        // Jackpot handling runs before wild handling, and each adds this column's finds to the
        // shared static counters.
        activeCurBonus();
        activeCurWild();
    }

    // 3,4,5 열 멈출때 파이썬 심볼 그림을 켜주는 이펙트 표시
    void activeCurBonus()
    {
        int beforeJackpotCount = JWRillManager.jackpotCnt;
        addFindBonusCnt();

        Debug.LogWarning("Line index : " + rillLineIndex + " /  jackpot Count : " + JWRillManager.jackpotCnt);
        if ((rillLineIndex == 4 && JWRillManager.jackpotCnt < 5) || (rillLineIndex == 3 && JWRillManager.jackpotCnt < 4))
        {
            // 3,4,5 조건을 만족시키지 못하면 마크를 hide 한다
            myTransform.parent.parent.SendMessage("hideJackpotMark");
        }
        else
        {
            if ((rillLineIndex == 2) && (JWRillManager.jackpotCnt >= 3))
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
            }
            else if ((rillLineIndex >= 3) && (JWRillManager.jackpotCnt >= 4))
            {
                showAllJackpotMark2();
                myTransform.parent.parent.SendMessage("showAllJackpotMarkToLine", rillLineIndex);
            }
        }

    }

    public void showAllJackpotMark2()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
            symbol.viewLineIndex = i;
            symbol.showJackPotMark(i);
        }
    }

    /// <summary>
    /// Adds one per row holding mark 11, so a column with two jackpot rows adds 2; nothing here
    /// resets the shared count.
    /// </summary>
    void addFindBonusCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == 11)
            {
                JWRillManager.jackpotCnt++;
                Debug.LogWarning("add Find Jackpot Count  : " + JWRillManager.jackpotCnt);
            }
        }
    }

    // 야마 와일드 마크가 보이게 한다
    void activeCurWild()
    {
        addFindWildCnt();

        

        if ((rillLineIndex == 1) && (JWRillManager.wildRillStopCnt < 3) ||( rillLineIndex == 3) && ( JWRillManager.wildRillStopCnt < 6))
        {
            myTransform.parent.parent.SendMessage("hideJWWildMark");
        }
        else
        {
            Debug.LogWarning("activeCurWild ++++++++++++++   start");
            if ((rillLineIndex == 1) && (JWRillManager.wildRillStopCnt >= 3))
            {
                Debug.LogWarning("activeCurWild ++++++++++++++   Line1");
                showAllJWWildMark2();
            }
            else if ((rillLineIndex >= 3) && (JWRillManager.wildRillStopCnt >= 6))
            {
                Debug.LogWarning("activeCurWild ++++++++++++++   Line2");
                showAllJWWildMark2();
            }
        }
    }

    public void showAllJWWildMark2()
    {
        Debug.LogWarning("showAllJWWildMark2 ++++++++++++++   start"+rillLineIndex);

        for (int i = 0; i < objMark.Length; i++)
        {
            JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
            symbol.viewLineIndex = i;
            symbol.showCentralAni(i, true);
        }
    }

    void addFindWildCnt()
    {
        // -1 turns wild counting off until something else sets the counter again.
        if (JWRillManager.wildRillStopCnt == -1)
        {
            return;
        }
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            // Marks 12 to 14 are the three wild parts, and each counts separately.
            if ((resultSymbols[i] >= 12) && (resultSymbols[i] <= 14))
            {
                Debug.LogWarning("setResultInterval WildRillStopCount : " + JWRillManager.wildRillStopCnt);

                ++JWRillManager.wildRillStopCnt;
            }
        }
    }

    // 3,4 열, 리스핀시 정지 심볼로 공중에서 멈추게 순간 이동 시킨다 (2열은 3개의 그림으로 보이기 때문에 별도 처리를 필요로 하지 않는다)
    IEnumerator HeaderMoveCheckRollTimeForRespin()
    {
        // Row 0 is the lowest of the three slots, so mark 12 lands at the bottom and mark 14 on
        // top.
        byte[] bonusSymbols = new byte[3] { 12, 13, 14 };
        insertCurrentBonusSymbol(bonusSymbols);
        startCheckHeaderDis();
        // A shorter drop than the normal stop: 0.25 s, covered by the 0.26 s of waits below.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * (rill_ItemYDis / 3), 0, 0.25f, EaseType.Linear);

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.16f);

        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0, stopUpDuration, EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);

        yield return new WaitForSeconds(0.1f);
        isRollEnd = true;
    }


    void insertCurrentBonusSymbol(byte[] p_symbol)
    {
        if (rillLineIndex == 1 || rillLineIndex == 3)
        {
            moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, (findBottomIndex() + 10));
            for (int i = 0; i < p_symbol.Length; i++)
            {
                JWSymbol symbol = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, ((moveHeaderIndex - p_symbol.Length / 2) + i)), (p_symbol[i] - 1)).GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
            }
        }

    }
    /// <summary>
    /// For rows whose mark has the Line, Wild or JackPot bit, picks the animation by symbol kind:
    /// wild, jackpot, or the plain line mark.
    /// </summary>
    public void showMark(bool p_isLoopAni=false)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (((objMark[i] & (int)markType.Line) > 0) || ((objMark[i] & (int)markType.Wild) > 0) || ((objMark[i] & (int)markType.JackPot) > 0))
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                if (symbol.isJWSymbol())
                {
                    // 3열 - 2열 중앙에 야마가 하나라도 있으면 2열 중앙의 야마 와일드만 보이도록 하고, 다른 심볼에 와일드 마크는 보이지 않는다
                    symbol.showCentralAni(i, false);
                }
                else if (symbol.isJWJackpot())
                {
                    // 3열 - 2열 중앙에 파이썬이 하나라도 있으면 2,3,4열 모두 모든 파이썬 심볼에 하이라이트 마크가 노출되는 것이 아니라 마지막 심볼에만 마크가 노출
                    symbol.showJackPotMark(i);
                }
                else
                {
                    // 3,4,5 터진 라인 중앙에 야마가 있으면 3,4,5 터진 라인 모두가 하이라이트 마크가 보이는 것이 아니라 중앙 라인 하이라이트 마크만 노출된다
                    symbol.showMark(0, i, true);
                }

            }
        }
    }

    /// <summary>
    /// Returns true on the first flagged row holding symbol id 9 that is not a jackpot; the three
    /// checks below use the same filter for ids 8, 7 and 0 to 6.
    /// </summary>
    public bool CheckSonSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (((objMark[i] & (int)markType.Line) > 0) || ((objMark[i] & (int)markType.Wild) > 0) || ((objMark[i] & (int)markType.JackPot) > 0))
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                if (symbol.symbolId == 9)
                {
                    if(symbol.isJWJackpot() == false)
                        return true;
                }
            }
        }
        return false;
    }

    public bool CheckPigSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (((objMark[i] & (int)markType.Line) > 0) || ((objMark[i] & (int)markType.Wild) > 0) || ((objMark[i] & (int)markType.JackPot) > 0))
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                if (symbol.symbolId == 8)
                {
                    if (symbol.isJWJackpot() == false)
                        return true;
                }
            }
        }
        return false;
    }
    public bool CheckSaoSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (((objMark[i] & (int)markType.Line) > 0) || ((objMark[i] & (int)markType.Wild) > 0) || ((objMark[i] & (int)markType.JackPot) > 0))
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                if (symbol.symbolId == 7)
                {
                    if (symbol.isJWJackpot() == false)
                        return true;
                }

            }
        }
        return false;
    }
    public bool CheckLowSymbolSnd()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (((objMark[i] & (int)markType.Line) > 0) || ((objMark[i] & (int)markType.Wild) > 0) || ((objMark[i] & (int)markType.JackPot) > 0))
            {
                JWSymbol symbol = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].GetComponent<JWSymbol>();
                symbol.viewLineIndex = i;
                if (symbol.symbolId >= 0  && symbol.symbolId < 7)
                {
                    if (symbol.isJWJackpot() == false)
                        return true;
                }

            }
        }
        return false;
    }
    /// <summary>
    /// Plays at most one sound per flag: high symbols 7 to 9 play sound 4 and low symbols 0 to 6
    /// play sound 5, and the flag is cleared whether or not a sound played.
    /// </summary>
    private void playSndToSymbol(int symbolID)
    {
        if (jwManager.rillManager.isAllPayLindeSnd)
        {
            if (symbolID >= 7 && symbolID <= 9)
            {
                JWManager.sndPlayer.playSound(4);// high
                jwManager.rillManager.isAllPayLindeSnd = false;
            }
            else if (symbolID >= 0 && symbolID <= 6)
            {
                JWManager.sndPlayer.playSound(5); //low
            }
        }
        jwManager.rillManager.isAllPayLindeSnd = false;
    }
    /// <summary>
    /// Sends to every result row regardless of its mark bits.
    /// </summary>
    public void showAllBulletMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].SendMessage("showBulletMark", i);
        }
    }
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        // p_extra is a bit mask; the row is sent the message only if its mark shares a bit with
        // it.
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }
    /// <summary>
    /// Returns whether any row had the Wild bit, so the caller can tell if anything was shown.
    /// </summary>
    public bool showAllWildNumMark()
    {
        bool isShow = false;
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)markType.Wild) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].SendMessage("showWildNumMark", i);
                Debug.Log("show All Wild Num Mark : rillObjs.Length (" + rillObjs.Length + ") , moveHeaderIndex (" + moveHeaderIndex + ") , objMark.Length (" + objMark.Length + ")");
                isShow = true;
            }
        }
        return isShow;
    }
    public void showAllJackPotMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)markType.JackPot) > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - objMark.Length / 2) + i)].SendMessage("showJackPotMarkLoop", i);
            }
        }
    }
    public void hideMark(int p_symbol=-1)
    {
        Debug.LogWarning("mark.length count : " + objMark.Length);
        // Covers objMark.Length + 2 slots centred on the header, one extra on each side: with 3
        // rows, header-2 to header+2.
        for (int i = objMark.Length + 2, j=0; j<i; j++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, (moveHeaderIndex - i / 2) + j)].GetComponent<JWSymbol>().hideMark(p_symbol);
        }
    }
    /// <summary>
    /// Must be followed later by setResult or setFakeThrillResult, whose coroutines wait on the
    /// spinTimer set here.
    /// </summary>
    public void spinLine()
    {
        isTensionSndPlay = false;
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        // Speed starts at zero; increaseRollSpd resets it to baseSpd once the spin actually
        // starts.
        spinSpd = 0;
        hideMark(-1);
        isRollEnd = false;
        // Example: spinTime 2 and spinDelayTime 0.3 give 2.3 s of spinning, counted only after the
        // delay and the 0.2 s lift.
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        if (rillObjs[moveHeaderIndex] != null)
        {
            // Lifts the column by a third of an item over 0.2 s before it falls, with the other
            // slots following the header.
            Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * (rill_ItemYDis / 3), 0, 0.2f, EaseType.Linear);
            yield return new WaitForSeconds(0.2f);
            HotweenAnimation.DestoryAnimation(tTweener);
        }
        // Integer division: with the default spdUpframe of 60, 60 / 150 is 0 frames, so the speed
        // stays at baseSpd.
        StartCoroutine(increaseRollSpd(spdIncrease * 150, spdUpframe / 150));        
        startMoveHeaderSpin();

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Switches to free spinning; the follower is stopped first so the two never move the ring in
    /// the same frame.
    /// </summary>
    public void startMoveHeaderSpin()
    {
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StopCoroutine(MOVE_HEADER_SPIN);
        StartCoroutine(MOVE_HEADER_SPIN);
    }

    /// <summary>
    /// Switches to tween-follow mode; must be called before tweening the header, or the other slots
    /// stay where they are.
    /// </summary>
    public void startCheckHeaderDis()
    {
        StopCoroutine(MOVE_HEADER_SPIN);
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StartCoroutine(CHECK_HEADER_MOVEDIS);
    }

    public Transform makeRillMarkEff(int p_id)
    {
        if (rillMarkEffPre[p_id] == null) { return null; }
        // Returns a new instance that the caller owns and must destroy.
        Transform markEff = Instantiate(rillMarkEffPre[p_id]);
        return markEff;
    }

    /// <summary>
    /// Must run before any other member that touches rillObjs, since only this method creates the
    /// array and caches myTransform for parenting.
    /// </summary>
    public void initLine(Transform p_rillPrefabs, int symbolNumSize, int p_rillSize = 30)
    {
        if (p_rillPrefabs != null)
        {
            rillPreFab = p_rillPrefabs;
        }
        
        if (myTransform == null)
        {
            myTransform = transform;
        }

        // A new array is built each call; objects from an earlier build are destroyed only by
        // clearRill.
        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        for (int i = 0, j; i < rillObjs.Length; i++)
        {
            // Initial faces are random sprite ids 0 to 10.
            j = UnityEngine.Random.Range(0, 11);
            insertRillObj(i,j);
        }
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// Fills or replaces one slot and returns the new object.
    /// </summary>
    public Transform insertRillObj(int p_index, int p_id)
    {
        Vector3 p_pos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
           
            // A new slot is placed by index: with 150 and itemBottomCnt 3, slot 0 sits at -450 and
            // slot 3 at 0.
            p_pos = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        } else
        {
            p_pos = rillObjs[p_index].localPosition;
            // A replaced slot keeps its position, so inserting mid-spin does not break spacing;
            // Destroy takes effect at the end of the frame.
            Destroy(rillObjs[p_index].gameObject);
        }
        
        rillObjs[p_index] = Instantiate(rillPreFab);

        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = p_pos;
        rillObjs[p_index].localScale = Vector3.one;
        rillObjs[p_index].GetComponent<JWSymbol>().rillLine = this;
        rillObjs[p_index].GetComponent<JWSymbol>().changeSpr(p_id);
        return rillObjs[p_index];
    }

    // 열 스핀에 회전 가속도를 쌓는다
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        // Each call restarts from baseSpd and raises the speed once per frame after yielding,
        // p_frame times.
        spinSpd = baseSpd;
        for (int i = 0; i < p_frame; ++i)
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }

    // 현재 database에 있느 베이스 심볼을 움직이도록 한다.
    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            // The only place spinTimer is decreased, so it counts spin time only while this mover
            // runs.
            spinTimer -= Time.deltaTime;
            float moveDis = (spinSpd * Time.deltaTime);

            // The header moves here and moveRillObjs moves the others by the same distance.
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;
            moveRillObjs(moveDis);
            yield return 0;
        }
    }


    /// <summary>
    /// Copies the header's per-frame movement, made by a tween, onto every other slot; the first
    /// frame moves nothing.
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
   /* 스핀의 핵심 구간 */
    void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length;++i)
        {
            if (i != moveHeaderIndex)
            {
                rillObjs[i].localPosition -= Vector3.up * moveDis;
            }
        }
        checkObjBottom();
    }

    /// <summary>
    /// Walks the whole ring starting at the lowest slot; each slot below the limit is placed
    /// rill_ItemYDis above its predecessor, wrapping from slot 0 to the last slot.
    /// </summary>
    void checkObjBottom()
    {
        int findBottom = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; ++i)
        {
            // findBottom is wrapped below, so this check always passes.
            if (findBottom < rillObjs.Length)
            {
                if (rillObjs[findBottom].localPosition.y < -rill_ItemYDis * itemBottomCnt)
                {
                    int beforeIndex = findBottom - 1;
                    if (beforeIndex < 0)
                    {
                        beforeIndex = rillObjs.Length - 1;
                    }
                    rillObjs[findBottom].localPosition = Vector3.up * (rillObjs[beforeIndex].localPosition.y + rill_ItemYDis);
                }
            }
            findBottom++;
            if (findBottom >= rillObjs.Length)
            {
                findBottom = 0;
            }
        }
    }

    /// <summary>
    /// Returns the slot with the lowest y; on a tie the lower index wins.
    /// </summary>
    int findBottomIndex()
    {
        int bottomIndex = 0;
        for (int i = 1; i < rillObjs.Length; ++i)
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
        // Destroys the objects but leaves the array and moveHeaderIndex as they are; initLine must
        // run before the line is used again.
        foreach (Transform t in rillObjs)
        {
            if (t != null)
            {
                Destroy(t.gameObject);
            }

        }
    }

    public Transform getRillObj(int p_index)
    {
        // Takes a raw slot index, unwrapped, unlike the header-relative lookups above.
        return rillObjs[p_index];
    }

    public void showThrillBox() {
        // Avoids calling SetActive again when the box is already shown.
        if (thrillBoxLine.activeSelf) return;
        thrillBoxLine.SetActive(true);
    }
}
