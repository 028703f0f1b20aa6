/*
 * Drives the betting controls at a hold'em table. It shows fold, check, call, bet, raise and
 * all-in buttons from the server's HGS_HO_SELECT button flags, lets the player choose an amount
 * with a slider, quick-bet buttons and plus/minus steps, and sends the choice as an
 * MPCS_HO_SELECT_RES packet. Speed toggles store a preselected action in _uiSpeedFlag before the
 * turn, and EvtBettingBtn may answer with it at once instead of showing buttons. Per-seat totals
 * from EvtBetData_AddBet feed _lMaxBetMoney, which decides whether a preselected call still holds.
 * EvtBettingBtn must run before the slider handlers, because it fills _rSelect, _cSeat, _arrlPot
 * and _arrfAttach, which they read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class QHEventBetButtonController : MonoBehaviour {

    public GameObject _objWaitBB = null;
    bool _isShowWaitBB = false;
    /// <summary>
    /// OnWaitForBB sends its packet only while this is false; EvtWaitBB_Check sets it back to
    /// false.
    /// </summary>
    bool _isSendWaitForBB = false;

    public GameObject _objImBack = null;
    public GameObject _objQuickFold = null;

    public GameObject _objFold = null;
    public GameObject _objCheck = null;
    public GameObject _objCall = null;
    public GameObject _objBet = null;
    public GameObject _objRaise = null;
    public GameObject _objConfirm = null;
    public GameObject _objAllin = null;
    public GameObject _objSlider = null;
    public tk2dUIScrollbar _Slider = null;
    public tk2dTextMeshExt _txtSlider = null;
    public tk2dSlicedSprite _sprSliderBetMoneyBG;
    public GameObject _objChkFold = null;
    public GameObject _objChkCheck = null;
    public GameObject _objChkFoldCheck = null;
    public GameObject _objChkCall = null;
    public GameObject _objChkBet = null;
    public GameObject _objChkRaise = null;
    public GameObject _objAllinSprite = null;
    public GameObject _objPlus = null;
    public GameObject _objMinus = null;
    public GameObject _objShow = null;
    public GameObject _objMuck = null;
    public GameObject _objPlayBonusGuide = null;
    /// <summary>
    /// Flag set by the last EvtShowMuck_SetFlag; OnMuckButton echoes its muck bits back to the
    /// server.
    /// </summary>
    uint _uiShowMuckFlag = 0;
    /// <summary>
    /// Stage number echoed in the show/muck and stage-end packets.
    /// </summary>
    uint _uiStageNo = 0;
    /// <summary>
    /// Three quick buttons per family, indexed 0..2 to match BET1..BET3 and POT1..POT3.
    /// </summary>
    public QHUIQuickBetButton[] _qbtnBet;
    public QHUIQuickBetButton[] _qbtnPot;
    /// <summary>
    /// Lowest amount for this turn: n64Raise when raise or all-in bet is offered, otherwise n64Bet;
    /// the minus step never goes below it.
    /// </summary>
    long _lDefualtMoney = 0L;
    /// <summary>
    /// Amount Confirm sends; it excludes what the seat already put in, which SetBetTextMoney adds
    /// only for display.
    /// </summary>
    long _lBetMoney = 0L;
    /// <summary>
    /// Amounts of the enabled quick steps packed from index 0, followed by n64MaxRaise at index
    /// _iAttachCnt. Example: with POT1 and POT3 offered it holds low pot, high pot, max raise.
    /// </summary>
    long[] _arrlPot = new long[4];
    /// <summary>
    /// Slider positions (0..1) paired with the _arrlPot entry at the same index; used for snapping
    /// and interpolation.
    /// </summary>
    float[] _arrfAttach = new float[4] { 0.0f, 0.0f, 0.0f, 1.0f };
    /// <summary>
    /// Fixed slider positions for the pot buttons, indexed by button rather than by packed slot.
    /// </summary>
    float[] _arrPotAttach = new float[4] { 0.25f, 0.5f, 0.75f, 1.0f };

    /// <summary>
    /// Table action ID from the last EvtBettingBtn, echoed in the select and timeout packets so the
    /// server can match them to the turn.
    /// </summary>
    uint _uiActionID = 0;

    /// <summary>
    /// Set by OnBetButton or OnRaiseButton and sent by OnConfirmButton.
    /// </summary>
    uint _uiButtonFlag = 0;

    /// <summary>
    /// Speed-button mask last shown; a new mask makes EvtSpeedBtn_ActiveFlag uncheck stale toggles.
    /// </summary>
    uint _uiShowSpeedBtn = 0;
    /// <summary>
    /// The preselected action as E_SpeedBtnFlag bits, 0 when none; OnChangeToggle sets at most one
    /// bit.
    /// </summary>
    uint _uiSpeedFlag = 0;

    /// <summary>
    /// Highest per-seat total this round, maintained by EvtBetData_AddBet and zeroed by
    /// EvtBetData_Clear.
    /// </summary>
    long _lMaxBetMoney = 0L;
    long _lCurSpeedMoney = 0L; // Chk Check, Call 시에는 현재까지 최대 배팅액과 일치. (Check = 0L, Call = n64Bet)


    /// <summary>
    /// Running bet total per seat, indexed by seat number; Start fills nine entries.
    /// </summary>
    List<long> _listBetMoney = new List<long>();

    /// <summary>
    /// Seat of the current turn, -1 until EvtBettingBtn runs; used to index _listBetMoney.
    /// </summary>
    sbyte _cSeat = -1;
    HGS_HO_SELECT _rSelect;

    /// <summary>
    /// Whether the all-in sprite is currently faded in; UpdateAllinState animates only on a change.
    /// </summary>
    private bool _isAllinBet;

    enum E_BetScrollType
    {
        E_BetScrollType_Normal = 0,
        E_BetScrollType_Bet = 1,
        E_BetScrollType_Pot = 2,
    }

    /// <summary>
    /// Bits for the speed toggles, separate from the HGS_HO_BUTTON values sent to the server.
    /// </summary>
    enum E_SpeedBtnFlag : uint
    {
        E_SpeedBtnFlag_Fold = 1,
        E_SpeedBtnFlag_Check = 2,
        E_SpeedBtnFlag_Bet = 4,
        E_SpeedBtnFlag_FoldCheck = 8,
        E_SpeedBtnFlag_Call = 64,
        E_SpeedBtnFlag_Raise = 128,
    }

    /// <summary>
    /// True between OnSliderPress and OnSliderRelease; selects the drag path in
    /// OnSliderValueChange.
    /// </summary>
    bool _isSliderClick = false;
    /// <summary>
    /// Set by the quick-bet and step handlers before they move the slider, so the next
    /// OnSliderValueChange keeps _lBetMoney instead of recomputing it; cleared there.
    /// </summary>
    bool _isManualClick = false;

    int _iAttachCnt = 0; // 0 ~ 3

    QHGameScene qhGameScene = null;
    bool isQuickMoveNoti = false;
    bool isImbackSended = false;
    /// <summary>
    /// When true the quick-fold button shows the quick-move sprites; set by setQuickFoldBtSpr.
    /// </summary>
    public bool isFolded = false;
    /// <summary>
    /// While true, the betting and speed paths do not show the quick-fold button.
    /// </summary>
    public bool qhUserFoldEnd = false;

	// Use this for initialization
    bool BITCOMPARE(uint _b, uint _f) { return ((_b & _f) == 0) ? false : true; }
	/// <summary>
	/// Replaces any inspector value of _Slider with the scrollbar on _objSlider and finds the
	/// scene's QHGameScene.
	/// </summary>
	void Awake () {
        _Slider = _objSlider.GetComponent<tk2dUIScrollbar>();
        qhGameScene = FindObjectOfType<QHGameScene>();
    }

    /// <summary>
    /// One zero entry per seat index 0..8; EvtBetData_AddBet and SetBetTextMoney index this list
    /// directly.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 9; ++i)
        {
            _listBetMoney.Add(0L);
        }
        StartCoroutine("TestCode");
    }

    IEnumerator TestCode()
    {
        yield return new WaitForSeconds(2f);
    }

	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Stopping TurnTimeOut here means any path that clears the buttons, including SendBetPacket,
    /// also cancels the pending timeout report.
    /// </summary>
    public void EvtBettingBtnClear()
    {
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

    //내 의사와 무관하게 sitout이 되었을때.
    public void EvtSitoutCheck_SetSitout(uint dwState /*HGS_HO_STATECODE*/)
    {
        Debug.Log("EvtSitoutCheck_SetSitout dwState:" + dwState);

        bool isVisibleImback = ((dwState & (uint) HGS_HO_STATECODE.HGS_HO_STATE_NOT_PLAY) > 0) ? true : false;
        _objImBack.SetActive(isVisibleImback);

        if(isVisibleImback)
        {
            _objShow.SetActive(false);
            _objMuck.SetActive(false);
            this.isImbackSended = false;

            if (QHGameScene.isQuickHoldem)
            {
                this.qhGameScene.setQHUserFoldEnd(true);
            }
        }
        else
        {
            if (QHGameScene.isQuickHoldem)
            {
                // Back in play in quick mode: the scene is told fold-end is over, and a folded
                // player gets the quick-move button again.
                this.qhGameScene.setQHUserFoldEnd(false);

                if(isFolded)
                {
                    this._objQuickFold.SetActive(true);
                }
            }
        }
    }

    public void setQuickMoveNotiBts(MPSC_HO_TABLEMOVE_NOTICE p_pck)
    {
        EvtBettingBtnClear();
        EvtToggleBtnClear();
        _objShow.SetActive(false);
        _objMuck.SetActive(false);
        isQuickMoveNoti = true;
        if (BITCOMPARE(1, p_pck.wMoveType))
        {
            this.isImbackSended = false;
            _objImBack.SetActive(true);
        }
        else
        {
            _objImBack.SetActive(false);
        }
    }

    #region BB button
    //Ante 구웍 버튼
    public void EvtWaitBB_ShowButton(bool isShow)
    {
        Debug.LogWarning("EvtWaitBB_ShowButton " + isShow);
        _isShowWaitBB = isShow;
        _objWaitBB.SetActive(isShow);
    }

    public void EvtWaitBB_Check(bool isCheck)
    {
        Debug.LogWarning("EvtWaitBB_Check " + isCheck);
        tk2dUIToggleControl ToggleControl = _objWaitBB.GetComponent<tk2dUIToggleControl>();
        // Sets the toggle state from the server and re-arms the send gate.
        ToggleControl.IsOn = isCheck;
        _isSendWaitForBB = false;
    }

    public void OnWaitForBB()
    {
        Debug.LogWarning("OnWaitForBB");

        // The toggle's IsOn already holds the new state when this handler runs, so it is sent as 1
        // or 0.
        tk2dUIToggleControl ToggleControl = _objWaitBB.GetComponent<tk2dUIToggleControl>();
        if (!_isSendWaitForBB)
        {
            Debug.LogWarning("Send WaitForBB Check:" + ToggleControl.IsOn);
            MPBT_HO_CHECKOPTION_INFO req_param = new MPBT_HO_CHECKOPTION_INFO();
            req_param.HWord = FPPacketHO.HPD_HO;
            req_param.LWord = FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG;


            req_param.bType = (byte)HGS_HO_CHECKOPTION_CODE.HGS_HO_AUTO_WAIT_FOR_BB;

            req_param.bCheck = ToggleControl.IsOn ? (byte)1 : (byte)0;
            NetworkManager.SendPacketToGame(req_param);
        }
    }
    #endregion

    public void EvtBet_SetTurn(byte bTime)
    {
        // Starts a countdown of bTime seconds; if no action clears the buttons first, TurnTimeOut
        // reports a timeout.
        StartCoroutine("TurnTimeOut", bTime);
    }
    IEnumerator TurnTimeOut(byte bTime)
    {
        yield return new WaitForSeconds(bTime);
        Debug.Log("TurnTimeOut MaxBetMoney:" + _lMaxBetMoney + " MyBetMoney:" + _listBetMoney[GlobalData.g_bMySeat]);
        SendJaribium();
    }

    /// <summary>
    /// Returns true when a preselected fold, check or call was sent for this turn. BITCOMPARE is
    /// true when the two masks share any bit, so argument order does not matter. Example: with
    /// FoldCheck toggled, a turn offering CHECK sends check with 0; a turn offering only FOLD and
    /// CALL sends fold.
    /// </summary>
    bool CheckSpeedBtnProcess()
    {
        bool isProcessed = false;

        if (_uiSpeedFlag > 0)
        {
            Debug.Log("MyTurn SpeedFlag:" + _uiSpeedFlag + " _lCurSpeedMoney:" + _lCurSpeedMoney + " _rSelect.dwBtnFlags" + _rSelect.dwBtnFlags);

            uint uiSpeedBetFlag = 0;
            long lSpeedBetMoney = 0;

            // FOLD or FOLD(CHECK) CHECK
            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CHECK, _rSelect.dwBtnFlags) &&
                (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Check, _uiSpeedFlag) ||
                 BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck, _uiSpeedFlag)))
            {
                uiSpeedBetFlag = (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CHECK;
                lSpeedBetMoney = 0;
            }
            else if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_FOLD, _rSelect.dwBtnFlags))
            {
                if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Fold, _uiSpeedFlag) ||
                    BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck, _uiSpeedFlag))
                {
                    uiSpeedBetFlag = (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_FOLD;
                    lSpeedBetMoney = 0;
                }
            }

            // CALL : Check 와 같이
            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CALL | (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_CALL, _rSelect.dwBtnFlags) &&
                 BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Call, _uiSpeedFlag))
            {

                Debug.Log("----------CALL--------SpeedMoney:" + _lCurSpeedMoney + " n64Bet:" + _rSelect.n64Bet);
                // A pre-selected call is honoured only if the amount to call has not grown past
                // the highest bet seen when the toggle was set. Example: toggled at 200, highest
                // bet now 400: nothing is sent and the buttons are shown.
                if (_lCurSpeedMoney >= _lMaxBetMoney)
                {
                    // Sends whichever of CALL or ALLIN_CALL the server offered, with the server's
                    // n64Bet amount.
                    uiSpeedBetFlag = ((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CALL | (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_CALL) & _rSelect.dwBtnFlags;
                    lSpeedBetMoney = _rSelect.n64Bet;
                }
            }

            // Bet and raise preselections are not sent here; CheckSpeedBtnProcessBetAndRaise opens
            // the slider for them later in EvtBettingBtn.
            if (uiSpeedBetFlag > 0)
            {
                SendBetPacket(uiSpeedBetFlag, lSpeedBetMoney);
                ResetSpeedButton();
                isProcessed = true;
            }
        }
        return isProcessed;
    }

    /// <summary>
    /// Opens the raise or bet slider when that preselection matches an offered button, then always
    /// clears every speed toggle, so a preselection unused by this turn is dropped.
    /// </summary>
    public void CheckSpeedBtnProcessBetAndRaise()
    {
        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_RAISE | (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_BET, _rSelect.dwBtnFlags) &&
             BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Raise, _uiSpeedFlag))
        {
            OnRaiseButton();
        }

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET, _rSelect.dwBtnFlags) &&
             BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Bet, _uiSpeedFlag))
        {
            OnBetButton();
        }

        ResetSpeedButton();
    }

    #region  show bet number, allin button
	/// <summary>
	/// Entry point for each turn: stores the server's selection, tries the preselected action,
	/// otherwise shows the offered buttons and builds the quick-step amounts and slider positions.
	/// </summary>
	public void EvtBettingBtn(sbyte cSeat, long n64Account, HGS_HO_SELECT rSelect, uint dwTableActionID)
	{
        // Speed toggles are hidden once it is the player's own turn.
        EvtToggleBtnClear();
        _rSelect = rSelect;
        _uiActionID = dwTableActionID;
        _cSeat = cSeat;
        // When a preselection was sent, no buttons are shown for this turn.
        if (CheckSpeedBtnProcess())
        {
            return;
        }
        if ((!this.isFolded)&&((UnityEngine.Object) this._objQuickFold != (UnityEngine.Object) null)&&QHGameScene.isQuickHoldem)
        {
            this._objQuickFold.SetActive(false);
        }

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_FOLD, _rSelect.dwBtnFlags))
		{
			_objFold.SetActive(true);
		}

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CHECK, _rSelect.dwBtnFlags))
		{
			_objCheck.SetActive(true);
		}

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CALL, _rSelect.dwBtnFlags))
		{
			_objCall.SetActive(true);
            if ((this._objQuickFold != (UnityEngine.Object)null)
                && QHGameScene.isQuickHoldem
                && !this.qhUserFoldEnd
                )
            {
                this._objQuickFold.SetActive(true);
            }
		}

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_RAISE, _rSelect.dwBtnFlags))
		{
			_objRaise.SetActive(true);
		}

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET, _rSelect.dwBtnFlags))
		{
			_objBet.SetActive(true);
		}

        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_BET, _rSelect.dwBtnFlags))
		{
            _objAllin.SetActive(true);
		}
        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_CALL, _rSelect.dwBtnFlags))
        {
            // ALLIN_CALL reuses the call button; OnCallButton picks which flag to send.
            _objCall.SetActive(true);
            if ((this._objQuickFold != (UnityEngine.Object)null)
                && QHGameScene.isQuickHoldem
                && !this.qhUserFoldEnd
                )
            {
                this._objQuickFold.SetActive(true);
            }
        }

        // Only the first three slots are reset; slot 3 is only written when three steps are
        // packed.
        _iAttachCnt = 0;
        for(var i = 0; i < 3; ++i)
        {
            _arrfAttach[i] = 1;
            _arrlPot[i] = 0L;
        }

        // POT flags take precedence over BET flags, so only one family fills _arrlPot. Example:
        // POT1 and POT2 give n64LowPot, n64MiddlePot and _iAttachCnt 2.
        if(BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT1, rSelect.dwBtnFlags) ||
           BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT2, rSelect.dwBtnFlags) ||
           BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT3, rSelect.dwBtnFlags))
        {
          if(BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT1, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
          if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT2, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
          if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT3, rSelect.dwBtnFlags))
                _arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
        }
        else if(BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET1, rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET2, rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET3, rSelect.dwBtnFlags))
        {
            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET1, rSelect.dwBtnFlags))
				_arrlPot[_iAttachCnt++] = _rSelect.n64LowPot;
            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET2, rSelect.dwBtnFlags))
				_arrlPot[_iAttachCnt++] = _rSelect.n64MiddlePot;
            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET3, rSelect.dwBtnFlags))
				_arrlPot[_iAttachCnt++] = _rSelect.n64HighPot;
        }

        // Largest quick-step amount, used to choose how the steps are spaced on the slider.
        long lMaxPot = 0L;
        for (int i = 0; i < 3; ++i)
        {
            if(_arrlPot[i] > lMaxPot)
            {
                lMaxPot = _arrlPot[i];
            }
        }
        // Max raise follows the packed steps and sits at the top of the slider.
        _arrlPot[_iAttachCnt] = _rSelect.n64MaxRaise;
        _arrfAttach[_iAttachCnt] = 1;

        _lDefualtMoney = 0L;
        if(BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_BET , _rSelect.dwBtnFlags) ||
           BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_RAISE, _rSelect.dwBtnFlags))
        {
            _lDefualtMoney = _rSelect.n64Raise;
        }
        else
        {
            _lDefualtMoney = _rSelect.n64Bet;
        }
        _lBetMoney = _lDefualtMoney;
        float[] arrfLowAttach;
        // Wide spacing when the largest step times ten exceeds the max raise. Example: step 1000
        // with max raise 5000 gives 0.25/0.5/0.75; with max raise 20000 it gives 0.15/0.3/0.5.
        if(lMaxPot * 10L > _rSelect.n64MaxRaise)
        {
            arrfLowAttach = new float[3] { 0.25f, 0.5f, 0.75f };
        }
        else
        {
            arrfLowAttach = new float[3] { 0.15f, 0.3f, 0.5f };
        }

        //setAttach
        int iAttachIdx = 2;
        // Positions are handed out from the top down, so the last packed step gets the highest
        // value. Example: two steps with wide spacing get 0.5 and 0.75. A zero amount gets
        // position 0, which snapping skips.
        for (int i = _iAttachCnt - 1; i >= 0 ; --i)
        {
            if (_arrlPot[i] > 0)
            {
                _arrfAttach[i] = arrfLowAttach[iAttachIdx--];
            }
            else
            {
                _arrfAttach[i] = 0;
            }
            Debug.Log("EvtBettingBtn Cnt:" + i + " _arrlPot:" + _arrlPot[i] + " _arrfAve:" + _arrfAttach[i]);
        }

        // The slider starts at the bottom, with the label showing the default amount.
        _Slider.Value = 0;
        SetBetTextMoney(_lDefualtMoney);
        CheckSpeedBtnProcessBetAndRaise();
	}

    public void CheckButtons()
    {

    }
	
    public void EvtBetScroll()
    {

    }

    #endregion

    #region bet speed button
    /// <summary>
    /// Adds to the seat's round total and raises the table maximum if needed. Example: seat 2 adds
    /// 100 then 300, so its total is 400 and the maximum becomes at least 400.
    /// </summary>
    public void EvtBetData_AddBet(byte cSeat, long n64Bet)
    {
        _listBetMoney[cSeat] += n64Bet;

        if(_listBetMoney[cSeat] > _lMaxBetMoney)
        {
            _lMaxBetMoney = _listBetMoney[cSeat];
        }
    }

    public void EvtBetData_Clear()
    {
        _lMaxBetMoney = 0;
        _lCurSpeedMoney = 0;
        for(int i = 0; i < 9; ++i)
        {
            _listBetMoney[i] = 0L;
        }
    }

    /// <summary>
    /// Shows the speed toggles offered in uSpeedBtn and re-checks the one matching the stored
    /// preselection.
    /// </summary>
    public void EvtSpeedBtn_ActiveFlag(uint uSpeedBtn)
    {
         //BB로 인한 pass일때.
        Debug.Log("Active SpeedBtn Flag:" + uSpeedBtn);

        //im back 킨 상태일때.
        if(_objImBack.activeSelf)
        {
            EvtToggleBtnClear();
            return;
        }

        //change flag
        if(_uiShowSpeedBtn != uSpeedBtn ||
            _lCurSpeedMoney != _lMaxBetMoney)
        {
            EvtSpeedBtn_Update();
        }
        _uiShowSpeedBtn = uSpeedBtn;
        EvtToggleBtnClear();

        if ((!this.isFolded) && ((UnityEngine.Object)this._objQuickFold != (UnityEngine.Object)null)
            && QHGameScene.isQuickHoldem)
        {
            this._objQuickFold.SetActive(false);
        }

        // The pairs fold-check/fold, check/call and bet/raise are each shown one at a time, the
        // first of each pair winning.
        if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck, uSpeedBtn))
        {
            _objChkFoldCheck.SetActive(true);
            if(BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck ,_uiSpeedFlag))
            {
                _objChkFoldCheck.GetComponent<tk2dUIToggleControl>().IsOn = true;
            }
        }
        else if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Fold, uSpeedBtn))
        {
            //CHECH 상황에서는 자신이 FOLD하는게 무의미 하기에 연산에서 제외한다.
            
            _objChkFold.SetActive(true);
            if (BITCOMPARE( _uiSpeedFlag ,(uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck))
            {
                var toggle = _objChkFold.GetComponent<tk2dUIToggleControl>();
                toggle.IsOn = true;
            }
        }

        // 일반 CHECK, FIRST ALLIN CALL
        if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Check, uSpeedBtn))
        {
            _objChkCheck.SetActive(true);
            if(BITCOMPARE(_uiSpeedFlag , (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Check))
            {
                _objChkCheck.GetComponent<tk2dUIToggleControl>().IsOn = true;
            }
        }
        else if(BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Call, uSpeedBtn))
        {
            if ((this._objQuickFold != (UnityEngine.Object)null)
                && QHGameScene.isQuickHoldem
                && !this.qhUserFoldEnd
                )
            {
                this._objQuickFold.SetActive(true);
            }

            _objChkCall.SetActive(true);
            if(BITCOMPARE(_uiSpeedFlag ,(uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Call))
            {
                _objChkCall.GetComponent<tk2dUIToggleControl>().IsOn = true;
            }
        }

        if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Bet, uSpeedBtn))
        {
            _objChkBet.SetActive(true);
            if(BITCOMPARE(_uiSpeedFlag , (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Bet ))
            {
                _objChkBet.GetComponent<tk2dUIToggleControl>().IsOn = true;
            }
        }
        else if (BITCOMPARE((uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Raise, uSpeedBtn))
        {
            _objChkRaise.SetActive(true);
            if(BITCOMPARE(_uiSpeedFlag , (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Raise))
            {
                _objChkRaise.GetComponent<tk2dUIToggleControl>().IsOn = true;
            }
        }
    }

    /// <summary>
    /// Clears the stored preselection and unchecks every toggle.
    /// </summary>
    public void ResetSpeedButton()
    {
        _uiSpeedFlag = 0;
        _objChkFold.GetComponent<tk2dUIToggleControl>().IsOn = false;
        _objChkCheck.GetComponent<tk2dUIToggleControl>().IsOn = false;
        _objChkFoldCheck.GetComponent<tk2dUIToggleControl>().IsOn = false;
        _objChkCall.GetComponent<tk2dUIToggleControl>().IsOn = false;
        _objChkBet.GetComponent<tk2dUIToggleControl>().IsOn = false;
        _objChkRaise.GetComponent<tk2dUIToggleControl>().IsOn = false;
    }

    /// <summary>
    /// Hides the toggles without touching their checked state or _uiSpeedFlag.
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

    void EvtSpeedBtn_Update()
    {
        // A null object matches none of the toggles, so all three passed are unchecked; fold,
        // fold-check and raise are left as they are.
        GameObject go = null;
        UnCheck_Process(go , _objChkCheck);
        UnCheck_Process(go, _objChkCall);
        UnCheck_Process(go, _objChkBet);
    }

    /// <summary>
    /// Unchecks every toggle except obj; passing null unchecks all six.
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

    void UnCheck_Process(GameObject obj1 , GameObject obj2)
    {
        if(obj1 != obj2)
        {
            var toggle = obj2.GetComponent<tk2dUIToggleControl>();
            toggle.IsOn = false;
        }
    }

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
    /// Makes the toggles act as a radio group keyed by GameObject name, so renaming a toggle in the
    /// scene breaks the mapping. Every choice except fold records _lMaxBetMoney for the later call
    /// check. Unchecking clears only that toggle's bit.
    /// </summary>
    void OnChangeToggle(GameObject obj)
    {
        tk2dUIToggleControl toggle = obj.GetComponent<tk2dUIToggleControl>();
        bool isOn = toggle.IsOn;
        if(isOn)
        {
            _uiSpeedFlag = 0;
            EvtSpeedBtn_UnCheckExcept(obj);

            Debug.Log("OnChangeToggle _lMaxBetMoney:" + _lMaxBetMoney);
            switch (obj.name)
            {
                case "Chk_Fold": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Fold; break;
                case "Chk_Check": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Check;
                    _lCurSpeedMoney = _lMaxBetMoney; break;
                case "Chk_FoldCheck": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck;
                    _lCurSpeedMoney = _lMaxBetMoney; break;
                case "Chk_Call": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Call;
                    _lCurSpeedMoney = _lMaxBetMoney; break;
                case "Chk_Bet": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Bet;
                    _lCurSpeedMoney = _lMaxBetMoney; break;
                case "Chk_Raise": _uiSpeedFlag = (uint)E_SpeedBtnFlag.E_SpeedBtnFlag_Raise; 
                    _lCurSpeedMoney = _lMaxBetMoney; break;
            }
        }
        else
        {
            switch (obj.name)
            {
                case "Chk_Fold": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_Fold; break;
                case "Chk_Check": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_Check; break;
                case "Chk_FoldCheck": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_FoldCheck; break;
                case "Chk_Call": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_Call; break;
                case "Chk_Bet": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_Bet; break;
                case "Chk_Raise": _uiSpeedFlag &= (uint)~E_SpeedBtnFlag.E_SpeedBtnFlag_Raise; break;
            }
        }
        
    }
    #endregion


    #region bet button process
    //fold quickFold button oppress.
    public void OnQuickFoldButton(tk2dUIItem p_item)
    {
        // Without enough chips for a big blind the store popup opens; otherwise the collider is
        // disabled against repeat taps and the scene starts the quick move.
        if (this.qhGameScene._lBBlind > GlobalData.g_lTotAccount)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
        }
        else
        {
            p_item.GetComponent<Collider>().enabled = false;
            Debug.Log("OnQuickFold");
            this.qhGameScene.sendQuickMoveCheckTimeBonus();
        }
    }


    /// <summary>
    /// 타임바를 가운데서 채운뒤  클라이언트에서  폴드를 보낸다..
    /// </summary>
    public void sendQuickFoldPck()
    {
        // Outside quick mode nothing is sent.
        if (!QHGameScene.isQuickHoldem)
        {
            return;
        }
        MPCS_HO_QUICKFOLD_REQ pck = new MPCS_HO_QUICKFOLD_REQ();
        if (QHGameScene.isQuickHoldem)
        {
            pck.HWord = FPPacketHO.HPD_QHO;
        }
        else
        {
            pck.HWord = FPPacketHO.HPD_HO;
        }
        pck.LWord = FPPacketHO.MPCS_HO_QUICKFOLD_REQ_TAG;
        NetworkManager.SendPacketToGame(pck);

        // Marks the quick move and clears all buttons and toggles after the fold request.
        QHGameScene.isQuickMove = true;

        EvtBettingBtnClear();
        EvtToggleBtnClear();
    }
    public void OnFoldButton()
    {
        SendBetPacket((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_FOLD, 0L);
        AudioManager.Instance.SetSound(3);
    }
    public void OnCheckButton()
    {
        AudioManager.Instance.SetSound(5);
        SendBetPacket((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CHECK, 0L);
    }
    public void OnCallButton()
    {
        // The amount is the server's n64Bet for either flag.
        if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_CALL , _rSelect.dwBtnFlags))
        {
            SendBetPacket((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_CALL, _rSelect.n64Bet);
        }
        else
        {
            SendBetPacket((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CALL, _rSelect.n64Bet);
        }
    }
    /// <summary>
    /// Sends nothing itself; it swaps in Confirm and the slider, and Confirm sends with the stored
    /// flag.
    /// </summary>
    public void OnBetButton()
    {
        _uiButtonFlag = (uint) HGS_HO_BUTTON.HGS_HO_BUTTON_BET;
        _objBet.SetActive(false);
        _objConfirm.SetActive(true);
        _objSlider.SetActive(true);
        _objAllinSprite.SetActive(false);
        ShowSliderButton(true);
        SetBetTextMoney(_lDefualtMoney);

    }
    public void OnRaiseButton()
    {
        _uiButtonFlag = (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_RAISE;
        _objRaise.SetActive(false);
        _objConfirm.SetActive(true);
        _objSlider.SetActive(true);
        _objAllinSprite.SetActive(false);
        ShowSliderButton(true);
        SetBetTextMoney(_lDefualtMoney);
    }

    public void OnPlayBonusGuide()
    {
        _objPlayBonusGuide.SetActive(true);
    }

    public void OnClosePlayBonusGuide()
    {
        _objPlayBonusGuide.SetActive(false);
    }
    /// <summary>
    /// Fills the quick buttons from the packed _arrlPot in the same order EvtBettingBtn packed it.
    /// Example: with POT1 off and POT2 and POT3 on, button 1 gets slot 0 and button 2 gets slot 1.
    /// Disabled pot buttons are also hidden, while disabled bet buttons stay visible.
    /// </summary>
    public void ShowSliderButton(bool isShow)
    {
        if(isShow)
        {
            Debug.Log("ShowSliderButton _rSelect.dwBtnFlags " + _rSelect.dwBtnFlags);

            if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT1, _rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT2, _rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT3, _rSelect.dwBtnFlags))
            {
                _qbtnPot[0].SetActive(true);
                _qbtnPot[1].SetActive(true);
                _qbtnPot[2].SetActive(true);

                int iSwitch = 0;
                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT1, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[0].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnPot[0].Disable(true);
                    _qbtnPot[0].gameObject.SetActive(false);
                }

                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT2, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[1].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnPot[1].Disable(true);
                    _qbtnPot[1].gameObject.SetActive(false);
                }

                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_POT3, _rSelect.dwBtnFlags))
                {
                    _qbtnPot[2].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnPot[2].Disable(true);
                    _qbtnPot[2].gameObject.SetActive(false);
                }
            }
            else if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET1, _rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET2, _rSelect.dwBtnFlags) ||
                BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET3, _rSelect.dwBtnFlags))
            {
                _qbtnBet[0].SetActive(true);
                _qbtnBet[1].SetActive(true);
                _qbtnBet[2].SetActive(true);

                int iSwitch = 0;
                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET1, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[0].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnBet[0].Disable(true);
                }

                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET2, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[1].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnBet[1].Disable(true);
                }

                if (BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_BET3, _rSelect.dwBtnFlags))
                {
                    _qbtnBet[2].lMoney = _arrlPot[iSwitch++];
                }
                else
                {
                    _qbtnBet[2].Disable(true);
                }
            }
        }
        else
        {
            for(int i = 0; i < 3; ++i)
            {
                _qbtnBet[i].SetActive(false);
                _qbtnPot[i].SetActive(false);
            }
            _objAllinSprite.SetActive(false);
        }
    }

    /// <summary>
    /// Acknowledges the end of the stage recorded by EvtShowMuck_SetStageNo.
    /// </summary>
    public void sendStageEndRes()
    {
        MPCS_STAGE_END_RES pck = new MPCS_STAGE_END_RES();
        pck.HWord = FPPacket.HPD_PLAY;
        pck.LWord = FPPacket.MPCS_STAGE_END_RES_TAG;
        pck.dwStageNo = _uiStageNo;
        NetworkManager.SendPacketToGame(pck);
    }

    public void OnConfirmButton()
    {
        SendBetPacket(_uiButtonFlag , _lBetMoney);
    }
    /// <summary>
    /// Sends the max raise only when ALLIN_BET is offered.
    /// </summary>
    public void OnAllinButton()
    {
        //allin_bet
        if(BITCOMPARE((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_BET, _rSelect.dwBtnFlags))
        {
            SendBetPacket((uint)HGS_HO_BUTTON.HGS_HO_BUTTON_ALLIN_BET, _rSelect.n64MaxRaise);
        }
    }
    public void EvtShowMuck_SetStageNo(uint uiStageNo)
    {
        _uiStageNo = uiStageNo;
    }

	public void EvtShowMuck_SetFlag(uint uiFlag)
	{
        // The flag is stored even in quick mode, though the buttons are then not shown.
        _uiShowMuckFlag = uiFlag;

        // quickmove일 경우 show muck button은 띄우지 않는다.
        if (QHGameScene.isQuickHoldem)
        {
            return;
        }

        if(!_objImBack.activeSelf)
        {
            if ((uiFlag & ((uint) HGS_HO_BUTTON.HGS_HO_BUTTON_SHOW)) > 0)
            {
                _objShow.SetActive(true);
            }
            else
            {
                _objShow.SetActive(false);
            }

            if ((uiFlag & ((uint)(HGS_HO_BUTTON.HGS_HO_BUTTON_MUCK) | (uint)(HGS_HO_BUTTON.HGS_HO_BUTTON_MUCK_NOSHOW))) > 0)
            {
                _objMuck.SetActive(true);
            }
            else
            {
                _objMuck.SetActive(false);
            }
        }
	}
	public void OnShowButton()
	{
		MPCS_HO_SHOW_RES pck = new MPCS_HO_SHOW_RES();
        if(QHGameScene.isQuickHoldem)
        {
            pck.HWord = FPPacketHO.HPD_QHO;
        }
        else
        {
            pck.HWord = FPPacketHO.HPD_HO;
        }
		pck.LWord = FPPacketHO.MPCS_HO_SHOW_RES_TAG;
		pck.dwStageNo = _uiStageNo;
		pck.dwBtnFlags = ((uint)(HGS_HO_BUTTON.HGS_HO_BUTTON_SHOW));
        NetworkManager.SendPacketToGame(pck);
		_objShow.SetActive(false);
		_objMuck.SetActive(false);
	}

	public void OnMuckButton()
	{

        MPCS_HO_SHOW_RES pck = new MPCS_HO_SHOW_RES();
        if(QHGameScene.isQuickHoldem)
        {
            pck.HWord = FPPacketHO.HPD_QHO;
        }
        else
        {
            pck.HWord = FPPacketHO.HPD_HO;
        }
        
		pck.LWord = FPPacketHO.MPCS_HO_SHOW_RES_TAG;
        pck.dwStageNo = _uiStageNo;
        // Echoes whichever of MUCK and MUCK_NOSHOW the server offered.
        pck.dwBtnFlags = (_uiShowMuckFlag & ((uint)(HGS_HO_BUTTON.HGS_HO_BUTTON_MUCK) | (uint)(HGS_HO_BUTTON.HGS_HO_BUTTON_MUCK_NOSHOW)));
        NetworkManager.SendPacketToGame(pck);
		_objShow.SetActive(false);
		_objMuck.SetActive(false);
	}

    public void OnImBackButton()
    {
        Debug.Log("OnImBack");

        if(this.isImbackSended)
        {
            return;
        }

        MPBT_HO_CHECKOPTION_INFO req = new MPBT_HO_CHECKOPTION_INFO();
        if (QHGameScene.isQuickHoldem)
        {
            req.HWord = FPPacketHO.HPD_QHO;
        }
        else
        {
            req.HWord = FPPacketHO.HPD_HO;
        }

        req.LWord = FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG;
        req.bType = (byte) HGS_HO_CHECKOPTION_CODE.HGS_HO_AUTO_NOT_PLAY;
        // Clearing the auto-not-play option tells the server the player is back.
        req.bCheck = 0; // NOW !!
        NetworkManager.SendPacketToGame(req);

        this.isImbackSended = true;

        //only for quickMove . pop up pic
        if (this.isQuickMoveNoti)
        {
            this._objImBack.SetActive(false);
            this.qhGameScene.showQuickMoveWaitMsg(StringPack.STRING_QUICKMOVE_WAIT);
        }
    }

    public void OnAddonButton()
    {
        MPCS_MoreChipsInfoReq req = new MPCS_MoreChipsInfoReq();
		req.bMode = 1;

        NetworkManager.SendPacketToGame(req);
      
    }

    /// <summary>
    /// iSwitch counts only enabled buttons, so it indexes the packed arrays. Example: with btnBet1
    /// disabled, btnBet3 maps to slot 1.
    /// </summary>
    public void OnSliderBet(tk2dUIItem go)
    {
        _isManualClick = true;
        int iSwitch = 0;
        for(int i = 0; i < 3; ++i)
        {
            string str = "btnBet" + (i + 1);

            if(!_qbtnBet[i].isDisable)
            {
                if(go.name.Equals(str))
                {
                    _lBetMoney = _arrlPot[iSwitch];
                    _Slider.Value = _arrfAttach[iSwitch];
                    break;
                }
                ++iSwitch;
            }
        }
    }

    /// <summary>
    /// Jumps to the top of the slider at max raise and shows the all-in state at once.
    /// </summary>
    public void OnSliderAllIn()
    {
        _Slider.Value = 1;
        _lBetMoney = _rSelect.n64MaxRaise;

        UpdateSliderButton();
        UpdateAllinState(true);
    }
    /// <summary>
    /// The amount comes from the packed slot, but the slider position comes from the button's fixed
    /// _arrPotAttach entry.
    /// </summary>
    public void OnSliderPot(tk2dUIItem go)
    {
        _isManualClick = true;

        int iSwitch = 0;
        for (int i = 0; i < 3; ++i)
        {
            string str = "btnPot" + (i+1);

            if(!_qbtnPot[i].isDisable)
            {
                if(go.name.Equals(str))
                {
                    _lBetMoney = _arrlPot[iSwitch];
                    _Slider.Value = _arrPotAttach[i];
                    break;
                }
                ++iSwitch;
            }
        }
    }


    public void OnSliderStep(tk2dUIItem go)
    {
        long lBBlind = DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind;
        if(go.name.Equals("btnPlus"))
        {
            long temp = _lBetMoney + lBBlind;
            // Plus adds one big blind, then rounds down so the seat's total lands on a multiple of
            // the big blind. Example: BB 100, already bet 50, amount 200 gives 300, minus (350 %
            // 100 = 50) for 250, a total of 300; capped at max raise.
            long remain = (temp + _listBetMoney[_cSeat]) % lBBlind; //현재 판돈값
            temp -= remain;

            if (temp > _rSelect.n64MaxRaise)
            {
                temp = _rSelect.n64MaxRaise;
            }

            _lBetMoney = temp;
            _isManualClick = true;
            _Slider.Value = GetSliderPer(temp);
        }
        else if(go.name.Equals("btnMinus"))
        {
            // Minus takes one big blind off the total, rounds down to a multiple, then removes the
            // already-bet part. Example: 200 + 50 - 100 = 150, rounded to 100, minus 50 gives 50,
            // raised to the default if below it.
            long temp = _lBetMoney + _listBetMoney[_cSeat]- lBBlind;
            long remain = temp % lBBlind;
            temp -= remain;
            temp -= _listBetMoney[_cSeat];



            if(temp < _lDefualtMoney)
            {
                temp = _lDefualtMoney;
            }

            _lBetMoney = temp;
            _isManualClick = true;
            _Slider.Value = GetSliderPer(temp);
        }

    }

    /// <summary>
    /// Maps an amount to a slider position: it finds the last step at or below lMoney and
    /// interpolates to the next. Below the first step the range runs from the default at 0.
    /// Example: default 100, step 500 at 0.5; 300 gives 0.25.
    /// </summary>
    public float GetSliderPer(long lMoney)
    {
        float value = 0;

        long lCurMin = _lDefualtMoney;
        long lCurMax = _arrlPot[0];

        float fCurAttachMin = 0;
        float fCurAttachMax = _arrfAttach[0];
        for (int i = 0; i < _iAttachCnt; ++i)
        {
            if (_arrlPot[i] <= lMoney)
            {
                lCurMin = _arrlPot[i];
                lCurMax = _arrlPot[i + 1];

                fCurAttachMin = _arrfAttach[i];
                fCurAttachMax = _arrfAttach[i + 1];
            }
        }

        float fp = (float)(lMoney - lCurMin) / (lCurMax - lCurMin);
        value = fCurAttachMin + fp * (fCurAttachMax - fCurAttachMin);
        Debug.Log("GetSliderPer lCurMax:" + lCurMax + " lCurMin:" + lCurMin + "fCurAttachMax" + fCurAttachMax + " fCurAttachMin:" + fCurAttachMin + " fp:" + fp + " fPer:" + value);


        Debug.Log("GetSliderPer Money :" + lMoney + " Per:" + value);
        return value;
    }

    public void setQhUserFoldEnd(bool p_foldEnd)
    {
        // Ending the fold hides the quick-fold button and switches it to the quick-move sprites.
        this.qhUserFoldEnd = p_foldEnd;

        if (p_foldEnd)
        {
            this._objQuickFold.SetActive(!p_foldEnd);
            this.setQuickFoldBtSpr(true);
        }
    }

    /// <summary>
    /// 퀵폴드버튼에 하고자하는 퀵무브/퀵폴드 눌러주기.
    /// </summary>
    public void setQuickFoldBtSpr(bool p_isFolded)
    {
        if(!QHGameScene.isQuickHoldem)
        {
            return;
        }

        this.isFolded = p_isFolded;
        var trans = this._objQuickFold.transform;
        var normalTrans = trans.Find("Normal").GetComponent<tk2dSprite>();
        var pressedTrans = trans.Find("Pressed").GetComponent<tk2dSprite>();

        if(p_isFolded)
        {
            //show glow btn.
            if(!qhUserFoldEnd)
            {
                this._objQuickFold.SetActive(true);
            }

            normalTrans.spriteId = normalTrans.GetSpriteIdByName("room_Btn_quickmove_1");
            pressedTrans.spriteId = pressedTrans.GetSpriteIdByName("room_Btn_quickmove_2");
        }
        else
        {
            //change sprites.
            normalTrans.spriteId = normalTrans.GetSpriteIdByName("room_Btn_quickfold_1");
            pressedTrans.spriteId = pressedTrans.GetSpriteIdByName("room_Btn_quickfold_2");
        }
    }


    /// <summary>
    /// Every action goes through here. A fold switches the quick button to quick move, and a call
    /// hides it. Clearing the buttons afterwards also stops the timeout, and passing null unchecks
    /// all toggles.
    /// </summary>
    void SendBetPacket(uint iBtnFlag , long lBetMoney)
    {
        if (iBtnFlag == (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_FOLD)
        {
            setQuickFoldBtSpr(true);
        }
        if ((iBtnFlag == (uint)HGS_HO_BUTTON.HGS_HO_BUTTON_CALL) && (QHGameScene.isQuickHoldem && !this.isFolded))
        {
            this._objQuickFold.SetActive(false);
        }

        MPCS_HO_SELECT_RES pck = new MPCS_HO_SELECT_RES();
        if(QHGameScene.isQuickHoldem)
        {
            pck.HWord = FPPacketHO.HPD_QHO;
        }
        else
        {
            pck.HWord = FPPacketHO.HPD_HO;
        }
        
        pck.LWord = FPPacketHO.MPCS_HO_SELECT_RES_TAG;

        pck.dwBtnFlags = iBtnFlag;
        pck.n64Bet = lBetMoney;
        pck.dwTableActionID = _uiActionID;
        NetworkManager.SendPacketToGame(pck);

        EvtBettingBtnClear();
        EvtSpeedBtn_UnCheckExcept(null);
    }

    /// <summary>
    /// Reports the turn timeout with the current action ID.
    /// </summary>
    void SendJaribium()
    {
        MPCS_TIMEOUT_INFO pck = new MPCS_TIMEOUT_INFO();
        pck.HWord = FPPacket.HPD_PLAY;
        pck.LWord = FPPacket.MPCS_TIMEOUT_INFO_TAG;
        pck.dwTableActionID = _uiActionID;
        NetworkManager.SendPacketToGame(pck);
    }

    void UpdateAllinState(bool isAllin)
    {
        if(_isAllinBet != isAllin)
        {
            _isAllinBet = isAllin;
            if(_isAllinBet)
            {
                _objAllinSprite.SetActive(true);
                HotweenAnimation.AlphaFromTo(_objAllinSprite.GetComponent<tk2dSprite>(), 0, 1, 0.0f, 0.3f, Holoville.HOTween.EaseType.AnimationCurve, 0, Holoville.HOTween.LoopType.Yoyo);
            }
            else
            {
                HotweenAnimation.AlphaFromTo(_objAllinSprite.GetComponent<tk2dSprite>(), 1, 0, 0.0f, 0.3f, Holoville.HOTween.EaseType.AnimationCurve, 0, Holoville.HOTween.LoopType.Yoyo);
            }
        }
    }
    /// <summary>
    /// Picks the amount from the slider in one of three ways: snapping while dragging,
    /// interpolation, or keeping an amount a button already set.
    /// </summary>
    public void OnSliderValueChange()
    {
        float fCurValue = _Slider.Value;

        bool isAttach = false;
        if(_iAttachCnt > 0 && _isSliderClick)
        {
            float fConst = 0.025f; //오차

            // Snapping checks slots 0..2 only and skips zero positions. Example: value 0.51 near a
            // step at 0.5 snaps to it and takes that step's amount.
            for (int i = 0; i < _arrfAttach.Length - 1; ++i )
            {
                if(_arrfAttach[i] != 0 && Mathf.Abs(fCurValue - _arrfAttach[i]) < fConst)
                {
                    _Slider.Value = _arrfAttach[i];
                    isAttach = true;

                    _lBetMoney = _arrlPot[i];
                    SetBetTextMoney(_lBetMoney);
                    break;
                }
            }
        }

        if(!isAttach)
        {
            fCurValue = _Slider.Value;
            long lMax = _rSelect.n64MaxRaise;
            long lMin = _lDefualtMoney;

            if (_isSliderClick) // slider click일 경우
            {


                long lCurMin = lMin;
                long lCurMax = _arrlPot[0];

                float fCurAttachMin = 0;
                float fCurAttachMax = _arrfAttach[0];
                for (int i = 0; i < _iAttachCnt; ++i)
                {
                    if(_arrlPot[i] == 0)
                    {
                        continue;
                    }

                    if (_arrfAttach[i] <= fCurValue)
                    {
                        lCurMin = _arrlPot[i];
                        lCurMax = _arrlPot[i + 1];

                        fCurAttachMin = _arrfAttach[i];
                        fCurAttachMax = _arrfAttach[i + 1];
                    }
                }

                // Interpolates within the segment, then rounds the offset to the nearest big blind
                // before adding the segment minimum. Example: segment 100..500 over 0..0.5, value
                // 0.3, BB 100: 400 * 0.6 = 240, rounded to 200, plus 100 gives 300.
                long lCurMoney = (long)((lCurMax - lCurMin) * ((fCurValue - fCurAttachMin) / (fCurAttachMax - fCurAttachMin)));

                //판돈단위로 보정
                long lBBlind = DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind;
                long remain = lCurMoney % lBBlind;
                if (remain > lBBlind / 2)
                {
                    lCurMoney += lBBlind - remain;
                }
                else
                {
                    lCurMoney -= remain;
                }
            
                //minimum값 보정
                lCurMoney += lCurMin;

                if (lMax <= lCurMoney)
                {
                    lCurMoney = lMax;
                }
                _lBetMoney = lCurMoney;
                SetBetTextMoney(lCurMoney);
            }
            else
            {
                // Not dragging and not set by a button: same interpolation without rounding.
                if (!_isManualClick) // - + 버튼일 경우
                {
                    long lCurMin = lMin;
                    long lCurMax = _arrlPot[0];

                    float fCurAttachMin = 0;
                    float fCurAttachMax = _arrfAttach[0];
                    for (int i = 0; i < _iAttachCnt; ++i)
                    {
                        if (_arrlPot[i] == 0)
                        {
                            continue;
                        }

                        if (_arrfAttach[i] <= fCurValue)
                        {
                            lCurMin = _arrlPot[i];
                            lCurMax = _arrlPot[i + 1];

                            fCurAttachMin = _arrfAttach[i];
                            fCurAttachMax = _arrfAttach[i + 1];
                        }
                    }

                    long lCurMoney = lCurMin + (long)((lCurMax - lCurMin) * ((fCurValue - fCurAttachMin) / (fCurAttachMax - fCurAttachMin)));

                    if (lMax <= lCurMoney)
                    {
                        lCurMoney = lMax;
                    }
                    _lBetMoney = lCurMoney;
                    SetBetTextMoney(lCurMoney);
                }
                else // manual Click일경우
                {
                    // A button already set _lBetMoney, so it is only displayed and the flag is
                    // cleared.
                    _isManualClick = false;

                    long lCurMoney = _lBetMoney;
                    Debug.Log("Slider TestCode Money:" + lCurMoney);
                    SetBetTextMoney(lCurMoney);
                }
            }
        }

        UpdateSliderButton();
        // The all-in sprite shows exactly when the amount equals max raise.
        UpdateAllinState(_lBetMoney == _rSelect.n64MaxRaise ? true : false);
    }

    void SetBetTextMoney(long lMoney)
    {
        // The label shows the seat's total, already bet plus new; example: 50 already bet and 200
        // new shows 250.
        long lCurBettedMoney = _listBetMoney[_cSeat]; // 이미 배팅이 한 money
        long lBettingMoney = lMoney;

        long Money = lCurBettedMoney + lBettingMoney;
        _txtSlider.text = GameManager.Instance.ToStringMoney(Money , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

        // Widens the background to the label width plus 40.
        _sprSliderBetMoneyBG.dimensions = new Vector2(_txtSlider.width + 40, _sprSliderBetMoneyBG.dimensions.y);
    }

    void UpdateSliderButton()
    {
        for(int i = 0; i < 3; ++i)
        {
            // Lets each quick button compare its amount with the current selection.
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
    public void OnSliderPress()
    {
        Debug.Log("OnSliderPress");
        _isSliderClick = true;
    }
    #endregion
}
