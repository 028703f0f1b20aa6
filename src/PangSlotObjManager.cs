/*
 * Drives the slot machine's on-screen controls: the line and bet selection tabs, the total bet
 * label, the auto-spin and spin button states, the free-spin penguin gauge, the igloo highlights
 * and the result popups. Awake finds the PangSlotManager. Start then builds the pay line markers
 * and wires the tab buttons so that their clicks are sent by message to that manager, which calls
 * back into the public methods here. The selected tab indices, n64BetChip and tTotalbet are the
 * shared state, and each path that changes the line or bet recomputes the labels and tTotalbet
 * from them. setBetChips needs Start to have run first, because Start fills chipLabels.
 */
using UnityEngine;
using Holoville.HOTween;
using Spine.Unity;


public class PangSlotObjManager : MonoBehaviour
{

	/// <summary>
	/// Found in Awake, so Start's button wiring can use it; it supplies the option limits and
	/// free-spin counts and is the message target for tab clicks.
	/// </summary>
	PangSlotManager pangManager;

	public Transform penguin;                       // 펭귄 위치 이동용
	public tk2dTextMesh freeSpinGageTxt;            // 펭귄 솔찬이 움직이는 프로그래스바위에 떠있는 글씨.. like 2/10
	public int nowFreeSpinBetIndex;                 // 펭귄의 위치를 초기화 한 후로, 얼마나 쌓였는가 저장.. 움직일 때 사용함.

	public Transform pangPayLinePre;                // 페이라인 만들어주는 얘
	public Transform bgObj;                         // 페이라인 띄울 때 parent 로 설정할 배경.. 페이라인 인디케이터 클릭했을 때 스케일 조정시에도 사용
	public Transform payLines;                      // 원본데이터 들고있음.. 
	public Transform txtPre;                        // free spin 게이지 상승했을 때 〃 라고 뜨는 프리팹

	public tk2dTextMesh betChipLabel;               // 바뛰고 나서 남은돈 표시
	public tk2dTextMesh lineLabel;                  // 선택한 라인 표시
	public long[] n64BetChip;                       // 국가 별.. 혹은 지역 화폐단위에 따라 변동되는 값
	public GameObject lineBetBtObj;                 // 라인, 벳 버튼있는 UI 오브젝트
	BoxCollider colBet;                             // 터치 영역 설정용
	BoxCollider colLines;                           // 터치 영역 설정용

	public int[] autoSpinCnts;                      // 오토 스핀 버튼을 누르면 올라오는 메뉴에 출력할 글씨
	public Transform[] autoSpinListItems;           // autoSpinCnts 에 셋팅한 값을 대입할 텍스트.
	public GameObject[] autoSpinBts;                // play mode, auto mode, pause 가 forEach 식으로 참조되는 ( 0 ~ 2 )
	public GameObject autoSpinList;                 // 얘의 액티브가 세팅되면서 발동

	public tk2dUIToggleButtonGroup lineTabObjs;     // 선택가능한 라인 목록
	public tk2dUIToggleButtonGroup betTabObjs;      // 선택가능한 벳 목록

	public tk2dTextMesh socialTablePointTxt;        // 현재 US 달러가 쌓인 테이블에 들어온 칩 표시
	long _socialTablePoint;                         // 내부적으로 저장함

	public tk2dTextMesh totalbet;                   // 총 벳 표시

	public N_UITKTextNumUpdater winchipUpdater;     // 롤링해주는 얘

	public GameObject[] spinBts;                    // auto, playOn, start 가 forEach 식으로 액티브 되면서 참조되는

	public byte freeSpinPoint;                      // 펭귄 progress bar 에서 사용되는 현재 값
	public byte bFreespinMaxGauge = 10;             // 펭귄 progress bar 에서 사용되는 최대치
	public GameObject freeSpinGage;                 // 제펭귄 말고 펭귄 progress bar 부모
	public Transform freeSpinResult;                // 2번째 페이지 보넌스를 획득하여 올라오는 결과에 참조되는
	public GameObject[] freeSpinObjs;               // 펭귄 progress, 특이사항 등 프리스핀에서만 표시되어야하는 다른데에서도 참조되는 ( 0 ~ 3 )
	public GameObject userObjs;                     // 좌상단 유저 관련 UI 부모
	public GameObject bottomUIs;                    // 하단에 offer, prev page, help, next page 버튼이 위치한 부모
	public GameObject penguinAct;                   // 제펭귄 등장신에서의 연출부

