/*
 * Drives the slot machine's betting and control UI. It wires the four bet tabs so their clicks go
 * to EQManager, keeps the selected chip and game type, and works out the total bet as chip times
 * the game type's line count. EQManager and EQRillManager are found once in Awake and are later
 * read for bet limits, auto-spin limits and pay line display. Other code pushes chip values, free
 * spin counts and results in, and reads back getTotalBet, getSelectedLine and getSpinMode.
 * AllUIHide must run before AllUIShow, because AllUIShow returns the panels to the positions
 * AllUIHide saved.
 */
using UnityEngine;
using Holoville.HOTween;
//	ObjManager이 다른곳에서 갖다쓰지 않고 따로 EQSlot이 만든것
public class EQObjManager : MonoBehaviour
{
	
	private EQManager eqManager;
	private EQRillManager eqRillManager;
////////////////////////////
///// get set default func


	public tk2dUIItem doubleUpBt;	// DoubleUp BT
	public N_SocialTimer socialTimer;	//로비 로딩시 걸리는 시간 표시
	public tk2dTextMesh socialTablePointTxt;	//로비 테이블 포인트 텍스트
	private long _socialTablePoint;
	public GameObject betBt;		// BET 버튼
	public long[] n64BetChip;		// BET 갯수 구성
	public tk2dTextMesh betChipLabel;	//배팅할 금액 타입
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];		//배팅할 금액 리스트
	public tk2dTextMesh totalbet;	// 배팅할 총 금액 라인*배팅
	private long tTotalbet;
	/// <summary>
	/// Indexed by the game type tab's SelectedIndex, so it needs one entry per game type button;
	/// getSelectedLine reads it.
	/// </summary>
	private byte[] nSelectLine = new byte[3]{15,15,30};	//라인수 리스트 평소15 프리스핀15 보너스게임30
	public tk2dTextMesh freeSpinCntTxt;	//프리 스핀 텍스트 숫자
	public GameObject[] spinBts;	//BET 0 이면 Start 스핀 아니면 stop
	public tk2dUIToggleButtonGroup gameTypeTabObjs;	//GameType 라디오버튼
	public tk2dUIToggleButtonGroup betTabObjs;	//배팅 텝버튼
	public GameObject payTable;
	public GameObject socialGuide;
	/// <summary>
	/// Lets gameTypeChanged skip showing pay lines on its first call.
	/// </summary>
	private bool isFirstShow = true;
	public GameObject[] autoSpinBts;	//0=spin 1=stop
	/// <summary>
	/// Spin mode byte per game type, indexed like nSelectLine: tab 0 gives 1, tab 1 gives 16, tab 2
	/// gives 17.
	/// </summary>
	private byte[] spinMode = new byte[]{1,16,17};	//스핀타입 일반 무료스핀 보너스스핀
	public int[] autoSpinCnts;	// 자동시작 가능한 스핀횟수
	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;		//자동시시 버튼
	public Transform youHaveFreeSpinObj;	//무료 스핀 부여받을 때 나타나는 화면
	public Transform freeSpinResult;		//무료스핀 최종결과 나타나는 화면
	public Transform bottomUIObj;		//슬롯머신 바텀에 있는 버튼
	public Transform slotUIObj;		//슬롯머신 TITLE 버튼
	public Transform userUIObj;		//슬롯머신 LOGIN 버튼
	/// <summary>
	/// These three positions are saved by AllUIHide and restored by AllUIShow.
	/// </summary>
	private Vector3 firstBottomUIPos;
	private Vector3 firstSlotUIPos;
	private Vector3 firstUserUIPos;
	
	
	
	void Awake()
	{
		eqManager = FindObjectOfType<EQManager>();
		eqRillManager = FindObjectOfType<EQRillManager>();

		doubleUpBt.gameObject.SetActive(false);
		// Index 0 of spinBts becomes the only active spin button.
		setSpinBt(0);			// START 버튼 setActive true
		initToggleBts();
	}
	void Update()
	{
	}
	void initToggleBts()
	{
		gameTypeTabObjs.SendMessageOnChangeMethodName = "gameTypeChanged";
		for(int i = 0 ; i != 4; i++)
		{
			// Each bet tab's click goes to the EQManager object rather than this one. The chip
			// label under each tab is cached here so setBetChips can write to it.
			tk2dUIItem tBtn = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			tBtn.sendMessageTarget = eqManager.gameObject;
			tBtn.SendMessageOnClickMethodName = "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}
	private long socialTablePoint
	{
		get {return _socialTablePoint;}
		set {
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}
	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}
	/// bet button event
	public void onClickBets()
	{
		betBt.gameObject.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f);

		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);

	}
	public void onSelectBetTap()
	{
		// Stored as the default bet, so a later setBetChipCurrent selects this chip instead of the
		// value it is given.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();	
		closeBetTab();
		setLineBetLabels();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}
  	public void closeBetTab()
	{
		betTabObjs.gameObject.SetActive(false);
		betBt.gameObject.SetActive(true);
	}
	public void closeTabs()
	{
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}
	public void setBetListLock()
	{
		for(int i = 0 ; i != 4; i++)
		{
			// A tab stays visible only when the player's level reaches that tab's bet limit.
			if(eqManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
			}
			else 
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
			}
		}
	}
	public void setBetChipCurrent(uint p_betChip)
	{
		// A saved default bet wins over the argument; otherwise the argument becomes the default.
		// If no chip equals the value, the selected tab is left as it is.
		if(N_GData.instance.defaultBetMoney > 0)
			p_betChip = N_GData.instance.defaultBetMoney;
		else
			N_GData.instance.defaultBetMoney = p_betChip;
		for(int i = 0 ; i != 4; i++)
		{
			if(n64BetChip[i] == (long)p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}
		// Finds the highest tab the level allows, and index 0 is never checked. Example: with
		// limits 0,5,10,20 and level 7, the loop stops at 2, so tIndex becomes 1 and a selection
		// of 3 drops to 1. If every limit is met, the loop ends at 4 and tIndex becomes 3.
		int tIndex = 1;
		for(; tIndex != 4 ; tIndex++)
		{
			if(GlobalData.g_bLevel < eqManager.slotOptionInfo.dwBetLimit[tIndex])
			{
				break;
			}
		}
		tIndex--;
		if(betTabObjs.SelectedIndex > tIndex)
		{
			betTabObjs.SelectedIndex = tIndex;
		}
		setLineBetLabels();
	}
	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i = 0 ; i != 4 ; i++)
		{
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		// Only the first four chips get labels, and the array is kept by reference.
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}
	private void setLineBetLabels()
	{
		betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		// Total bet is chip times lines: chip 100 on tab 0 with 15 lines gives 1500. The same
		// product is cached in tTotalbet for getTotalBet.
		totalbet.text = GameManager.Instance.ToStringMoney(getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = getBetChip() * getSelectedLine();
	}
	public long getTotalBet()
	{
		return tTotalbet;
	}
	public byte getSelectedLine()
	{
		return nSelectLine[gameTypeTabObjs.SelectedIndex];
	}
	public long getBetChip()
	{
		// Returns 0 when the selected tab has no chip, for example before setBetChips has supplied
		// the array.
		if(n64BetChip.Length <= betTabObjs.SelectedIndex)
		{
			Debug.Log("Null GetChip : n64BetChip.Length = " + n64BetChip.Length);
			Debug.Log("Null GetChip : betTabObjs.SelectedIndex = " + betTabObjs.SelectedIndex);
			return 0;
		}
		return n64BetChip[betTabObjs.SelectedIndex];
	}
	public byte freeSpinCnt
	{
		set {
			freeSpinCntTxt.text = value.ToString();
		}
	}
	/// spin stop changed
	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}
	public void setActiveGameTypeBts(bool p_isActive)
	{
		for(int i = 0 ; i != 3; i++)
		{
			// Enables or disables the colliders of the three game type buttons, which turns their
			// taps on or off.
			gameTypeTabObjs.ToggleBtns[i].uiItem.GetComponent<Collider>().enabled = p_isActive;
		}
	}
	public void gameTypeChanged()
	{
		setLineBetLabels();
		if(eqRillManager == null)
		{
			Debug.Log("eqRillManager == Null");
			eqRillManager = FindObjectOfType<EQRillManager>();
			if(eqRillManager == null)
			{
				Debug.Log("More One Count eqRillManager == Null");
			}
		}
		// The first call only refreshes the labels; later calls also ask EQRillManager to show pay
		// lines for the new type.
		if(isFirstShow)
		{
			isFirstShow = false;
			return;
		}
			eqRillManager.showPayLineGameType();

	}
	public void showPayTable()
	{
		payTable.SetActive(true);
	}
	public void showSocialGuide()
	{
		socialGuide.SetActive(true);
	}
	public byte getSpinMode()
	{
		return spinMode[gameTypeTabObjs.SelectedIndex];
	}
	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}
	public void setAutoSpinListLabel()
	{
		// Rebuilt on each call from the slot option data. An entry is hidden while the player's
		// level is below its spin limit.
		autoSpinCnts = new int[4];
		for(int i = 0 ; i != 4 ; i++)
		{
			autoSpinCnts[i] = (int)eqManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();
			if(GlobalData.g_bLevel < eqManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
			}
			else 
			{
				autoSpinListItems[i].gameObject.SetActive(true);
			}
		}
	}
	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop tMyAccPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		tMyAccPop.showType = 2;
		tMyAccPop.callbackObj = p_obj;
	}
	public void openVipPop(tk2dUIItem item)
	{
		// Items under betList report the bet limit, and all other items report the auto-spin
		// limit. The index is the first of the digits 1 to 3 found in the item name, so an item
		// whose name has none of them shows no toast.
		if(item.transform.parent.parent.name == "betList")
		{
			for(int i = 1 ; i != 4 ; i++)
				if(item.name.Contains(i+""))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, eqManager.slotOptionInfo.dwBetLimit[i]), 1f);
					break;
				}
		}
		else
		{
			for(int i = 1 ; i != 4 ; i++)
				if(item.name.Contains(i+""))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, eqManager.slotOptionInfo.dwSpinLimit[i]), 1f);
					break;
				}
		}
	}
	public void showYouHaveFreeSpin(int p_cnt)
	{
		Transform tObj = Instantiate(youHaveFreeSpinObj) as Transform;
		tObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();	
		closeTabs();
		betBt.gameObject.SetActive(false);
		// The copy removes itself after three seconds; the bet button stays hidden until other
		// code shows it again.
		GameObject.Destroy(tObj.gameObject, 3);
	}
	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		freeSpinResult.gameObject.SetActive(true);
		// The callback is handed to the result screen's auto-hide component rather than called
		// here.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	public void AllUIHide()
	{
		// Positions are saved before the tweens so AllUIShow can bring the panels back. The panels
		// move to y -800 or 800 over one second.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x, -800, bottomUIObj.localPosition.z), 0f, 1f);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x, 800, slotUIObj.localPosition.z), 0f, 1f);
		HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x, 800, userUIObj.localPosition.z), 0f, 1f);		
	}
	public void AllUIShow()
	{
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f);
	}
}
