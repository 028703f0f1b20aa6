/*
 * Drives the video poker table's controls and effects for VideoPokerManager. It wires the bet and
 * hand tab buttons so their clicks reach the manager, keeps the chosen chip and hand count as the
 * selected index of two tk2d toggle groups, and redraws the bet, total-bet and payout labels from
 * them. setBetChips and setHandIdx must fill n64BetChip and nHandIdx before any getter or label
 * refresh runs, since those index the arrays by SelectedIndex. Bet and hand choices are copied
 * into N_GData so the setBetChipCurrent and setHandCurrent methods can restore them. It also
 * switches Spine result animations, the lower info sprite and a sliding banner whose tweens are
 * kept so they can be cancelled.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class VideoPokerObjManager : MonoBehaviour {
	/// <summary>
	/// Found by type in Awake; initToggleBts reads it, so a VideoPokerManager must already be in
	/// the scene.
	/// </summary>
	VideoPokerManager slotManager;
	public bool isUIChanging = false;

	public Transform popCameraTran;
	public GameObject nguiBlockObj;
	public GameObject dummyForLoadObj;
	//Social 관련
	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	long _socialTablePoint;

	//하단 버튼
	public GameObject			betBt;
	public GameObject			handBt;
	public byte[]				bGauge;					// 포인트 게이지
	public int playIdxHand = 0;
	// 테이블정보 
	public long[] n64BetChip;
	public tk2dTextMesh			betChipLabel;
	public tk2dTextMesh			handLabel;
	public tk2dTextMesh			totalbet;
	public tk2dSprite			maxHandLabel;
	public tk2dTextMesh			handCntLabel;
	public tk2dTextMesh[]		tableInfo;
	/// <summary>
	/// Per-hand chip last written by setLineBetLabels.
	/// </summary>
	long tTotalbet;
	/// <summary>
	/// Highest bet index left unlocked by setBetListLock; 0 until that runs.
	/// </summary>
	int maxBetIndex;
	//hands
	public int[]				nHandIdx;
	public GameObject doubleUpGroup;
	public GameObject doubleUpBT;

	public GameObject[] mainBts;
	//팝업
	public tk2dUIToggleButtonGroup betTabObjs;
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[ 4 ];

	public tk2dUIToggleButtonGroup handTabObjs;
	tk2dTextMesh[] handLabels = new tk2dTextMesh[ 4 ];

	public GameObject payTable;
	public GameObject socialGuide;
	public GameObject tkuiBlock;
	public tk2dClippedSprite socialGageBar;

	public GameObject pauseBt;
	private int _lastBetIndex;
	private int _lastHandIndex;

	//table
	int[] tableinfoMultiple = new int[] {250, 50, 25, 9, 6, 4, 3, 2, 1};
	public GameObject tableAni;
	string[] tableInfoAniStr = new string[] {"disable", "jacks_or_better", "two_pair", "3_of_a_kind", "straight", "", "", "flush", "full_house", "4_of_a_kind", "straight_flush", "", "royal_flush"};
	//effect
	public Transform textInfoTransform;
	public tk2dTextMesh infoTextMesh;

	//하단
	string[] lowPosInfoTxt			= new string[] {"video_clickdeal", "video_clickcard", "video_youwon", "video_congratulation", "video_pickahigh", "video_success", "video_doubleuphas", "video_thegameresult", "video_trydouble", "video_handover", "video_tryurluck"};
	//홀드이펙트
	string[] lowEffStr				= new string[] {"", "jacks or better", "two pair", "3 of a kind", "straight", "", "", "flush", "full house"};
	/// <summary>
	/// Indexed by result code minus 9 in OnResultEff, so codes 9 to 12.
	/// </summary>
	string[] highEffStr				= new string[] {"4 of a kind", "straight flush", "", "royal flush"};
	/// <summary>
	/// Animation names for OnDoubleupEff, indexed by its argument 0 to 4.
	/// </summary>
	string[] doubleupEffSrt			= new string[] {"success", "draw", "fail", "success_out", "draw_out"};
	public GameObject[] resultEffs;
	public GameObject doubleupEff;
	public GameObject highResultEff;
	public GameObject[] cardResultEffs;

	//트라이
	public GameObject doubleupPanel;
	/// <summary>
	/// Max-hand sprites for hand counts 1, 3, 5 and 10, in that order.
	/// </summary>
	string[] maxCntSprName = new string[] { "video_bt_bet_disable_num1", "video_bt_bet_disable_num3", "video_bt_bet_disable_num5", "video_bt_bet_disable_num10" };


	/// <summary>
	/// Banner tweens: slot 0 holds the slide-in and slot 1 the slide-out.
	/// </summary>
	Tweener[] tweeners = new Tweener[3];
	//연출
	public GameObject SEObj;
	public GameObject totalwinGreen;
	public GameObject totalwinRed;
	string[] SESprText = new string[] { "video_clickdeal", "video_handover" };
	/// <summary>
	/// slotManager is looked up first because initToggleBts uses its GameObject as the click
	/// target. The lock buttons under each tab's "bg" send their clicks to this object instead.
	/// </summary>
	void Awake()
	{
		slotManager = GameObject.FindObjectOfType<VideoPokerManager>();
		initToggleBts();
		initVipLockBt( betTabObjs.transform.Find("bg") );
		initHandVipLockBt( handTabObjs.transform.Find("bg") );
		if (N_Utils.is4x3Resolution())
		{
		}
	}

	void Start( ) {
		// The load dummy is removed one second after start.
		Destroy( dummyForLoadObj, 1 );
	}

	void Update () {
	}

	/// <summary>
	/// For each of the four entries "bet0" to "bet3" in both tabs, sends the RadioBtn's click to
	/// the manager and caches its chip label. The hand tab uses the same "bet"+i child names.
	/// </summary>
	void initToggleBts() {
		for ( int i=0; i < 4; i++ ) 
		{
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = slotManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[ i ] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();

			tk2dUIItem handItem = handTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			handItem.sendMessageTarget = slotManager.gameObject;
			handItem.SendMessageOnClickMethodName = "onSelectHandTap";
			handLabels[ i ] = handTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	/// <summary>
	/// Assigning through this property also redraws the table point text as money; writing the
	/// field alone leaves the text stale.
	/// </summary>
	long socialTablePoint
	{
		set
		{
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
		get
		{
			return _socialTablePoint;
		}
	}

	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}

	/// <summary>
	/// Hides the bet button, then opens the tab from 10% height to full height in 0.2 s.
	/// </summary>
	public void onClickBets() 
	{
		VideoPokerManager.sndPlayer.playSound( 1 );
		betBt.SetActive( false );
		betTabObjs.gameObject.SetActive( true );
		betTabObjs.transform.localScale = new Vector3( 1, 0.1f, 1 );
		HotweenAnimation.ScaleTo( betTabObjs.transform, Vector3.one, 0, 0.2f, EaseType.AnimationCurve);
	}

	public void onClickHands() 
	{
		VideoPokerManager.sndPlayer.playSound( 1 );
		handBt.SetActive( false );
		handTabObjs.gameObject.SetActive( true );
		handTabObjs.transform.localScale = new Vector3( 1, 0.1f, 1 );
		HotweenAnimation.ScaleTo( handTabObjs.transform, Vector3.one, 0, 0.2f, EaseType.AnimationCurve);
	}

	//베팅 관련
	public void onSelectBetTap()
	{
		// The chip is stored as uint for later restores. Total bet is chip times hand count, e.g.
		// 500 with 5 hands shows 2,500. setLineBetLabels then rewrites it using playIdxHand.
		VideoPokerManager.sndPlayer.playSound( 1 );
		N_GData.instance.defaultBetMoney = (uint)getBetChip();
		betBt.SetActive( true );
		closeBetTab();
		lastBetIndex = betTabObjs.SelectedIndex;
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getHandIdx());
		setLineBetLabels();
	}

	public void onSelectHandTap()
	{
		VideoPokerManager.sndPlayer.playSound( 1 );
		// Hand count is set before the labels refresh so the total uses the new value.
		playIdxHand = getHandIdx();
		N_GData.instance.nVideoPokerHandIdx = playIdxHand;
		handBt.SetActive( true );
		closeHandTab();
		lastHandIndex = handTabObjs.SelectedIndex;
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getHandIdx());
		setLineHandLabels();
	}

	void initVipLockBt( Transform p_LockParent )
	{
		// The true argument includes inactive children, so lock overlays that are hidden now still
		// get wired.
		tk2dUIItem[] uiItems = p_LockParent.GetComponentsInChildren<tk2dUIItem>( true );
		foreach( tk2dUIItem item in uiItems ) 
		{
			item.sendMessageTarget = gameObject;
			item.SendMessageOnClickMethodName = "openVipPop";
		}
	}

	void initHandVipLockBt( Transform p_LockParent )
	{
		tk2dUIItem[] uiItems = p_LockParent.GetComponentsInChildren<tk2dUIItem>( true );
		foreach( tk2dUIItem item in uiItems ) 
		{
			item.sendMessageTarget = gameObject;
			item.SendMessageOnClickMethodName = "openHandVipPop";
		}
	}

	public void closeBetTab() {
		betTabObjs.gameObject.SetActive( false );
		betBt.SetActive( true );
	}
	public void closeHandTab() {
		handTabObjs.gameObject.SetActive( false );
		handBt.SetActive( true );
	}

	/// <summary>
	/// Unlike closeBetTab and closeHandTab, this does not bring back the bet and hand buttons.
	/// </summary>
	public void closeTabs() {
		betTabObjs.gameObject.SetActive( false );
		handTabObjs.gameObject.SetActive( false );
	}

	public void setBetListLock() 
	{
		for( int i=0; i<4; i++ ) 
		{
			// Bet limits gate both tabs. For limits {1,5,10,20} and level 7, entries 0 and 1 open,
			// 2 and 3 are dimmed, and maxBetIndex ends at 1.
			if ( ( slotManager.slotOptionInfo.dwBetLimit[ i ] ) > GlobalData.g_bLevel ) 
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive( false );
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive( true );
				handTabObjs.transform.Find("bet"+i).gameObject.SetActive( false );
				handTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive( true );
			} 
			else 
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive( true );
				betTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive( false );
				handTabObjs.transform.Find("bet"+i).gameObject.SetActive( true );
				handTabObjs.transform.Find("bg").Find("betDim"+i).gameObject.SetActive( false );
				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent( uint p_betChip )
	{
		// A stored default chip overrides the argument. When none is stored, the argument becomes
		// the default.
		if (N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = p_betChip;
		}
		for( int i=0;i<4;i++ )
		{
			// If no chip matches, the previous selection is kept.
			if ( n64BetChip[i] == p_betChip ) 
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		int selectAvailIndex = 1;		// 입장레벨대비 최대배팅단계
		// Finds the first index from 1 whose required level is above the player's, then steps back
		// one. With limits {0,5,10,20} and level 7 it breaks at 2, giving 1. If no limit is above
		// the level, it gives 3. Index 0 is never tested.
		for ( ; selectAvailIndex < 4; selectAvailIndex++ )
		{
			if ( GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[ selectAvailIndex ] )
				break;
		}
		selectAvailIndex--;

		// Caps the selection at the highest level-allowed index.
		if ( betTabObjs.SelectedIndex > selectAvailIndex )
			betTabObjs.SelectedIndex = selectAvailIndex;

		lastBetIndex = betTabObjs.SelectedIndex;
		setLineBetLabels();
	}

	/// <summary>
	/// Works like setBetChipCurrent, but the final index is the smaller of the level cap and a
	/// balance cap. The final index does not depend on the chip matched below.
	/// </summary>
	public void setBetChipCurrent2( long p_betChip )
	{
		if (N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = (uint)p_betChip;
		}
		for( int i=0;i<4;i++ )
		{
			if ( n64BetChip[i] == p_betChip ) 
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		int selectAvailIndex = 1;		// 베팅요구등급에 맞는 배팅단계
		for ( ; selectAvailIndex < 4; selectAvailIndex++ )
		{
			Debug.Log( "TableInfo :: GlobalData.g_bLevel = " + GlobalData.g_bLevel );
			Debug.Log( "TableInfo :: slotOptionInfo = " + slotManager.slotOptionInfo.dwBetLimit[ selectAvailIndex ] );
			
			if ( GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[ selectAvailIndex ] )
			{
				break;
			}
		}
		selectAvailIndex--;

		int selectableIndex = 0;		// 유저 보유금액 대비 최대 배팅단계
		// A chip is affordable only if the balance is at least 100 times it. With chips
		// {100,1000,10000,100000} and a balance of 150,000, the scan breaks at 2, giving 1.
		for ( ; selectableIndex < n64BetChip.Length; selectableIndex++ ) 
		{
			Debug.Log( "TableInfo :: GlobalData.userTotalPlayingAccount = " + GlobalData.userTotalPlayingAccount );
			Debug.Log( "TableInfo :: n64BetChip [j] = " + n64BetChip[selectableIndex] );

			if ( GlobalData.userTotalPlayingAccount < n64BetChip[selectableIndex] * 100 )
				break;
		}
		selectableIndex--;

		// Covers a balance too small for even the first chip.
		if( selectableIndex < 0 )
			selectableIndex = 0;


		// 레벨별 최대 배팅단계 vs 보유금액대비 최대 배팅단계 비교해서 작은쪽으로
		if (selectAvailIndex <= selectableIndex)
		{
			betTabObjs.SelectedIndex = selectAvailIndex;
		}
		else
		{
			betTabObjs.SelectedIndex = selectableIndex;
		}

		lastBetIndex = betTabObjs.SelectedIndex;
		Debug.Log( "TableInfo :: lastBetIndex = " + lastBetIndex );
		setLineBetLabels();
	}

	public void setHandCurrent( int p_handCnt )
	{
		// A stored hand count above 1 overrides the argument; otherwise the argument is stored. If
		// no nHandIdx entry matches, the previous selection stays.
		for( int i=0;i<4;i++ )
		{
			if ( N_GData.instance.nVideoPokerHandIdx > 1 )
			{
				p_handCnt = N_GData.instance.nVideoPokerHandIdx;
			}
			else
			{
				N_GData.instance.nVideoPokerHandIdx = p_handCnt;
			}
			if ( nHandIdx[i] == p_handCnt ) 
			{
				handTabObjs.SelectedIndex = i;
				break;
			}
		}

		// playIdxHand always follows the toggle, even when nothing matched.
		playIdxHand = nHandIdx[handTabObjs.SelectedIndex];
		setLineHandLabels();
	}




	public void setBetChips( long[] p_n64BetChip ) {
		// Reads four entries, so the array needs at least four. The labels change before the array
		// is stored, then setLineBetLabels reads the new array.
		for( int i=0; i < 4; i++ ) {
			Debug.Log("p_n64BetChip[i] " +  p_n64BetChip[ i ]);
			chipLabels[ i ].text = GameManager.Instance.ToStringMoney(p_n64BetChip[ i ]);
		}
		n64BetChip = p_n64BetChip;
		setLineBetLabels( );
	}

	/// <summary>
	/// Same pattern as setBetChips, for the hand counts shown in the hand tab.
	/// </summary>
	public void setHandIdx( int[] p_handChip ) {
		for( int i=0; i < 4; i++ ) {
			Debug.Log("p_handIdx[i] " +  p_handChip[ i ]);
			handLabels[ i ].text = p_handChip[ i ].ToString( );
		}
		nHandIdx = p_handChip;
		setLineHandLabels( );
	}

	public void setLineHandLabels(int p_HandIdx = -1)
	{
		// -1 means use the selected count. The label shows the argument, while playIdxHand always
		// comes from the toggle.
		if ( p_HandIdx == -1 )
				p_HandIdx = getHandIdx();
		playIdxHand = getHandIdx();
		handLabel.text = p_HandIdx.ToString();
	}

	/// <summary>
	/// -1 means use the selected chip. With chip 100 and playIdxHand 3, the total shows 300 and the
	/// payout labels show 25,000, 5,000 and so on.
	/// </summary>
	public void setLineBetLabels( long p_betChip = -1 ) {
		if ( p_betChip == -1 )
				p_betChip = getBetChip();
		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * playIdxHand);
		for(int i=0; i<tableInfo.Length; i++)
		{
			tableInfo[i].text = GameManager.Instance.ToStringMoney(tableinfoMultiple[i] * p_betChip);
		}
		tTotalbet = p_betChip;
	}

	//Totalbet 값 리턴 용
	public long getTotalBet() 			{ return getBetChip();}
	//Bet 값만 있을 때 리턴용
	public long getBetChip() {
		// Fails if n64BetChip is unset or the selected index is out of range.
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	public long getMaxBetChip() {
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Returns 0 both for an unknown chip and for a match at index 0.
	/// </summary>
	public int findBetIndex(long p_betChip )
	{
		for( int i=0;i<n64BetChip.Length;i++ )
		{
			if (n64BetChip[i] == p_betChip)
			{
				return i;
			}
		}
		return 0;
	}

	public int getHandIdx() {
			return nHandIdx[handTabObjs.SelectedIndex];
	}

	//하단 버튼들 제어
	public void setmainBt( int p_index ) {
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr( mainBts, p_index );
	}

	//페이블으로 가기
	public void showPayTable( ) {
		VideoPokerManager.sndPlayer.playSound( 1 );
		payTable.SetActive( true );
	}

	public void showSocialGuide( ) {
		VideoPokerManager.sndPlayer.playSound( 1 );
		socialGuide.SetActive( true );
	}

	/// <summary>
	/// Opens the account popup in show type 2 and hands it an optional callback object.
	/// </summary>
	public void showVipPop( GameObject p_obj = null ) {
		N_MyAccountPop popup = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		popup.showType = 2;
		popup.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item) {
		// Acts only on items two levels under "betList". It uses the first digit from 1 to 3 found
		// in the item's name to pick the required level for the toast; index 0 is never checked.
		if ( item.transform.parent.parent.name == "betList" ) 
		{
			for ( int i = 1; i < 4; i++) 
			{
				if ( item.name.Contains("" + i ) ) 
				{
					PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[ i ]), 1, 1000);
					break;
				}
			}
		}
	}

	public void openHandVipPop(tk2dUIItem item) {
		// Same as openVipPop for "handList", and it also reports the bet limits.
		if ( item.transform.parent.parent.name == "handList" ) 
		{
			for ( int i = 1; i < 4; i++) 
			{
				if ( item.name.Contains("" + i ) ) 
				{
					PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[ i ]), 1, 1000);
					break;
				}
			}
		}
	}

	int getRanNumNotSame( int p_preNum )
	{
		// The integer Range excludes its maximum, so draws are 1 to 6, redrawn until they differ
		// from p_preNum. A p_preNum outside 1 to 6 returns the first draw.
		int ranNum = Random.Range( 1, 7 );
		while ( ranNum == p_preNum ) 
		{
			ranNum = Random.Range( 1, 7 );
		}
		return ranNum;
	}

	public void childrenMoveDone() 
	{
	}

	public void resetVipLock()
	{
		setBetListLock();
	}

	public void setPause()
	{
		// Only 0 resumes to 1. Any other time scale, including values other than 1, becomes 0.
		if ( Time.timeScale == 0 )
		{
			Time.timeScale = 1;
		}else
		{
			Time.timeScale = 0;
		}
	}

	public int lastBetIndex
	{
		set
		{
			_lastBetIndex = value;
		}
		get
		{
			return _lastBetIndex;
		}
	}

	public int lastHandIndex
	{
		set
		{
			_lastHandIndex = value;
		}
		get
		{
			return _lastHandIndex;
		}
	}
	//화면전환
	public void RestoreDealSettingChip( int p_betChipIndex )
	{
		// The index is not range-checked before it is selected.
		betTabObjs.SelectedIndex = p_betChipIndex;
		setLineBetLabels();
	}

	public void RestoreDealSettingHand( int p_handIndex )
	{
		// setHandCurrent matches its argument against nHandIdx values, so this is treated as a
		// hand count, not an index.
		setHandCurrent(p_handIndex);
	}

	public void ResultTableAni(int p_aniCnt)
	{
		// Loops the animation picked by result code and resets the skeleton so it restarts.
		tableAni.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = tableInfoAniStr[p_aniCnt];
		tableAni.GetComponent<Spine.Unity.SkeletonAnimation>().loop = true;
		tableAni.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
	}
	//하단 정보
	public void changelowInfoSpr(int p_txtId = -1, long p_Resultmoney = 0)
	{
		GameObject _inotextObj = textInfoTransform.gameObject;
		tk2dSprite _inotextSpr = _inotextObj.GetComponent<tk2dSprite>();
		if (p_txtId == -1)
		{
			_inotextObj.SetActive(false);
		}
		else
		{
			_inotextObj.SetActive(true);
			_inotextSpr.SetSprite(_inotextSpr.GetSpriteIdByName(lowPosInfoTxt[p_txtId]));
			infoTextMesh.text = GameManager.Instance.ToStringMoney(p_Resultmoney);
		}

		// Only id 2 shifts the sprite 84 units left and shows the money text. Every other id,
		// including -1, centres the sprite and hides the money.
		if (p_txtId == 2)
		{
			textInfoTransform.localPosition = new Vector3(-84f, 0f, -0.1f);
			infoTextMesh.gameObject.SetActive(true);
		}
		else
		{
			textInfoTransform.localPosition = new Vector3(0f, 0f, -0.1f);
			infoTextMesh.gameObject.SetActive(false);
		}
	}

	//결과 이펙트
	public void initResultEff()
	{
		for(int i=0; i<resultEffs.Length; i++)
		{
			resultEffs[i].SetActive(false);
		}
		doubleupEff.SetActive(false);
	}

	public void OnResultEff(int p_resultNum)
	{
		// Codes 0 to 8 play on resultEffs[0]. Higher codes play on resultEffs[1] with the extra
		// highResultEff; e.g. 12 maps to highEffStr[3].
		if (p_resultNum < 9)
		{
			resultEffs[0].SetActive(true);
			resultEffs[0].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = lowEffStr[p_resultNum];
			resultEffs[0].GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
		}
		else
		{
			resultEffs[1].SetActive(true);
			resultEffs[1].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = highEffStr[p_resultNum - 9];
			resultEffs[1].GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
			highResultEff.SetActive(true);
			highResultEff.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
		}
	}

	public void OnDoubleupEff(int p_resultNum)
	{
		doubleupEff.SetActive(true);
		doubleupEff.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = doubleupEffSrt[p_resultNum];
		doubleupEff.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
	}

	public void ResetCardResultEff()
	{
		// Assumes at least five card effects.
		for(int i =0; i<5; i++)
		{
			cardResultEffs[i].SetActive(false);
		}
	}
	//트라이

	public void OnHandCount(int p_cnt = -1)
	{
		// -1 shows the hand label. Other counts hide it, write 1 to the counter and pick the max
		// sprite; counts other than 1, 3, 5 and 10 fall back to case 0.
		if ( p_cnt == -1 )
		{
				handLabel.gameObject.SetActive( true );
		}
		else
		{
				int idx = 1;
				handLabel.gameObject.SetActive( false );
				handCntLabel.text = idx.ToString();
				int cntCase = 0;

				switch(p_cnt)
				{
				case 1 :
						cntCase = 0;
						break;
				case 3 :
						cntCase = 1;
						break;
				case 5 :
						cntCase = 2;
						break;
				case 10 :
						cntCase = 3;
						break;
				}

				maxHandLabel.SetSprite(maxHandLabel.GetSpriteIdByName(maxCntSprName[cntCase]));
		}
	}
	//연출

	public void StartOrEndInfo(int p_textIdx = -1)
	{
		// With an index, this kills all tweens, sets the banner sprite, puts it at x 1200 and
		// slides it to x 0 in 0.2 s. With -1 it does nothing when slot 0 is empty. If the banner
		// sits between x 0 and 980 it slides out to x -1200; otherwise all tweens are killed and
		// it snaps back to x 1200. Slot 0 is not cleared after a slide-out.
		if (p_textIdx == -1)
		{
			if (tweeners[0] == null)
			{
				return;
			}
			if(SEObj.transform.localPosition.x <= 980 && SEObj.transform.localPosition.x >= 0)
			{
				tweeners[1] = HotweenAnimation.MoveTo(SEObj.transform, new Vector3(-1200f, 0f, 190f), 0f, 0.2f, EaseType.Linear);
			}
			else
			{
				for (int i = 0; i < tweeners.Length; i++)
				{	
					if(tweeners[i] != null)
					{
						HotweenAnimation.DestoryAnimation(tweeners[i]);
					}
					tweeners[i] = null;

				}
				SEObj.transform.localPosition = new Vector3(1200f, 0f, 190f);
			}
		}
		else
		{
			for (int i = 0; i < tweeners.Length; i++)
			{	
				if(tweeners[i] != null)
				{
					HotweenAnimation.DestoryAnimation(tweeners[i]);
				}
				tweeners[i] = null;
				
			}
			SEObj.transform.Find("textSpr").gameObject.GetComponent<tk2dSprite>().SetSprite(SEObj.transform.Find("textSpr").gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName(SESprText[p_textIdx]));
			SEObj.transform.localPosition = new Vector3(1200f, 0f, 190f);
			tweeners[0] = HotweenAnimation.MoveTo(SEObj.transform, new Vector3(0f, 0f, 190f), 0f, 0.2f, EaseType.Linear);
			
		}
	}

	IEnumerator showMySosialPointl(long p_GainMoney)
	{

		// After a 0.5 s delay, clones the gain prefab under the table point text, fades it in with
		// "+ amount" and moves it over 1.5 s. It is destroyed at 1.6 s.
		yield return new WaitForSeconds(0.5f);
		Transform gainMoneyObj = Instantiate(mySocialMoneyPre) as Transform;
		gainMoneyObj.gameObject.layer = gameObject.layer;
		gainMoneyObj.parent = socialTablePointTxt.gameObject.transform;
		gainMoneyObj.localPosition = new Vector3(0f, -50f, -1f);
		
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeIn();
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = "+ " + N_Utils.makeMoneyString(p_GainMoney, 5, 0);
		Destroy( gainMoneyObj.gameObject, 1.6f);
		HotweenAnimation.MoveTo( gainMoneyObj, Vector3.back, 0, 1.5f, EaseType.AnimationCurve );
		yield return new WaitForSeconds (1.5f);
	}

	public void showMySocialPointMoney(long p_GainMoney)
	{
		StartCoroutine (showMySosialPointl (p_GainMoney));
	}
	
	public Transform mySocialMoneyPre;
}
