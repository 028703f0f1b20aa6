/*
 * Drives one vertical slot reel built from a ring of instantiated symbol objects. initLine must
 * run first: it creates the ring and caches the transform that the other methods rely on. spinLine
 * waits spinDelayTime, nudges the header object up, then speeds it up so moveHeaderSpin moves it
 * each frame and shifts the rest by the same distance. setResult or setFakeThrillResult wait for
 * spinTimer and thrillTime to reach zero, write the result symbols around a new header and switch
 * to checkHeaderMoveDis, so tweens on the header drag the whole reel into a bounce stop that sets
 * isRollEnd. On EQSlot reels a static count of symbol 14, shared across reels, then decides which
 * money wheel marks the grandparent shows.
 */
using UnityEngine;
using System.Collections;

public class SlotLineRoller : MonoBehaviour
{
    private Transform myTransform;
    public int rillLineIndex;
    public SlotRillType rillType;
    public float thrillTime;
    /// <summary>
    /// Set to 0 by setResult, 1 by setFakeThrillResult and -1 once the stop sequence starts writing
    /// symbols; stopRill does nothing at -1.
    /// </summary>
    private int resultType;
    public GameObject thrillBoxLine;

    public bool isRollEnd = true;

    // 대기 하는 시간(시작하고 정지신호를 보내도 대기하고 있다가 바로정지)
    public float spinDelayTime;
    // 대기 시간 해서 최종 회전시간
    public float spinTimer;
    // 전체 회전시간
    public float spinTime = 2f;

    //마지막 형태
    private float stopDuration = 0.5f;

    private float stopUpDuration = 0.1f;

    /// <summary>
    /// Tweens kept so stopRill can destroy them: slots 0–3 hold the fake sequence, slots 4–5 the
    /// normal stop.
    /// </summary>
    Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[10];

    // 마크
    byte[] objMark = new byte[3];
    public Transform[] rillMarkEffPre;
    // 결과 심볼
    byte[] resultSymbols = new byte[3];
    byte[] fakeResultSymbols = new byte[3];

    // rill 관련 변수
    public Transform[] rillPreFabs;
    public float rill_ItemYDis = 150f;
    public int itemBottomCnt = 3;
    //오브젝트 스피드
    public float baseSpd;
    private Transform[] rillObjs;


    // 상단 인덱스 프리팹
    private int moveHeaderIndex = 0;

    // 현재 스핀 스피드
    public float spinSpd = 0;
    public float spdIncrease = 50f;

    public int spdUpframe = 60;



    /// <summary>
    /// Coroutine names that match the method names; they are started with the string overload so
    /// that StopCoroutine with the same string can stop them.
    /// </summary>
    static string CHECK_HEADER_MOVEDIS = "checkHeaderMoveDis";
    static string MOVE_HEADER_SPIN = "moveHeaderSpin";
    static string INCREASE_SPD = "increaseRollSpd";

    void Start ()
    {
	
	}

    // Update is called once per frame
    void Update()
    {

    }

    // 직접 정지 경우
    public void stopRill()
    {
        // The stop sequence is already running, so restarting it would lay the symbols in twice.
        if (resultType == -1)
            return;

        // Zeroing both timers lets the restarted HeaderMoveCheckRollTime skip its waits and stop
        // at once without showing the thrill box.
        spinTimer = 0f;
        thrillTime = 0;
        // This also kills the spin, the speed ramp and any pending fake sequence, so a stopped
        // fake result lands directly on resultSymbols.
        StopAllCoroutines();

        // 도중에 정지 됫을 경우 순간이동되는 상황 
        // 모든 트윈 정지
        for (int i = 0; i < rillTweeners.Length; i++)
        {
            if (rillTweeners[i] != null)
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            rillTweeners[i] = null;
        }

        StartCoroutine(HeaderMoveCheckRollTime());
    }

    // 과정을 다 거치고 정지 하기 전까지 move Header를 멈추지 않는다.
    public void setResult(byte[] p_result, byte[] p_objMark, float p_thrillTime)
    {
        resultType = 0;
        objMark = p_objMark;
        resultSymbols = p_result;

        thrillTime = p_thrillTime;
        StartCoroutine(HeaderMoveCheckRollTime());
    }

