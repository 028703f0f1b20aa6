/*
 * Runs a bingo game's pre-round board and bet selection and its post-round result popup, and keeps
 * the jackpot and social-point labels up to date. Awake finds the BingoManager and Start wires the
 * four bet radio buttons. showBoardSelectPop then calls initSelCards, which picks a card count
 * from free cards or from affordability and level. onClickSelCard validates the player's own
 * picks, and onClickStartGame sends the choice to the manager. Two selections are shared state:
 * boardSelectGroup.SelectedIndex is the card count minus one, and
 * boardBetSelectGroup.SelectedIndex is the bet step that getBetChip uses to index n64BetChip.
 * After a round, showResult animates the payouts, and onClickConfirm with confirmInterval closes
 * the popup and hands control back to the manager.
 */
using UnityEngine;
using System.Collections;

public class BingoObjManager : MonoBehaviour
{
    public GameObject boardSelectPopUI;

    private BingoManager gameManager;

    /// <summary>
    /// Saved in PlayerPrefs as a zero-based card index, not a count, so the default 3 means four
    /// cards; initSelCards and onClickSelCard both write it.
    /// </summary>
    public int userSelectedCardCnt
    {
        get
        {
            return PlayerPrefs.GetInt("bingoUserSelCardCnt", 3);
        }
        set
        {
            PlayerPrefs.SetInt("bingoUserSelCardCnt", value);
        }
    }

    public tk2dUIToggleButtonGroup boardSelectGroup;
    public tk2dUIToggleButtonGroup boardBetSelectGroup;
    public GameObject betBt;

    /// <summary>
    /// Indexed by bet step; each entry is a count of free cards left at that step. setFreeCard must
    /// run before initSelCards, which dereferences and decrements it.
    /// </summary>
    byte[] freeCards;
    public GameObject forFreeCardBlockObj;
    /// <summary>
    /// Set to 0 on every initSelCards call and only becomes non-zero when free cards exist, capped
    /// at 4.
    /// </summary>
    public int freeCardCnt = 0;

    public Spine.Unity.SkeletonAnimation[] selCardAnis;

    /// <summary>
    /// The last accepted card index. The toggle group is reset to it whenever a pick is refused,
    /// and it lets onClickSelCard skip work when nothing changed.
    /// </summary>
    int preSelIndex;

    /// <summary>
    /// Per setVipLock and the level checks in onClickSelCard, entry 0 covers the fourth card,
    /// locked below level 5, and entry 1 covers the third card, locked below level 3.
    /// </summary>
    public GameObject[] cardSelLockObjs;

    private void Awake()
    {
        gameManager = FindObjectOfType<BingoManager>();
    }

	void Start () {
        initButtons();
	}

    public tk2dTextMesh betChipLabel;
    public tk2dTextMesh totalbet;
    public ushort[] betReward;

    public long[] n64BetChip;            // 베팅 단계별 베팅금액
    /// <summary>
    /// Both arrays are filled by initButtons and assume exactly four bet steps; initToggleBts and
    /// setBetChips index them, so initButtons has to run first.
    /// </summary>
    tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
    GameObject[] betBts = new GameObject[4];
	
	// Update is called once per frame
	void Update () {

	}

    public void onClickBet()
    {
        BingoManager.sndPlayer.playSound(85);

        boardBetSelectGroup.gameObject.SetActive(true);
        PopupManager.Instance.hideJackpotGuide();
    }

    public void onClickStartGame()
    {
        BingoManager.sndPlayer.playSound(85);
        // The board count is sent as 1 to 4, while the bet step is sent zero-based. The popup
        // stays open when sendBoardSelectInfo returns false.
        if (gameManager.sendBoardSelectInfo((byte)(boardSelectGroup.SelectedIndex + 1),(byte) boardBetSelectGroup.SelectedIndex))
        {
            boardSelectPopUI.SetActive(false);
            PopupManager.Instance.hideJackpotGuide();
        }
    }
    

    public void setFreeCard(byte[] p_data)
    {
        // Keeps the caller's array reference, so the decrements in initSelCards are visible to
        // whoever passed it in.
        freeCards = p_data;
    }