	public Spine.Unity.SkeletonAnimation[] igloos;  // 이글루 애니메이션
	public tk2dTextMesh[] iglooTxts;                // 이글루 아래에 위치한 텍스트

	public tk2dTextMesh freeSpinCntTxt;             // plus label 좌측의 수치
	public N_SocialTimer socialTimer;

	public SicboBtLight lightEff;                   // 버튼 깜빡거리는 애
	public GameObject payTable;                     // 페이테이블 뷰
	public GameObject socialGuide;                  // 한달 동안 VIP5 이상일 때 나오는 설명창

	

	bool isFreeSpin;
	/// <summary>
	/// One label per bet tab; filled by initToggleBts and written by setBetChips.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	/// <summary>
	/// Line counts indexed by lineTabObjs.SelectedIndex; the six entries match the six line tabs,
	/// so index 5 yields 30.
	/// </summary>
	byte[] nSelectLine = { 1, 5, 10, 20, 25, 30 };
	/// <summary>
	/// Indexed by pay line number minus one; initPayLineObj fills all 30 slots.
	/// </summary>
	public GameObject[] payLineNumObjs = new GameObject[30];


	void Awake()
	{
		// -1 matches no bet index, so the first betChangeInitGage or changeFreeSpinGage call
		// always resets the gauge.
		nowFreeSpinBetIndex = -1;
		pangManager = FindObjectOfType<PangSlotManager>();
	}

	void Start()
	{
		initPayLineObj();
		initToggleBts();
	}

	void Update()
	{
	}

	/// <summary>
	/// Builds 30 numbered markers in two columns of 15 under bgObj and moves each matching payLine
	/// child under its marker, so showing a marker also shows its line; every marker starts hidden.
	/// </summary>
	void initPayLineObj()
	{
		int[] vals;
		int[] valsB;

		float firstX = 179.6f;

		float firstXx = -343.4f;

		// Rows are 26 units apart: row 0 sits at y 179.6 and row 14 at 179.6 - 26 * 14 = -184.4.
		float moveY = 52f / 2f;

		// Together the two arrays hold each number from 1 to 30 exactly once, so every
		// payLine0..payLine29 child is moved once.
		vals = new int[] { 4, 2, 6, 12, 26, 10, 28, 1, 8, 11, 13, 27, 7, 3, 5 };
		valsB = new int[] { 19, 20, 22, 24, 16, 29, 9, 14, 30, 15, 17, 25, 23, 18, 21 };

		for ( int i = 0; i < 15; i++ )
		{
			Transform tPayLine = Instantiate( pangPayLinePre ) as Transform;
			tPayLine.parent = bgObj;
			tPayLine.localScale = Vector3.one;
			tPayLine.localPosition = new Vector3( firstXx, firstX - moveY * i, -540f );
			tPayLine.Find( "txt" ).GetComponent<tk2dTextMesh>().text = vals[i].ToString();
			payLineNumObjs[vals[i] - 1] = tPayLine.gameObject;

			// payLine children are numbered from zero, so marker 4 takes payLine3.
			payLines.Find( "payLine" + ( vals[i] - 1 ) ).parent = tPayLine;

			tPayLine.gameObject.SetActive( false );
		}

		for ( int i = 0; i < 15; i++ )
		{
			Transform tPayLine = Instantiate( pangPayLinePre ) as Transform;
			tPayLine.parent = bgObj;
			tPayLine.localScale = Vector3.one;
			// Same rows as the first loop, mirrored to x 343.4 for the right column.
			tPayLine.localPosition = new Vector3( -firstXx, firstX - moveY * i, -540f );
			tPayLine.Find( "txt" ).GetComponent<tk2dTextMesh>().text = valsB[i].ToString();
			payLineNumObjs[valsB[i] - 1] = tPayLine.gameObject;
			payLines.Find( "payLine" + ( valsB[i] - 1 ) ).parent = tPayLine;

			tPayLine.gameObject.SetActive( false );
		}
	}