    public void setFakeThrillResult(byte[] p_result, byte[] p_objMark, byte p_targetSymbol, float p_thrillTime)
    {
        resultType = 1;
        objMark = p_objMark;
        resultSymbols = p_result;

        thrillTime = p_thrillTime;

        bool isContainTargetIcon = false;
        for (int i = 0; i < p_result.Length; i++)
        {
            if (p_result[i] == p_targetSymbol)
            {
                isContainTargetIcon = true;
                break;
            }
        }
        
        if(isContainTargetIcon)
        {
            // Reference assignment: the fake and real arrays are the same object when the target
            // is already present.
            fakeResultSymbols = p_result;
        }
        else
        {
            for (int i = 0; i < p_result.Length; i++)
            {
                // Int Random.Range excludes its upper bound, so this gives 1..prefab count,
                // matching the 1-based symbols that insertCurrectSymbol turns into prefab indices.
                fakeResultSymbols[i] = (byte)Random.Range(1, rillPreFabs.Length + 1);
            }
            // One random position is overwritten so the fake stop always shows the target symbol.
            fakeResultSymbols[Random.Range(0, fakeResultSymbols.Length)] = p_targetSymbol;
        }
                
        StartCoroutine(setFakeThrillResultInterval());
    }

    void addEQSlotMoneyWheelCnt()
    {
        for (int i = 0; i < resultSymbols.Length; i++)
            if (resultSymbols[i] == 14)
                EQRillManager.moneyWheelRillStopCnt++;
    }