    public void showBoardSelectPop()
    {
        boardSelectPopUI.SetActive(true);
        initSelCards();
    }

	/// <summary>
	/// initButtons registers this as the click handler of every bet radio button. A new bet amount
	/// changes which card counts are affordable, so the cards are recomputed before the tab closes.
	/// </summary>
	public void selectCardBet()
	{
		initSelCards();
		closeBetTab();
	}

	public void closeBetTab()
	{
		betBt.SetActive(true);
        boardBetSelectGroup.gameObject.SetActive(false);
	}

    /// <summary>
    /// Expects children named board0 to board3, each holding RadioBtn/Graphics/btBg/chip. A missing
    /// child makes Find return null, and the following member access throws.
    /// </summary>
    public void initButtons()
    {
        for (int i = 0; i < 4; i++)
        {
            betBts[i] = boardBetSelectGroup.transform.Find("board" + i).gameObject;
            tk2dUIItem item = boardBetSelectGroup.transform.Find("board" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
            item.sendMessageTarget = gameObject;
            item.SendMessageOnClickMethodName = "selectCardBet";

            chipLabels[i] = boardBetSelectGroup.transform.Find("board"+i+"/RadioBtn/Graphics/btBg/chip").GetComponent<tk2dTextMesh>();
        }
    }

    public void initToggleBts()
    {
        for (int i = 0; i < 4; i++)
        {
            // A bet step is offered only once the player's level reaches that step's dwBetLimit
            // entry; otherwise its button is hidden and its dim overlay is shown.
            if (gameManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
            {
                betBts[i].SetActive(false);
                boardBetSelectGroup.transform.FindChild("dim" + i).gameObject.SetActive(true);
            }
            else
            {
                betBts[i].SetActive(true);

                if(i != 0)
                    boardBetSelectGroup.transform.FindChild("dim" + i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Two paths. With no free cards, the selection is the saved pick, lowered to the largest count
    /// the player can afford and is allowed at their level. With free cards, that count and bet
    /// step are forced.
    /// </summary>
    public void initSelCards()
    {
        freeCardCnt = 0;

        int freeIdx = -1;

        // Takes the first bet step with any free cards left; freeIdx stays -1 when every entry is
        // 0.
        for (int i = 0; i < freeCards.Length; i++)
        {
            if (freeCards[i] > 0)
            {
                freeIdx = i;
                break;
            }
        }

        if (freeIdx < 0)
        {
            forFreeCardBlockObj.SetActive(false);

            for (int i = 0; i < selCardAnis.Length; i++)
            {
                setDimAni(i);
            }

            int defaultSelectCardCnt = -1;

            // Scans from four cards down. For example, with money 2500, bet 1000 and level 4: i=3
            // leaves -1500, i=2 leaves -500, and i=1 leaves 500, which is allowed below index 3,
            // so the default is 1 (two cards). It stays -1 if nothing is affordable.
            for (int i = 3; i >= 0; i--)
            {
                long nPrevCash = GlobalData.g_lGameMoney;
                nPrevCash = nPrevCash - getBetChip() * (i + 1);

                if (nPrevCash >= 0L)    //보유캐시가 유효할때
                {
                    if (GlobalData.g_bLevel < 3 && i < 2)       //아직 vipl레벨이 3이미만일때
                    {
                        defaultSelectCardCnt = i;
                        break;
                    }
                    else if (GlobalData.g_bLevel > 2 && GlobalData.g_bLevel < 5 && i < 3)
                    {
                        defaultSelectCardCnt = i;
                        break;
                    }
                    else if (GlobalData.g_bLevel > 4)   //lv5가 넘을 때
                    {
                        defaultSelectCardCnt = i;
                        break;
                    }
                }
            }
         
            //다이얼로그 저장된 변수보다 낮을 경우 낮은 값으로
            if(userSelectedCardCnt > defaultSelectCardCnt)
            {
                // When nothing is affordable, the default is -1, so neither the selection nor the
                // saved value changes and no card gets the select animation.
                if(defaultSelectCardCnt >= 0)
                {
                    boardSelectGroup.SelectedIndex = defaultSelectCardCnt;
                    selCardAnis[defaultSelectCardCnt].state.SetAnimation(0, (defaultSelectCardCnt + 1) + "card_select", true);

                    userSelectedCardCnt = defaultSelectCardCnt;
                }
            }
            else
            {
                // The saved pick is at or below the affordable default, so it is used as is.
                boardSelectGroup.SelectedIndex = userSelectedCardCnt;
                selCardAnis[userSelectedCardCnt].state.SetAnimation(0, (userSelectedCardCnt + 1) + "card_select", true);
            }


        }
        else
        {
            forFreeCardBlockObj.SetActive(true);

            freeCardCnt = freeCards[freeIdx];

            if (freeCardCnt > 4)
                freeCardCnt = 4;
            
            boardSelectGroup.SelectedIndex = freeCardCnt - 1;
            freeCards[freeIdx] -= (byte)freeCardCnt;

            for (int i = 0; i < 4; i++)
            {
                if (i == boardSelectGroup.SelectedIndex)
                {
                    selCardAnis[boardSelectGroup.SelectedIndex].state.SetAnimation(0, (boardSelectGroup.SelectedIndex + 1) + "card_select", true);
                }
                else
                {
                    selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_noselect", true);
                }
            }

            boardBetSelectGroup.SelectedIndex = freeIdx;
        }

        // Syncs the baseline so the next onClickSelCard compares against what is shown now.
        preSelIndex = boardSelectGroup.SelectedIndex;
        setVipLock();

        setLineBetLabels();
        // Resets the start button to its up state each time the popup is rebuilt.
        boardSelectPopUI.transform.Find("startBt").GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(true);
        boardSelectPopUI.transform.Find("startBt").GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(false);
    }

    /// <summary>
    /// The order matters. Level gates revert first, an unchanged selection returns, and an
    /// unaffordable pick opens the store prompt and reverts. Only then is the pick committed,
    /// animated, persisted and the labels refreshed.
    /// </summary>
    public void onClickSelCard()
    {
        BingoManager.sndPlayer.playSound(85);
        // Same thresholds as setVipLock and setDimAni: index 2 needs level 3, and index 3 needs
        // level 5.
        if (GlobalData.g_bLevel < 3 && boardSelectGroup.SelectedIndex == 2)
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 3), 1.0f, 1000);
            boardSelectGroup.SelectedIndex = preSelIndex;
        } else if(GlobalData.g_bLevel < 5 && boardSelectGroup.SelectedIndex == 3)
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 5), 1.0f, 1000);
            boardSelectGroup.SelectedIndex = preSelIndex;
        }

        PopupManager.Instance.hideJackpotGuide();

        // Also returns right after a level gate has reverted the selection, so no store prompt
        // follows the toast.
        if (preSelIndex == boardSelectGroup.SelectedIndex)
            return;

        long nPrevCash = GlobalData.g_lGameMoney;

        // Example: money 5000, bet 2000 and index 2 (three cards) gives 5000 - 6000 = -1000, so
        // the store popup opens and the pick reverts.
        nPrevCash = nPrevCash - getBetChip() * (boardSelectGroup.SelectedIndex + 1);

        if (nPrevCash < 0L)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore), false);
            boardSelectGroup.SelectedIndex = preSelIndex;

            return;
        }

        preSelIndex = boardSelectGroup.SelectedIndex;

        for (int i = 0; i < selCardAnis.Length; i++)
        {
            if (i == boardSelectGroup.SelectedIndex)
            {
                selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_select", true);

                // Persisting the pick makes it the starting point of the next initSelCards.
                userSelectedCardCnt = boardSelectGroup.SelectedIndex;
            }
            else
            {
                setDimAni(i);
            }
        }

        setLineBetLabels();
    }

    /// <summary>
    /// Uses the idle animation only for cards that are allowed at the player's level and affordable
    /// at the current bet; all others get noselect. Animation names start with the card count, 1 to
    /// 4.
    /// </summary>
    private void setDimAni(int i)
    {
        if (GlobalData.g_bLevel < 3 && i >= 2)
        {
            selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_noselect", true);
        }
        else if (GlobalData.g_bLevel < 5 && i == 3)
        {
            selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_noselect", true);
        }
        else
        {
            long nCardPrice = getBetChip() * (i + 1);
            long nPrevCash = GlobalData.g_lGameMoney;
            nPrevCash = nPrevCash - nCardPrice;

            if (nPrevCash >= 0)
            {
                selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_idle", true);
            }
            else
            {
                selCardAnis[i].state.SetAnimation(0, (i + 1) + "card_noselect", true);
            }
        }
    }

    public void setBetChipCurrent(uint p_betChip)
    {
        // Only the first value ever passed is kept, in N_GData.instance.defaultBetMoney. Later
        // arguments are replaced by that cached value.
        if (N_GData.instance.defaultBetMoney > 0)
        {
            p_betChip = N_GData.instance.defaultBetMoney;
        } else
        {
            N_GData.instance.defaultBetMoney = p_betChip;
        }

        // Needs n64BetChip set beforehand. If no step matches exactly, the bet selection keeps its
        // previous index.
        for (int i = 0; i < 4; i++)
        {
            if (n64BetChip[i] == p_betChip)
            {
                boardBetSelectGroup.SelectedIndex = i;
                break;
            }
        }

        // Clamps to the VIP step limit minus one. For example, a limit of 2 allows at most index
        // 1.
        if(boardBetSelectGroup.SelectedIndex > ClientInfo.Instance.vipBetStepLimmit[GlobalData.userVipLv]-1)
        {
            boardBetSelectGroup.SelectedIndex = ClientInfo.Instance.vipBetStepLimmit[GlobalData.userVipLv]-1;
        }
        
        setLineBetLabels();
    }

    public void setBetChips(long[] p_n64BetChip)
    {
        for (int i = 0; i < 4; i++)
        {
            // blindStep 4 shows amounts in thousands with a K suffix. Integer division truncates,
            // so 2500 becomes 2 before formatting.
            if (gameManager.blindStep == 4)
            {
                chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "K";
            }
            else
            {
                chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            }
        }

        // Stored after the labels are written, because setLineBetLabels reads it back through
        // getBetChip.
        n64BetChip = p_n64BetChip;

        setLineBetLabels();
    }

    /// <summary>
    /// Each line reward is betReward[i] times the current bet chip, and entry 3 gets a leading +.
    /// The loop runs over betRewardTxts, so betReward must be at least as long.
    /// </summary>
    public void setBetReward()
    {
        for (int i = 0; i < betRewardTxts.Length; i++)
        {
            if (gameManager.blindStep == 4)
            {
                if (i == 3)
                {
                    betRewardTxts[i].text = "+" + GameManager.Instance.ToStringMoney((betReward[i] * getBetChip()) / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "K";
                }
                else
                {
                    betRewardTxts[i].text = GameManager.Instance.ToStringMoney((betReward[i] * getBetChip()) / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "K";
                }
            }
            else
            {
                if (i == 3)
                {
                    betRewardTxts[i].text = "+" + GameManager.Instance.ToStringMoney(betReward[i] * getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                }
                else
                {
                    betRewardTxts[i].text = GameManager.Instance.ToStringMoney(betReward[i] * getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
                }
            }
        }
    }

    /// <summary>
    /// -1 acts as a sentinel for the current bet chip. The total is bet times board count; for
    /// example, bet 500 with three boards shows 1500. The reward labels are refreshed as well.
    /// </summary>
    public void setLineBetLabels(long p_betChip = -1)
    {
        if (p_betChip == -1)
            p_betChip = getBetChip();

        if (gameManager.blindStep == 4)
        {
            betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "K";
            totalbet.text = GameManager.Instance.ToStringMoney((p_betChip * getBoardCnt()) / 1000, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + "K";
        }
        else
        {
            betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getBoardCnt(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }

        setBetReward();
    }

    public long getTotalBet()
    {
        return getBetChip() * getBoardCnt();
    }

    public long getMaxBet()
    {
        if (n64BetChip == null || n64BetChip.Length == 0)
            return 0;

        // Index 3 is taken as the highest step, so getMaxBet assumes four ascending entries.
        return n64BetChip[3];
    }

    public int getBoardCnt()
    {
        // Ranges from 1 to 4, because the toggle index is zero-based.
        return boardSelectGroup.SelectedIndex + 1;
    }

    public long getBetChip()
    {
        if (n64BetChip == null)
            return 0;
        if (n64BetChip.Length == 0)
            return 0;

        // Returns 0 before setBetChips has supplied the amounts.
        return n64BetChip[boardBetSelectGroup.SelectedIndex];
    }

    private float getUpdateIntervalTime(long p_value)
    {
        // By the checks as written, the result is 2.0 seconds for values up to 1,000,000 and 2.5
        // seconds above that.
        float fIntervalTime = 2.0f;
        
        if (p_value > 1000000)
        {
            fIntervalTime = 2.5f;
        }
        else if (p_value > 10000000)
        {
            fIntervalTime = 2.5f;
        }
        else if (p_value > 100000000)
        {
            fIntervalTime = 3.0f;
        }

        return fIntervalTime;
    }

    /// <summary>
    /// False while showResultInterval runs. onClickConfirm reads it to decide whether to close at
    /// once or wait for a second click.
    /// </summary>
    public bool isResultAniEnd = true;
    public N_UITKTextNumUpdater[] rewardTxts;
    public N_UITKTextNumUpdater totalRewardTxt;

    public tk2dTextMesh[] betRewardTxts;
    public tk2dTextMesh[] bingoTxts;

    /// <summary>
    /// Holds the current round's winnings. confirmInterval sets it to -1 once it has handed off, so
    /// further confirmInterval runs stop at their guard.
    /// </summary>
    private long gainMoney;

    //애니 끝나기전에 콘펌버튼 누르면 애니멀추고 다 즉시 표시하고 다음 결과대기
    //애니 끝나면 결과표시. 콘펌버튼 누르면 다음 결과대기
    MPSC_BGIDX_RESULT_INFO resultPck;

    public GameObject resultPopUI;
    /// <summary>
    /// Makes the big-win sound play at most once per result, whether the animation's end or the
    /// confirm path gets there first.
    /// </summary>
    bool isResultSndPlayed;

    private void playResultSnd()
    {
        if (isResultSndPlayed)
            return;
        isResultSndPlayed = true;
        // Example: bet 1000 with three boards totals 3000, so the sound needs a gain of 6000 or
        // more.
        if (getTotalBet() * 2 <= gainMoney)
        {
            BingoManager.sndPlayer.playSound(91);
        }
    }

    /// <summary>
    /// showResultInterval writes only entry 1 here; onClickConfirm destroys every non-null entry to
    /// cut the counting sound.
    /// </summary>
    AudioSource[] moenyCntSnd = new AudioSource[2];

    public GameObject[] resultBoardCards;

    public void showResult(MPSC_BGIDX_RESULT_INFO pck)
    {
        isResultSndPlayed = false;
        confirmClicked = false;
        gainMoney = pck.n64GainMoney;
        resultPck = pck;
        // Started by name so that onClickConfirm can stop it with StopCoroutine of the same
        // string.
        StartCoroutine("showResultInterval", pck);
    }

    IEnumerator showResultInterval(MPSC_BGIDX_RESULT_INFO pck)
    {
        // Waits one frame at a time until the achievement popup has closed.
        isResultAniEnd = false;

        while(gameManager.isNowAchievePopShow) yield return 0;
        
        BingoManager.sndPlayer.playSound(88);

        resultPopUI.SetActive(true);

        for (int i = 0; i < bingoTxts.Length; i++)
        {
            rewardTxts[i].GetComponent<tk2dTextMesh>().text = string.Empty;
            bingoTxts[i].text = string.Empty;
        }

        totalRewardTxt.longValue = 0;
        totalRewardTxt.originalValue = 0;
        totalRewardTxt.GetComponent<tk2dTextMesh>().text = "0 $";

        N_Utils.setObjActiveInArr(resultBoardCards, -1);

        // Turns on one result card per selected board.
        for (int i = 0; i < getBoardCnt(); i++)
        {
            resultBoardCards[i].SetActive(true);
        }

        long tGainMoney = 0;

        // Each board with bingos tweens its payout over 2 seconds, adds it to the running total
        // and waits 2 seconds. A board without bingos shows a dash and waits 1 second. Two bingo
        // boards and one empty board take 2+1+2+0.5 = 5.5 seconds.
        for (int i = 0; i < getBoardCnt(); i++)
        {
            if (pck.bBingoCnt[i] > 0)
            {
                bingoTxts[i].text = pck.bBingoCnt[i] + " BINGO";

                rewardTxts[i].longValue = 0;
                rewardTxts[i].originalValue = 0;

                rewardTxts[i].setLabelLongTextTween(pck.n64PayMoney[i], 0f, 2);

                tGainMoney += pck.n64PayMoney[i];

                // The total shown here is the running sum of n64PayMoney, while onClickConfirm
                // sets it to n64GainMoney.
                totalRewardTxt.setLabelLongTextTween(tGainMoney, 0f, 2);

                moenyCntSnd[1] = BingoManager.sndPlayer.playSoundInTime(86, 2);
                
                yield return new WaitForSeconds(2.0f);
            }
            else
            {
                bingoTxts[i].text = "-";

                rewardTxts[i].longValue = 0;
                rewardTxts[i].originalValue = 0;

                if (i < getBoardCnt())
                {
                    yield return new WaitForSeconds(1.0f);
                }
            }

        }

        yield return new WaitForSeconds(0.5f);


        isResultAniEnd = true;
        playResultSnd();
    }

    /// <summary>
    /// The first confirm click finalises the display, and a second click forces the close.
    /// </summary>
    bool confirmClicked;
    public void onClickConfirm()
    {
        if (confirmClicked)
        {
            // A repeat click restarts the close with no wait, for example when the first click
            // arrived before the animation ended.
            StopCoroutine("confirmInterval");
            StartCoroutine("confirmInterval", 0);
            return;
        }

        confirmClicked = true;
               
        // Stops the animation, so the labels below jump straight to their final values.
        StopCoroutine("showResultInterval");

        BingoManager.sndPlayer.playSound(85);

        for (int i = 0; i < moenyCntSnd.Length; i++)
		{
		    if(moenyCntSnd[i] != null)
                Destroy(moenyCntSnd[i]);
		}

        for (int i = 0; i < getBoardCnt(); i++)
        {
            if (resultPck.bBingoCnt[i] > 0)
            {
                bingoTxts[i].text = resultPck.bBingoCnt[i] + " BINGO";
            }
            else
            {
                bingoTxts[i].text = "-";
            }
        }

        for (int i = 0; i < getBoardCnt(); i++)
        {
            rewardTxts[i].stopTween();
            rewardTxts[i].longValue = resultPck.n64PayMoney[i];
            rewardTxts[i].originalValue = resultPck.n64PayMoney[i];
        }

        totalRewardTxt.stopTween();
        totalRewardTxt.longValue = resultPck.n64GainMoney;
        totalRewardTxt.originalValue = resultPck.n64GainMoney;

        // After the stop above, isResultAniEnd stays false when the click came mid-animation. In
        // that case only a second click closes the popup.
        if (isResultAniEnd)
        {
            StartCoroutine("confirmInterval", 0);
        }
    }

    /// <summary>
    /// Steps run in order: sound, wait, hide, reset the packet index, add achievements, and show
    /// the coin effect when no big win is pending. It then clears isNextGameStart and pops the
    /// achievements.
    /// </summary>
    IEnumerator confirmInterval(float p_waitTime)
    {
        if (gainMoney < 0)
            yield break;

        playResultSnd();

        yield return new WaitForSeconds(p_waitTime);

        resultPopUI.SetActive(false);

        gameManager.resetPacketIndex();

        gameManager.addResultAchieve();

        if (N_AchieveManager.Instance.isHasBigWin() == false)
        {
            gameManager.showCointEffect(gainMoney);

            if (gainMoney > 0)
            {
                // Cleared before the 3.5 second wait, so a repeat call during that wait exits at
                // the guard.
                gainMoney = -1;
                yield return new WaitForSeconds(3.5f);
            }
        }

        gainMoney = -1;

        gameManager.isNextGameStart = false;

        gameManager.popResultAchieve();
    }

    public void setVipLock()
    {
        // Locks both the third and fourth cards below level 3, only the fourth below level 5, and
        // neither from level 5 up.
        if (GlobalData.g_bLevel < 3)
        {
            cardSelLockObjs[0].SetActive(true);
            cardSelLockObjs[1].SetActive(true);
        }
        else if (GlobalData.g_bLevel < 5)
        {
            cardSelLockObjs[0].SetActive(true);
            cardSelLockObjs[1].SetActive(false);
        }
        else
        {
            cardSelLockObjs[0].SetActive(false);
            cardSelLockObjs[1].SetActive(false);
        }

    }

    public void showVipPop(tk2dUIItem item)
    {
        // Shows the level required by dwBetLimit for the dim overlay that was tapped; names other
        // than dim1 to dim3 do nothing.
        if (item.transform.gameObject.name == "dim1")
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, gameManager.slotOptionInfo.dwBetLimit[1]), 1.0f, 1000);
        }
        else if (item.transform.gameObject.name == "dim2")
        {
            PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, gameManager.slotOptionInfo.dwBetLimit[2]), 1.0f, 1000);
        }
        else if (item.transform.gameObject.name == "dim3")
        {
           PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, gameManager.slotOptionInfo.dwBetLimit[3]), 1.0f, 1000);
        }
    }

	public void openVipPop(tk2dUIItem item)
	{
		showVipPop(item);
	}

    public void setJackpotTxt(long p_jackPotPrice)
    {
        // Returns early when there is no max bet, because the scaling below divides by it.
        if (getMaxBet() == 0)
            return;

        for (int i = 0; i < jackPotTxts.Length; i++)
        {
            // Scales by the current bet over the max bet and by a per-label percent. For example,
            // 1,000,000 × (250/1000) × (50/100) = 125,000; the float result is truncated by the
            // cast.
            long jackpot = (long)(p_jackPotPrice * ((float)getBetChip() / (float)getMaxBet()) * (bJackpotPercent[i] / 100f));

            // Tweens over 11 seconds only when the value rises from a positive previous value. A
            // first display, or a drop after a bet change, is set directly.
            if (jackPotTxts[i].originalValue <= jackpot && jackPotTxts[i].originalValue > 0)
            {
                jackPotTxts[i].setLabelLongTextTween(jackpot, 0f, 11f);
            }
            else
            {
                jackPotTxts[i].longValue = jackpot;
                jackPotTxts[i].originalValue = jackpot;
            }
        }
    }

    public byte[] bJackpotPercent;

    public N_UITKTextNumUpdater[] jackPotTxts;

    public tk2dTextMesh socialPointTxt;
    long _socialPoint;

    public long socialPoint
    {
        get
        {
            return _socialPoint;
        }

        set
        {
            // Setting the value also refreshes the on-screen label.
            _socialPoint = value;
            socialPointTxt.text = GameManager.Instance.ToStringMoney(_socialPoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
        }
    }

    public tk2dTextMesh socialBingoText;
    public tk2dClippedSprite bingoGage;

    /// <summary>
    /// The default target is 10. setSocialBingoCnt keeps the current target whenever p_target is 0
    /// or less.
    /// </summary>
    long socialTarget = 10;

    public void setSocialBingoCnt(long p_Cnt, long p_target = 0)
    {
        if(p_target > 0)        //타겟정보 변경시
            socialTarget = p_target;

        socialBingoText.text = p_Cnt + "/" + socialTarget;

        // Example: 4 of 10 gives a clip width of 0.4. The ratio is not clamped, so a count above
        // the target gives a width above 1.
        float fillRate = (float)p_Cnt / (float)socialTarget;

        bingoGage.ClipRect = new Rect(0, 0, fillRate , 1f);
    }

    public GameObject socialGuidePop;

    public void showSocialGuide()
    {
        socialGuidePop.SetActive(true);
    }

    public GameObject bingoGuideObj;

    public void showBingoGuide()
    {
        bingoGuideObj.SetActive(true);
        // The guide gets the current bet chip and the per-line reward multipliers, the same inputs
        // setBetReward uses.
        bingoGuideObj.GetComponent<BingoGuide>().setBetMoney(getBetChip(), betReward);
    }
}