	/// <summary>
	/// Expects at least four chip values. Writes the tab labels first, then stores the array so
	/// that getBetChip reads the new values.
	/// </summary>
	public void setBetChips( long[] p_n64BetChip )
	{

		for ( int i = 0; i < 4; i++ )
		{
			chipLabels[i].text = GameManager.Instance.ToStringMoney( p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
		}

		n64BetChip = p_n64BetChip;
		betChipLabel.text = GameManager.Instance.ToStringMoney( getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
		totalbet.text = GameManager.Instance.ToStringMoney( getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );

		// Cached total: for example, chip 100 with the 25-line tab gives 2500. getTotalBet returns
		// this value without recomputing it.
		tTotalbet = getBetChip() * getSelectedLine();
	}

	long tTotalbet;
	public long getTotalBet()
	{
		return tTotalbet;
	}

	/// <summary>
	/// Copies the manager's first four spin counts into the list labels and hides each entry whose
	/// spin limit is above the player's level.
	/// </summary>
	public void setAutoSpinListLabel()
	{
		autoSpinCnts = new int[4];
		for ( int i = 0; i < 4; i++ )
		{
			autoSpinCnts[i] = (int)pangManager.slotOptionInfo.dwSpinCount[i];

			autoSpinListItems[i].Find( "Text" ).GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if ( GlobalData.g_bLevel < pangManager.slotOptionInfo.dwSpinLimit[i] )
			{
				autoSpinListItems[i].gameObject.SetActive( false );
			}
			else {
				autoSpinListItems[i].gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// A stored default bet above zero overrides p_betChip; otherwise p_betChip becomes the stored
	/// default. If no chip value matches, the selected tab is left unchanged.
	/// </summary>
	public void setBetChipCurrent( uint p_betChip )
	{
		// 다른 계정, 혹은 다른 머신에서 게임을 진행하다 돌아온 경우에..
		// 새로 수정된 벳칩수가 있고, 현 머신에서 사용중인 벳칩수와 다르다면
		// 디비에는 최종 선택으로 저장해 둔 수치가 updateBetChip 때문에 언제나 갱신되고있을 수밖에 없을 것.
		// defaultBetMoney 은 디비에서 가져오는 것으로 하고, 이 데이터는 계정을 변경하면 fetch 를 다시해주면서 갱신된다는 것을 고려해서 작성.

		if ( N_GData.instance.defaultBetMoney > 0 )
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else {
			N_GData.instance.defaultBetMoney = p_betChip;
		}

		for ( int i = 0; i < 4; i++ )
		{
			if ( n64BetChip[i] == (long)p_betChip )
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Scans tabs 1 to 3 for the first whose bet limit is above the player's level; the tab
		// before it is the highest allowed. For example, level 5 with limits 0, 3, 10, 20 stops at
		// 2 and caps the selection at 1; with nothing locked the cap is 3.
		int temp = 1;
		for ( ; temp < 4; temp++ )
		{
			if ( GlobalData.g_bLevel < pangManager.slotOptionInfo.dwBetLimit[temp] )
			{
				break;
			}
		}
		temp -= 1;

		if ( betTabObjs.SelectedIndex > temp )
		{
			betTabObjs.SelectedIndex = temp;
		}

		// Refreshes the gauge and the labels for the possibly capped selection.
		setLineBetLabels();
	}
	/// <summary>
	/// Wires the six line tabs and four bet tabs to call onSelectLineTap or onSelectBetTap on the
	/// manager's object, and caches each bet tab's label for setBetChips.
	/// </summary>
	void initToggleBts()
	{
		for ( int i = 0; i < 6; i++ )
		{
			tk2dUIItem item = lineTabObjs.transform.Find( "line" + i ).Find( "RadioBtn" ).GetComponent<tk2dUIItem>();
			item.sendMessageTarget = pangManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectLineTap";
		}

		for ( int i = 0; i < 4; i++ )
		{
			tk2dUIItem item = betTabObjs.transform.Find( "line" + i ).Find( "RadioBtn" ).GetComponent<tk2dUIItem>();
			item.sendMessageTarget = pangManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find( "line" + i ).Find( "RadioBtn" ).Find( "Graphics" ).Find( "txt" ).GetComponent<tk2dTextMesh>();
		}

		// Default selection is index 5 of nSelectLine.
		lineTabObjs.SelectedIndex = 5; // 30 line
	}

	/** 스핀 가능한 벳 등급 변경 */
	public void setBetListLock()
	{
		for ( int i = 0; i < 4; i++ )
		{
			// A tab is shown only once the player's level reaches its bet limit.
			if ( pangManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel )
			{
				betTabObjs.transform.Find( "line" + i ).gameObject.SetActive( false );
			}
			else {
				betTabObjs.transform.Find( "line" + i ).gameObject.SetActive( true );
			}
		}
	}

	public byte getSelectedLine()
	{
		return nSelectLine[lineTabObjs.SelectedIndex];
	}

	public long getBetChip()
	{
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public void onClickLines()
	{
		lineTabObjs.gameObject.SetActive( true );

		lineTabObjs.transform.localScale = new Vector3( 1f, 0.1f, 1f );
		// The list opens by growing from a tenth of its height to full height over 0.2 seconds.
		HotweenAnimation.ScaleTo( lineTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve );
	}

	/// <summary>
	/// Hides the list, then recomputes the line label, the total label and tTotalbet from the new
	/// selection.
	/// </summary>
	public void onSelectLineTap()
	{
		lineTabObjs.gameObject.SetActive( false );

		lineLabel.text = nSelectLine[lineTabObjs.SelectedIndex].ToString();
		totalbet.text = GameManager.Instance.ToStringMoney( getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
		tTotalbet = getBetChip() * getSelectedLine();
	}

	public void onClickBets()
	{
		betTabObjs.gameObject.SetActive( true );

		betTabObjs.transform.localScale = new Vector3( 1f, 0.1f, 1f );
		HotweenAnimation.ScaleTo( betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve );

		// Also shows the jackpot guide pointed at the current bet tab.
		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos( betTabObjs.SelectedIndex );
	}

	public void closeTabs()
	{
		lineTabObjs.gameObject.SetActive( false );
		betTabObjs.gameObject.SetActive( false );
		autoSpinList.SetActive( false );
	}

	public void onSelectBetTap()
	{
		// Stores the choice so that later setBetChipCurrent calls prefer it over the value they
		// are given.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		betTabObjs.gameObject.SetActive( false );

		setLineBetLabels();
		PopupManager.Instance.setJackPotGuideMyPos( betTabObjs.SelectedIndex );
	}

	void setLineBetLabels()
	{
		// Resets the penguin gauge for the selected bet before refreshing the bet label, the total
		// label and tTotalbet.
		betChangeInitGage( betTabObjs.SelectedIndex );

		betChipLabel.text = GameManager.Instance.ToStringMoney( getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
		totalbet.text = GameManager.Instance.ToStringMoney( getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );

		tTotalbet = getBetChip() * getSelectedLine();
	}

	long socialTablePoint
	{
		get
		{
			return _socialTablePoint;
		}
		set
		{
			// Setting the value also refreshes the table point label, so setSocialPoint updates
			// both together.
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney( _socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY );
		}
	}

	public void setSocialPoint( long p_n64TablePoint )
	{
		socialTablePoint = p_n64TablePoint;
	}




	public void setSpinBt( int p_index )
	{
		N_Utils.setObjActiveInArr( spinBts, p_index );
	}



	///   free spin

	public void setFreeSpinGage( byte p_point )
	{
		// A repeated point returns early and leaves the penguin and label as they are.
		if ( freeSpinPoint == p_point )
		{
			return;
		}
		freeSpinPoint = p_point;

		if ( freeSpinPoint > bFreespinMaxGauge )
		{
			freeSpinPoint = bFreespinMaxGauge;
		}

		// Maps the point onto x from -225 to 225: for example, 2 of 10 gives -225 + 90 = -135, and
		// the mover animates there.
		penguin.GetComponent<PangSlotPenguinMover>().setTargetPos( new Vector3( -225 + ( 450f * freeSpinPoint / bFreespinMaxGauge ), penguin.localPosition.y, penguin.localPosition.z ) );
		freeSpinGageTxt.text = freeSpinPoint + "/" + bFreespinMaxGauge;
	}

	/// <summary>
	/// Uses the same nowFreeSpinBetIndex check as betChangeInitGage, but reads the manager's
	/// current freeSpinGage instead of a per-bet count.
	/// </summary>
	public void changeFreeSpinGage( int p_betIndex )
	{
		if ( nowFreeSpinBetIndex == p_betIndex )
		{
			return;
		}
		// Snaps the penguin back to the start before applying the new point, so it walks forward
		// from zero.
		penguin.GetComponent<PangSlotPenguinMover>().setFirstPos();
		setFreeSpinGage( pangManager.freeSpinGage );
		nowFreeSpinBetIndex = p_betIndex;
	}

	public void betChangeInitGage( int p_betIndex )
	{
		if ( nowFreeSpinBetIndex == p_betIndex )
		{
			return;
		}
		penguin.GetComponent<PangSlotPenguinMover>().setFirstPos();
		// Each bet index has its own stored count from the manager.
		setFreeSpinGage( pangManager.getFreeSpinCnts()[p_betIndex] );
		nowFreeSpinBetIndex = p_betIndex;
	}

	public void freeSpinGageUpTxt( byte upPoint )
	{
		// Skipped while the mover is inactive. Otherwise a "+ n" label on the penguin fades, rises
		// 50 units over 1.5 seconds and is destroyed after 1.8.
		if ( !PangSlotPenguinMover.isThisActive )
		{
			return;
		}
		Transform upTxt = Instantiate( txtPre ) as Transform;
		upTxt.parent = penguin;
		upTxt.localPosition = Vector3.back * 0.1f;
		upTxt.localScale = Vector3.one * 3f;
		upTxt.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime( 1f, 0.5f );
		upTxt.GetComponent<tk2dTextMesh>().text = "+ " + upPoint;
		HotweenAnimation.MoveTo( upTxt, Vector3.up * 50f, 0f, 1.5f, EaseType.AnimationCurve );
		Destroy( upTxt.gameObject, 1.8f );
	}

	public void setFreeSpinState( bool p_isFreeSpin, int p_lineIndex = 0, int p_betIndex = 0 )
	{
		// Stores the flag and branches on it; setIglooAni reads the stored value later.
		if ( isFreeSpin = p_isFreeSpin )
		{
			closeTabs();
			// During free spins the caller supplies the line and bet, and the line and bet buttons
			// are hidden.
			lineTabObjs.SelectedIndex = p_lineIndex;
			betTabObjs.SelectedIndex = p_betIndex;
			setLineBetLabels();
			lineBetBtObj.SetActive( false );
			setSpinBt( 3 ); // start
			freeSpinUISkinChange( 1 ); // free spin color
		}
		else {
			lineBetBtObj.SetActive( true );
			freeSpinUISkinChange( 0 ); // nomal spin color
		}

	}

	public byte freeSpinCnt
	{
		set { freeSpinCntTxt.text = value.ToString(); }
	}

	public void freeSpinUISkinChange( int p_index )
	{
		// Sets the shared skin index and broadcasts it to the user and bottom UI groups; index 0
		// shows the penguin gauge, while any other index hides it and activates penguinAct.
		N_Tk2dSpiteChanger.nowGIndex = p_index;
		userObjs.BroadcastMessage( "setTk2dSpriteIndex", p_index );
		bottomUIs.BroadcastMessage( "setTk2dSpriteIndex", p_index );

		if ( p_index == 0 )
		{
			N_Utils.setObjActiveInArr( freeSpinObjs, -1 );
			freeSpinGage.SetActive( true );
		}
		else {
			N_Utils.setObjActiveInArr( freeSpinObjs, 1000 );
			freeSpinGage.SetActive( false );
			penguinAct.SetActive( true );
		}
	}

	public void setIglooAni( int p_index )
	{
		Debug.Log( "setIglooAni " + isFreeSpin );
		// Acts only in free-spin mode. -1 sets every igloo to animation "03"; otherwise the chosen
		// igloo plays "02" with an enlarged white label, and the others play "03" with a dimmed
		// label.
		if ( !isFreeSpin )
		{
			return;
		}
		int i;
		if ( p_index == -1 )
		{
			for ( i = 0; i < igloos.Length; i++ )
			{
				igloos[i].AnimationName = "03";
				igloos[i].Reset();
			}
		}
		else {
			if ( p_index >= igloos.Length )
			{
				// An index past the end is clamped: for example, 7 with five igloos highlights
				// index 4.
				p_index = igloos.Length - 1;
			}

			for ( i = 0; i < igloos.Length; i++ )
			{
				if ( p_index == i )
				{
					igloos[i].AnimationName = "02";
					iglooTxts[i].transform.localScale = Vector3.one * 3f;
					iglooTxts[i].color = Color.white;

				}
				else {
					igloos[i].AnimationName = "03";
					iglooTxts[i].transform.localScale = Vector3.one * 1.970443f;
					iglooTxts[i].color = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
				}
				igloos[i].Reset();
			}
		}

	}

	public void showFreeSpinResult( byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback )
	{
		PangSlotManager.sndPlayer.playSound( 11 ); // result

		freeSpinResult.gameObject.SetActive( true );
		// The callback is handed to the result object's N_ObjAutoHide rather than being called
		// here.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find( "freespinCnt" ).GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find( "totalWinTxt" ).GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney( p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
	}

	public void showLightAni( float p_delay )
	{
		// Blinks between fully transparent and 0.35 alpha after p_delay.
		lightEff.minAlpha = 0;
		lightEff.maxAlpha = 0.35f;

		lightEff.setFadeDelayAni( p_delay, 1, 8 );
	}

	public void showPayTable()
	{
		payTable.SetActive( true );
	}

	public void showSocialGuide()
	{
		socialGuide.SetActive( true );
	}

	/// <summary>
	/// p_onOff
	/// 0 : play
	/// 1 : auto
	/// 2 : pause
	/// </summary>
	/// <param name="p_onOff">P on off.</param>
	public void setAutoSpin( int p_onOff )
	{
		N_Utils.setObjActiveInArr( autoSpinBts, p_onOff );
	}

	/// <summary>
	///link to my vip level
	/// </summary>
	public void showVipPop( GameObject p_obj = null )
	{

		// Opens the account popup with showType 2 and passes p_obj as its callback object.
		N_MyAccountPop tPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		tPop.showType = 2;
		tPop.callbackObj = p_obj;
	}


	public void openVipPop( tk2dUIItem item )
	{
		// Treats an item as a bet tab when its grandparent is named "betList", and as an auto-spin
		// item otherwise. The first digit from 1 to 3 found in the item's name picks which level
		// limit the toast shows; a name with none of these digits shows nothing.
		if ( item.transform.parent.parent.name == "betList" )
		{
			for ( int i = 1; i < 4; i++ )
			{
				if ( item.name.Contains( "" + i ) )
				{
					PopupManager.Instance.showToastMsg( string.Format( StringPack.STRING_USERPLEVEL_LIMITED, pangManager.slotOptionInfo.dwBetLimit[i] ), 1f, 1000 );
					break;
				}
			}
		}
		else {

			for ( int i = 1; i < 4; i++ )
			{
				if ( item.name.Contains( "" + i ) )
				{
					PopupManager.Instance.showToastMsg( string.Format( StringPack.STRING_USERPLEVEL_LIMITED, pangManager.slotOptionInfo.dwSpinLimit[i] ), 1f, 1000 );
					break;
				}
			}
		}
	}

	public void SetClickBetBtnParm( bool _isStatus )
	{

		// The colliders are looked up on the first call and cached; true enables the touch areas
		// of both the bet and line buttons, and false disables them.
		if ( colBet == null )
		{
			colBet = lineBetBtObj.transform.Find( "betBt" ).GetComponent<BoxCollider>();
			colLines = lineBetBtObj.transform.Find( "lineBt" ).GetComponent<BoxCollider>();
		}

		if ( _isStatus == true )
		{
			colBet.enabled = true;
			colLines.enabled = true;
		}
		else {
			colBet.enabled = false;
			colLines.enabled = false;
		}
	}
}
