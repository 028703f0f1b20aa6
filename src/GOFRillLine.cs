/*
 * Drives one reel column of the slot. It builds a ring of symbol objects from rillPreFab, scrolls
 * them by moving one "header" object and dragging every other object by the same distance, and
 * sends objects that drop below the visible window back to the top with newly chosen symbols.
 * spinLine sets spinTimer, and moveHeaderSpin counts it down while scrolling. The stop coroutines
 * started by setResult or setFakeThrillResult wait for that timer and for thrillTime, then place
 * the result symbols around a new header and tween it into place. Only one of moveHeaderSpin and
 * checkHeaderMoveDis runs at a time, and initLine must run before any spin. The mark, sound and
 * animation methods read objMark and resultSymbols to find the visible rows, and bonus and wild
 * hits are tallied in static counters on GOFRillManager.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using Spine.Unity;

public class GOFRillLine : MonoBehaviour
{
    public bool isRollEnd = true;
    Transform myTransform = null;
    public int rillLineIndex;
    GOFSlotManager slotManager;

    /// <summary>
    /// Per-row bit flags taken from setResult. showAllTensionMark ANDs each entry with a requested
    /// flag while walking objMark's length, so this array must be at least that long.
    /// </summary>
    byte[] tensionMark = new byte[4];
    /// <summary>
    /// Per-row mark flags. Its length sets how many visible rows the show, hide and lookup methods
    /// walk, centred on moveHeaderIndex.
    /// </summary>
    byte[] objMark = new byte[4];
    public byte[] resultSymbols = new byte[3];    
    private byte[] fakeResultSymbols = new byte[4];
    public float thrillTime = 0f;    
    private bool isHasBonus = false;
    private byte lineTensionMark = 0;
    /// <summary>
    /// setResult sets this to 0 and setFakeThrillResult sets it to 1. Each stop sequence puts it
    /// back to -1 as it begins placing symbols, and stopRill ignores calls while it is -1.
    /// </summary>
    private int resultType = -1; //-1 : null  0 : Normal  1 : FakeThrill

    public GameObject thrillBoxLine;
    public bool isThrillBoxShow = false;
    public bool[] isThrillActive = new bool[3];
    /// <summary>
    /// spinLine clears this and the first frame of the tension phase sets it, so the alarm and
    /// thrill box fire at most once per spin.
    /// </summary>
    private bool isTensionSndPlay = false;
    public float spinDelayTime = 0f;

    /// <summary>
    /// spinLine sets this, and only moveHeaderSpin decreases it. The stop coroutines wait until it
    /// reaches zero or below.
    /// </summary>
    public float spinTimer = 0f;
    public float freespinDelayTime = 0f;

    public Transform[] rillMarkEffPre;
    public Transform rillPreFab;
    public float baseSpd;

    public float spinTime = 2f; // 어느 룰렛에 멈추는 시간이 빨리 나올지 모른다.
    public float rill_ItemYDis = 150f; // 룰렛 사이의 Y 축 간격
    public int itemBottomCnt = 3; // 룰렛 유저에게 보이는 것 + 위 아래 2개

    public float spinSpd; // 룰렛이 돌아가야하는 스피드.
    float stopDuration = 0.5f; //Header를 멈출때 걸리는 시간.
    float stopUpDuration = 0.07f; //튀어 나오를때 걸리는 시간
    public float spdIncrease = 50; //점점 빨라지는 속도
    public int spdUpframe = 60; //증가되는 시간

    /// <summary>
    /// Ring of symbol transforms. initLine lays them out with index 0 lowest and each higher index
    /// one spacing above. A recycled object is placed one spacing above the object at the previous
    /// index, so the ring order is preserved.
    /// </summary>
    Transform[] rillObjs; //릴들을 넣는 변수
    public GOFRillManager rillManager; //룰렛부모
    public byte minSymbolLinCnt = 2;
    public byte maxSymbolLinCnt = 4;
    /// <summary>
    /// Index of the object that the spin loop or a tween moves directly; every other object follows
    /// it.
    /// </summary>
    int moveHeaderIndex = 0;
    public int rillSize = 0;

    #region RandomSet
    /// <summary>
    /// checkObjBottom walks this list in order via randomPointer whenever a CrestCoin run would
    /// repeat, outside free spins and respins.
    /// </summary>
    int[] randomSetSymbol = 
    {
        0,  // hombre
        1,  // mujer
        2,  // niño
        3,  // niña
        4,
        5,
        6,  //Q
        7,  //K
        8,  //A
        10, //robert
        11, //CrestCoin
    };
    int[] FSrandomSetSymbol = 
    {
        0,  // hombre
        1,  // mujer
        2,  // niño
        3,  // niña
        4,
        5,
        6,  //Q
        7,  //K
        8,  //A
        10, //robert
    };
    /// <summary>
    /// changeObjToWild overwrites entries 0, 2 and 3 with random values from 1 to 6 and leaves
    /// entry 1 as set. Entries are 1-based like result symbols, because insertCurrectSymbol
    /// subtracts one.
    /// </summary>
    byte[] wildSymbolData = 
    {
        8,  
        11,  
        6, 
        3, 
    };
    #endregion

    //wild->bonus로 바꿀때, 풀릴 트위너 참조값 10개지만
    //최대 6개 (wildeff1 wildeff2 wildbox 02 03 04)까지 풀리게 될것.
    Tweener[] rillTweeners = new Tweener[10];


    //트위너들에 이름 부여.
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    /// <summary>
    /// These strings must match the coroutine method names: they are started and stopped through
    /// the string overloads, and StopCoroutine(string) only stops coroutines started by name.
    /// </summary>
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    /// <summary>
    /// While the thrill box is shown, each resetSymbolLineCnt call flips this. Calls therefore
    /// alternate between a random run and a run of the tension target symbol.
    /// </summary>
    private bool checkTention = false;
    /// <summary>
    /// ranSymbol is the symbol of the current run and ranCnt the number of slots left in it; both
    /// are used by initLine and checkObjBottom.
    /// </summary>
    private byte ranSymbol = 0;
    private byte ranCnt = 0;

    public tk2dSpriteCollectionData[] symbolCollections = new tk2dSpriteCollectionData[2];
    /// <summary>
    /// Last symbol id placed by checkObjBottom. Comparing against it keeps CrestCoin from being
    /// placed on two consecutive recycled slots.
    /// </summary>
    int checkSymbols = 0;
    /// <summary>
    /// One pointer is shared by both lists. It wraps at 10 in the free-spin/respin path and at 11
    /// otherwise, matching each list's length.
    /// </summary>
    int randomPointer = 0; //randomSetSymbol을 구분 지어 주는 변수.

    public GameObject bigWildSymbol;
    public GameObject bigWildEff;

    #region Unity Event
    // Use this for initialization
    void Start()
    {
        // Cached once. checkObjBottom reads its _espin on every recycle to pick the symbol pool,
        // so a GOFSlotManager must exist in the scene.
        slotManager = (GOFSlotManager)GameObject.FindObjectOfType<GOFSlotManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    /// <summary>
    /// Skips the remaining wait of a spin. It only acts once a result has arrived and before a stop
    /// sequence has begun placing symbols.
    /// </summary>
    public void stopRill()
    {
        if( resultType == -1 ) //아직 결과값이 들어오지 않으면
        {
            return;
        }
        spinTimer = 0;
        thrillTime = 0f;

        // Stops moveHeaderSpin, checkHeaderMoveDis and the waiting stop coroutine together. With
        // both timers zeroed, the restarted HeaderMoveCheckRollTime passes its waits on the first
        // frame.
        StopAllCoroutines();
        for(int i =0 ; i < rillTweeners.Length; i++)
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
    /// Stores the real result and starts the coroutine that stops this reel once spinTimer and
    /// thrillTime run out. isHasBonus becomes true if any entry equals the client Bonus id.
    /// </summary>
    public void setResult( byte[] p_result, byte[] p_objMark, float p_thrillTime, byte[] p_tensionMark, byte p_lineTensionMark )
	{
        isHasBonus = false;
        foreach( byte result in p_result )
        {
            if( result == (byte)eSLOT_BIG_SYMBOL_TYPE_CLIENT.Bonus)
            {
                isHasBonus = true;
            }
        }
        lineTensionMark = p_lineTensionMark;
        resultType = 0;        
        objMark = p_objMark;
        tensionMark = p_tensionMark;
        // The caller's arrays are kept by reference, not copied, so later changes to them show up
        // in the marks and counts read here.
        resultSymbols = p_result;        
        thrillTime = p_thrillTime;

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    /// <summary>
    /// Queues a stop that first lands on a decoy set containing p_targetSymbol, spins again, and
    /// then lands on p_result.
    /// </summary>
    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;
        thrillTime = p_thrillTime;
        bool isContainTraget = false;
        for( int i = 0; i < p_result.Length; i++)
        {
            if( p_result[i] == p_targetSymbol)
            {
                isContainTraget = true;
                break;
            }
        }
        if( isContainTraget )
        {
            fakeResultSymbols = p_result;
        }
        else
        {
            
            // No result row holds the target, so a decoy is built. Each row gets a random id from
            // 1 to 9, since the int Random.Range excludes its upper bound. Then one row from 0 to
            // Length-2 gets the target; with 3 rows that is row 0 or 1.
            fakeResultSymbols = new byte[p_result.Length];
            for (int i = 0; i < p_result.Length; i++)
            {
                fakeResultSymbols[i] = (byte)UnityEngine.Random.Range(1, 10);
            }
            fakeResultSymbols[UnityEngine.Random.Range(0, fakeResultSymbols.Length-1)] = p_targetSymbol;
        }
        StartCoroutine(setFakeThrillResultInterval());
    }

    /// <summary>
    /// Same wait structure as HeaderMoveCheckRollTime, but the tension phase starts at 1.2 s left
    /// and only shows the box. After that come the decoy stop, a second short spin and the real
    /// stop.
    /// </summary>
    IEnumerator setFakeThrillResultInterval()
    {
        while ( spinTimer > 0f)
        {
            yield return 0;
        }
        // Silent part of the thrill delay. For example, thrillTime 3 gives 1.8 s here and 1.2 s in
        // the tension loop below.
        while( thrillTime > 1.2f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        while (thrillTime > 0f)
        {
            if(isTensionSndPlay == false)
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

        ///fake스탑 시작
        insertCurrectSymbol(fakeResultSymbols);
        // Rebuilds the rows around a new header with the decoy symbols. It then switches to drag
        // mode so the tweens below move the whole ring.
        startCheckHeaderDis();        
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0f, 1.5f, EaseType.Linear);
        yield return new WaitForSeconds(1.51f);
        // Slow return towards zero over 2 s. The tween is destroyed after 1.7 s, so the header
        // stops short of zero before spinning resumes.
        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, EaseType.Linear);
        yield return new WaitForSeconds( 1.7f );
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);
        Debug.Log("setFakeThrillResultInterval 2");


        //fake스타트 시작
        StartCoroutine(this.increaseRollSpd(spdIncrease * 10f, spdUpframe / 10));
        startMoveHeaderSpin();
        yield return new WaitForSeconds(1f);

        // After one second of renewed spinning, the real result replaces the rows around a new
        // header and the normal drop-and-bounce stop follows.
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
        // isRollEnd is raised only after the final bounce and box hide, so callers polling it see
        // the reel fully settled.
        isRollEnd = true;
        isThrillBoxShow = false;
        activeCurBonus();
        activeCurWild();
        
    }

    public void showThrillBox()
    {
        if (thrillBoxLine.activeSelf)
        {
            return;
        }
        thrillBoxLine.SetActive(true);
    }

    /// <summary>
    /// Chooses as the new header the ring index ten past the current bottom object, and writes
    /// p_symbol into consecutive slots centred on it. For 3 symbols and header h the slots are h-1,
    /// h and h+1; for 4 they are h-2 to h+1. Ids are 1-based, hence the minus one.
    /// </summary>
    void insertCurrectSymbol( byte[] p_symbol  )
    {
        // Ten past the bottom puts the landing rows well inside the part of the ring that is still
        // off-screen above, assuming the ring is larger than ten.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10); //제일 밑에서 몇번째 인지
        for ( int i =0; i<p_symbol.Length ; i++)
        {
            Transform tTemp = insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length/2 + i), p_symbol[i] - 1, i);
            tTemp.GetComponent<GOFSymbol>();
        }
    }

    /// <summary>
    /// Waits for the spin timer, then counts thrillTime down. The last 1.4 s are the tension phase.
    /// Finally it places resultSymbols and runs a drop-and-bounce stop of about 0.43 s before
    /// setting isRollEnd.
    /// </summary>
    IEnumerator HeaderMoveCheckRollTime() //진짜 결과 스톱.
    {
        while (spinTimer > 0f)
        {
            yield return 0;
        }
        while (thrillTime > 1.4f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }
        // Runs only while 0 < thrillTime <= 1.4, so a thrillTime of 0 skips straight to the stop
        // with no alarm or box.
        while (thrillTime > 0f)
        {
            if (isTensionSndPlay == false)
            {
                isTensionSndPlay = true;
                if (isThrillBoxShow)
                {
                    checkTentionObj();
                    GOFSlotManager.sndPlayer.playSound((int)eSlotSound.Alarm);
                    thrillBoxLine.SetActive(true);
                }
            }
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        
        ///true스탑 시작
        resultType = -1;
        // resultType was reset just above so that stopRill is ignored from here on; the symbols
        // are placed now and the ring follows the header tweens.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0f, 0.25f, EaseType.Linear);
        GOFSlotManager.sndPlayer.playSound((int)eSlotSound.DrunkHit);
        yield return new WaitForSeconds(0.1f);
        // Bonus and wild tallies run 0.1 s into the drop, while the header is still moving down.
        activeCurBonus();
        activeCurWild();
        yield return new WaitForSeconds(0.16f);
        // Bounce back to zero in stopUpDuration (0.07 s by default), completing the landing.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, EaseType.Linear);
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
    /// Asks the manager to show tension marks for this reel only when lineTensionMark has at least
    /// one bit set.
    /// </summary>
    void checkTentionObj()
    {
        if (lineTensionMark > 0)
        {
            rillManager.showAllTensionMarkToLine(rillLineIndex, lineTensionMark);
        }
    }

    /// <summary>
    /// Adds one to the shared jackpot count for each CrestCoin in the result.
    /// </summary>
    void addFindBonusCnt()
    {
        for(int i = 0; i < resultSymbols.Length; i++)
        {
            if( resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.CrestCoin )
            {
                GOFRillManager.jackpotCnt++;
            }
        }
    }

    /// <summary>
    /// Counts bonus hits in reel order. Reel 0 always adds one, reel 2 only if the count is already
    /// 1, and reel 4 only if it is 2. A third bonus therefore counts only after reels 0 and 2 both
    /// hit, and it plays bonus_Vocal2 instead of bonus_Vocal.
    /// </summary>
    void activeCurBonus()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.Bonus && rillLineIndex == 0 )
            {
                GOFRillManager.bonusCnt++;
                GOFSlotManager.sndPlayer.playSound((int)eSlotSound.bonus_Vocal);
            }
            else if (resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.Bonus && rillLineIndex == 2 && GOFRillManager.bonusCnt == 1)
            {
                GOFRillManager.bonusCnt++;
                GOFSlotManager.sndPlayer.playSound((int)eSlotSound.bonus_Vocal);
            }
            else if (resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.Bonus && rillLineIndex == 4 && GOFRillManager.bonusCnt == 2)
            {
                GOFRillManager.bonusCnt++;
                GOFSlotManager.sndPlayer.playSound((int)eSlotSound.bonus_Vocal2);
            }
        }
    }

    /// <summary>
    /// Shows the jackpot effect on every visible row and records each row index on its symbol.
    /// </summary>
    public void showAllJackpotMark2()
    {        
        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            symbolObj.viewLineIndex = i;
            symbolObj.showJackpot(true, i);
        }
    }

    /// <summary>
    /// A row is shown if its tensionMark shares any bit with p_tensionMark. For example, 0b0110
    /// &amp; 0b0100 = 4 shows it, while 0b0010 &amp; 0b0100 = 0 hides it. Central symbols use their
    /// own animation instead of a mark.
    /// </summary>
    public void showAllTensionMark(byte p_tensionMark)
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            Debug.LogWarning(tensionMark[i] + " tension Mark " + p_tensionMark + "  " + (tensionMark[i] & p_tensionMark) + " index " + i);
            if ((tensionMark[i] & p_tensionMark) > 0)
            {
                if ( symbolObj.isCentralSymbol() )
                {
                    symbolObj.showCentralAni(i, false);   
                }
                else
                {
                    symbolObj.showMark(0, i, false, true, false);    
                }
            }
            else
            {
                symbolObj.hideMark();
            }
        }
    }

    /// <summary>
    /// Does nothing while the shared counter is -1. Otherwise it adds one for each result in the
    /// inclusive range DragonBall1 to DragonBall4.
    /// </summary>
    void addFindWildCnt()
    {
        if( GOFRillManager.wildRillStopCnt == -1 )return;

        for ( int i = 0; i < resultSymbols.Length; i++)
        {
            if ( resultSymbols[i] >= (byte)eSLOT_BIG_SYMBOL_TYPE_CLIENT.DragonBall1 
                && resultSymbols[i] <= (byte)eSLOT_BIG_SYMBOL_TYPE_CLIENT.DragonBall4 )
            {
                GOFRillManager.wildRillStopCnt++;
            }
        }
    }

    /// <summary>
    /// Reel 0 always adds to the shared wild count; reel 4 adds only if reel 0 already did, that is
    /// when the count is exactly 1.
    /// </summary>
    void activeCurWild()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            if (resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.Wild && rillLineIndex == 0)
            {
                Debug.LogWarning("activeCurWild   0000");
                GOFRillManager.wildCnt++;
                GOFSlotManager.sndPlayer.playSound((int)eSlotSound.Start_win_c);
            }
            else if (resultSymbols[i] == (byte)eSLOT_BIG_SYMBOL_TYPE.Wild && rillLineIndex == 4 && GOFRillManager.wildCnt == 1)
            {
                Debug.LogWarning("activeCurWild   1111");
                GOFRillManager.wildCnt++;
                GOFSlotManager.sndPlayer.playSound((int)eSlotSound.Win_d);
            }
        }
    }

    /// <summary>
    /// Plays the central dragon animation on every visible row regardless of its mark.
    /// </summary>
    public void showAllDragonWildMark2()
    {        
        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            symbolObj.viewLineIndex = i;
            symbolObj.showCentralAni(i, 
                true);
        }
    }

    /// <summary>
    /// Animates only rows whose mark has Main, Bonus, WildWaitBonus or Wild set. p_isLoopAni is
    /// forwarded only to non-central symbols.
    /// </summary>
    public void showMark(bool p_isLoopAni = false)
    {        
        for (int i = 0; i < objMark.Length; i++)
        {
            if ( ( objMark[i] & (int)eObjMark.Main ) > 0 
                || ( objMark[i] & (int)eObjMark.Bonus) > 0
                || ( objMark[i] & (int)eObjMark.WildWaitBonus ) > 0
                || ( objMark[i] & (int)eObjMark.Wild) > 0 )
            {
                GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
                symbolObj.viewLineIndex = i;
                if( symbolObj.isCentralSymbol() )
                {
                    symbolObj.showCentralAni(i, false);
                }
                else
                {
                    symbolObj.showMark(0, i, p_isLoopAni);    
                }                
                if ((objMark[i] & (int)eObjMark.WildWaitBonus) > 0 )
                {
                    
                }
            }
        }
    }

    /// <summary>
    /// Shows the mark of type 1 on every row with any nonzero mark bit.
    /// </summary>
    public void showStickyMark()
    {        
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
                symbolObj.viewLineIndex = i;
                symbolObj.showMark(1, i);
            }
        }
    }

    /// <summary>
    /// Uses the TOTSymbol component instead of GOFSymbol, so the row objects must carry it; only
    /// rows flagged AniPlay are touched.
    /// </summary>
    public void showAllTOTMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)eObjMark.AniPlay) > 0)
            {
                TOTSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<TOTSymbol>();
                symbolObj.viewLineIndex = i;
                symbolObj.showMark(0, i);
            }
        }
    }

    public void showAllBonusMark( bool p_isScale )
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if ((objMark[i] & (int)eObjMark.AniPlay) > 0)
            {
                GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
                symbolObj.viewLineIndex = i;
            }
        }
    }

    /// <summary>
    /// Sends "showBox" by message to each row with a nonzero mark.
    /// </summary>
    public void showBox()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            Debug.Log("objMark[i] " + objMark[i]);
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showBox");
            }
        }
    }

    /// <summary>
    /// Checks a single row against the p_extra mask and passes the mask on as the message argument.
    /// p_index must be below objMark.Length.
    /// </summary>
    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ( (objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMark", p_extra);
        }
    }

    public void showMarkWithIndexScaleUp(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndexScaleUp mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        if ((objMark[p_index] & p_extra) > 0)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + p_index)].SendMessage("showMarkScale", p_extra);
        }
    }
    public void playAllSymbolSnd()
    {        
        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            symbolObj.playSymbolSound((int)eSlotSound.win_1);
            symbolObj.playSymbolSound((int)eSlotSound.win_1_end);
        }
    }

    /// <summary>
    /// Replaces marks and results without starting a stop, for callers that update marks after the
    /// reel has landed.
    /// </summary>
    public void setSymbolMark( byte[] p_objMark, byte[] p_result)
    {
        objMark = p_objMark;
        resultSymbols = p_result;
    }

    public void hideMark(int p_symbol = -1)
    {        
        // Covers one extra object above and below the visible rows. For 3 rows that is 5 objects,
        // from header-2 to header+2.
        int length = objMark.Length + 2;
        for (int i = 0; i < length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - length / 2 + i)].SendMessage("hideMark", p_symbol);                    
        }
        // Only reels 0 and 4 touch bigWildEff and bigWildSymbol in this class, so only those reels
        // need them assigned.
        if( rillLineIndex == 0 || rillLineIndex == 4 )
        {
            bigWildEff.SetActive(false);
            bigWildSymbol.SetActive(false);
        }
    }

    public void hideWildBoxAniMark()
    {
        int length = objMark.Length + 2;
        for (int i = 0; i < length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - length / 2 + i)].SendMessage("hideWildBoxAniMark");
        }
    }

    /// <summary>
    /// Clears every isThrillActive flag, then hides the box; thrillBoxLine must be assigned.
    /// </summary>
    public void hideThrillBox()
    {
        for( int i = 0; i < isThrillActive.Length; i++)
        {
            isThrillActive[ i ] = false;
        }
        thrillBoxLine.SetActive(false);
    }

    //룰렛 돌리기 시작
    public void spinLine()
    {
        // Starts one spin. It resets the per-spin tension flag and speed, hides marks, lowers
        // isRollEnd and sets the spin length.
        if (thrillBoxLine)
        {
            thrillBoxLine.SetActive(false);
        }
        isTensionSndPlay = false;
        spinSpd = 0f;
        hideMark();
        isRollEnd = false;
        // Example: spinTime 2 and spinDelayTime 0.3 give 2.3. The timer only runs down inside
        // moveHeaderSpin, which starts after both delays and the 0.2 s lift, so this is 2.3 s of
        // actual scrolling.
        spinTimer = ( spinTime + spinDelayTime );

        StartCoroutine(spinInterval());
    }


    /// <summary>
    /// After the free-spin and per-reel delays, lifts the header a quarter spacing (37.5 at the
    /// default 150) in drag mode so the whole ring rises. It then ramps speed and switches to
    /// continuous scrolling.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(freespinDelayTime);
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 4, 0f, 0.2f, EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);
        // spdUpframe/1000 is integer division; with the default 60 it is 0, so the ramp runs no
        // frames and spinSpd stays at baseSpd.
        StartCoroutine(this.increaseRollSpd(spdIncrease * 1000f, spdUpframe / 1000));
        startMoveHeaderSpin();
        yield return new WaitForSeconds( 0.1f );
        BroadcastMessage("hideWildMark");
    }

    //내려주기 시작
    public void startMoveHeaderSpin()
    {
        // Stops both movers before starting the spin loop, so the ring is never moved twice in one
        // frame.
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StopCoroutine(MOVE_HEADER_SPIN);
        StartCoroutine(MOVE_HEADER_SPIN);
    }

    //스핀 멈추기 시작
    public void startCheckHeaderDis()
    {
        // Switches to drag mode: the header is left for tweens to move and the rest of the ring
        // follows its measured motion.
        StopCoroutine(MOVE_HEADER_SPIN);
        StopCoroutine(CHECK_HEADER_MOVEDIS);
        StartCoroutine(CHECK_HEADER_MOVEDIS);
    }

    public Transform makeRillMarkEff(int p_id)
    {
        return rillManager.getSymbolMark(p_id);
    }

    //STEP 1 : INIT
    public void initLine(Transform p_rillPrefab, int symbolNumSize, int p_rillSize = 30)
    {
        // A null prefab keeps the one already set; myTransform is cached here and used as the
        // parent in insertRillObj.
        if( p_rillPrefab != null )
        {
            rillPreFab = p_rillPrefab;
        }
        if( myTransform == null)
        {
            myTransform = transform;
        }

        // Builds a new ring of p_rillSize slots, 30 by default; moveHeaderIndex goes back to 0 at
        // the end.
        rillObjs = new Transform[p_rillSize];
        rillSize = p_rillSize;
        
        int backupId;
        int beforeSymbol = 0;        
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // Fills slots with runs of ranSymbol. When a run ends, beforeSymbol records its symbol
            // and a new run is drawn.
            backupId = ranSymbol;
            // 중복되는 심볼 나오지 않도록 (와일드 로버트는 한번만 나옴)
            if( rillLineIndex == 1 || rillLineIndex == 2 || rillLineIndex == 3 ) //와일드가 2, 4번줄에 나오도록 777처럼 다른식으로 만들었음.
            {
                // On reels 1 to 3, a Robert or CrestCoin run is replaced by one random id from 0
                // up to Robert-2, and the run is cut to that single slot.
                if( backupId == (byte)eSLOT_BIG_SYMBOL_TYPE.Robert || backupId == (byte)eSLOT_BIG_SYMBOL_TYPE.CrestCoin )
                {
                    backupId = UnityEngine.Random.Range(0, (int)eSLOT_BIG_SYMBOL_TYPE.Robert - 1);
                    ranCnt = 1;
                }
            }
            insertRillObj(i, backupId);

            // While the current run repeats the previous run's symbol, the same index is filled
            // again instead of advancing.
            if ( beforeSymbol == ranSymbol)
            {
                i--;
            }

            // A CrestCoin slot ends its run at once; any other symbol uses up one slot of the run.
            if( backupId != (byte)eSLOT_BIG_SYMBOL_TYPE.CrestCoin )
            {
                ranCnt--;
            }
            else
            {
                ranCnt = 0;
            }


            if( ranCnt == 0 )
            {
                beforeSymbol = backupId;
                resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.CrestCoin + 1);
            }
        }
        moveHeaderIndex = 0;
    }

    /// <summary>
    /// Picks the next run. maxSize is an exclusive upper bound, so CrestCoin+1 still allows
    /// CrestCoin. Normal runs are minSymbolLinCnt to maxSymbolLinCnt long, which is 2 to 4 by
    /// default.
    /// </summary>
    void resetSymbolLineCnt( int maxSize )
    {
        if( isThrillBoxShow )
        {
            byte targetSymbol = 0;
            // The target follows the first flag set in lineTensionMark, checked in the order
            // Bonus, Wild, WildWaitBonus. With none set it stays 0 and a random symbol is used.
            if( ( lineTensionMark & (int)eObjMark.Bonus ) > 0)
            {
                targetSymbol = 10;
            }
            else if( ( lineTensionMark & (int)eObjMark.Wild) > 0)
            {
                targetSymbol = 11;
            }
            else if ((lineTensionMark & (int)eObjMark.WildWaitBonus) > 0)
            {
                targetSymbol = 9;
            }
            if ( checkTention )
            {
                checkTention = false;
                if( targetSymbol != 0)
                {
                    ranSymbol = targetSymbol;
                }
                else
                {
                    ranSymbol = (byte)UnityEngine.Random.Range(0, maxSize);
                }

                // Target 11 always gets a single-slot run; other runs last 1 to 3 slots.
                if( targetSymbol == 11)//로버트는 무조건 한개만!
                {
                    ranCnt = 1;
                }
                else
                {
                    ranCnt = (byte)UnityEngine.Random.Range(1, 4);
                }
            }
            else
            {
                checkTention = true;
                ranSymbol = (byte)UnityEngine.Random.Range(0, maxSize);
                ranCnt = (byte)UnityEngine.Random.Range(1, 4);
            }
        }
        else
        {
            ranSymbol = (byte)UnityEngine.Random.Range(0, maxSize);
            ranCnt = (byte)UnityEngine.Random.Range(minSymbolLinCnt, maxSymbolLinCnt+1);
        }
    }

    //rillManager.getSymbolMark 가서 루틴돌림
    //풀로 (각각에 GOFSymbol들이 붙어잇음) 참조값을 빼옴
    public Transform insertRillObj(int p_index, int p_id, int p_viewLine = -1 )
    {
        // A new slot is placed by index. With the defaults 150 and 3, index 0 sits at -450 and
        // index 5 at 300. A replaced slot keeps its old position, and the old object is reset and
        // destroyed.
        Vector3 tTempPos = Vector3.zero;
        if (rillObjs[p_index] == null)
        {
            tTempPos = Vector3.up * (rill_ItemYDis * p_index - rill_ItemYDis * itemBottomCnt);
        }
        else
        {
            tTempPos = rillObjs[p_index].localPosition;
            rillObjs[p_index].GetComponent<GOFSymbol>().changeCentralSymbolToNomal(p_viewLine);
            Destroy(rillObjs[p_index].gameObject);
        }
        rillObjs[p_index] = Instantiate(rillPreFab);
        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();
        rillObjs[p_index].localPosition = tTempPos;
        // Ids below 4 are drawn at 65% scale; all others at full size.
        if ( p_id < 4 )
        {
            rillObjs[p_index].localScale = Vector3.one * 0.65f;
        }
        else
        {
            rillObjs[p_index].localScale = Vector3.one;
        }
        // Gives the symbol a back-reference to this reel before its sprite is set.
        rillObjs[p_index].GetComponent<GOFSymbol>().rillLine = this;

        rillObjs[p_index].GetComponent<GOFSymbol>().changeSpr(p_id);
        return rillObjs[p_index];
    }

    /// <summary>
    /// Sets spinSpd to baseSpd, then adds p_increase once per frame for p_frame frames. With
    /// p_frame 0 the speed just resets.
    /// </summary>
    IEnumerator increaseRollSpd( float p_increase, int p_frame )
    {
        spinSpd = baseSpd;
        for( int i=0; i<p_frame;i++ )
        {
            yield return 0;
            spinSpd += p_increase;
        }
    }

    //스핀을 돌림
    IEnumerator moveHeaderSpin()
    {
        // Runs until stopped, with no end condition. Each frame it moves the header down by
        // spinSpd * deltaTime, moves the rest by the same amount and counts down spinTimer.
        while (true)
        {
            spinTimer -= Time.deltaTime;
            float moveDis = spinSpd * Time.deltaTime;
            rillObjs[moveHeaderIndex].localPosition -= Vector3.up * moveDis;//header 움직임
            moveRillObjs( moveDis );			
            yield return 0;
        }
    }

    //멈추는 로직 들어감
    IEnumerator checkHeaderMoveDis()
    {
        // Each frame it measures how far a tween moved the header since the last frame and shifts
        // every other object by that amount. A drop of 5 moves all others down 5.
        float beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
        while (true)
        {
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs( headerMoveDis ); //header 제외 다른 심볼 들 움직이기.
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }    

    //Header 제외 움직이기.
    void moveRillObjs(float moveDis)
    {
        // Moves all objects except the header, then recycles any that passed below the window.
        for (int i = 0; i < rillObjs.Length; i++)
        {
            if (i == moveHeaderIndex)
            {
                continue;
            }
            rillObjs[i].localPosition -= Vector3.up * moveDis; //모두 움직인 정도 만큼 움직이기.
        }
        checkObjBottom();
    }

    //눈에 안보이면 밑으로 넘겨주기
    void checkObjBottom()
    {
        // Up to one check per ring slot per call. Each recycle advances bottomObjIndex to the next
        // index, so several objects can wrap in one frame.
        int bottomObjIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // The cutoff is the bottom slot position, -450 with the defaults.
            if (rillObjs[bottomObjIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int nextObjInx = bottomObjIndex - 1;
                if (nextObjInx < 0)
                {
                    nextObjInx = rillObjs.Length - 1;
                }
                // Placed one spacing above the object at the previous ring index, which wraps to
                // the last index, keeping the ring gap-free.
                rillObjs[bottomObjIndex].localPosition = Vector3.up * (rillObjs[nextObjInx].localPosition.y + rill_ItemYDis); //보이지 않는 애는 아래로 끊임없이 내려줌. 그리고 항상 보이는 위치의 반대편에 놓이게 됨.
                // Three cases fill the slot. A non-CrestCoin run places its symbol while it has
                // slots left. A CrestCoin is placed only if the last placed symbol differs.
                // Otherwise the next entry of a fixed list is used, so no two coins are adjacent.
                if (ranSymbol != (byte)eSLOT_BIG_SYMBOL_TYPE.CrestCoin )
                {
                    if (ranCnt > 0)
                    {
                        // Reel 2 never shows Robert from a run; it is turned into A.
                        if (rillLineIndex == 2 && ranSymbol == (byte)eSLOT_BIG_SYMBOL_TYPE.Robert)
                        {
                            ranSymbol = (byte)eSLOT_BIG_SYMBOL_TYPE.A;
                        }
                        ranCnt--;
                        insertRillObj(bottomObjIndex , ranSymbol);
                        checkSymbols = ranSymbol;
                        bottomObjIndex++;
                        if (bottomObjIndex >= rillObjs.Length)
                        {
                            bottomObjIndex = 0;
                        }
                    }
                }
                else if (checkSymbols != ranSymbol)
                {
                    // Single CrestCoin; the run ends at once.
                    if (rillLineIndex == 2 && ranSymbol == (byte)eSLOT_BIG_SYMBOL_TYPE.Robert)
                    {
                        ranSymbol = (byte)eSLOT_BIG_SYMBOL_TYPE.A;
                    }
                    insertRillObj(bottomObjIndex, ranSymbol);
                    checkSymbols = ranSymbol;
                    ranCnt = 0;
                    bottomObjIndex++;
                    if (bottomObjIndex >= rillObjs.Length)
                    {
                        bottomObjIndex = 0;
                    }
                }
                else if( slotManager._espin == GOFSlotManager.eSpin.FreeSpin || slotManager._espin == GOFSlotManager.eSpin.ReSpin)
                {
                    //최근에 사용한 심볼을 제외하기 위해..
                    if (randomPointer >= FSrandomSetSymbol.Length)
                    {
                        randomPointer = 0;
                    }
                    // In free spins and respins the fixed list without CrestCoin is used.
                    ranSymbol = (byte)FSrandomSetSymbol[randomPointer]; //정해진 심볼로 해야되므로, 무조건 FSrandomSetSymbol을 방문.
                    randomPointer++;
                    if( randomPointer >= 10 )
                    {
                        randomPointer = 0;
                    }
                    insertRillObj(bottomObjIndex, ranSymbol);
                    checkSymbols = ranSymbol;
                    ranCnt = 0;
                    bottomObjIndex++;
                    if (bottomObjIndex >= rillObjs.Length)
                    {
                        bottomObjIndex = 0;
                    }
                }
                else
                {
                    //최근에 사용한 심볼을 제외하기 위해..
                    ranSymbol = (byte)randomSetSymbol[randomPointer];
                    randomPointer++;
                    // Normal play cycles all 11 entries, including CrestCoin, again with Robert
                    // swapped to A on reel 2.
                    if (randomPointer >= 11 )
                    {
                        randomPointer = 0;
                    }
                    if (rillLineIndex == 2 && ranSymbol == (byte)eSLOT_BIG_SYMBOL_TYPE.Robert)
                    {
                        ranSymbol = (byte)eSLOT_BIG_SYMBOL_TYPE.A;
                    }
                    insertRillObj(bottomObjIndex, ranSymbol);
                    checkSymbols = ranSymbol;
                    ranCnt = 0;
                    bottomObjIndex++;
                    if (bottomObjIndex >= rillObjs.Length)
                    {
                        bottomObjIndex = 0;
                    }
                }
            }
            // Draws the next run's bound by mode. Free spin uses Robert-1, respin CrestCoin, reels
            // 1 and 3 Robert, and the others CrestCoin+1, which allows CrestCoin.
            if (ranCnt <= 0 )
            {
                if( slotManager._espin == GOFSlotManager.eSpin.FreeSpin )
                {
                    resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.Robert - 1);
                }
                else if( slotManager._espin == GOFSlotManager.eSpin.ReSpin )
                {
                    resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.CrestCoin);
                }
                else if (rillLineIndex == 1 || rillLineIndex == 3 )
                {
                    resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.Robert);
                }
                else if ( rillLineIndex == 2 )
                {
                    resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.CrestCoin + 1);
                }
                else
                {
                    resetSymbolLineCnt((int)eSLOT_BIG_SYMBOL_TYPE.CrestCoin + 1);
                }
            }
        }
    }

    /// <summary>
    /// Linear scan for the lowest y; on a tie the lower index wins.
    /// </summary>
    int findBottomIndex()
    {
        int bottomInx = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {   //비교하면서 가장 아래에 있는(y가 작은 ) 인덱스 찾음.
            if (rillObjs[bottomInx].localPosition.y > rillObjs[i].localPosition.y)
            {
                bottomInx = i;
            }
        }
        return bottomInx;
    }

    /// <summary>
    /// Destroys every ring object; the array keeps the destroyed references until initLine builds a
    /// new ring.
    /// </summary>
    public void clearRill()
    {
        foreach ( Transform rillObj in rillObjs )
        {
            Destroy( rillObj.gameObject );
        }
    }

    public Transform getRillObj( int p_index )
    {
        return rillObjs[p_index];
    }

    /// <summary>
    /// Scans the visible rows from the top index down, writing each row index into depth. It
    /// returns the first symbol whose id is DragonBall, or null if none is found.
    /// </summary>
    public GOFSymbol getGOFDragonBallSymbol()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            symbolObj.depth = i;
            if (symbolObj.symbolId == (int)eSLOT_BIG_SYMBOL_TYPE.DragonBall)
            {
                return symbolObj;
            }
        }
        return null;
    }

    public void changeObjToWild()
    {
        // int Random.Range excludes 7, so each of these rows gets 1 to 6.
        wildSymbolData [0] = ( byte )UnityEngine.Random.Range( 1, 7 );
        wildSymbolData[2] = ( byte )UnityEngine.Random.Range( 1, 7 );
        wildSymbolData[3] = ( byte )UnityEngine.Random.Range( 1, 7 );
        StartCoroutine(changeObjToWildInterval());
    }

    /// <summary>
    /// Replaces the visible rows with wildSymbolData around a new header and plays a short drop and
    /// bounce; isRollEnd is raised without waiting for the tweens.
    /// </summary>
    IEnumerator changeObjToWildInterval()
    {
        
        hideMark(-1);
        insertCurrectSymbol(wildSymbolData);
        startCheckHeaderDis();        
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4, 0f, 0.25f, EaseType.Linear);
        // The bounce is queued here with 0.26 where the other tween calls pass 0, instead of
        // waiting in the coroutine.
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0.26f, stopUpDuration, EaseType.Linear);
        isRollEnd = true;
        yield return 0;
    }

    /// <summary>
    /// Only reels 0 and 4 play the big wild effect.
    /// </summary>
    public void showAllSymbolAni()
    {
        if ( rillLineIndex == 0 || rillLineIndex == 4 ) 
        {			
            GOFSlotManager.sndPlayer.playSound((int)eSlotSound.Anim_01);
            bigWildEff.SetActive(true);
            StartCoroutine( "RespinBigWildAni" ); 
        }
    }

    /// <summary>
    /// Plays the effect once, and after 0.6 s resets each visible row to full scale and marks it.
    /// Each row's id becomes DragonBall1 minus the row index, so row 0 gets DragonBall1 and row 1
    /// gets DragonBall1-1.
    /// </summary>
    IEnumerator RespinBigWildAni()
    {
        bigWildEff.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);

        yield return new WaitForSeconds(0.6f);

        for (int i = 0; i < objMark.Length; i++)
        {
            GOFSymbol symbolObj = rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].GetComponent<GOFSymbol>();
            symbolObj.viewLineIndex = i;
            symbolObj.transform.localScale = Vector3.one;
            symbolObj.showMarkBigWild(0, i, false);
            symbolObj.changeThseSymbolId( (int)eSLOT_BIG_SYMBOL_TYPE_CLIENT.DragonBall1-i );            
        }

        bigWildSymbol.SetActive(true);
        // SetAnimation plays the intro once, and AddAnimation with delay 0 queues the looping clip
        // to follow it on the same track. The "sub" child gets the same pair.
        bigWildSymbol.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "01_mask", false);
        bigWildSymbol.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "loop_mask", true, 0);
        bigWildSymbol.transform.Find("sub").gameObject.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "01", false);
        bigWildSymbol.transform.Find("sub").gameObject.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0);
    }

    /// <summary>
    /// Plays Anim_02f after a 3.1 s wait.
    /// </summary>
    IEnumerator bigWildSound()
    {
        yield return new WaitForSeconds(3.1f);
        GOFSlotManager.sndPlayer.playSound((int)eSlotSound.Anim_02f);
    }



}//end class
