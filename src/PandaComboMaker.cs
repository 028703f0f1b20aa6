/*
 * Runs the cascading phase of a 5-reel, 3-row slot. Each server result marks cells to clear, and
 * cleared cells are refilled from per-reel queues of server-supplied symbols stacked above the
 * grid, which then drop into place. pangLines, symbolPlace and the refill queues are shared state:
 * showPayLineAni clears cells, checkPlace refills them through insertSymbol, then trimAll compacts
 * and moveAllLine animates. Call initComboMaker first, then setSymbolData, then startPang. The
 * loop ends at an empty step or when the results run out, then calls onSpinEnd. skipAni can jump a
 * running step ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PandaComboMaker : MonoBehaviour
{
    public const int maxLineCnt = 9;

    public Transform[] Symbols;
    /// <summary>
    /// Per reel, index 0 is the lowest symbol. Slots 0–2 are the visible rows, and higher slots
    /// hold new symbols stacked above them until they fall.
    /// </summary>
    public PandaSymbolMover[,] pangLines = new PandaSymbolMover[5, 9];
    /// <summary>
    /// Ids of the visible rows, refreshed by moveAllLine after each refill.
    /// </summary>
    public byte[,] nowSymbolIds = new byte[5, 3];
    /// <summary>
    /// 1 marks an occupied visible cell and 0 a cell cleared this step; checkPlace refills each 0.
    /// </summary>
    public int[,] symbolPlace = new int[5, 3];

    Transform myTransform;
    PandaSlotManager slotManager;
    PandaSlotObjManager objManager;
    /// <summary>
    /// Spacing in local units between reels (x) and between rows (y).
    /// </summary>
    float oneXDis = 160f;
    float oneYDis = 140f;
    public Transform symbolPre;
    public Transform[] symbolMarkPre;


    public tk2dSpriteCollectionData[] commonSymbolCollectionData;

    private MS_SL81_RESULT[] resultData;
    private long tGainTotalMoney = 0;
    /// <summary>
    /// Index of the next result in resultData to show. It is static, so every instance shares it;
    /// startPang and dropAllSymbol reset it.
    /// </summary>
    public static int resultIndex = 0;
    /// <summary>
    /// One queue per reel of refill symbols. insertSymbol takes one for each cleared cell.
    /// </summary>
    Queue<byte>[] symbolData = new Queue<byte>[5];

    /// <summary>
    /// Set once a step's clear has finished, so skipAni knows whether destroy effects still need to
    /// be cut short.
    /// </summary>
    public static bool isAlreadyExplosioned = false;
    public static float dropWaitTime = 1.7f;
    public Transform snowPaticle;

    /// <summary>
    /// True while the bonus intro runs. It keeps showPayLineAni from triggering the bonus twice and
    /// makes skipAni return at once.
    /// </summary>
    public bool isNowBonusGame = false;

    void Awake()
    {

    }

    /// <summary>
    /// Creates the refill queues and finds the managers that the later calls rely on.
    /// </summary>
    public void initComboMaker()
    {
        myTransform = transform;
        slotManager = FindObjectOfType<PandaSlotManager>();
        objManager = FindObjectOfType<PandaSlotObjManager>();

        isAlreadyExplosioned = false;
        loadCommonSymbolMark();
        initRillLine();

        for (int i = 0; i < symbolData.Length; i++)
        {
            symbolData[i] = new Queue<byte>();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Loads the four card-mark prefabs from the asset bundle and parks them inactive off-screen at
    /// x = -1200. symbolMarkPre needs at least four slots.
    /// </summary>
    void loadCommonSymbolMark()
    {
        string[] mark = new string[] { "j", "q", "k", "a" };
        for (int i = 0; i < mark.Length; i++)
        {
            symbolMarkPre[i] = AndroidManager.Instance.bundleManager.Load("slotgamesymbol/" + mark[i]).transform;
            symbolMarkPre[i].localPosition = Vector3.left * 1200;
            symbolMarkPre[i].gameObject.SetActive(false);
        }
    }

    void initRillLine()
    {
        commonSymbolCollectionData[0] = AndroidManager.Instance.bundleManager.Load("slotgamesymbol/commonSymbolAtlas").GetComponent<tk2dSpriteCollectionData>();
    }

    /// <summary>
    /// Repeatedly clears the bottom and top rows, then one random row per reel, and refills through
    /// checkPlace after each clear. Each clear needs five queued symbols per reel.
    /// </summary>
    IEnumerator testRanDestroy()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);

            int[] ranXIndex = N_Utils.getRandomNumsArr(5);
            int[] ranYIndex = N_Utils.getRandomNumsArr(3);

            for (int i = 0; i < 5; i++)
            {
                symbolPlace[i, 0] = 0;
                Destroy(pangLines[i, 0].gameObject);
                pangLines[i, 0] = null;
            }
            for (int i = 0; i < 5; i++)
            {
                symbolPlace[i, 2] = 0;
                Destroy(pangLines[i, 2].gameObject);
                pangLines[i, 2] = null;
            }
            yield return new WaitForSeconds(0.1f);
            checkPlace();
            yield return new WaitForSeconds(3);
            ranXIndex = N_Utils.getRandomNumsArr(5);
            ranYIndex = N_Utils.getRandomNumsArr(3);

            for (int i = 0; i < 5; i++)
            {
                int ranIndex = Random.Range(0, 3);
                symbolPlace[i, ranYIndex[ranIndex]] = 0;
                Destroy(pangLines[i, ranYIndex[ranIndex]].gameObject);
                pangLines[i, ranYIndex[ranIndex]] = null;
            }
            yield return new WaitForSeconds(0.1f);
            checkPlace();
        }
    }

    /// <summary>
    /// Fills all 15 visible cells with random sprites 0–11. Row j is placed at y = 140·j − 420,
    /// below its resting height.
    /// </summary>
    void makeFirstSymbols()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                symbolPlace[i, j] = 1;
            }
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                int ranIndex = Random.Range(0, 12);
                Transform newSymbol = Instantiate(symbolPre) as Transform;
                newSymbol.parent = myTransform;
                newSymbol.localScale = Vector3.one;
                newSymbol.localPosition = new Vector3(oneXDis * i, oneYDis * j - oneYDis * 3, 0);
                newSymbol.GetComponent<PandaSymbolMover>().generator = this;
                newSymbol.GetComponent<PandaSymbolMover>().changeSpr(ranIndex);
                pangLines[i, j] = newSymbol.GetComponent<PandaSymbolMover>();
            }
        }
    }

    /// <summary>
    /// Replaces each reel's queue with the first p_dataLength entries of its row in p_data, shifted
    /// to zero-based, so a server value of 3 is queued as 2.
    /// </summary>
    public void setSymbolData(byte[,] p_data, int p_dataLength)
    {
        for (int i = 0; i < symbolData.Length; i++)
        {
            symbolData[i].Clear();
            for (int j = 0; j < p_dataLength; j++)
            {
                symbolData[i].Enqueue((byte)(p_data[i,j]-1));
            }
        }
    }

    /// <summary>
    /// Sends every mover off with a delay of 0.07 s per reel plus 0.07 s per row (reel 2, row 1
    /// leaves after 0.21 s), then empties the grid.
    /// </summary>
    public void dropAllSymbol()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (pangLines[i, j] != null)
                {
                    pangLines[i, j].dropObj(i * 0.07f + 0.07f * j);

                    pangLines[i, j] = null;
                    symbolPlace[i, j] = 0;
                }


            }
        }
        resultIndex = 0;
    }



    void Update()
    {

    }





    /// <summary>
    /// Per reel, scans rows bottom to top. Each empty cell is marked filled and one new symbol is
    /// stacked on the reel. From the first hole up, every mover gets a move count equal to the
    /// holes seen so far. Example: with rows 0 and 2 cleared, the row 1 symbol moves 1 and
    /// everything above it moves 2. Compacting comes after so slot indexes match the final
    /// positions. Animation runs only if something was added.
    /// </summary>
    public void checkPlace()
    {
        bool isCreated = false;
        for (int i = 0; i < 5; i++)
        {
            int checkNum = 0;
            for (int j = 0; j < 3; j++)
            {
                if (symbolPlace[i, j] == 0)
                {
                    isCreated = true;
                    checkNum++;
                    symbolPlace[i, j] = 1;
                    insertSymbol(i);

                }

                if (checkNum > 0)
                {
                    setLineMoveCnt(i, j, checkNum);
                }



            }
        }

        trimAll();
        if (isCreated)
        {
            moveAllLine();

        }
    }


    /// <summary>
    /// Stops any running cascade, resets the per-spin totals and shows steps from the first result
    /// with no delay.
    /// </summary>
    public void startPang(MS_SL81_RESULT[] p_sl81ResultData)
    {
        StopAllCoroutines();
        resultIndex = 0;
        isShowCoined = false;
        tGainTotalMoney = 0;
        resultData = p_sl81ResultData;

        StartCoroutine(showPayLineAni(0));
    }
    bool isPanged = false;
    bool isShowCoined = false;
    /// <summary>
    /// Handles one result per pass. Marked cells play destroy effects and are emptied, the step's
    /// winnings join the running total, and after the effect and destroy waits the grid is
    /// refilled, followed by a wait of dropWaitTime for the drop. A step with no marked cells ends
    /// the spin early. Running out of results ends it after the same closing coin effect.
    /// </summary>
    IEnumerator showPayLineAni(float p_delay = 0)
    {
        int checkOverlap = 0;
        if (resultIndex > 0)
        {
            yield return new WaitForSeconds(p_delay);
        }

        while (resultData.Length > resultIndex)
        {
            isAlreadyExplosioned = false;
            byte[,] bEventMark = resultData[resultIndex].bMarkedSymbols;

            isPanged = false;
            bool isExpendAni = false;
            bool isPangEnd = true;
            int freeSpinGageValue = 0;

            // Leaves resultIndex unchanged, so a restart through pangContinue replays this result
            // with isNowBonusGame set, which skips this branch and continues with the clear.
            if (resultData[resultIndex].bIsBonus > 0 && !isNowBonusGame) //보너스 발생
            {
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (pangLines[i, j].symbolIndex == 11)
                        {
                            PandaSlotManager.sndPlayer.playSound(10);
                            pangLines[i, j].showAni(0, i, j);
                        }
                    }
                }

                isNowBonusGame = true;
                objManager.isUIChanging = true;
                StartCoroutine("BonusGameStart");
                yield break;
            }

            objManager.isUIChanging = false;
            isNowBonusGame = false;
            bool isPangBreak = false;
            bool isPaticlemaked = false;
            bool isScattor = false;
            bool noScattorMoney = false;

            //============선 처리==============
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (bEventMark[i, j] > 0)
                    {

                        isPanged = true;
                        objManager.setSpinBt(6);

                        if (pangLines[i, j].symbolIndex == 11)
                        {
                            isScattor = true;
                            checkOverlap++;
                        }
                        else
                        {
                            noScattorMoney = true;
                        }
                        // The panda character plays its point animation once per marked cell,
                        // except during free spins.
                        if (slotManager._espin != PandaSlotManager.eSpin.FreeSpin)
                        {
                            slotManager.pandaAni.state.SetAnimation(0, "point", false);
                            slotManager.pandaAni.state.AddAnimation(0, "idle", true, 0f);
                        }
                        if (pangLines[i, j].symbolIndex == 9)
                        {
                            PandaSlotManager.sndPlayer.playSound(5);
                        }
                        else if (pangLines[i, j].symbolIndex == 11)
                        {
                            PandaSlotManager.sndPlayer.playSound(4);
                        }
                        else
                        {
                            PandaSlotManager.sndPlayer.playSound(3);
                        }


                        if (isExpendAni)
                        {
                            pangLines[i, j].showAni(2, i, j);
                            if (!isPangBreak)
                            {
                                pangLines[i, j].showDestroyExpendAni();

                            }
                        }
                        else
                        {

                            pangLines[i, j].showAni(2, i, j);
                            if (!isPangBreak)
                            {
                                pangLines[i, j].showDestroyAni();

                            }
                        }
                        // Emptying the grid slot and symbolPlace is what makes checkPlace refill
                        // this cell, while the detached mover runs its effect.
                        pangLines[i, j].isCanDirectDestroy = true;

                        symbolPlace[i, j] = 0;
                        pangLines[i, j] = null;
                        isPangEnd = false;
                    }
                }

            }

            // Reads 30 pay-line results. Each one at 5 or above reports quest 469 once.
            for (int i = 0; i < 30; i++)
            {
                if (resultData[resultIndex].bPayLine_Result[i] >= 5)
                {
                    QuestManager.Instance.CheckCompleteQuest(469, 1);
                }
            }


            // The win counter tweens to the running total over the destroy-effect time, except
            // while the total-win display is active.
            if (resultData[resultIndex].n64GainMoney > 0)
            {
                tGainTotalMoney += resultData[resultIndex].n64GainMoney;

                if (!slotManager.totalWinchipUpdater.gameObject.activeSelf)
                {
                    slotManager.winchipUpdater.setLabelLongTextTween(tGainTotalMoney, 0, PangSymbolMover.destoryEffTime);

                }
            }
            // Because this advances before the waits, a skip during them includes this step's
            // winnings in setGainMoney.
            resultIndex++;

            if (!isPangBreak)
            {

                // No cell was marked, so the cascade stops here. The coin effect appears at most
                // once per spin and not when a big win is pending; then the final symbols go to
                // the rill manager, this object is disabled and the slot manager is told the spin
                // ended.
                if (isPangEnd)
                {
                    if (N_AchieveManager.Instance.isHasBigWin())
                    {
                        PandaSlotManager.sndPlayer.stopBGM();
                    }

                    if (tGainTotalMoney > 0 && !N_AchieveManager.Instance.isHasBigWin())
                    {
                        if (!isShowCoined)
                        {
                            slotManager.showCointEffect(tGainTotalMoney);
                        }

                        isShowCoined = true;
                        tGainTotalMoney = 0;
                        yield return new WaitForSeconds(1.0f);
                    }

                    Debug.LogWarning("!isPangBreak isPangEnd ->  slotManager.retryCnt : " + slotManager.retryCnt);

                    hideAllPayNums();
                    yield return new WaitForSeconds(0.5f);
                    slotManager.rillManager.changeToLastComboSymbols();
                    gameObject.SetActive(false);
                    slotManager.onSpinEnd();

                    yield break;

                }
                // Set only when this step cleared cells, before the effect waits.
                objManager.setSpinBt(4);





            }

            // Waits for the destroy effect, then for the destroy animation, before refilling.
            yield return new WaitForSeconds(PangSymbolMover.destoryEffTime);
            hideAllPayNums();

            if (isExpendAni)
            {
                yield return new WaitForSeconds(PangSymbolMover.destroyTime / 2 + PangSymbolMover.destroyExpendTime);

            }
            else
            {
                yield return new WaitForSeconds(PangSymbolMover.destroyTime);
            }

            if (isPangBreak)
            {
                yield break;
            }

            // comboCnt counts steps that cleared at least one cell.
            if (isPanged)
            {
                slotManager.comboCnt++;
                isAlreadyExplosioned = true;
            }

            checkPlace();

            if (resultIndex > 0)
            {
                yield return new WaitForSeconds(PandaComboMaker.dropWaitTime);
            }



        }
        // All results were shown without an empty step, so the same closing sequence runs here.
        hideAllPayNums();
        if (tGainTotalMoney > 0 && !N_AchieveManager.Instance.isHasBigWin())
        {
            if (!isShowCoined)
            {
                slotManager.showCointEffect(tGainTotalMoney);
            }

            isShowCoined = true;
            tGainTotalMoney = 0;
            yield return new WaitForSeconds(1.0f);
        }

        yield return new WaitForSeconds(0.5f);

        slotManager.rillManager.changeToLastComboSymbols();
        gameObject.SetActive(false);

        Debug.LogWarning("-------------------- ->  slotManager.retryCnt : " + slotManager.retryCnt);

        slotManager.onSpinEnd();
    }

    void hideAllPayNums()
    {
    }

    /// <summary>
    /// Resumes at the current resultIndex with no delay.
    /// </summary>
    public void pangContinue()
    {
        StartCoroutine(showPayLineAni());
    }

    /// <summary>
    /// Recomputes the winnings of finished steps, then jumps ahead. If the current clear already
    /// finished, it refills at once. Otherwise every child is told to finish its destroy effect
    /// immediately and gets the combo increment the coroutine would have given. Either way the next
    /// step starts after dropWaitTime.
    /// </summary>
    public void skipAni()
    {
        if (isNowBonusGame)
            return;

        StopAllCoroutines();
        hideAllPayNums();
        setGainMoney();
        if (isAlreadyExplosioned)
        {
            checkPlace();
            StartCoroutine(showPayLineAni(PandaComboMaker.dropWaitTime));
        }
        else
        {
            myTransform.BroadcastMessage("showDestroyDirect");
            if (isPanged)
            {
                slotManager.comboCnt++;
            }
            checkPlace();
            StartCoroutine(showPayLineAni(PandaComboMaker.dropWaitTime));
        }
    }

    /// <summary>
    /// Sums the positive n64GainMoney of the results before resultIndex, or one further when
    /// isUpper is set. For example, resultIndex 2 sums steps 0 and 1.
    /// </summary>
    void setGainMoney(bool isUpper = false)
    {
        tGainTotalMoney = 0;
        int indexValue = resultIndex;

        if (isUpper)
            indexValue++;

        for (int i = 0; i < resultData.Length; i++)
        {
            if (i >= indexValue)
                break;

            if (resultData[i].n64GainMoney > 0)
            {
                tGainTotalMoney += resultData[i].n64GainMoney;
            }
        }
    }


    /// <summary>
    /// Waits for the explosion time only after the first step, then refills and continues like
    /// skipAni.
    /// </summary>
    IEnumerator skipInterval()
    {
        if (resultIndex > 0)
        {
            yield return new WaitForSeconds(PandaSymbolMover.explosionTime);
        }
        checkPlace();
        StartCoroutine(showPayLineAni(PandaComboMaker.dropWaitTime));
    }

    /// <summary>
    /// While resultIndex is 0 the movers snap into place. Later they fall at speed 3000 with the
    /// same 0.07 s per-reel and per-row stagger as dropAllSymbol, and each gets approach sound reel
    /// index + 2. Afterwards the ids of rows 0–2 are recorded.
    /// </summary>
    void moveAllLine()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (pangLines[i, j] != null)
                {

                    if (resultIndex == 0)
                    {
                        pangLines[i, j].directMoveDown();
                    }
                    else
                    {
                        pangLines[i, j].moveDown(3000f, i * 0.07f + j * 0.07f);
                        pangLines[i, j].approachSndIndex = i + 2;
                    }

                    if (j < 3)
                    {
                        nowSymbolIds[i, j] = (byte)pangLines[i, j].symbolId;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets the move count of every mover from p_offset to the top slot. checkPlace calls this
    /// again for higher rows, which overwrites the lower calls' counts, so each mover ends with the
    /// number of holes below it.
    /// </summary>
    void setLineMoveCnt(int p_line, int p_offset, int p_moveCnt)
    {
        for (int i = p_offset; i < 9; i++)
        {
            if (pangLines[p_line, i] != null)
            {
                pangLines[p_line, i].moveCount = p_moveCnt;
            }
        }
    }
    void trimAll()
    {
        for (int i = 0; i < 5; i++)
        {
            trimLine(i);
        }
    }
    /// <summary>
    /// Compacts a reel so its movers occupy the lowest slots in their original order and the rest
    /// become null, e.g. [A, null, B, C, null…] becomes [A, B, C, null…].
    /// </summary>
    void trimLine(int p_line)
    {
        List<PandaSymbolMover> newLine = new List<PandaSymbolMover>();
        for (int i = 0; i < 9; i++)
        {
            if (pangLines[p_line, i] != null)
            {
                newLine.Add(pangLines[p_line, i]);
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (newLine.Count > i)
            {
                pangLines[p_line, i] = newLine[i];
            }
            else
            {
                pangLines[p_line, i] = null;
            }

        }
    }

    /// <summary>
    /// Takes the reel's next queued symbol and stacks a new mover above the reel's waiting symbols.
    /// The first one, with nothing above slot 3, goes to slot 3 at local y 0. Each later one goes
    /// one slot and 140 units above the current topmost, so the second lands in slot 4 at y 140.
    /// Dequeue throws on an empty queue, so the queue must hold at least as many symbols as cells
    /// cleared.
    /// </summary>
    byte insertSymbol(int p_line)
    {
        byte ranSymIndex = symbolData[p_line].Dequeue();
        if(ranSymIndex<0)
        {
            return ranSymIndex;
        }
        int checkPLine = 0;
        checkPLine = 8;
        for (; checkPLine > 3; checkPLine--)
        {
            if (pangLines[p_line, checkPLine] != null)
            {
                break;
            }
        }
        Transform newSymbol = Instantiate(symbolPre) as Transform;
        newSymbol.parent = myTransform;
        newSymbol.localScale = Vector3.one;

        newSymbol.GetComponent<PandaSymbolMover>().generator = this;
        newSymbol.GetComponent<PandaSymbolMover>().changeSpr(ranSymIndex);

        if (checkPLine == 3 && pangLines[p_line, checkPLine] == null)
        {
            newSymbol.localPosition = new Vector3(oneXDis * p_line, 0, 0);
            pangLines[p_line, checkPLine] = newSymbol.GetComponent<PandaSymbolMover>();
            pangLines[p_line, checkPLine].symbolIndex = ranSymIndex;
        }
        else
        {
            newSymbol.localPosition = new Vector3(pangLines[p_line, checkPLine].transform.localPosition.x, pangLines[p_line, checkPLine].transform.localPosition.y + oneYDis, 0);
            pangLines[p_line, checkPLine + 1] = newSymbol.GetComponent<PandaSymbolMover>();
            pangLines[p_line, checkPLine + 1].symbolIndex = ranSymIndex;
        }


        return ranSymIndex;
    }

    /// <summary>
    /// The intro's three tweens. They are destroyed at the next start so a re-run does not stack on
    /// running ones.
    /// </summary>
    Holoville.HOTween.Tweener[] tweeners = new Holoville.HOTween.Tweener[3];
    /// <summary>
    /// Plays the bonus intro message: a scale-in, a 1.2 s hold, then a 0.5 s slide right by 1200.
    /// The message is then hidden and put back at its saved position, AllUIHide(false) is called,
    /// and after 1 s the bonus info request is sent.
    /// </summary>
    IEnumerator BonusGameStart()
    {
        for (int i = 0; i < tweeners.Length; i++)
        {
            if (tweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            }

            tweeners[i] = null;
        }

        slotManager.bonusGameIntroMSG.SetActive(true);

        Vector3 backup = slotManager.bonusGameIntroMSG.transform.localPosition;
        slotManager.bonusGameIntroMSG.transform.localPosition = Vector3.back * 50;

		tweeners[0] = HotweenAnimation.ScaleFromTo(slotManager.bonusGameIntroMSG.transform, Vector3.back * 300, (Vector3.back * 150), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
		tweeners[1] = HotweenAnimation.ScaleTo(slotManager.bonusGameIntroMSG.transform, Vector3.one, 0.16f, 0.05f, Holoville.HOTween.EaseType.Linear);

        yield return new WaitForSeconds(1.2f);

        tweeners[2] = HotweenAnimation.MoveTo(slotManager.bonusGameIntroMSG.transform, Vector3.right * 1200, 0f, 0.5f);
        yield return new WaitForSeconds(0.6f);

        slotManager.bonusGameIntroMSG.SetActive(false);
        slotManager.bonusGameIntroMSG.transform.localPosition = backup;

        objManager.AllUIHide(false);
        yield return new WaitForSeconds(1.0f);
        sendBonusGameReq();

        yield return 0;
    }

    /// <summary>
    /// Builds a packet with no body whose two header words name the SL81 bonus info request, and
    /// adds it to the slot manager's send queue.
    /// </summary>
    public void sendBonusGameReq()
    {
        MPCS_EMPTY prv = new MPCS_EMPTY();
        prv.HWord = FPPacketSL81.HPD_SL81;
        prv.LWord = FPPacketSL81.MPCS_SL81_BONUS_INFO_REQ_TAG;
        slotManager.addSendPackQueue(prv);
    }
}
