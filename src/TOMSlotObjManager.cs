/*
 * Runs the slot screen's UI: the four-entry bet tab, level locks on bet and auto-spin choices,
 * result panels, and the free-spin and bonus transitions. Clicks reach it by message name: bet
 * radio buttons send to the slot manager, and lock dims send to openVipPop here. The hide
 * coroutines save the positions of three UI groups and slide them 1350 units right; AllUIShow and
 * ShowUIEarthQuake tween them back, so a hide must run first. changeToUIModeInterval chains
 * scatter display, free-spin notice, hide, background move and show, then starts a spin or an
 * auto-spin check, blocking input meanwhile.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class TOMSlotObjManager : MonoBehaviour {
	public Animation mainCameraAni;

	/// <summary>
	/// Both managers are looked up once in Awake with FindObjectOfType, which returns the first
	/// instance found in the scene.
	/// </summary>
	TOMSlotManager slotManager;
	TOMRillManager slotRillManager;
	/// <summary>
	/// Destroyed one second after Start.
	/// </summary>
	public GameObject dummyForLoadObj;

	public N_SocialTimer	socialTimer;
	public tk2dTextMesh		socialTablePointTxt;

	/// <summary>
	/// Backing field of socialTablePoint; write through the property so the label stays in step.
	/// </summary>
	long					_socialTablePoint;

	/** 이 부분 진행 채널 기능들(bets, autoSpin)**/
	public	GameObject		betBt; 
	/// <summary>
	/// Four chip values, indexed the same as the bet tab's radio buttons; getBetChip and
	/// getMaxBetChip read from it by index.
	/// </summary>
	public	long[]			n64BetChip;
	public	tk2dTextMesh	betChipLabel;
	public	tk2dTextMesh	totalbet;
	/// <summary>
	/// Chip times line count from the last setLineBetLabels call; getTotalBet returns this cached
	/// value, not a fresh product.
	/// </summary>
	long					tTotalbet;
	/// <summary>
	/// Highest unlocked bet index as left by setBetListLock; getMaxBetChip reads it.
	/// </summary>
	int 					maxBetIndex;


	public	tk2dTextMesh	freeSpinCntTxt;
	public 	GameObject[]	spinBts;
	public	tk2dUIToggleButtonGroup	betTabObjs;
	public 	GameObject		payTable;
	public 	GameObject		socialGuide;
	public 	GameObject[]	autoSpinBts;
	public 	int[]			autoSpinCnts;
	public 	Transform[]		autoSpinListItems;
	public 	GameObject		autoSpinList;
	public	Transform		youHaveFreeSpinObj;
	public	Transform		freeSpinResult;
	public	Transform		bonusResult;

	/*FreeSpin Animation*/
	public 	Transform		bottomUIObj;
	public 	Transform		slotUIObj;
	public 	Transform		userUIObj;
	/// <summary>
	/// Saved by the hide coroutines just before the slide and used as tween targets when the UI is
	/// brought back; until a hide runs they hold Vector3.zero.
	/// </summary>
	Vector3 firstBottomUIPos;
	Vector3 firstSlotUIPos;
	Vector3 firstUserUIPos;
	Vector3 firstBGPos;
	enum eBGANISTEP{CENTER,LEFT,RIGHT,TOPSTOP,BOTTOMSTOP};//BGAniStep을 체크하기 위한 enum 
	/// <summary>
	/// Zig-zag state for StartAnimation; starts at CENTER, and after each run it is left at TOPSTOP
	/// or BOTTOMSTOP for the next run.
	/// </summary>
	eBGANISTEP curBGAniStep;
	public bool isEarthQuake;

	Transform mainBgQuake;//시스템상 background눌림으로 배경 컴포넌트 2개를 만들었음 bg0 ,bg1
	bool isTurnLeft;

	public GameObject tkuiBlock; // slot ui block
	public GameObject freeSpinOverBg;
	public Spine.Unity.SkeletonAnimation curtainAni;
	public GameObject[] mainBg;/// 메인 배경 
	public tk2dClippedSprite socialGageBar;
	public Transform childrenTran;
	public GameObject freeSpinLeftSide;
	public bool isFreeSpin;
	public bool isUIChanging;

	public GameObject pauseBt;

	/// <summary>
	/// Filled by initToggleBts with the chip label of each of the four bet buttons.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	float bgMoveSpeed = 320f;

	/// <summary>
	/// slotManager must be found before initToggleBts, which sets it as the click target of the bet
	/// buttons.
	/// </summary>
	void Awake(){

		pauseBt.SetActive(false);

		slotManager			= FindObjectOfType<TOMSlotManager>();
		slotRillManager		= FindObjectOfType<TOMRillManager>();

		setSpinBt(0);
		initToggleBts();

		// Every dim under the bet tab's and auto-spin list's "bg" children will send its click to
		// openVipPop.
		initVipLockBt(betTabObjs.transform.Find("bg"));
		initVipLockBt(autoSpinList.transform.Find("bg"));


		mainBgQuake = mainBg[0].gameObject.transform.FindChild("bg0").transform;
	}

	void Start(){
		// Destroyed one second after Start.
		Destroy(dummyForLoadObj, 1.0f);
	}

	// Update is called once per frame
	void Update () {

	}

	void OnEnalbe() {
		isEarthQuake = false;
	}

	void initToggleBts()
	{
		// Four is fixed and matches chipLabels; the tab needs children bet0 to bet3, each with
		// RadioBtn/Graphics/chip.
		for(int i=0; i<4; i++)
		{
			//n64BetChip 은 포인트 표시해줌
			// sendMessageTarget 는 slotManager, SendMessageOnClickMethodName는 버튼눌림

			tk2dUIItem item = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			// A click sends the message "onSelectBetTap" to the slot manager's GameObject.
			item.sendMessageTarget				= slotManager.gameObject;
			item.SendMessageOnClickMethodName	= "onSelectBetTap";
			chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();

			//이 경로로 bet버튼들을 밀어넣는다
			// radioBtn - Gra- chip text
		}
	}

	long socialTablePoint{
		get {
			return _socialTablePoint;
		}
		// Setting the value also rewrites the label in money format.
		set {
			_socialTablePoint 		= value;

			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		}
	}

	//소셜테이블 포인트는? 
	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}

	/// <summary>
	/// Hides the bet button and unfolds the tab from 10% height to full over 0.2 s, then points the
	/// jackpot guide at the selected index.
	/// </summary>
	public void onClickBets()
	{
		TOMSlotManager.sndPlayer.playSound(0);

		betBt.SetActive(false);

		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale 		= new Vector3(1f, 0.1f, 1f);

		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0.0f, 0.2f, EaseType.AnimationCurve, null);

		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	/// <summary>
	/// Closes the tab, which brings the bet button back, and recomputes the labels from the newly
	/// selected index.
	/// </summary>
	public void onSelectBetTap()
	{

		TOMSlotManager.sndPlayer.playSound(0);

		closeBetTab();
		setLineBetLabels();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	void initVipLockBt(Transform p_LockParent)
	{
		// true includes inactive children, so dims that are hidden now still get the click route.
		tk2dUIItem[] btns = p_LockParent.GetComponentsInChildren<tk2dUIItem>(true);

		foreach(tk2dUIItem item in btns)
		{
			item.sendMessageTarget						= gameObject;
			item.SendMessageOnClickMethodName 			= "openVipPop";
		}
	}

	public void closeBetTab()
	{
		betTabObjs.gameObject.SetActive(false);
		betBt.SetActive(true);
	}

	// 슬롯 다른 화면 일때 Bet창 강제 닫기
	public void closeTabs()
	{
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Index i is locked when its level limit is above the player's level; its button is hidden and
	/// its dim shown. maxBetIndex is overwritten by each unlocked index, so it ends as the highest
	/// one. Example: limits {0,10,20,30} at level 15 unlock 0 and 1, and maxBetIndex becomes 1.
	/// </summary>
	public void setBetListLock()
	{
		for(int i=0; i<4; ++i){
			if(slotManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	/// <summary>
	/// If no chip equals p_betChip, the selection stays as it was.
	/// </summary>
	public void setBetChipCurrent(uint p_betChip)
	{
		for(int i=0; i<4; i++)
		{
			if(n64BetChip[i]== p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Scans from index 1 for the first limit above the player's level, then steps back one.
		// Limits {0,10,20,30} at level 15 stop at 2, giving 1; if all are unlocked the loop ends
		// at 4, giving 3. Index 0 is never tested, so the result is at least 0.
		int maxIndex = 1;
		for(; maxIndex<4; maxIndex++)
		{
			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwBetLimit[maxIndex])
				break;
		}
		maxIndex--;

		// A selection above the highest allowed index is clamped down to it.
		if(betTabObjs.SelectedIndex > maxIndex)
			betTabObjs.SelectedIndex = maxIndex;

		setLineBetLabels();
	}

	/// <summary>
	/// Expects at least four values; the array reference itself is stored, so later changes to the
	/// caller's array show up here.
	/// </summary>
	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i=0; i<4; i++)
		{
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	/// <summary>
	/// -1 means "use the selected chip". Example: a chip of 100 shows 100 per line and a total of
	/// 100 × 40 = 4000, which is also cached in tTotalbet.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1)
	{
		if(p_betChip == -1){
			p_betChip = getBetChip();
		}

		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		tTotalbet = p_betChip * getSelectedLine();
	}

	public long getTotalBet()
	{
		return tTotalbet;
	}

	/// <summary>
	/// The line count is fixed at 40.
	/// </summary>
	public byte getSelectedLine()
	{
		return 40;
	}

	public long getBetChip()
	{
		// Throws if setBetChips has not supplied the array or the index is out of range.
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	//VIP 처리를 위해 현재 유저랑 매칭되는 맞춤 머니 리턴 요청
	public long getMaxBetChip()
	{
		return n64BetChip[maxBetIndex];
	}

	/// <summary>
	/// Write-only; only the label is updated and no count is kept.
	/// </summary>
	public byte freeSpinCnt{
		set {
			freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt "+p_index);
		// Index 0 is used at start-up and 5 when free spins begin.
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void showPayTable()
	{
		TOMSlotManager.sndPlayer.playSound(0);
		payTable.SetActive(true);
	}

	public void showSocialGuide()
	{
		TOMSlotManager.sndPlayer.playSound(0);
		socialGuide.SetActive(true);
	}

	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	/// <summary>
	/// Rebuilds the four counts from the option info each call, labels them, and, like
	/// setBetListLock, hides entries whose spin limit is above the player's level and shows their
	/// dims.
	/// </summary>
	public void setAutoSpinListLabel()
	{
		autoSpinCnts = new int[4];
		for(int i=0; i<4; ++i)
		{
			autoSpinCnts[i] = (int)slotManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if(GlobalData.g_bLevel < slotManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(true);
			}
			else{
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim"+i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opens the account popup with showType 2 and hands over the optional callback object.
	/// </summary>
	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop popup	= CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		popup.showType 			= 2;
		popup.callbackObj		= p_obj;
	}

	public void openVipPop(tk2dUIItem item)
	{
		// A dim whose grandparent is named "betList" belongs to the bet tab; any other belongs to
		// the auto-spin list.
		if(item.transform.parent.parent.name == "betList")
		{
			// Picks the first of 1 to 3 found in the dim's name and shows that entry's level
			// limit, so "betDim2" shows dwBetLimit[2]; a name with none of these digits shows
			// nothing.
			for(int i=1; i<4; i++)
			{
				if(item.name.Contains("" + i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwBetLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}
		else
		{
			for(int i=1; i<4; i++)
			{
				if(item.name.Contains("" + i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, slotManager.slotOptionInfo.dwSpinLimit[i]), 1.0f, 1000);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt)
	{
		TOMSlotManager.sndPlayer.playSound(23);

		// A copy is shown and destroyed after 3 s; the bet button is hidden here and not brought
		// back by this method.
		Transform tempObj = Instantiate(youHaveFreeSpinObj) as Transform;
		tempObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

		closeTabs();
		betBt.SetActive(false);

		Destroy(tempObj.gameObject, 3.0f);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		TOMSlotManager.sndPlayer.stopBGMContinue();
		freeSpinResult.gameObject.SetActive(true);

		// The auto-hide component on the panel receives the callback.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);;
	}

	public void showBonusResult(long p_totalGain, ObjectCallBack p_callback)
	{
		bonusResult.gameObject.SetActive(true);

		bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);;
	}

	//프리스핀 돌입
	public void AllUIHide()
	{
		StartCoroutine(HideUIEarthQuakeForFreeSpin());
	}

	/// <summary>
	/// Slides the three UI groups right over 1 s, waits 2 s, then shakes the camera and moves bg0
	/// 590 units over 2 s: up when isFreeSpin is true, down otherwise. isFreeSpin is read after the
	/// wait.
	/// </summary>
	IEnumerator HideUIEarthQuakeForFreeSpin()
	{
		Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstBGPos = mainBg[0].gameObject.transform.FindChild("bg0").transform.localPosition;
        float moveDis = 1350f;

		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x + moveDis,
			bottomUIObj.localPosition.y, 
			bottomUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);

		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveDis,
			slotUIObj.localPosition.y, 
			slotUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);

		HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveDis,
			userUIObj.localPosition.y,
			userUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);

		yield return new WaitForSeconds(2f);
		if (isFreeSpin == true)
		{
			mainCameraAni.Play("EarthQuake");
			TOMSlotManager.sndPlayer.playSound(11);
			HotweenAnimation.MoveTo(tf, new Vector3(tf.localPosition.x, tf.localPosition.y + 590f,
				tf.localPosition.z), 0f, 2f, EaseType.AnimationCurve, null);
		}
		else
		{
			mainCameraAni.Play("EarthQuake");
			TOMSlotManager.sndPlayer.playSound(11);
			HotweenAnimation.MoveTo(tf, new Vector3(tf.localPosition.x, tf.localPosition.y - 590f,
				tf.localPosition.z), 0f, 2f, EaseType.AnimationCurve, null);
		}
	}
	//false 는 아래쪽으로
	//배경은 계속움직여야하며 방향 리턴을 false->true 또는 true->false로 정확하게 되어야함
	//너무 복잡한 수학적 계산을 하지 않고 방향만 바꾸어주면 계속 움직일수 있게됨

	public void mainBGSetAnimation(bool isAniUP)
	{
		// Plays the sound at once; the movement itself starts 0.3 s later in StartAnimation.
		TOMSlotManager.sndPlayer.playSound(11);

		StartCoroutine(StartAnimation(isAniUP));
	}


	/// <summary>
	/// Every 0.04 s moves bg0 30 units in y (up when isAniUp) and alternately right and left, until
	/// it reaches the top (y ≥ 298) or bottom (y ≤ -300), snaps to (0, ±300, 0) and ends. The "!=
	/// TOPSTOP/BOTTOMSTOP" guards let a run start from the end where the last run stopped.
	/// </summary>
	IEnumerator StartAnimation(bool isAniUp)
	{
		yield return new WaitForSeconds(0.3f);

		Transform tF = mainBg[0].gameObject.transform.FindChild("bg0").transform;

		float spd;
		if(isAniUp)
			spd = 1f;
		else
			spd = -1f;

		float changeTime = 0.06f;
		float tempPosX = 50f;
        
		while (true)
		{
            // The snap target also resets x to 0, undoing the sideways drift.
            if (tF.localPosition.y >= 298f && curBGAniStep != eBGANISTEP.TOPSTOP)
			{
				curBGAniStep = eBGANISTEP.TOPSTOP;
				HotweenAnimation.MoveTo(tF, new Vector3(0f, 300f, 0f), 0f, 0.08f, EaseType.AnimationCurve, null);
				StopCoroutine(StartAnimation(true));
				yield break;
			}
			else if (tF.localPosition.y <= -300f && curBGAniStep != eBGANISTEP.BOTTOMSTOP)
			{
				curBGAniStep = eBGANISTEP.BOTTOMSTOP;
				HotweenAnimation.MoveTo(tF, new Vector3(0f, -300f, 0f), 0f, 0.08f, EaseType.AnimationCurve, null);
				StopCoroutine(StartAnimation(false));
				yield break;
			}
			// CENTER and both stop states begin a zig-zag with a right step.
			if (curBGAniStep == eBGANISTEP.CENTER ||
				curBGAniStep == eBGANISTEP.TOPSTOP ||
				curBGAniStep == eBGANISTEP.BOTTOMSTOP)
			{
				if (isAniUp == true) { 
					// Within 50 units of either end the sideways step is tempPosX, which starts at
					// 50 and drops by 1 per such step, instead of the usual 66; for example the
					// first three near-end steps move 50, 49 and 48.
					if(tF.localPosition.y >= 250f || tF.localPosition.y <= -250f){
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x+tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					tempPosX--;
					}else{
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x+ 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
				}
				}else{//오른쪽이 아래로 내려가는 기점의 방향
						if(tF.localPosition.y <= -250f || tF.localPosition.y >= 250f){
						changeTime = 0.04f;
						HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x+tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
						tempPosX--;
						}else{
						changeTime = 0.04f;
						HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x+ 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					}
				}
				// The next step goes left.
				curBGAniStep = eBGANISTEP.RIGHT;
			}
			else if (curBGAniStep == eBGANISTEP.RIGHT)
			{
				if (isAniUp == true) { 
					if(tF.localPosition.y >= 250f || tF.localPosition.y <= -250f){
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x - tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					tempPosX--;
					}else{
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x - 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					}
				}else{
					if(tF.localPosition.y <= -250f || tF.localPosition.y >= 250f){
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x - tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					tempPosX--;
					}else{
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x - 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					}
				}
				// The next step goes right.
				curBGAniStep = eBGANISTEP.LEFT;
			}
			else if (curBGAniStep == eBGANISTEP.LEFT)
			{
				if (isAniUp == true) { 
					if(tF.localPosition.y >= 250f || tF.localPosition.y <= -250f){
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x + tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					tempPosX--;
					}else{
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x + 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, 0.06f, EaseType.AnimationCurve, null);
					}
				}else{
					if(tF.localPosition.y <= -250f || tF.localPosition.y >= 250f){
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x + tempPosX, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					tempPosX--;
					}else{
					changeTime = 0.04f;
					HotweenAnimation.MoveTo(tF, new Vector3(tF.localPosition.x + 66f, tF.localPosition.y + 30f * spd, tF.localPosition.z), 0f, changeTime, EaseType.AnimationCurve, null);
					}
				}
				curBGAniStep = eBGANISTEP.RIGHT;
			}
			//방향 전환
            yield return new WaitForSeconds(changeTime);
		}
	}

	//보너스 게임 돌입
	public void AllUIHideForBonusGame()
	{
		//star// 지진 모드
		StartCoroutine(HideUIEarthQuake());
	}

	/// <summary>
	/// Same slide as the free-spin version but waits only 1 s, and bg0 always moves up 590 units.
	/// </summary>
	IEnumerator HideUIEarthQuake()
	{
        Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;
        firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;
		firstBGPos = mainBg[0].gameObject.transform.FindChild("bg0").transform.localPosition;
        float moveDis = 1350f;
        
        HotweenAnimation.MoveTo(bottomUIObj, new Vector3(bottomUIObj.localPosition.x + moveDis,
            bottomUIObj.localPosition.y, bottomUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);
		
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(slotUIObj.localPosition.x + moveDis,
			slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);

		HotweenAnimation.MoveTo(userUIObj, new Vector3(userUIObj.localPosition.x + moveDis,
			userUIObj.localPosition.y, userUIObj.localPosition.z), 0f, 1f, EaseType.AnimationCurve, null);

		yield return new WaitForSeconds(1f);
        
		TOMSlotManager.sndPlayer.playSound(11);

		HotweenAnimation.MoveTo(tf, new Vector3(tf.localPosition.x, tf.localPosition.y + 590f,
				tf.localPosition.z), 0f, 2f, EaseType.AnimationCurve, null);

		mainCameraAni.Play("EarthQuake");
	}
	/// <summary>
	/// Starts the zig-zag upward.
	/// </summary>
	void SlotTweenCallBack()
	{
		mainBGSetAnimation(true);

	}
	/// <summary>
	/// Starts the zig-zag downward.
	/// </summary>
	void SlotUITweenCallBack()
	{
		mainBGSetAnimation(false);
	}

	//보너스 게임 나올때
	public void AllUIShowForBonusGame()
	{
		//end//지진 모드
		StartCoroutine(ShowUIEarthQuake());
	}

	/// <summary>
	/// Reverses HideUIEarthQuake: bg0 moves down 590 units with the camera shake, then after 2 s
	/// the UI groups tween back to their saved positions.
	/// </summary>
	IEnumerator ShowUIEarthQuake()
	{
		TOMSlotManager.sndPlayer.playSound(11);
		Transform tf = mainBg[0].gameObject.transform.FindChild("bg0").transform;

		HotweenAnimation.MoveTo(tf, new Vector3(tf.localPosition.x, tf.localPosition.y - 590f,
				tf.localPosition.z), 0f, 2f, EaseType.AnimationCurve, null);
		
		mainCameraAni.Play("EarthQuake");

		yield return new WaitForSeconds(2.0f);

		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f, EaseType.AnimationCurve, null);
		
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f, EaseType.AnimationCurve, null);

		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f, EaseType.AnimationCurve, null);		
		
		isEarthQuake = false;
	}

	// 프리스핀 끝났을시 UI
	public void AllUIShow()
	{
		// Tweens back to the positions saved by the last hide, taking 1.6 s.
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1.6f, EaseType.AnimationCurve, null);
		
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1.6f, EaseType.AnimationCurve, null);

		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1.6f, EaseType.AnimationCurve, null);
	}


	public void changeToUIMode(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		StartCoroutine(changeToUIModeInterval(p_isFreeSpin, p_freeSpinGet));
	}

	/// <summary>
	/// Timeline: optional 3 s scatter display, optional 2.5 s free-spin notice, 3.2 s hide and
	/// background move, 0.7 s, 1.6 s show, then after 2.3 s a free spin or after 2.4 s an auto-spin
	/// check. Input stays blocked until the end.
	/// </summary>
	IEnumerator changeToUIModeInterval(bool p_isFreeSpin, int p_freeSpinGet = 0)
	{
		isUIChanging							= true;
		tkuiBlock.SetActive(true);

		// Must be set before AllUIHide, whose coroutine reads it 2 s later to pick the background
		// direction.
		isFreeSpin		 						= p_isFreeSpin;
		

		if(slotRillManager.isShowScatter)
		{
			slotRillManager.hidePayLinePer();
			slotRillManager.showAllScatters();
			yield return new WaitForSeconds(3.0f);
		}

		if(p_isFreeSpin)
		{
			showYouHaveFreeSpin(p_freeSpinGet);
			yield return new WaitForSeconds(2.5f);
		}

		// The two waits total 3.2 s, covering the 1 s slide and most of the 2 s background move
		// that starts at 2 s.
		AllUIHide();
		yield return new WaitForSeconds(1f);

		yield return new WaitForSeconds(2.2f);

		if(p_isFreeSpin)
		{//지진 모드
			freeSpinLeftSide.gameObject.SetActive(true);

			TOMSlotManager.sndPlayer.playBGM(12);
		}
		else{
			freeSpinLeftSide.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.7f);

		AllUIShow();

		if(p_isFreeSpin)
		{
			setSpinBt(5);
			yield return new WaitForSeconds(2.3f);

			// Free spins start on their own once the UI is back.
			slotManager.spinDirect();
		}
		else
		{	yield return new WaitForSeconds(2.4f);
			slotManager.checkAutoSpin();
		}
		
		tkuiBlock.SetActive(false);
		isUIChanging							= false;
	}

	public void childrenMoveDone()
	{
	}

	public void resetVipLock()
	{
		setBetListLock();
		setAutoSpinListLabel();
	}

	/// <summary>
	/// Toggles between paused and normal speed; WaitForSeconds uses scaled time, so the coroutines
	/// here also stop while paused.
	/// </summary>
	public void setPause(){
		if(Time.timeScale == 0){
			Time.timeScale = 1;
		}else{
			Time.timeScale = 0;
		}
	}
}
