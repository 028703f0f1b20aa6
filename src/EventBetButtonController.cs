/*
 * Runs the betting controls of a card-table screen. Server events show or hide the action buttons
 * and pre-select toggles from bit flags, and they keep per-seat bet totals. Player clicks become
 * packets sent through NetworkManager. A toggle checked before the turn stores one bit in
 * _uiSpeedFlag, and EvtBettingBtn uses that bit when the turn arrives, either to send the action
 * at once or to open the bet or raise slider. The slider maps its position to money through
 * breakpoints that EvtBettingBtn rebuilds each turn in _arrlPot and _arrfAttach, so the slider and
 * quick-bet handlers depend on that call having run first. Every sent action hides the buttons,
 * stops the turn timer and unchecks all toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class EventBetButtonController : MonoBehaviour
{
    enum E_BetScrollType
    {
        E_BetScrollType_Normal,
        E_BetScrollType_Bet,
        E_BetScrollType_Pot,
    }

    public GameObject _objImBack;	// 스윗전 버튼

    public GameObject		_objFold;	// Fold 버튼
    public GameObject		_objCheck;	// Check 버튼
    public GameObject		_objCall;	// Call 버튼
    public GameObject		_objBet;	// Bet 버튼
    public GameObject		_objRaise;	// Raise 버튼
    public GameObject		_objConfirm;	// Confirm 버튼
    public GameObject		_objAllin;	// Allin 버튼
    public GameObject		_objSlider;	// 배팅 슬라이더

    public UISlider			_Slider;	// 슬라이더
    public UILabel			_txtSlider;	//슬라이더 스크롤 바 금액
    public UISprite			_sprSliderBetMoneyBG;

    public GameObject		_objChkFold;	// Enter reserve fold 버튼
    public GameObject		_objChkCheck;	// Enter reserve check 버튼
    public GameObject		_objChkFoldCheck;	//Enter reserve fold or check 버튼

    public GameObject		_objChkCall;	// Enter reserve call 버튼
    public GameObject		_objChkBet;		// Enter reserve bet 버튼
    public GameObject		_objChkRaise;	// Enter reserve raise 버튼
    public GameObject		_objAllinSprite;	// Slider All in 스프라이트

    public GameObject		_objPlus;	// 슬라이더 +버튼
    public GameObject		_objMinus;	// 슬라이더 -버튼

    public GameObject		_objShow;	// Show 버튼
    public GameObject		_objMuck;	// Muck 버튼
    /// <summary>
    /// Last flags from EvtShowMuck_SetFlag. OnMuckButton sends back only the bits under mask
    /// 1572864.
    /// </summary>
    private uint _uiShowMuckFlag;
    /// <summary>
    /// Set by EvtShowMuck_SetStageNo and sent back in the stage-end and show/muck packets.
    /// </summary>
    private uint _uiStageNo;

    /// <summary>
    /// Each quick-button array is indexed 0 to 2 throughout, so each needs at least three elements.
    /// </summary>
    public UIQuickBetButton[]	_qbtnBet;	// 쿼터 베팅 버튼
    public UIQuickBetButton[]	_qbtnPot;	// 팟 베팅 버튼

    /// <summary>
    /// Lowest amount for this turn's bet or raise. It is the slider's left end and the floor for
    /// the minus step.
    /// </summary>
    private long _lDefualtMoney;	//베팅 버튼
    /// <summary>
    /// Amount that Confirm sends. It excludes what the seat has already put in this round, which
    /// SetBetTextMoney adds only for display.
    /// </summary>
    private long _lBetMoney;	//현재 슬라이더 값 밈

    /// <summary>
    /// Action id from the latest EvtBettingBtn, sent back in select and timeout packets.
    /// </summary>
    private uint _uiActionID;
    /// <summary>
    /// Set to 32 by the Bet button or 128 by the Raise button, and sent by Confirm.
    /// </summary>
    private uint _uiButtonFlag;
    /// <summary>
    /// Toggle set shown last time; when a new set differs, EvtSpeedBtn_ActiveFlag unchecks the
    /// amount-dependent toggles.
    /// </summary>
    private uint _uiShowSpeedBtn;
    /// <summary>
    /// Pre-selected action bit: 1 fold, 2 check, 8 fold-or-check, 64 call, 4 bet, 128 raise. These
    /// are the same values as the server's button flags.
    /// </summary>
    private uint _uiSpeedFlag;
    private long _lMaxBetMoney;	//마티 베팅머니중 가장 큰 값
    /// <summary>
    /// Snapshot of _lMaxBetMoney taken when a non-fold toggle is checked. It lets later code see
    /// whether the highest bet has moved since then.
    /// </summary>
    private long _lCurSpeedMoney;	// 현재 체크 콜 버튼에 정해진 값
    /// <summary>
    /// Current turn's options: dwBtnFlags bits plus the amounts n64Bet, n64Raise, n64MaxRaise and
    /// the three pot values.
    /// </summary>
    private HGS_HO_SELECT _rSelect;
    /// <summary>
    /// Whether the all-in sprite is shown, so UpdateAllinState tweens only when this changes.
    /// </summary>
    private bool _isAllinBet;
    /// <summary>
    /// True between slider press and release. It enables snapping to breakpoints and rounding to
    /// the big blind.
    /// </summary>
    private bool _isSliderClick;
    /// <summary>
    /// Set when a quick or step button sets both the money and the slider position. The next
    /// value-change event then keeps that money instead of recomputing it from the position.
    /// </summary>
    private bool _isManualClick;
    /// <summary>
    /// Seat from the latest EvtBettingBtn, used to index _listBetMoney in the slider money math.
    /// </summary>
    private sbyte _cSeat = -1;

    /// <summary>
    /// Count of pot amounts packed at the front of _arrlPot; index _iAttachCnt holds the max raise.
    /// </summary>
    private int _iAttachCnt;	// 어태치번호
    /// <summary>
    /// Money breakpoints: up to three pot amounts from low to high, then n64MaxRaise. That makes
    /// four slots.
    /// </summary>
    private long[] _arrlPot= new long[4]; // 어태치 금액 배열

    /// <summary>
    /// Slider positions paired index by index with _arrlPot, rebuilt in EvtBettingBtn.
    /// </summary>
    private float[]	_arrfAttach = new float[]{0,0,0,1}; // 베팅비율
    /// <summary>
    /// Fixed slider positions that OnSliderPot uses, chosen by button index rather than by packed
    /// index.
    /// </summary>
    private float[] _arrPotAttach = new float[]{0.25f, 0.5f, 0.75f,1};

    /// <summary>
    /// Chips each seat has committed this round, indexed by seat number.
    /// </summary>
    private List<long> _listBetMoney = new List<long>();

    				/// <summary>
    				/// True if any bit of _f is set in _b, so a multi-bit mask such as 320 matches
    				/// either bit.
    				/// </summary>
    				bool BITCOMPARE( uint _b, uint _f) { return ( ((_b) & (_f))==0 ? false : true ); }

    void Awake()
    {
        // Replaces any inspector value with the slider on _objSlider, which must carry a UISlider.
        _Slider = _objSlider.GetComponent<UISlider>();
    }

    void Start()
    {
        // Nine zeroed seats must exist before EvtBetData_AddBet or EvtBetData_Clear index the
        // list.
        for (int i = 0; i < 9; i++)
        {
            _listBetMoney.Add(0);
        }

        StartCoroutine("TestCode");
    }

    IEnumerator TestCode()
    {
        yield return new WaitForSeconds(2);
    }

    void Update()
    {
    }

    /// <summary>
    /// Called by SendBetPacket after every action, and also usable on its own to end the turn's
    /// controls.
    /// </summary>
    public void EvtBettingBtnClear()
    {
        // Stopping by name matches the string form of StartCoroutine in EvtBet_SetTurn, so the
        // pending timeout packet is not sent after the turn ends.
        StopCoroutine("TurnTimeOut");

        _objFold.SetActive(false);
        _objCheck.SetActive(false);
        _objCall.SetActive(false);
        _objBet.SetActive(false);
        _objRaise.SetActive(false);
        _objConfirm.SetActive(false);
        _objAllin.SetActive(false);
        _objSlider.SetActive(false);
        ShowSliderButton(false);
    }

    public void EvtSitoutCheck_SetSitout(uint dwState)
    {
        Debug.Log("EvtSitoutCheck_SetSitout dwState:" + dwState);
        bool bIsImBack = (dwState & 4) > 0 ? true : false;
        _objImBack.SetActive(bIsImBack);

        if(bIsImBack)
        {
            _objShow.SetActive(false);
            _objMuck.SetActive(false);
        }
    }

    public void EvtWaitBB_ShowButton(bool isShow)
    {
    }

    public void EvtWaitBB_Check(bool isCheck)
    {
        Debug.Log("EvtWaitBB_Check " + isCheck);
    }

    /// <summary>
    /// Waits bTime seconds (0 to 255). If EvtBettingBtnClear has not stopped it by then,
    /// SendJaribium reports the timeout with the current action id.
    /// </summary>
    public void EvtBet_SetTurn(byte bTime)
    {
        StartCoroutine("TurnTimeOut", bTime);
    }

    IEnumerator TurnTimeOut(byte bTime)
    {
        yield return new WaitForSeconds((float)bTime);

        Debug.Log("TurnTimeOut MaxBetMoney:" + _lMaxBetMoney + " MyBetMoney:" + _listBetMoney[GlobalData.g_bMySeat]);
        SendJaribium();
    }

    //		본인 턴 속도조절 버튼 처리
    private bool CheckSpeedBtnProcess()
    {
        // Returns true only when a checked toggle matched this turn's options and a packet went
        // out, so EvtBettingBtn skips building the buttons.
        bool bRlt = false;

        if (_uiSpeedFlag > 0)
        {
            Debug.Log("MyTurn SpeedFlag:" + _uiSpeedFlag + " _lCurSpeedMoney:" + _lCurSpeedMoney +  " _rSelect.dwBtnFlags" + _rSelect.dwBtnFlags);

            long lMoney = 0;
            uint dwBtnFlags = 0;

            //    체크버튼이 가능한가
            if (BITCOMPARE(16, _rSelect.dwBtnFlags) && (BITCOMPARE(2, _uiSpeedFlag) || BITCOMPARE(8, _uiSpeedFlag)))
            {
                // Check wins over fold: with toggle 8 and check offered, the player checks. The
                // fold branch runs only when check is not offered.
                dwBtnFlags = 16;
                lMoney = 0;
            }
            //  폴드 버튼이 가능한가
            else if (BITCOMPARE(1024, _rSelect.dwBtnFlags))
            {
                // Fold fires for the plain fold toggle (1) or for fold-or-check (8) when check is
                // unavailable.
                if (BITCOMPARE(1, _uiSpeedFlag) || BITCOMPARE(8, _uiSpeedFlag))
                {
                    dwBtnFlags = 1024;
                    lMoney = 0;
                }
            }
            
            // 320 is 64 | 256, the two call flags. The call toggle fires only if the highest bet
            // has not risen past the one remembered when the toggle was set. Example: toggled at
            // 200, and a raise makes the highest bet 400, so the turn is shown normally instead.
            // When it fires it overrides any check or fold chosen above.
            if (BITCOMPARE((320), _rSelect.dwBtnFlags) && BITCOMPARE(64, _uiSpeedFlag))
            {
                Debug.Log("----------CALL--------SpeedMoney:" + _lCurSpeedMoney + " n64Bet:" + _rSelect.n64Bet);
                // Equal counts as unchanged: toggled at 200 with the highest bet still 200, the
                // call goes out for n64Bet.
                if (_lCurSpeedMoney >= _lMaxBetMoney)
                {
                    dwBtnFlags = ((320) & _rSelect.dwBtnFlags);
                    lMoney = _rSelect.n64Bet;
                }
            }

            // Bet (4) and raise (128) toggles produce nothing here.
            // CheckSpeedBtnProcessBetAndRaise handles them after the buttons and breakpoints
            // exist.
            if (dwBtnFlags > 0)
            {
                SendBetPacket(dwBtnFlags, lMoney);
                bRlt = true;
            }
        }

        return bRlt;
    }

    // 본인턴이 될 시 어태치가 중복되어있는 버튼을 처리한다.
    public void CheckSpeedBtnProcessBetAndRaise()
    {
        // 640 is 128 | 512. The raise toggle opens the raise slider rather than sending, so the
        // player still chooses the amount.
        if (BITCOMPARE((640), _rSelect.dwBtnFlags))
        {
            if (BITCOMPARE(128, _uiSpeedFlag))
            {
                OnRaiseButton(null);
            }
        }

        if (BITCOMPARE(32, _rSelect.dwBtnFlags))
        {
            if (BITCOMPARE(4, _uiSpeedFlag))
            {
                OnBetButton(null);
            }
        }

        // Clearing here means an unused pre-selection does not carry into the next turn.
        _uiSpeedFlag = 0;
    }

    /// <summary>
    /// Entry point for the player's turn. It stores the options and action id, lets a pre-selection
    /// act first, then shows the allowed buttons and rebuilds the slider breakpoints.
    /// </summary>
    public void EvtBettingBtn(sbyte cSeat, long n64Account, HGS_HO_SELECT rSelect, uint dwTableActionID)
    {
        // Only hides the toggles; _uiSpeedFlag keeps the chosen bit for CheckSpeedBtnProcess.
        EvtToggleBtnClear();
        _rSelect = rSelect;
        _uiActionID = dwTableActionID;

        _cSeat = cSeat;

        // An automatic action returns before the buttons are shown or the breakpoints rebuilt.
        if (CheckSpeedBtnProcess())
        {
            return;
        }

        if (BITCOMPARE(1024, _rSelect.dwBtnFlags))
        {
            _objFold.SetActive(true);
        }

        if (BITCOMPARE(16, _rSelect.dwBtnFlags))
        {
            _objCheck.SetActive(true);
        }

        // Flags 64 and 256 both show the same Call button; OnCallButton decides which flag to
        // send.
        if (BITCOMPARE(64, _rSelect.dwBtnFlags))
        {
            _objCall.SetActive(true);
        }

        if (BITCOMPARE(128, _rSelect.dwBtnFlags))
        {
            _objRaise.SetActive(true);
        }

        if (BITCOMPARE(32, _rSelect.dwBtnFlags))
        {
            _objBet.SetActive(true);
        }

        if (BITCOMPARE(512, _rSelect.dwBtnFlags))
        {
            _objAllin.SetActive(true);
        }

        if (BITCOMPARE(256, _rSelect.dwBtnFlags))
        {
            _objCall.SetActive(true);
        }

        // Zeroes the three pot slots before refilling. Their positions are temporarily 1 until the
        // loop below sets them.
        _iAttachCnt = 0;
        for (int i = 0; i < 3; i++)
        {
            _arrfAttach[i] = 1;
            _arrlPot[i] = 0;
        }

        // The first flag group wins if any of its bits is set. Both groups pack low, middle, high
        // in that order. Example: only low and high offered gives _arrlPot = {low, high, …} and
        // _iAttachCnt = 2.
        if (BITCOMPARE(16384, rSelect.dwBtnFlags) || BITCOMPARE(8192, rSelect.dwBtnFlags) || BITCOMPARE(4096, rSelect.dwBtnFlags))
        {
            if(BITCOMPARE(16384, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
            if(BITCOMPARE(8192, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
            if(BITCOMPARE(4096, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
        }
        else if (BITCOMPARE(32768,rSelect.dwBtnFlags) || BITCOMPARE(65536, rSelect.dwBtnFlags) || BITCOMPARE(131072, rSelect.dwBtnFlags))
        {
            if (BITCOMPARE(131072, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
            if (BITCOMPARE(65536, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
            if (BITCOMPARE(32768, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
        }

        // Largest pot amount, used below to pick the position set.
        long lMaxMoney = 0;
        for (int i = 0; i < 3; i++)
        {
            if (_arrlPot[i] > lMaxMoney)
            {
                lMaxMoney = _arrlPot[i];
            }
        }
        

        // Max raise goes right after the packed amounts: index 2 when two were packed, index 0
        // when none were.
        _arrlPot[_iAttachCnt] = _rSelect.n64MaxRaise;
        _arrfAttach[_iAttachCnt] = 1;		// 올인

        _lDefualtMoney = 0;

        // When raise (128) or all-in (512) is offered the minimum is n64Raise, otherwise n64Bet.
        if (BITCOMPARE(512, _rSelect.dwBtnFlags) || BITCOMPARE(128, _rSelect.dwBtnFlags))
        {
            _lDefualtMoney = _rSelect.n64Raise;
        }
        else
        {
            _lDefualtMoney = _rSelect.n64Bet;
        }

        _lBetMoney = _lDefualtMoney;

        float[] arrfAttach;

        // Large pots relative to the max raise get 0.25/0.5/0.75; otherwise 0.15/0.3/0.5 is used,
        // leaving more travel above the pots. Example: pot 100 and max raise 500 give 1000 > 500,
        // so the wider set applies.
        if (lMaxMoney * 10 > _rSelect.n64MaxRaise)
        {
            arrfAttach = new float[] { 0.25f, 0.5f, 0.75f };
        }
        else
        {
            arrfAttach = new float[] { 0.15f, 0.3f, 0.5f };
        }

        // Fills from the top so the highest amount gets the largest position. With two amounts,
        // index 1 gets arrfAttach[2] and index 0 gets arrfAttach[1]. A zero amount gets 0 and
        // consumes no position.
        int iAttachCnt = 2;
        for (int i = _iAttachCnt - 1; i >= 0; i--)
        {
            if (_arrlPot[i] > 0)
            {
                _arrfAttach[i] = arrfAttach[iAttachCnt--];
            }
            else
            {
                _arrfAttach[i] = 0;
            }
            Debug.Log("EvtBettingBtn Cnt:" + i + " _arrlPot:" + _arrlPot[i] + " _arrfAve:" + _arrfAttach[i]);
        }

        // Position 0 stands for _lDefualtMoney; the label shows that amount plus what the seat has
        // already committed.
        _Slider.value = 0;
        SetBetTextMoney(_lDefualtMoney);

        // Must run after _rSelect and the breakpoints are set, because OnBetButton and
        // OnRaiseButton read them.
        CheckSpeedBtnProcessBetAndRaise();
    }

    public void CheckButtons()
    {
    }

    public void EvtBetScroll()
    {
    }

    /// <summary>
    /// Adds to the seat's round total and raises the highest total if passed. cSeat must be below
    /// 9.
    /// </summary>
    public void EvtBetData_AddBet(byte cSeat, long n64Bet)
    {
        _listBetMoney[cSeat] += n64Bet;

        if (_listBetMoney[cSeat] > _lMaxBetMoney)
        {
            _lMaxBetMoney = _listBetMoney[cSeat];
        }
    }

    /// <summary>
    /// Also zeroes _lCurSpeedMoney, so it matches the cleared maximum and the next
    /// EvtSpeedBtn_ActiveFlag sees no change from this.
    /// </summary>
    public void EvtBetData_Clear()
    {
        _lMaxBetMoney = 0;
        _lCurSpeedMoney = 0;

        for (int i = 0; i < 9; i++)
        {
            _listBetMoney[i] = 0;
        }
    }

    /// <summary>
    /// Shows the pre-select toggles allowed by uSpeedBtn, whose bits match the _uiSpeedFlag values.
    /// </summary>
    public void EvtSpeedBtn_ActiveFlag(uint uSpeedBtn)
    {
        Debug.Log("Active SpeedBtn Flag:" + uSpeedBtn);


        if(_objImBack.activeSelf)
        {
            EvtToggleBtnClear();
            return;
        }

        // When the offered set changes or the highest bet moved since the toggle was checked, the
        // check, call and bet toggles are unchecked. Example: call checked at 200, then a raise to
        // 400, and call is cleared. Fold, fold-or-check and raise keep their state.
        if (_uiShowSpeedBtn != uSpeedBtn || _lCurSpeedMoney != _lMaxBetMoney)
        {
            EvtSpeedBtn_Update();
        }
        _uiShowSpeedBtn = uSpeedBtn;
        EvtToggleBtnClear();
        

        // Fold-or-check (8) takes the place of plain fold; the fold toggle appears only without
        // it.
        if (BITCOMPARE(8, uSpeedBtn))
        {
            _objChkFoldCheck.SetActive(true);
        }
        else
        {
            if (BITCOMPARE(1, uSpeedBtn))
            {
                _objChkFold.SetActive(true);

                // If fold-or-check had been chosen and only plain fold is now offered, the fold
                // toggle appears already checked.
                if (_uiSpeedFlag == 8)
                {
                    UIToggle toggle = _objChkFold.GetComponent<UIToggle>();
                    toggle.value = true;
                }
            }
        }

        if (BITCOMPARE(2, uSpeedBtn))
        {
            _objChkCheck.SetActive(true);
        }

        long lCurMaxMoney = _lMaxBetMoney - _listBetMoney[GlobalData.g_bMySeat];

        if (BITCOMPARE(64, uSpeedBtn))
        {
            _objChkCall.SetActive(true);
        }

        if (BITCOMPARE(4, uSpeedBtn))
        {
            _objChkBet.SetActive(true);
        }

        if (BITCOMPARE(128, uSpeedBtn))
        {
            _objChkRaise.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the toggles without changing their checked state or _uiSpeedFlag.
    /// </summary>
    public void EvtToggleBtnClear()
    {
        _objChkFold.SetActive(false);
        _objChkCheck.SetActive(false);
        _objChkFoldCheck.SetActive(false);
        _objChkCall.SetActive(false);
        _objChkBet.SetActive(false);
        _objChkRaise.SetActive(false);
    }

    /// <summary>
    /// Passing null matches no toggle, so all three amount-dependent toggles are unchecked.
    /// </summary>
    private void EvtSpeedBtn_Update()
    {
        GameObject objNull = null;
        UnCheck_Process(objNull, _objChkCheck);
        UnCheck_Process(objNull, _objChkCall);
        UnCheck_Process(objNull, _objChkBet);
    }

    /// <summary>
    /// Unchecks every toggle except obj; null unchecks all six.
    /// </summary>
    public void EvtSpeedBtn_UnCheckExcept(GameObject obj)
    {
        UnCheck_Process(obj, _objChkFold);
        UnCheck_Process(obj, _objChkCheck);
        UnCheck_Process(obj, _objChkFoldCheck);
        UnCheck_Process(obj, _objChkCall);
        UnCheck_Process(obj, _objChkBet);
        UnCheck_Process(obj, _objChkRaise);
    }

    /// <summary>
    /// Compares references; obj2 must carry a UIToggle.
    /// </summary>
    private void UnCheck_Process(GameObject obj1, GameObject obj2)
    {
        if (obj1 != obj2)
        {
            UIToggle toggle = obj2.GetComponent<UIToggle>();
            toggle.value = false;
        }
    }

    /// <summary>
    /// Each toggle handler passes its own object to OnChangeToggle.
    /// </summary>
    public void OnToggleFold()
    {
        OnChangeToggle(_objChkFold);
    }

    public void OnToggleCheck()
    {
        OnChangeToggle(_objChkCheck);
    }

    public void OnToggleCheckFold()
    {
        OnChangeToggle(_objChkFoldCheck);
    }

    public void OnToggleCall()
    {
        OnChangeToggle(_objChkCall);
    }

    public void OnToggleBet()
    {
        OnChangeToggle(_objChkBet);
    }

    public void OnToggleRaise()
    {
        OnChangeToggle(_objChkRaise);
    }

    /// <summary>
    /// Checking a toggle makes it the only selection: the others are unchecked, the flag is
    /// replaced by its bit and, except for fold, the current highest bet is remembered. Unchecking
    /// clears only that bit. The mapping depends on the GameObject names; a renamed toggle leaves
    /// the flag at 0 when checked.
    /// </summary>
    private void OnChangeToggle(GameObject obj)
    {
        UIToggle toggle = obj.GetComponent<UIToggle>();
        bool isCheck = toggle.value;

        if (isCheck)
        {
            _uiSpeedFlag = 0;
            EvtSpeedBtn_UnCheckExcept(obj);
            Debug.Log("OnChangeToggle _lMaxBetMoney:" + _lMaxBetMoney);
            switch (obj.name)
            {
                case "Chk_Fold":
                    _uiSpeedFlag = 1;
                    break;
                case "Chk_Check":
                    _uiSpeedFlag = 2;
                    _lCurSpeedMoney = _lMaxBetMoney;
                    break;
                case "Chk_FoldCheck":
                    _uiSpeedFlag = 8;
                    _lCurSpeedMoney = _lMaxBetMoney;
                    break;
                case "Chk_Call":
                    _uiSpeedFlag = 64;
                    _lCurSpeedMoney = _lMaxBetMoney;
                    break;
                case "Chk_Bet":
                    _uiSpeedFlag = 4;
                    _lCurSpeedMoney = _lMaxBetMoney;
                    break;
                case "Chk_Raise":
                    _uiSpeedFlag = 128;
                    _lCurSpeedMoney = _lMaxBetMoney;
                    break;
            }
        }
        else
        {
            switch (obj.name)
            {
                case "Chk_Fold":
                    _uiSpeedFlag &= ~((uint)1);
                    break;
                case "Chk_Check":
                    _uiSpeedFlag &= ~((uint)2);
                    break;
                case "Chk_FoldCheck":
                    _uiSpeedFlag &= ~((uint)8);
                    break;
                case "Chk_Call":
                    _uiSpeedFlag &= ~((uint)64);
                    break;
                case "Chk_Bet":
                    _uiSpeedFlag &= ~((uint)4);
                    break;
                case "Chk_Raise":
                    _uiSpeedFlag &= ~((uint)128);
                    break;
            }
        }
    }

    //	Fold	버튼
    public void OnFoldButton(GameObject go)
    {
        SendBetPacket(1024, 0);
        AudioManager.Instance.SetSound(3);
    }

    //	Check 버튼
    public void OnCheckButton(GameObject go)
    {
        SendBetPacket(16, 0);
    }

    //	Call	버튼
    public void OnCallButton(GameObject go)
    {
        // Sends 256 when the server offered it, otherwise 64, both with n64Bet as the amount.
        if (BITCOMPARE(256, _rSelect.dwBtnFlags))
        {
            SendBetPacket(256, _rSelect.n64Bet);
        }
        else
        {
            SendBetPacket(64, _rSelect.n64Bet);
        }
    }

    //	Bet	버튼
    public void OnBetButton(GameObject go)
    {
        // Does not send yet: it records flag 32 for Confirm, swaps the button for Confirm and
        // opens the slider at the minimum amount.
        _uiButtonFlag = 32;

        _objBet.SetActive(false);
        _objConfirm.SetActive(true);
        _objSlider.SetActive(true);
        ShowSliderButton(true);

        SetBetTextMoney(_lDefualtMoney);
    }

    //	Raise	버튼
    public void OnRaiseButton(GameObject go)
    {
        // Same flow as Bet, recording 128 for Confirm.
        _uiButtonFlag = 128;

        _objRaise.SetActive(false);
        _objConfirm.SetActive(true);
        _objSlider.SetActive(true);
        ShowSliderButton(true);

        SetBetTextMoney(_lDefualtMoney);
    }

    /// <summary>
    /// Shows the quick buttons of whichever group is flagged this turn. Each flagged button gets
    /// the next packed amount from _arrlPot, in the order EvtBettingBtn packed them. Hiding turns
    /// off both groups and the all-in sprite.
    /// </summary>
    public void ShowSliderButton(bool isShow)
    {
        if (isShow)
        {
            Debug.Log("ShowSliderButton _rSelect.dwBtnFlags " + _rSelect.dwBtnFlags);
            if (BITCOMPARE(16384, _rSelect.dwBtnFlags) || BITCOMPARE(8192, _rSelect.dwBtnFlags) || BITCOMPARE(4096, _rSelect.dwBtnFlags))
            {
                _qbtnPot[0].SetActive(true);
                _qbtnPot[1].SetActive(true);
                _qbtnPot[2].SetActive(true);

                int iCnt = 0;

                if (BITCOMPARE(16384, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[0].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    // An unflagged pot button is disabled and hidden; an unflagged bet button
                    // below is only disabled and stays visible.
                    _qbtnPot[0].Disable(true);
                    _qbtnPot[0].gameObject.SetActive(false);
                }

                if (BITCOMPARE(8192, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[1].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    _qbtnPot[1].Disable(true);
                    _qbtnPot[1].gameObject.SetActive(false);
                }

                if (BITCOMPARE(4096, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[2].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    _qbtnPot[2].Disable(true);
                    _qbtnPot[2].gameObject.SetActive(false);
                }
            }
            else if (BITCOMPARE(32768, _rSelect.dwBtnFlags) || BITCOMPARE(65536, _rSelect.dwBtnFlags) || BITCOMPARE(131072, _rSelect.dwBtnFlags))
            {
                _qbtnBet[0].SetActive(true);
                _qbtnBet[1].SetActive(true);
                _qbtnBet[2].SetActive(true);

                int iCnt = 0;

                if (BITCOMPARE(131072, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[0].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    _qbtnBet[0].Disable(true);
                }

                if (BITCOMPARE(65536, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[1].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    _qbtnBet[1].Disable(true);
                }

                if (BITCOMPARE(32768, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[2].lMoney = _arrlPot[iCnt++];
                }
                else
                {
                    _qbtnBet[2].Disable(true);
                }
            }
        }
        else
        {
            // Hides all three buttons of both groups whichever group was used.
            for (int i = 0; i < 3; i++)
            {
                _qbtnBet[i].SetActive(false);
                _qbtnPot[i].SetActive(false);
            }

            _objAllinSprite.SetActive(false);
        }
    }
    /// <summary>
    /// Acknowledges the stage end with the stored stage number. HWord is HPD_PLAY in either game
    /// mode.
    /// </summary>
    public void sendStageEndRes()
    {
        MPCS_STAGE_END_RES mpStageEnd = new MPCS_STAGE_END_RES();

        mpStageEnd.HWord = FPPacket.HPD_PLAY;
        mpStageEnd.LWord = FPPacket.MPCS_STAGE_END_RES_TAG;
        mpStageEnd.dwStageNo = _uiStageNo;

        NetworkManager.SendPacketToGame(mpStageEnd);
    }

    /// <summary>
    /// Sends the flag chosen by Bet or Raise with _lBetMoney, the added amount rather than the seat
    /// total.
    /// </summary>
    public void OnConfirmButton(GameObject go)
    {
        SendBetPacket(_uiButtonFlag, _lBetMoney);
    }

    public void OnAllinButton(GameObject go)
    {
        // Does nothing unless all-in was offered; the amount is n64MaxRaise.
        if (BITCOMPARE(512, _rSelect.dwBtnFlags))
        {
            SendBetPacket(512, _rSelect.n64MaxRaise);
        }
    }


    public void EvtShowMuck_SetStageNo(uint uiStageNo)
    {
        _uiStageNo = uiStageNo;
    }

    public void EvtShowMuck_SetFlag(uint uiFlag)
    {
        _uiShowMuckFlag = uiFlag;

        if (!_objImBack.activeSelf)
        {
            //    Show버튼
            if ((uiFlag & 262144) > 0)
            {
                _objShow.SetActive(true);
            }
            else
            {
                _objShow.SetActive(false);
            }

            //    Muck버튼
            if ((uiFlag & 1572864) > 0)
            {
                _objMuck.SetActive(true);
            }
            else
            {
                _objMuck.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Show sends the fixed bit 262144 for the stored stage. HWord follows quick mode. Both buttons
    /// are hidden afterwards so the choice goes out once.
    /// </summary>
    public void OnShowButton(GameObject go)
    {
        MPCS_HO_SHOW_RES mpShowRes = new MPCS_HO_SHOW_RES();

		if( QHGameScene.isQuickHoldem ){
			mpShowRes.HWord = FPPacketHO.HPD_QHO;
		}else{
			mpShowRes.HWord = FPPacketHO.HPD_HO;
		}
        mpShowRes.LWord = FPPacketHO.MPCS_HO_SHOW_RES_TAG;
        mpShowRes.dwStageNo = _uiStageNo;
        mpShowRes.dwBtnFlags = 262144;
        
        NetworkManager.SendPacketToGame(mpShowRes);


        _objShow.SetActive(false);
        _objMuck.SetActive(false);
    }

    /// <summary>
    /// Sends back only the muck bits the server offered.
    /// </summary>
    public void OnMuckButton(GameObject go)
    {
        MPCS_HO_SHOW_RES mpShowRes = new MPCS_HO_SHOW_RES();

		if( QHGameScene.isQuickHoldem ){
			mpShowRes.HWord = FPPacketHO.HPD_QHO;
		}else{
			mpShowRes.HWord = FPPacketHO.HPD_HO;
		}
        mpShowRes.LWord = FPPacketHO.MPCS_HO_SHOW_RES_TAG;
        mpShowRes.dwStageNo = _uiStageNo;
        mpShowRes.dwBtnFlags = (_uiShowMuckFlag & 1572864);

        NetworkManager.SendPacketToGame(mpShowRes);
        _objShow.SetActive(false);
        _objMuck.SetActive(false);
    }

    public void OnImBackButton(GameObject go)
    {
        Debug.Log("OnImBack");
        MPBT_HO_CHECKOPTION_INFO mpSitoutCheckOption = new MPBT_HO_CHECKOPTION_INFO();

		if( QHGameScene.isQuickHoldem ){
			mpSitoutCheckOption.HWord = FPPacketHO.HPD_QHO;
		}else{
			mpSitoutCheckOption.HWord = FPPacketHO.HPD_HO;
		}
        mpSitoutCheckOption.LWord = FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG;
        mpSitoutCheckOption.bType = 2;
        mpSitoutCheckOption.bCheck = 0;

        NetworkManager.SendPacketToGame(mpSitoutCheckOption);
    }

    // 칩충전 패킷 전송
    public void OnAddonButton()
    {
        MPCS_MoreChipsInfoReq mpMoreChips = new MPCS_MoreChipsInfoReq();

        mpMoreChips.bMode = 1;		// 0: 바이, 1: 애드온

        NetworkManager.SendPacketToGame(mpMoreChips);
    }

    /// <summary>
    /// Finds the clicked button by name btnBet1 to btnBet3, counting only enabled buttons so iCnt
    /// indexes the packed _arrlPot. Example: with btnBet1 disabled, btnBet2 maps to _arrlPot[0].
    /// </summary>
    public void OnSliderBet(GameObject go)
    {
        _isManualClick = true;

        int iCnt = 0;

        for (int i = 0; i < 3; i++)
        {
            string strBtnName = "btnBet" + (i + 1);

            if (!_qbtnBet[i].isDisable)
            {
                if (go.name.Equals(strBtnName))
                {
                    // Money is set before the slider, and _isManualClick makes the value-change
                    // handler keep it.
                    _lBetMoney = _arrlPot[iCnt];
                    _Slider.value = _arrfAttach[iCnt];
                    break;
                }
                iCnt++;
            }
        }
    }

    /// <summary>
    /// Updates the quick buttons and all-in sprite directly with the max raise.
    /// </summary>
    public void OnSliderAllIn()
    {
        _Slider.value = 1;
        _lBetMoney = _rSelect.n64MaxRaise;
        UpdateSliderButton();
        UpdateAllinState(true);
    }

    /// <summary>
    /// Counts enabled buttons like OnSliderBet, but takes the position from _arrPotAttach by button
    /// index.
    /// </summary>
    public void OnSliderPot(GameObject go)
    {
        _isManualClick = true;

        int iCnt = 0;

        for (int i = 0; i < 3; i++)
        {
            string strBtnName = "btnPot" + (i + 1);
            if (!_qbtnPot[i].isDisable)
            {
                if (go.name.Equals(strBtnName))
                {
                    _lBetMoney = _arrlPot[iCnt];
                    // The position may differ from the breakpoint the money came from;
                    // _isManualClick keeps the money.
                    _Slider.value = _arrPotAttach[i];
                    break;
                }
                iCnt++;
            }
        }
    }

    /// <summary>
    /// Steps by the table's big blind, keeping the seat total (committed plus this bet) on a
    /// multiple of it.
    /// </summary>
    public void OnSliderStep(GameObject go)
    {
        long lBB = DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind;

        if (go.name.Equals("btnPlus"))
        {
            // Example: BB 100, committed 50, bet 200 gives 300; (300+50)%100 = 50, so the bet
            // becomes 250 for a total of 300, capped at the max raise.
            long lMoney = _lBetMoney + lBB;

            long lChange = (lMoney + _listBetMoney[_cSeat]) % lBB;
            lMoney -= lChange;

            if (lMoney > _rSelect.n64MaxRaise)
            {
                lMoney = _rSelect.n64MaxRaise;
            }
            _lBetMoney = lMoney;

            _isManualClick = true;
            _Slider.value = GetSliderPer(lMoney);
        }
        else if (go.name.Equals("btnMinus"))
        {
            // Example: bet 250, committed 50, BB 100 gives 200, already aligned, so the bet
            // becomes 150 for a total of 200. It never goes below the minimum.
            long lMoney = _lBetMoney + _listBetMoney[_cSeat] - lBB;
            long lChange = lMoney % lBB;
            lMoney -= lChange;

            lMoney -= _listBetMoney[_cSeat];
            if (lMoney < _lDefualtMoney)
            {
                lMoney = _lDefualtMoney;
            }
            _lBetMoney = lMoney;
            _isManualClick = true;
            _Slider.value = GetSliderPer(lMoney);
        }
    }

    /// <summary>
    /// Inverse of the slider mapping: it picks the last breakpoint at or below lMoney and
    /// interpolates linearly to the next one. Below the first breakpoint the range runs from
    /// _lDefualtMoney at 0.
    /// </summary>
    public float GetSliderPer(long lMoney)
    {
        float fp = 0;

        long lCurMin = _lDefualtMoney;
        long lCurMax = _arrlPot[0];

        float fCurAttachMin = 0;
        float fCurAttachMax = _arrfAttach[0];

        // Example: minimum 100, _arrlPot {400, 5000}, positions {0.5, 1}. 250 gives 0.5 of the way
        // from 0 to 0.5, so 0.25; 2700 gives 0.75.
        for (int i = 0; i < _iAttachCnt; i++)
        {
            if (_arrlPot[i] <= lMoney)
            {
                lCurMin = _arrlPot[i];
                lCurMax = _arrlPot[i + 1];

                fCurAttachMin = _arrfAttach[i];
                fCurAttachMax = _arrfAttach[i + 1];
            }
        }

        float fPrecent = (float)(lMoney - lCurMin) / (float)(lCurMax - lCurMin);

        fp = fCurAttachMin + (fPrecent * (fCurAttachMax - fCurAttachMin));

        Debug.Log("GetSliderPer lCurMax:" + lCurMax + " lCurMin:" + lCurMin + "fCurAttachMax" + fCurAttachMax + " fCurAttachMin:" + fCurAttachMin + " fp:" + fPrecent + " fPer:" + fp);
        Debug.Log("GetSliderPer Money :" + lMoney + " Per:" + fp);
        return fp;
    }

    /// <summary>
    /// Every action goes through here with the current action id. Afterwards all buttons are
    /// cleared, the turn timer stopped and every toggle unchecked.
    /// </summary>
    private void SendBetPacket(uint iBtnFlag, long lBetMoney)
    {
        MPCS_HO_SELECT_RES mpSelectRes = new MPCS_HO_SELECT_RES();

		if( QHGameScene.isQuickHoldem ){
			mpSelectRes.HWord = FPPacketHO.HPD_QHO;
		}else{
			mpSelectRes.HWord = FPPacketHO.HPD_HO;
		}
        mpSelectRes.LWord = FPPacketHO.MPCS_HO_SELECT_RES_TAG;
        mpSelectRes.dwBtnFlags = iBtnFlag;
        mpSelectRes.n64Bet = lBetMoney;
        mpSelectRes.dwTableActionID = _uiActionID;

        NetworkManager.SendPacketToGame(mpSelectRes);

        EvtBettingBtnClear();
        EvtSpeedBtn_UnCheckExcept(null);
    }

    /// <summary>
    /// Reports that the turn expired, with the current action id; called from TurnTimeOut.
    /// </summary>
    private void SendJaribium()
    {
        MPCS_TIMEOUT_INFO stInfo = new MPCS_TIMEOUT_INFO();
        stInfo.HWord = FPPacket.HPD_PLAY;
        stInfo.LWord = FPPacket.MPCS_TIMEOUT_INFO_TAG;
        stInfo.dwTableActionID = _uiActionID;
        NetworkManager.SendPacketToGame(stInfo);
    }

    /// <summary>
    /// Adds a 0.3 s alpha tween and destroys it after 0.4 s. Fading out leaves the sprite active;
    /// ShowSliderButton(false) deactivates it.
    /// </summary>
    private void UpdateAllinState(bool isAllin)
    {
        if (_isAllinBet != isAllin)
        {
            _isAllinBet = isAllin;

            if (_isAllinBet)
            {
                _objAllinSprite.SetActive(true);
                TweenAlpha tweenAlrt = _objAllinSprite.AddComponent<TweenAlpha>();
                tweenAlrt.duration = 0.3f;
                tweenAlrt.from = 0f;
                tweenAlrt.to = 1f;
                Destroy(tweenAlrt, 0.4f);
            }
            else
            {
                TweenAlpha tweenAlrt = _objAllinSprite.AddComponent<TweenAlpha>();
                tweenAlrt.duration = 0.3f;
                tweenAlrt.from = 1f;
                tweenAlrt.to = 0f;
                Destroy(tweenAlrt, 0.4f);
            }
        }

    }

    /// <summary>
    /// Turns the slider position into _lBetMoney in one of three ways: snapping and big-blind
    /// rounding while dragging, plain interpolation otherwise, or keeping a button-set amount once.
    /// </summary>
    public void OnSliderValueChange()
    {
        float fValue = _Slider.value;

        bool isSetValue = false;

        // While dragging, a position within 0.025 of a nonzero breakpoint position (indexes 0 to
        // 2) snaps to it and takes that breakpoint's exact money.
        if (_iAttachCnt > 0 && _isSliderClick)
        {
            float fMagnet = 0.025f;

            for (int i = 0; i < _arrfAttach.Length - 1; i++)
            {
                if (_arrfAttach[i] != 0 && Mathf.Abs(fValue - _arrfAttach[i]) < fMagnet)
                {
                    _Slider.value = _arrfAttach[i];
                    isSetValue = true;
                    _lBetMoney = _arrlPot[i];
                    SetBetTextMoney(_lBetMoney);
                    break;
                }
            }
        }

        if (!isSetValue)
        {
            fValue = _Slider.value;

            long lMaxMoney = _rSelect.n64MaxRaise;
            long lMinMoney = _lDefualtMoney;

            // Finds the segment by position, as GetSliderPer does by money, skipping zero amounts.
            if (_isSliderClick)
            {
                long lCurMin = lMinMoney;
                long lCurMax = _arrlPot[0];
                float fCurAttachMin = 0;
                float fCurAttachMax = _arrfAttach[0];

                for (int i = 0; i < _iAttachCnt; i++)
                {
                    if (_arrlPot[i] == 0)
                    {
                        continue;
                    }

                    if (_arrfAttach[i] <= fValue)
                    {
                        lCurMin = _arrlPot[i];
                        lCurMax = _arrlPot[i + 1];
                        fCurAttachMin = _arrfAttach[i];
                        fCurAttachMax = _arrfAttach[i + 1];
                    }
                }

                // The offset within the segment is rounded to the nearest big blind, with an exact
                // half rounding down, then added to the segment start. Example: segment 400 to
                // 5000 over 0.5 to 1, position 0.75, BB 300: the offset 2300 rounds to 2400,
                // giving 2800.
                long lMoney = (long)((lCurMax - lCurMin) * ((fValue - fCurAttachMin) / (fCurAttachMax - fCurAttachMin)));
                long lBB = DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind;
                long lChange = lMoney % lBB;
                if (lChange > lBB / 2)
                {
                    lMoney += (lBB - lChange);
                }
                else
                {
                    lMoney -= lChange;
                }

                lMoney += lCurMin;

                if (lMaxMoney <= lMoney)
                {
                    lMoney = lMaxMoney;
                }

                _lBetMoney = lMoney;
                SetBetTextMoney(lMoney);
            }
            else if(!_isManualClick)
            {
                // A change while not dragging and with no pending manual click uses the same
                // interpolation without rounding.
                long lCurMin = lMinMoney;
                long lCurMax = _arrlPot[0];
                float fCurAttachMin = 0;
                float fCurAttachMax = _arrfAttach[0];

                for (int i = 0; i < _iAttachCnt; i++)
                {
                    if (_arrlPot[i] == 0)
                    {
                        continue;
                    }

                    if (_arrfAttach[i] <= fValue)
                    {
                        lCurMin = _arrlPot[i];
                        lCurMax = _arrlPot[i + 1];
                        fCurAttachMin = _arrfAttach[i];
                        fCurAttachMax = _arrfAttach[i + 1];
                    }
                }

                long lMoney = lCurMin + (long)((lCurMax - lCurMin) * ((fValue - fCurAttachMin) / (fCurAttachMax - fCurAttachMin)));

                if (lMaxMoney <= lMoney)
                {
                    lMoney = lMaxMoney;
                }

                _lBetMoney = lMoney;
                SetBetTextMoney(lMoney);
            }
            else
            {
                // Consumes the manual-click mark once, keeping the amount the button chose.
                _isManualClick = false;
                long lMoney = _lBetMoney;

                Debug.Log("Slider TestCode Money:" + lMoney);
                SetBetTextMoney(lMoney);
            }
        }

        UpdateSliderButton();
        // The all-in sprite is shown exactly when the amount equals the max raise.
        UpdateAllinState(_lBetMoney == _rSelect.n64MaxRaise);
    }

    /// <summary>
    /// The label shows the seat's round total after this bet, and its background is sized 30 wider
    /// than the label.
    /// </summary>
    private void SetBetTextMoney(long lMoney)
    {
        long lCurMoney = _listBetMoney[_cSeat];
        lCurMoney += lMoney;

        _txtSlider.text = GameManager.Instance.ToStringMoney(lCurMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        _sprSliderBetMoneyBG.width = _txtSlider.width + 30;
    }

    /// <summary>
    /// Pushes the current amount to all six quick buttons.
    /// </summary>
    private void UpdateSliderButton()
    {
        for (int i = 0; i < 3; i++)
        {
            _qbtnBet[i].UpdateSliderValue(_lBetMoney);
            _qbtnPot[i].UpdateSliderValue(_lBetMoney);
        }
    }
    public void OnSliderClick()
    {
    }

    public void OnSliderRelease()
    {
        Debug.Log("OnSliderRelease");
        _isSliderClick = false;
    }

    /// <summary>
    /// Press and release bracket a drag for OnSliderValueChange.
    /// </summary>
    public void OnSliderPress()
    {
        Debug.Log("OnSliderPress");
        _isSliderClick = true;
    }
}