    IEnumerator setFakeThrillResultInterval()
    {
        while (spinTimer > 0)
            yield return 0;

        // 페이크 result 일경우 thrill time
        while (thrillTime > 1.3f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        if (thrillTime > 0f && thrillTime < 1.35f && thrillBoxLine)
        {
            thrillBoxLine.SetActive(true);
            if(rillType == SlotRillType.EQSlot)
                EQManager.sndPlayer.playSound(7);
        }            

        while (thrillTime > 0)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        resultType = -1;

        insertCurrectSymbol(fakeResultSymbols);
        startCheckHeaderDis();
        // Fake stop: the header is tweened toward a third of an item below zero over 1.5 s, then
        // back toward zero, and the second tween is cut off after 1.7 s.
        rillTweeners[0] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 1.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.51f);

        rillTweeners[1] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, 2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(1.7f);
        HotweenAnimation.DestoryAnimation(rillTweeners[1]);

        // Integer division gives 6 frames of +500; with the defaults this reaches the same top
        // speed as spinInterval (baseSpd + 3000).
        StartCoroutine(increaseRollSpd(spdIncrease * 10, spdUpframe / 10));
        startMoveHeaderSpin();
        EQManager.sndPlayer.playSound(7);
        // 심볼 바꿔치고 나서 다시 원래 대로 
        yield return new WaitForSeconds(1f);
        // Real symbols are laid in one second after the reel restarts, then stopped with the same
        // short bounce as the normal path.
        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        rillTweeners[2] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 4f, 0f, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.51f);
        if (rillType == SlotRillType.EQSlot)
        {
            EQManager.sndPlayer.playOneSound(4, 0.1f);
        }
        rillTweeners[3] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);        



        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);
        isRollEnd = true;

        if (rillType == SlotRillType.EQSlot)
            activeCurMoneyWheel();
    }

    void insertCurrectSymbol(byte[] p_symbol)
    {
        // The new header slot comes from the current bottom index plus 10, and the symbols are
        // centred on it: three symbols fill offsets -1, 0 and +1.
        moveHeaderIndex = N_Utils.makeArrIndex(rillObjs.Length, findBottomIndex() + 10);

        for (int i = 0; i < p_symbol.Length; i++)
            insertRillObj(N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - p_symbol.Length / 2 + i), p_symbol[i] - 1);
    }

    IEnumerator HeaderMoveCheckRollTime()
    {
        // spinTimer only drops inside moveHeaderSpin, so this wait ends once the reel has spun
        // long enough or stopRill has zeroed it.
        while (spinTimer > 0)
            yield return 0;

        while (thrillTime > 1.3f)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        // 썸네일 있는경우
        if (thrillTime > 0f && thrillTime < 1.35f && thrillBoxLine)
        {
            thrillBoxLine.SetActive(true);
            if (rillType == SlotRillType.EQSlot)
                EQManager.sndPlayer.playSound(7);
        }

        while (thrillTime > 0)
        {
            thrillTime -= Time.deltaTime;
            yield return 0;
        }

        resultType = -1;

        insertCurrectSymbol(resultSymbols);
        startCheckHeaderDis();
        // Bounce stop: the header moves toward a third of an item below zero (−50 with the default
        // 150) over 0.5 s, then back to zero over stopUpDuration, and checkHeaderMoveDis carries
        // the other objects with it.
        rillTweeners[4] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.down * rill_ItemYDis / 3f, 0f, 0.5f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.51f);
        if (rillType == SlotRillType.EQSlot)
        {
            EQManager.sndPlayer.playOneSound(4, 0.1f);
        }
        rillTweeners[5] = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], Vector3.zero, 0f, stopUpDuration, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(stopUpDuration);
        yield return new WaitForSeconds(0.1f);
        
        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);
        isRollEnd = true;

        if (rillType == SlotRillType.EQSlot)
            activeCurMoneyWheel();
    }

    void activeCurMoneyWheel()
    {
        // The count before this reel's symbols is kept so the line announcement fires only on the
        // stop that takes the shared count from below 2 to 2 or more.
        int befoerCnt = EQRillManager.moneyWheelRillStopCnt;
        addEQSlotMoneyWheelCnt();
        // On line index 4 with fewer than three money wheel symbols in total, all marks are
        // hidden; otherwise, from two symbols on, this line shows its money wheel marks.
        if (rillLineIndex == 4 && EQRillManager.moneyWheelRillStopCnt < 3)
        {
            myTransform.parent.parent.SendMessage("hideAllMark");
        }
        else if (EQRillManager.moneyWheelRillStopCnt >= 2)
        {
            showAllMoneyWheelMark();
            if (befoerCnt < 2)
            {
                myTransform.parent.parent.SendMessage("showMoneyWheelMarkToLine", rillLineIndex);
            }
        }
    }

    public void showMark()
    {
        // Mark i belongs to the same slot insertCurrectSymbol filled for symbol i, so marks line
        // up only after a result has been laid in.
        for (int i = 0; i < objMark.Length; i++)
        {
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMark");
            }
        }
    }

    public void showMarkWithIndex(int p_index, int p_extra)
    {
        Debug.Log("showMarkWithIndex mark " + objMark[p_index] + " markvalue " + (objMark[p_index] & p_extra));
        // Bit test: a mark of 5 shows for p_extra 4 but not for p_extra 2.
        if ((objMark[p_index] & p_extra) > 0)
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

    public void showAllMoneyWheelMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMoneyWheelMark");
        }
    }

    public void showAllMoneyWheelActiveMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showMoneyWheelActiveMark");
        }
    }

    public void showAllWildNumMark()
    {
        for (int i = 0; i < objMark.Length; i++)
        {
            if (objMark[i] > 0)
            {
                rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("showWildNumMark");
            }
        }
    }

    public void hideMark()
    {
        for (int i = 0; i < objMark.Length; i++)
            rillObjs[N_Utils.makeArrIndex(rillObjs.Length, moveHeaderIndex - objMark.Length / 2 + i)].SendMessage("hideMark");
    }

    public void spinLine()
    {
        if (thrillBoxLine)
            thrillBoxLine.SetActive(false);
        spinSpd = 0;
        hideMark();
        isRollEnd = false;

        // With defaults this is 2 + spinDelayTime, but the countdown only starts once
        // moveHeaderSpin runs, after the delay and the 0.2 s wind-up.
        spinTimer = spinTime + spinDelayTime;
        StartCoroutine(spinInterval());
    }

    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(spinDelayTime);
        startCheckHeaderDis();
        // Wind-up: the header rises a third of an item over 0.2 s while checkHeaderMoveDis moves
        // the rest with it.
        Holoville.HOTween.Tweener tTweener = HotweenAnimation.MoveTo(rillObjs[moveHeaderIndex], rillObjs[moveHeaderIndex].localPosition + Vector3.up * rill_ItemYDis / 3f, 0f, 0.2f, Holoville.HOTween.EaseType.Linear);
        yield return new WaitForSeconds(0.2f);
        HotweenAnimation.DestoryAnimation(tTweener);

        // 250 per frame for 12 frames with the defaults.
        StartCoroutine(increaseRollSpd(spdIncrease * 5, spdUpframe / 5));
        startMoveHeaderSpin();
    }

    public void startMoveHeaderSpin()
    {
        // Each start method stops both driving coroutines so that at most one of them moves the
        // reel at a time.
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
        Transform t_prefab = (Transform)Instantiate(rillMarkEffPre[p_id]);
        return t_prefab;
    }

    public void initLine(Transform[] p_rillPrefabs = null, int p_rillSize = 30)
    {
        if (p_rillPrefabs != null)
            rillPreFabs = p_rillPrefabs;


        if (myTransform == null)
            myTransform = transform;

        // Prefab indices here are 0-based, unlike the 1-based result symbols passed to
        // insertCurrectSymbol.
        rillObjs = new Transform[p_rillSize];
        for (int i = 0; i < rillObjs.Length; i++)
            insertRillObj(i, Random.Range(0, rillPreFabs.Length));

        moveHeaderIndex = 0;
    }

    public void insertRillObj(int p_index, int p_id)
    {
        Vector3 tPos = Vector3.zero;
        if (rillObjs[p_index] == null)  // rillObjs 에 오브젝트가 없고 최초 생성해주는것이라면
        {
            // First placement stacks objects from below the origin: with 150 and 3, index 0 sits
            // at -450 and index 3 at 0.
            tPos = Vector3.up * ((rill_ItemYDis * p_index) - (rill_ItemYDis * itemBottomCnt));
        }
        else // rillObjs 에 오브젝트가 있어 이벤트로 인해 오브젝트를 갱신해줘야하는것이라면
        {
            // A replacement takes the old object's position, so the symbol can be swapped while
            // the reel moves.
            tPos = rillObjs[p_index].localPosition;
            Destroy(rillObjs[p_index].gameObject);
        }

        Debug.Log("insertRillObj id " +p_id);
        rillObjs[p_index] = (Transform)Instantiate(rillPreFabs[p_id]);

        rillObjs[p_index].parent = myTransform;
        rillObjs[p_index].name = p_index.ToString();

        rillObjs[p_index].localPosition = tPos;
        rillObjs[p_index].localScale = Vector3.one;
    }
    
    IEnumerator increaseRollSpd(float p_increase, int p_frame)
    {
        // The ramp restarts from baseSpd and adds p_increase once per frame for p_frame frames.
        spinSpd = baseSpd;
        int tFrame = 0;
        while (tFrame < p_frame)
        {
            yield return 0;
            spinSpd += p_increase;
            tFrame++;
        }
    }

    IEnumerator moveHeaderSpin()
    {
        while (true)
        {
            spinTimer -= Time.deltaTime;

            float moveDis = spinSpd * Time.deltaTime;
            // Only the header is moved directly; moveRillObjs applies the same distance to every
            // other object.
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
            // The header is moved by tweens from outside, so its per-frame change in y is copied
            // to the rest.
            float headerMoveDis = beforeHeaderY - rillObjs[moveHeaderIndex].localPosition.y;
            moveRillObjs(headerMoveDis);
            beforeHeaderY = rillObjs[moveHeaderIndex].localPosition.y;
            yield return 0;
        }
    }

    private void moveRillObjs(float moveDis)
    {
        for (int i = 0; i < rillObjs.Length; i++)
            if (i != moveHeaderIndex)
                rillObjs[i].localPosition -= Vector3.up * moveDis;

        checkObjBottom();
    }

    void checkObjBottom()
    {
        int minIndex = findBottomIndex();
        for (int i = 0; i < rillObjs.Length; i++)
        {
            // Walking upward from the lowest object, each one below the limit (−450 by default) is
            // placed one item above index-1, which after wrapping is the top object; earlier moves
            // in the same pass stack correctly for the next.
            if (rillObjs[minIndex].localPosition.y < -rill_ItemYDis * itemBottomCnt)
            {
                int pBind = minIndex - 1;
                if (pBind < 0)
                    pBind = rillObjs.Length - 1;
                rillObjs[minIndex].localPosition = Vector3.up * (rillObjs[pBind].localPosition.y + rill_ItemYDis);
            }

            minIndex++;
            if (minIndex >= rillObjs.Length)
                minIndex = 0;
        }
    }

    int findBottomIndex()
    {
        int resultIndex = 0;
        for (int i = 1; i < rillObjs.Length; i++)
        {
            // Lowest y wins; on ties the earlier index stays.
            if (rillObjs[resultIndex].localPosition.y > rillObjs[i].localPosition.y)
                resultIndex = i;
        }
        return resultIndex;
    }

    public void clearRill()
    {
        // Only the GameObjects are destroyed; the array keeps its references.
        foreach (Transform t_tran in rillObjs)
            Destroy(t_tran.gameObject);
    }
}
