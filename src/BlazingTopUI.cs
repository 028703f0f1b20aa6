/*
 * Drives the slot's top panel. It keeps five reserve amounts for each bet index and shows them,
 * and it runs panel sequences (congratulation, big win, bonus-game check/on/result, pay table,
 * normal) requested as a bit mask. SetUiMode stores the mask and a callback, and
 * CalculationTopUiPoint removes one bit at a time in a fixed priority. EffectSetUI then plays the
 * door and fire transition, fills the panel through TopUIConvertSet, waits, and loops back until
 * the mask is empty or the normal panel is reached. nTopMode doubles as the busy flag: any value
 * other than -1 makes new requests wait in CheckTopUiChange.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BlazingTopUI : MonoBehaviour
{
    //기본 참조 변수
    public enum BLAZING_TOP_TYPE
    {
        /// <summary>
        /// Each value is a separate bit, so one int can request several panels; e.g. 17 (16|1) asks
        /// for the congratulation panel and then the normal one. The show order is fixed by
        /// CalculationTopUiPoint, not by these numbers.
        /// </summary>
        NORMAL = 1,
        BONUS_GAME_CHK = 2,
        BONUS_GAME_ON = 4,
        BONUS_GAME_RESULT = 8,
        BLAZING_CONGRATULATION = 16,
        BLAZING_WIN_UP = 32,
        BLAZING_PAY_TABLE = 64,
    };

	public GameObject[] arrGoUi;    //Bonus Game 계산식 Ui들

    /// <summary>
    /// Needs five entries: the reserve loops use indices 0 to 4, and SetNormalWinAni hides the
    /// entry at hit count minus 5.
    /// </summary>
    [SerializeField] private N_UITKTextNumUpdater[] arrTktNormalBlazingReserve;     //일반 상태 Blazing 예약금;

	[SerializeField] private GameObject goAnyBlazingHitAni;         //제일 상위에 위치할 인간 tk2dUiSpine Object
	[SerializeField] private tk2dTextMesh[] arrTmCongratulation;    //Blazing축하메시지
	[SerializeField] private tk2dSprite sprCongratulation;          //blazing 배경

	[SerializeField] private tk2dTextMesh tmBigWinMoney;            //빅윈 돈

    [SerializeField] private tk2dTextMesh tmFeverChkCnt;            //베팅 계산식
    [SerializeField] private tk2dTextMesh tmFeverChkBettingMoney;   //베팅 계산식

    [SerializeField] private tk2dTextMesh tmFeverOnCnt;             //보너스 진행되고 있는 횟수
    [SerializeField] private tk2dTextMesh tmFeverOnBettingMoney;    //보너스 Fever on 했을 때 곱해지는 돈
    [SerializeField] private tk2dTextMesh tmFeverOnAllGainMoney;    //보너스 진행되고 있는 누적된 돈
    [SerializeField] private tk2dSprite sprFeverOnWinSymbol;        //보너스 누적된 보너스 심볼 수

    [SerializeField] private tk2dTextMesh tmFeverResultAllGainMoney;        //보너스 마무리 누적된 돈

    [SerializeField] private GameObject goDoor;                             //door Object

    /// <summary>
    /// Read only at indices 4 to 8 by SavingBlazingMoney, so it needs at least nine entries; each
    /// value is multiplied by the total bet and divided by 1000.
    /// </summary>
    private uint[] arrUnBlazingRake;                    //드랍률
    private uint[] arrNBlazingTable;                    //보상금 배율 표
    /// <summary>
    /// The first index is the bet tab index and the second is the reserve slot 0 to 4; only the row
    /// of the currently selected bet is read or changed.
    /// </summary>
    private long[,] arrLBlazingReserveMoney;            //베팅에 맞추어 보여줘야하는 예약금
    private long[] arrLBlazingReserveMoneyToServer;     //서버에서 보내주는 예약금, 베팅마다 예약금이 다르기에 이를 연동해주기 위해 만들어짐.

    //blazing 조각 모음
    private Spine.Unity.SkeletonAnimation skaNormalGainBlazing = null;  //blazing을 먹었을 때 불꽃 튐
    private Spine.Unity.SkeletonAnimation skaDoor = null;               //blazing 전환시 문 나오는 스파인
    private Spine.Unity.SkeletonAnimation skaBgFire = null;             //blazing 평상상태 불 스파인
    private Spine.Unity.SkeletonAnimation skaWinGame = null;            //win game 상태 불 스파인
    private Spine.Unity.SkeletonAnimation skaPayTableFire = null;       //페이테이블 불 스파인
    private Spine.Unity.SkeletonAnimation skaDoorFire = null;           //blazing 전환시 문 연출 시에만 나오는 스파인

    /// <summary>
    /// Zeroed when the bonus-check panel opens, increased by SetFeverOnParam(long) during the bonus
    /// game, then shown and credited by the bonus-result panel.
    /// </summary>
    private long lGainFeverTotalMoney = 0;              //누적된 지금

    //게임의 핵심 보스 다 모여라.
    private BlazingSlotObjManager objManager = null;
    private BlazingRillManager rillManager = null;
    private BlazingSlotManager slotManager = null;

    //N_UITKTextNumUpdater
    private N_UITKTextNumUpdater tktBlazingConGainMoney = null;
	private N_UITKTextNumUpdater tktFeverOnAllGainMoney = null;
    private N_UITKTextNumUpdater tktFeverResultAllGainMoney = null;
	private N_UITKTextNumUpdater tktBigWinMoney = null;

    //Money
	public BlazingTopWinMoney WinTopMoney = null;

    //TopUi
    private void Awake()
    {
        // Each lookup takes the first matching object in the scene; the methods below use these
        // without null checks, so all three must exist.
        objManager = FindObjectOfType<BlazingSlotObjManager>();
        rillManager = FindObjectOfType<BlazingRillManager>();
        slotManager = FindObjectOfType<BlazingSlotManager>();

        tktBlazingConGainMoney = arrTmCongratulation[1].GetComponent<N_UITKTextNumUpdater>();    // 먹은 돈 표시
        tktFeverOnAllGainMoney = tmFeverOnAllGainMoney.GetComponent<N_UITKTextNumUpdater>();    // 누적된 돈
        tktFeverResultAllGainMoney = tmFeverResultAllGainMoney.GetComponent<N_UITKTextNumUpdater>();
        tktBigWinMoney = tmBigWinMoney.GetComponent<N_UITKTextNumUpdater>();                    //빅윈 돈

        skaDoor = goDoor.GetComponent<Spine.Unity.SkeletonAnimation>();
        skaNormalGainBlazing = goAnyBlazingHitAni.GetComponent<Spine.Unity.SkeletonAnimation>();
        skaBgFire = transform.FindChild("bgFireNormal").GetComponent<Spine.Unity.SkeletonAnimation>();
        skaDoorFire = transform.FindChild("DoorFire").GetComponent<Spine.Unity.SkeletonAnimation>();
        skaWinGame = transform.FindChild("bgFireWinGame").GetComponent<Spine.Unity.SkeletonAnimation>();
        skaPayTableFire = transform.FindChild("bgFirePayTable").GetComponent<Spine.Unity.SkeletonAnimation>();

        lGainFeverTotalMoney = 0;
    }

    //계산기에 필요한 정보들 참조
    public void SetBlazingRake (uint[] _arrUnBlazingRake)
    {
        // The array is kept by reference, so later changes made by the caller are seen here; it
        // must be set before SavingBlazingMoney runs.
        arrUnBlazingRake = _arrUnBlazingRake;
    }

    public void SetBlazingTable (uint[] _arrNBlazingTable)
    {
        arrNBlazingTable = _arrNBlazingTable;
    }

    //맨처음 받아온 배열에서 1번 배열을 걸러줌.
	public void InitBlazingReserveMoney(long[,] _arLlBlazingReserveMoney)
    {
        // SetBlazingTable must run first, because the call below reads arrNBlazingTable at once.
        arrLBlazingReserveMoney = _arLlBlazingReserveMoney;
        // Shows the values right away; it tweens only if the normal panel is already active,
        // otherwise the labels are set directly.
        ChangeBetBlazingReserveMoney(true);
    }

    //서버에서 보낸 메시지를 일단 저장
    public void SetBlazingReserveMoney(long[] _arrLBlazingReserveMoney)
    {
        // Only stored; the displayed reserves keep their old values until SyncBlazingReserveMoney
        // copies this into the selected bet's row.
        arrLBlazingReserveMoneyToServer = _arrLBlazingReserveMoney;
    }
    
    //결과창이 끝나고 다시 Bet에 맞춰 주기 위해서 싱크를 맞추어줌
    public void SyncBlazingReserveMoney()
    {
        //데이터를 연동시킴
        for (int i = 0; i < arrLBlazingReserveMoneyToServer.Length; ++i)
        {
            // Overwrites the selected bet's row slot by slot; the server array must not be longer
            // than the table's second dimension, and other bets' rows stay as they were.
            arrLBlazingReserveMoney[objManager.betTabObjs.SelectedIndex, i] = arrLBlazingReserveMoneyToServer[i];
        }
        ChangeBetBlazingReserveMoney(false);
    }

    //배팅이 바뀔 때 마다 예약금을 바꾸어 줌.
    public void ChangeBetBlazingReserveMoney(bool _isTweenCounting = true)
    {
        // Each label shows the stored reserve plus total bet times the table entry; e.g. reserve
        // 2000, total bet 100 and table value 50 give 2000 + 5000 = 7000.
        for (int i = 0; i < 5; ++i)
        {
            // Tweening is skipped when the normal panel is hidden, so the value is already final
            // when that panel next appears.
            if (_isTweenCounting && arrGoUi[(int)UiArrIndex.S_NORM].gameObject.activeSelf)
            {
                //증감연산으로 인하여 원래 돈과 맞지 않는 경우가 있음.
                arrTktNormalBlazingReserve[i].setLabelLongTextTween(arrLBlazingReserveMoney[objManager.betTabObjs.SelectedIndex, i] + 
                    objManager.getTotalBet() * arrNBlazingTable[i + 4], 0, 0.5f);    //보너스 금액 표시
            }
            else
            {
                arrTktNormalBlazingReserve[i].longValue = arrLBlazingReserveMoney[objManager.betTabObjs.SelectedIndex, i] + 
                    objManager.getTotalBet() * arrNBlazingTable[i + 4]; //보너스 금액 표시
            }
        }
    }

    //돈 저장
    public void SavingBlazingMoney()
    {
        for (int i = 0; i < 5; ++i)
        {
            // Integer arithmetic, multiplied before divided: total bet 3000 with rake 25 adds 3000
            // * 25 / 1000 = 75, while total bet 30 with the same rake adds 750 / 1000 = 0.
            arrLBlazingReserveMoney[objManager.betTabObjs.SelectedIndex, i] += objManager.getTotalBet() * arrUnBlazingRake[i + 4] / 1000; //100/1,000 6프로당 드랍 쌓임. 
        }

        ChangeBetBlazingReserveMoney(true);
    }

    //이번 스핀에 blazing 심볼을 얻었는지 확인
    public bool GetBlazingSymbolWin()
    {
        // Tests the Blazing bit of each marked cell in the 5 x 3 grid; the break leaves only the
        // inner loop, but the result stays true once any cell matched.
        bool bIsBlazingSymbol = false;
        for(int x= 0; x < 5; ++x)
        {
            for (int y = 0; y < 3; ++y)
            {
                if ((rillManager.resultInfoPck.bMarkedSymbols[x, y] & (byte)aSYMBOL.Blazing) > 0)
                {
                    bIsBlazingSymbol = true;
                    break;
                }
            }
        }

        return bIsBlazingSymbol;
    }

    //현재 탑 state, (결과창이 끝난 이후 동작시킴)
    private int nTopMode = -1;
	private int nModeType = -1;

	#region SetUiMode
    //톱 Ui state 바뀔 때 설정
    public void SetUiMode(int _nTopMode, System.Action _EndEvent)
    {
        // A value other than -1 means a sequence is running, so the request is queued and retried
        // from CheckTopUiChange.
        if(nTopMode != -1)
        {
            StartCoroutine(CheckTopUiChange(_nTopMode, _EndEvent));
            return;
        }


		// A request for only the normal panel while it is already showing finishes at once,
		// without any door animation.
		if ((int)BLAZING_TOP_TYPE.NORMAL == _nTopMode)
		{
			//노말 상태 이면서, 노말일 떄는 무조건 pass
			if (GetTopUiNormal())
			{
				_EndEvent();
				return;
			}
		}
        nTopMode = 0;
       

        //나중에 콜백을 받아 줄 콜백 함수 등록
        acSetTopUiEndEvent = _EndEvent;

        // The mask replaces nTopMode, which also marks the class busy; the callback stored above
        // is later invoked without a null check, so it must be non-null.
        nTopMode = _nTopMode;
        CalculationTopUiPoint();
    }

    private System.Action acSetTopUiEndEvent = null;

    //한 Top UI 날릴 때 마다 다른 Ui도 연달아서 실행시켜 줌.
    private void CalculationTopUiPoint()
    {
        // Picks the highest-priority bit still set, clears it and plays that panel; EffectSetUI
        // calls back here after each non-normal panel, so a mask is consumed one panel at a time.
        int nIndex = -1;

        // Priority order is BLAZING_WIN_UP, BLAZING_CONGRATULATION, BONUS_GAME_CHK, BONUS_GAME_ON,
        // BONUS_GAME_RESULT, BLAZING_PAY_TABLE and last NORMAL; e.g. 13 (8|4|1) runs the bonus-on
        // panel, then the result panel, then normal.
        if ((nTopMode & (int)BLAZING_TOP_TYPE.BLAZING_WIN_UP) > 0)
        {
            nIndex = (int)UiArrIndex.S_SHOWBLAZINGWIN;
            nTopMode -= (int)BLAZING_TOP_TYPE.BLAZING_WIN_UP;                
        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.BLAZING_CONGRATULATION) > 0)
        {

            nIndex = (int)UiArrIndex.S_CONGRATULATION;
            nTopMode -= (int)BLAZING_TOP_TYPE.BLAZING_CONGRATULATION;
        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.BONUS_GAME_CHK) > 0)
        {
            nIndex = (int)UiArrIndex.S_WIN_1;
            nTopMode -= (int)BLAZING_TOP_TYPE.BONUS_GAME_CHK;

        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.BONUS_GAME_ON) > 0)
        {
            nIndex = (int)UiArrIndex.S_WIN_2;
            nTopMode -= (int)BLAZING_TOP_TYPE.BONUS_GAME_ON;
        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.BONUS_GAME_RESULT) > 0)
        {
            nIndex = (int)UiArrIndex.S_WIN_3;
            nTopMode -= (int)BLAZING_TOP_TYPE.BONUS_GAME_RESULT;                
        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.BLAZING_PAY_TABLE) > 0)
        {
            nIndex = (int)UiArrIndex.S_PAY_TABLE;
            nTopMode -= (int)BLAZING_TOP_TYPE.BLAZING_PAY_TABLE;
        }
        else if ((nTopMode & (int)BLAZING_TOP_TYPE.NORMAL) > 0)
        {            
            nIndex = (int)UiArrIndex.S_NORM;

            // Subtracting 1 clears the NORMAL bit; because it is tested last, no other bits remain
            // and nTopMode becomes 0, which still counts as busy until EffectSetUI sets -1.
            nTopMode--;                
        }
        else
        {
            //계산 끝
            nTopMode = -1;
            // Reached when the mask runs out without NORMAL, e.g. a pay-table-only request: the
            // sequence ends on the last panel shown and the caller's callback fires.
            acSetTopUiEndEvent();
            return;
        }

        StartCoroutine(EffectSetUI(nIndex));
    }

    private IEnumerator EffectSetUI(int _nModeArray)
    {
        //보너스 머니가 딱 하는 타이밍에 브금꺼주어야 함.
        if(_nModeArray != (int)UiArrIndex.S_NORM)
        {
            BlazingSlotManager.sndPlayer.stopBGM();
        }
        
        // The congratulation panel first plays the hit animation on skaNormalGainBlazing for about
        // 1.6 s, hiding the matching reserve label and restoring all labels at the end.
        if (_nModeArray == (int)UiArrIndex.S_CONGRATULATION)
        {            
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BlazingWinNum);
            SetNormalWinAni(true);
            yield return new WaitForSeconds(0.8f);
            skaNormalGainBlazing.Reset();
            yield return new WaitForSeconds(0.7f);
            skaNormalGainBlazing.AnimationName = "off";
            skaNormalGainBlazing.Reset();
            SetNormalWinAni(false);
            yield return new WaitForSeconds(0.1f);
        }

        //결과 상황별로 들어오는 게 다 다른 것에 유의함.
        StartDoorAni();

        WinTopMoney.EndAni();        

        if (_nModeArray != (int)UiArrIndex.S_NORM)
        {
            // The panel is swapped 0.7 s after the door animation starts; the door fire loops from
            // here until DOOR_OPEN_END 0.7 s later.
            yield return new WaitForSeconds(0.7f);

            //배경불 바꿔주기
            SetFireType(SET_FIRE_TYPE.DOOR_OPEN);
            // Passes the chosen index to N_Utils.setObjActiveInArr before TopUIConvertSet fills
            // that panel's labels and starts its counters.
            N_Utils.setObjActiveInArr(arrGoUi, _nModeArray);
            TopUIConvertSet(_nModeArray);
            DoorOpenEvent(_nModeArray);
            yield return new WaitForSeconds(0.1f);

            WinTopMoney.EndAni();

            yield return new WaitForSeconds(0.6f);

            SetFireType(SET_FIRE_TYPE.DOOR_OPEN_END);
            

            // The pay table gets no hold time and goes straight on to the next bit; the other
            // panels wait before moving on.
            if (_nModeArray != (int)UiArrIndex.S_PAY_TABLE)
            {
                if (_nModeArray == (int)UiArrIndex.S_WIN_1)
                {
                    yield return new WaitForSeconds(2.0f);                    
                }
                else if (_nModeArray == (int)UiArrIndex.S_WIN_2)
                {
                    yield return new WaitForSeconds(2.0f);                    
                }
                else if (_nModeArray == (int)UiArrIndex.S_WIN_3)
                {
                    // The bonus-result panel plays top money level 2 and is held 4 s, covering the
                    // 1 s credit Invoke and the counter started by TopUIConvertSet.
                    WinTopMoney.StartAni(true, 2);

                    yield return new WaitForSeconds(4.0f);                                      
                }
                else if (_nModeArray == (int)UiArrIndex.S_CONGRATULATION)
                {
                    // Congratulation and big win differ only in the flag passed to
                    // spinGetMoneyToTopUi; the account is credited 3.4 s after the panel opens,
                    // and 0.3 s later the next bit is handled.
                    WinTopMoney.StartAni(true ,GetOpenTopMoneyAniLevel());

                    yield return new WaitForSeconds(0.7f);

                    rillManager.spinGetMoneyToTopUi(false);

                    yield return new WaitForSeconds(2.7f);
                    GetTopGainMoney();

                    yield return new WaitForSeconds(0.3f);                    
                }
                else if(_nModeArray == (int)UiArrIndex.S_SHOWBLAZINGWIN)
                {
                    WinTopMoney.StartAni(true, GetOpenTopMoneyAniLevel());

                    yield return new WaitForSeconds(0.7f);

                    rillManager.spinGetMoneyToTopUi(true);                    

                    yield return new WaitForSeconds(2.7f);
                    GetTopGainMoney();

                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    yield return new WaitForSeconds(1.8f);                    
                }
            }

            // Recurses through CalculationTopUiPoint, so each remaining bit of the mask follows
            // only after this panel's waits.
            CalculationTopUiPoint();
        }
        else
        {
            //기본 브금 깔고, 스핀하셈.
            acSetTopUiEndEvent();

            // For the normal panel the caller's callback runs first, so play can resume while the
            // door finishes; nTopMode stays 0 for the next 0.7 s, so new requests queue until it
            // is reset below.
            yield return new WaitForSeconds(0.7f);

            //배경불 바꿔주기
            SetFireType(SET_FIRE_TYPE.DOOR_OPEN);
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_DoorClose);

            N_Utils.setObjActiveInArr(arrGoUi, _nModeArray);
            TopUIConvertSet(_nModeArray);
            
            nTopMode = -1;

            yield return new WaitForSeconds(0.7f);

            SetFireType(SET_FIRE_TYPE.DOOR_OPEN_END);
        }
    }

    private enum SET_FIRE_TYPE
    {
        NULL,
        NORMAL,
        BIG_WIN,
        DOOR_OPEN,
        DOOR_OPEN_END,
        PAY_TABLE,
    }

    private void	TopUIConvertSet(int _nModeArray)
    {
        // Fills the panel just activated and picks the background fire; called while the door fire
        // loops, before the panel is held.
        switch (_nModeArray)
        {
            case (int)UiArrIndex.S_NORM:
                SetFireType(SET_FIRE_TYPE.NORMAL);
                break;
            case (int)UiArrIndex.S_WIN_1:
                lGainFeverTotalMoney = 0;
                tmFeverChkCnt.text = slotManager.bFreeSpin_Count.ToString();
                // Shows the selected bet chip times 50 as text followed by " x", taken from the
                // bet chip table rather than from getTotalBet.
                tmFeverChkBettingMoney.text = GameManager.Instance.ToStringMoney(objManager.n64BetChip[objManager.betTabObjs.SelectedIndex] * 50, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + " x";
                sprFeverOnWinSymbol.SetSprite("black_bg");
                SetFireType(SET_FIRE_TYPE.NORMAL);

                break;
            case (int)UiArrIndex.S_WIN_2:
                tmFeverOnCnt.text = slotManager.bFreeSpin_Count.ToString();
                tktFeverOnAllGainMoney.setLabelLongTextTween(0, 0f, 0f);
                tmFeverOnBettingMoney.text = GameManager.Instance.ToStringMoney(objManager.n64BetChip[objManager.betTabObjs.SelectedIndex] * 50, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL) + " x";
                SetFireType(SET_FIRE_TYPE.NORMAL);

                break;
            case (int)UiArrIndex.S_WIN_3:
                tktFeverResultAllGainMoney.originalValue = 0;
                tktFeverResultAllGainMoney.longValue = 0;
                tktFeverResultAllGainMoney.setLabelLongWithOrigin(0);
                float fTime = 0.2f;
                // fTime is shared by the tween and the first sound, and the second sound comes 2.0
                // s later, so changing it shifts all three together.
                tktFeverResultAllGainMoney.setLabelLongTextTween(lGainFeverTotalMoney, fTime, 2.1f);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusNum, fTime);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusMoney, fTime + 2.0f);                

                // Credits lGainFeverTotalMoney 1 s after the panel fills; Invoke takes the method
                // name as a string, so renaming GetTopGainFeverResultMoney stops the credit with
                // no compile error.
                Invoke("GetTopGainFeverResultMoney", 1.0f);
                SetFireType(SET_FIRE_TYPE.NORMAL);

                break;
            case (int)UiArrIndex.S_CONGRATULATION:
                int nWinCount = 0;
                if((int)ESPIN_TYPE.NORMAL == (int)slotManager._espin)
                {
                    nWinCount = rillManager.SpecialSymbolCnt.nNormalBlazingHit;                    
                }
                else
                {
                    nWinCount = rillManager.SpecialSymbolCnt.nFeverBlazingHit;                    
                }

                tktBlazingConGainMoney.originalValue = 0;
                tktBlazingConGainMoney.longValue = 0;

                // No space is inserted, so a count of 6 reads "6BLAZING BONUS".
                arrTmCongratulation[0].text = nWinCount + "BLAZING BONUS";              //어차피 Normal BONUS Strike 또는 Fever
                arrTmCongratulation[1].text = GameManager.Instance.ToStringMoney(0, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

                float fCongratTime = 3.0f;

                // The counter runs up to rillManager.getGainMoney() with the same 3.0 s value used
                // for the two sounds; the account itself is credited separately by
                // GetTopGainMoney.
                tktBlazingConGainMoney.setLabelLongTextTween(rillManager.getGainMoney(), fCongratTime, 2.1f);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusNum, fCongratTime);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusMoney, fCongratTime + 2.0f);

                // A sprite named blazing_hit_icon followed by the count must exist for every count
                // that can occur, e.g. blazing_hit_icon6.
                sprCongratulation.SetSprite("blazing_hit_icon" + nWinCount);
                SetFireType(SET_FIRE_TYPE.NORMAL);
                break;

            //빅윈;
            case (int)UiArrIndex.S_SHOWBLAZINGWIN:
                tktBigWinMoney.originalValue = 0;
                tktBigWinMoney.longValue = 0;
                tktBigWinMoney.setLabelLongWithOrigin(0);
                tmBigWinMoney.text = GameManager.Instance.ToStringMoney(0, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

                float fBigWinTime = 3.0f;
                tktBigWinMoney.setLabelLongTextTween(rillManager.getGainMoney(), fBigWinTime, 2.1f);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusNum, fBigWinTime);
                BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusMoney, fBigWinTime + 2.0f);

                SetFireType(SET_FIRE_TYPE.BIG_WIN);
                break;

            //페이 테이블
            case (int)UiArrIndex.S_PAY_TABLE:
                SetFireType(SET_FIRE_TYPE.PAY_TABLE);
                break;
            default:
                break;
        }
    }

    //TopUi가 같은 무언가를 또 받아온다면 색이 계속 전환되는 것을 방지해야 함.
    private System.Collections.IEnumerator CheckTopUiChange(int _nSaveTopMode, System.Action _SaveEndEvent)
    {
        // Polls every 0.1 s. If several requests wait, the first to resume after the reset starts
        // its sequence, and the others see nTopMode busy again and re-queue through SetUiMode.
        while (nTopMode != -1)
        {
            yield return new WaitForSeconds(0.1f);
        }
        SetUiMode(_nSaveTopMode, _SaveEndEvent);
    }

    //현재 일반 상태인지 체크
    private bool GetTopUiNormal()
    {
        if (arrGoUi[(int)UiArrIndex.S_NORM].activeSelf)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region Fever On

    public void SetFeverOnCnt()
    {
        tmFeverOnCnt.text = slotManager.bFreeSpin_Count.ToString();
    }

    public void SetFeverOnParam(long _lGainMoney)
    {
        // The total grows even while the fever label is hidden; only the on-screen count and its
        // sound depend on visibility.
        lGainFeverTotalMoney += _lGainMoney;
        if (tktFeverOnAllGainMoney.gameObject.activeSelf)
        {
			BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusMoneyFreeSpin);
            tktFeverOnAllGainMoney.setLabelLongTextTween(lGainFeverTotalMoney, 0.0f, 1.3f);
        }
    }

    public void SetFeverOnParam()
    {
        // With no fever hits the symbol slot shows the empty background; otherwise it shows a
        // sprite such as blazing_hit_icon3 for three hits.
        if (rillManager.SpecialSymbolCnt.nFeverBlazingHit == 0)
        {
            sprFeverOnWinSymbol.SetSprite("black_bg");
        }
        else
        {
            sprFeverOnWinSymbol.SetSprite("blazing_hit_icon" + rillManager.SpecialSymbolCnt.nFeverBlazingHit);
        }
    }

    private void SetFireType(SET_FIRE_TYPE _Type)
    {
        // NORMAL, BIG_WIN and PAY_TABLE each leave exactly one of the three background fires
        // active; the door values only drive skaDoorFire and leave the backgrounds alone, and NULL
        // does nothing.
        if (_Type == SET_FIRE_TYPE.NORMAL)
        {
            skaBgFire.gameObject.SetActive(true);
            skaWinGame.gameObject.SetActive(false);
            skaPayTableFire.gameObject.SetActive(false);
        }
        else if (_Type == SET_FIRE_TYPE.BIG_WIN)
        {
            skaBgFire.gameObject.SetActive(false);
            skaWinGame.gameObject.SetActive(true);
            skaPayTableFire.gameObject.SetActive(false);
        }
        else if (_Type == SET_FIRE_TYPE.PAY_TABLE)
        {
            skaBgFire.gameObject.SetActive(false);
            skaWinGame.gameObject.SetActive(false);
            skaPayTableFire.gameObject.SetActive(true);
        }
        else if (_Type == SET_FIRE_TYPE.DOOR_OPEN)
        {
            // The door fire loops until DOOR_OPEN_END swaps in the non-looping off animation; the
            // object stays active in both cases.
            skaDoorFire.loop = true;
            skaDoorFire.AnimationName = "open_eff_on";
            skaDoorFire.Reset();
            skaDoorFire.gameObject.SetActive(true);
        }
        else if (_Type == SET_FIRE_TYPE.DOOR_OPEN_END)
        {
            skaDoorFire.loop = false;
            skaDoorFire.AnimationName = "open_eff_off";
            skaDoorFire.Reset();
            skaDoorFire.gameObject.SetActive(true);
        }
    }

    #endregion

    #region Gain Money

    private void GetTopGainMoney()
    {
        // Total Money 계산
        GlobalData.userTotalAccount = GlobalData.userTotalAccount;
        // Adds this spin's gain from rillManager to the playing account and refreshes the top
        // menu; runs once per congratulation or big-win panel.
        GlobalData.userTotalPlayingAccount += rillManager.getGainMoney();

        // Top Menu의 Money Update
        GlobalData.updateTopMenuMoney();
    }

    private void GetTopGainFeverResultMoney()
    {
        GlobalData.userTotalAccount = GlobalData.userTotalAccount;
        GlobalData.userTotalPlayingAccount += lGainFeverTotalMoney;

        GlobalData.updateTopMenuMoney();
    }

    private void SetNormalWinAni(bool _isOn)
    {
        if(_isOn)
        {
            // The animation name is the hit count plus "hit", e.g. 7 gives "7hit".
            skaNormalGainBlazing.AnimationName = string.Format("{0}hit", rillManager.SpecialSymbolCnt.nNormalBlazingHit);
            skaNormalGainBlazing.Reset();

            // Hit counts start at 5, so 5 hides the first reserve label and 9 the fifth; a count
            // below 5, such as a fever spin's 0, hides none.
            if (rillManager.SpecialSymbolCnt.nNormalBlazingHit >= 5)
            {
                arrTktNormalBlazingReserve[rillManager.SpecialSymbolCnt.nNormalBlazingHit - 5].gameObject.SetActive(false);
            }
        }
        else
        {
            for(int i=0; i< arrTktNormalBlazingReserve.Length; ++i)
            {
                arrTktNormalBlazingReserve[i].gameObject.SetActive(true);
            }
        }
    }
    #endregion

    private void StartDoorAni()
    {
        goDoor.SetActive(true);
        skaDoor.AnimationName = "animation";
        skaDoor.Reset();
        BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_DoorAni);
    }

    private void DoorOpenEvent(int _nModeArray)
    {
        // Bonus-on plays the door-close sound, and check, result, congratulation and big win play
        // the bonus-close sound; pay table and normal get no sound here.
        if (_nModeArray == (int)UiArrIndex.S_WIN_1)
        {
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusClose);
        }
        else if (_nModeArray == (int)UiArrIndex.S_WIN_2)
        {
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_DoorClose);
        }
        else if (_nModeArray == (int)UiArrIndex.S_WIN_3)
        {
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusClose);
        }
        else if (_nModeArray == (int)UiArrIndex.S_CONGRATULATION)
        {
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusClose);
        }
        else if (_nModeArray == (int)UiArrIndex.S_SHOWBLAZINGWIN)
        {
            BlazingSlotManager.sndPlayer.playSound((int)ME_SND.ME_BonusClose);
        }
    }

    private int GetOpenTopMoneyAniLevel()
    {
        int nLevel = 0;
        // Maps the normal hit count to the top money animation level: 5 gives 1, 6 or 7 give 2,
        // and any other non-zero count gives 3.
        if(rillManager.SpecialSymbolCnt.nNormalBlazingHit != 0)
        {
            switch(rillManager.SpecialSymbolCnt.nNormalBlazingHit)
            {
                case 5:
                    nLevel = 1;
                    break;
                case 6:
                case 7:
                    nLevel = 2;
                    break;
                default:
                    nLevel = 3;
                    break;
            }
        }
        else
        {
            // With no normal hits the level comes from the big-win type: BIGWIN_1 gives 1,
            // BIGWIN_2 and BIGWIN_3 give 2, BIGWIN_4 gives 3, and anything else leaves 0.
            if (slotManager.GetBigWinType == ME_SHARET.BIGWIN_1)
            {
                nLevel = 1;
            }
            else if (slotManager.GetBigWinType == ME_SHARET.BIGWIN_2)
            {
                nLevel = 2;
            }
            else if (slotManager.GetBigWinType == ME_SHARET.BIGWIN_3)
            {
                nLevel = 2;
            }
            else if (slotManager.GetBigWinType == ME_SHARET.BIGWIN_4)
            {
                nLevel = 3;
            }
        }

        return nLevel;
    }
}
