/*
 * Drives the pirate slot's on-screen objects: the bet tabs, auto-spin list, free-spin popups, spin
 * buttons and the boss character with its HP gauge. Awake finds the PirateManager and
 * EQRillManager first, then wires the four bet radio buttons to send onSelectBetTap to
 * PirateManager's object, so that lookup must come before the wiring. Bet state lives in
 * n64BetChip together with the tab group's SelectedIndex, and setBetChips must fill n64BetChip
 * before getBetChip or the pay table reads it. Boss damage goes through setBossHP, which updates
 * the gauge through the bossHP property and compares against the previous HP to start hit,
 * explosion and final-attack effects.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PirateObjManager : MonoBehaviour {
	// spinBts indexes the reels set (EQRillManager sets the same 2 on a win and 4 at the spin's end)
	public enum BT_TYPE
	{
		SKIP = 2,
		END = 4,
	}
	/// <summary>
	/// Text meshes of the four bet tabs, cached by initToggleBts in tab order.
	/// </summary>
	private tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];

	private PirateManager pirateManager;
	private EQRillManager eqRillManager;

	//---charanims and objs.
	public Transform charObj;
	public Transform charGageObj;
	public Transform hpPointObj;

	public Spine.Unity.SkeletonAnimation jackPotWarnAni;
	public tk2dUIItem doubleUpBt;

	public N_SocialTimer socialTimer;

	public Spine.Unity.SkeletonAnimation jackpotTxtAni; 

	//-- boss char stuffs.
	public tk2dClippedSprite hpGage;
	public tk2dTextMesh bossHPTxt;
	public long bossMaxHP;
	/// <summary>
	/// Backing value for bossHP; the setter never lets it go below zero.
	/// </summary>
	private long _bossHP;
	/// <summary>
	/// HP seen on the previous setBossHP call; a hit is only shown when the new value drops below
	/// it.
	/// </summary>
	private long preBossHP;
	/// <summary>
	/// Init flag from the last setBossHP call; a value of 1 marks a reset, so no hit effects play.
	/// </summary>
	private byte isBossHPInit;

	public Transform explosionEff;


	//-----common objs--//
	public GameObject betBt;

	private byte[] nSelectLine = new byte[]{15,15,30};	//8각 라인에서 실제 펼쳐진 라인과 다름. 

	public long[] n64BetChip;
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh totalbet;
	public tk2dTextMesh freeSpinCntTxt;

	public GameObject[] spinBts;
	public tk2dUIToggleButtonGroup betTabObjs;


	public GameObject payTable;
	public GameObject socialGuide;
	public GameObject[] autoSpinBts;
	public int[] autoSpinCnts;

	public Transform[] autoSpinListItems;
	public GameObject autoSpinList;

	public Transform youHaveFreeSpinObj;
	public Transform freeSpinResult;
	//-----------------//


	//-----------Boss Char Stuffs----///
	public GameObject[] bossChar;
	public PirateCharAniCon bossCharAni;
	public int bossType;

	public GameObject warning;
	public GameObject warningBg;
	public Spine.Unity.SkeletonAnimation jackpotFailTxt;
	public Transform gainMoneyPre;
	public Transform finalAttackSpr;
	
	
	// Use this for initialization
	void Awake () {
		// Both managers are looked up before initToggleBts, which needs pirateManager for the
		// click target.
		pirateManager = FindObjectOfType<PirateManager>();
		eqRillManager = FindObjectOfType<EQRillManager>();

		doubleUpBt.gameObject.SetActive(false);

		initToggleBts();
		initCharObjPos();
	}

	private void initCharObjPos()
	{
		// On layouts other than 4:3, the HP marker moves and every boss character is shrunk to
		// 0.85, so bossChar needs at least four entries.
		if(!N_Utils.is4x3Resolution())
		{
			hpPointObj.localPosition = new Vector3(-25.5f, -174.84f, hpPointObj.localPosition.z);

			bossChar[0].transform.localScale = Vector3.one * 0.85f;
			bossChar[0].transform.localPosition = new Vector3(-12.15f, 16.11f, 0f);
			bossChar[1].transform.localScale = Vector3.one * 0.85f;
			bossChar[1].transform.localPosition = new Vector3(-10f, 11.6f, 0f);
			bossChar[2].transform.localScale = Vector3.one * 0.85f;
			bossChar[2].transform.localPosition = new Vector3(-14.6f, 16.11f, 0f);
			bossChar[3].transform.localScale = Vector3.one * 0.85f;
			bossChar[3].transform.localPosition = new Vector3(-11.5f, 11.5f, 0f);
		}
	}

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void setJackpotBossTime(int wTimeForSocial)
	{
		socialTimer.gameObject.SetActive(true);
		socialTimer.setTimeOnlyText(wTimeForSocial);
	}

	public void showJackpotTxt()
	{
		jackpotTxtAni.gameObject.SetActive(true);
		jackpotTxtAni.Reset();
	}

	//-------------common funcs.------------//
	private void initToggleBts()	//betmoney랑 datasettings 선택해주는거. 
	{
		for(int i=0; i<4; i++)
		{
			// Each tab's radio button forwards its click, by message name, to PirateManager's
			// object.
			tk2dUIItem item = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			item.sendMessageTarget = pirateManager.gameObject;
			item.SendMessageOnClickMethodName = "onSelectBetTap";

			// The chip label sits under the same radio button; index i here matches n64BetChip[i]
			// and the tab's SelectedIndex.
			chipLabels[i] = betTabObjs.transform.Find("bet"+i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	public long bossHP 
	{
		get { return _bossHP; }
		// Clamps the value to zero, then redraws the text and the gauge; for example 300 of 1200
		// clips the gauge to a width of 0.25.
		set 
		{
			_bossHP = value;

			if(_bossHP < 0) _bossHP = 0;
			
			bossHPTxt.text = N_Utils.makeMoneyString(_bossHP, 6) + "/" + N_Utils.makeMoneyString(bossMaxHP, 6);	//게age 퍼센트잡기. 

			double perHP = (double)_bossHP / (double)bossMaxHP;

			hpGage.ClipRect = new UnityEngine.Rect(0, 0, (float)perHP, 1);	
			Debug.Log("bossHp :: "+_bossHP+ " bossMaxHP "+bossMaxHP);
		}
	}

	/// <summary>
	/// Returns true only when this call counts as a hit: no init flag, HP below the maximum and
	/// below the previous value, a boss present, and the game not in Delay.
	/// </summary>
	public bool setBossHP(long p_n64TablePoint, byte p_init, bool p_isSkipShot = false)
	{
		isBossHPInit = p_init;
		bossHP = p_n64TablePoint;

		bool isBossHit = false;

		if(isBossHPInit != 1 && _bossHP < bossMaxHP && _bossHP < preBossHP && bossCharAni != null 
		   && pirateManager.gameStatus != eSLGameStatus.Delay)
		{
			if(p_isSkipShot)
			{
				Transform explosionEffInst = Instantiate(explosionEff);
				explosionEffInst.parent = bossCharAni.transform;
				explosionEffInst.localPosition = Vector3.back * 0.1f;
				Destroy(explosionEffInst.gameObject, 1f);
			}

			// The setter clamps negatives, so this branch means HP reached exactly zero and plays
			// the death sequence instead of a damage reaction.
			if(_bossHP <= 0)
			{
				showFinalAttack();
			}
			else
				bossCharAni.damage();

			// The floating number is the drop since the last call; for example 1000 down to 750
			// shows -250.
			StartCoroutine(showHitDamage(preBossHP - _bossHP));
			
			isBossHit = true;
		}

		// Updated on every call, hits or not, so the next comparison is against this value.
		preBossHP = _bossHP;

		return isBossHit;
	}

	public void onClickBets()
	{
		PirateManager.sndPlayer.playSound(6);

		betBt.gameObject.SetActive(false);
		betTabObjs.gameObject.SetActive(true);
		betTabObjs.transform.localScale = new Vector3(1f, 0.1f, 1f);
		// The tab strip starts flattened to 0.1 in height and grows back to full size over 0.2
		// seconds.
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f, EaseType.AnimationCurve);

		PopupManager.Instance.showJackpotReGuide();
	}

	public void onSelectBetTap()
	{
		// By the time the click arrives, the group already holds the new index; the chip is stored
		// as the default bet for later setBetChipCurrent calls.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();

		closeBetTab();
		setLineBetLabels();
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

	//---vip함부로 못 건드림 -->>		 freely상태에서 못건드림. 
	public void setBetListLock()
	{
		for(int i=0; i<4; i++)
		{
			// A tab is hidden while its level limit is above the player's level.
			if(pirateManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(false);
			}
			else
			{
				betTabObjs.transform.Find("bet"+i).gameObject.SetActive(true);
			}
		}		
	}

	public void setBetChipCurrent(uint p_betChip)	//페이블틀 --> 찾기
	{
		// A stored default bet wins over the passed chip; otherwise the passed chip becomes the
		// default.
		if(N_GData.instance.defaultBetMoney > 0)
		{
			p_betChip = N_GData.instance.defaultBetMoney;
		}
		else
		{
			N_GData.instance.defaultBetMoney = p_betChip;
		}


		for(int i=0; i < 4; i++)
		{
			// If no chip matches, SelectedIndex keeps its old value.
			if(n64BetChip[i] == p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Finds the highest tab the player's level allows. Tab 0 is never checked, and the scan
		// stops at the first locked tab; with limits 0, 5, 10 and 20 at level 12, calMax ends at
		// 2.
		int calMax = 0;
		for(int i=1; i<4; i++)	//레벨초과된거 다 true하고 나서 이런함. 
		{
			if(GlobalData.g_bLevel < pirateManager.slotOptionInfo.dwBetLimit[i])
			{
				break;
			}
			calMax = i;
		}

		if(betTabObjs.SelectedIndex > calMax)
		{
			betTabObjs.SelectedIndex = calMax;
		}		

		setLineBetLabels();
	}


	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i=0; i<4; i++)
		{
			// Labels use the passed array before it is stored, each value times the line count.
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i] * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		n64BetChip = p_n64BetChip;

		setLineBetLabels();
	}

	private void setLineBetLabels()
	{
		betChipLabel.text = GameManager.Instance.ToStringMoney(getBetChip() * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}


	public long getBetChip()
	{
		// Reads n64BetChip at the current tab index, so setBetChips must have filled it.
		return n64BetChip[betTabObjs.SelectedIndex];	
	}

	public byte getSelectedLine()
	{
		// Always 1, so every "chip times line" total here equals the chip itself.
		return 1;
	}

	public byte freeSpinCnt
	{
		set{
			freeSpinCntTxt.text = value.ToString();
		}
	}

	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt "+ p_index);
		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void gameTypeChanged() //x5 or x15 or 30.
	{
		setLineBetLabels();

		eqRillManager.showPayLineGameType();
	}

	//-->> pay table
	public void showPayTable()
	{
		PirateManager.sndPlayer.playSound(6);

		payTable.SetActive(true);
	}

	//-->>
	public void showSocialGuide()
	{
		PirateManager.sndPlayer.playSound(6);

		socialGuide.SetActive(true);
	}

	//-->>
	public void setAutoSpin(int p_onOff)
	{
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}

	public void setAutoSpinListLabel()
	{
		// Rebuilt on each call from slotOptionInfo; items whose level limit is above the player's
		// level are hidden.
		autoSpinCnts = new int[4];
		for(int i=0; i<4; ++i)
		{
			autoSpinCnts[i] = (int)pirateManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if(GlobalData.g_bLevel < pirateManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
			}
			else
			{
				autoSpinListItems[i].gameObject.SetActive(true);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null)			//vipPop off시 
	{
		N_MyAccountPop pop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		pop.showType = 2;
		pop.callbackObj = p_obj;
	}

	public void openVipPop(tk2dUIItem item)
	{
		// A grandparent named "betList" means the tapped item is a bet tab, so its bet limit is
		// shown; any other item reports its auto-spin limit.
		if(item.transform.parent.parent.name == "betList")
		{
			for(int li=1; li<4; ++li)
			{
				// Takes the first of digits 1 to 3 found in the item name; index 0 is never
				// reported.
				if(item.name.Contains(""+li))
				{
					PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERPLEVEL_LIMITED, pirateManager.slotOptionInfo.dwBetLimit[li]), 1f, 1000);
					break;
				}
			}
		}
		else
		{
			for(int li=1; li<4; ++li)
			{
				if(item.name.Contains(""+li))
				{
					PopupManager.Instance.showToastMsg( string.Format(StringPack.STRING_USERPLEVEL_LIMITED, pirateManager.slotOptionInfo.dwSpinLimit[li]), 1f, 1000);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt)
	{
		// The popup copy removes itself after three seconds; tabs close and the bet button hides
		// while it shows.
		Transform obj = (Transform)Instantiate(youHaveFreeSpinObj);
		obj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();
		closeTabs();
		betBt.gameObject.SetActive(false);

		Destroy(obj.gameObject, 3f);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		freeSpinResult.gameObject.SetActive(true);
		// The callback is handed to the result object's auto-hide component.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}


	//-------------------boss--------------------//
	public void setBossChar(int p_type)
	{
		// Switches the visible boss and caches its animation controller, which setBossHP and
		// showWarning use.
		N_Utils.setObjActiveInArr(bossChar, p_type);
		bossType = p_type;
		bossCharAni = bossChar[p_type].GetComponent<PirateCharAniCon>();
	}

	public void showWarning(bool p_isShow)
	{
		if(p_isShow)
		{
			PirateManager.sndPlayer.playSoundInTime(4, 1f);
			PirateManager.sndPlayer.playSoundInTime(20, 1f);
		}

		warning.SetActive(p_isShow);
		warningBg.SetActive(p_isShow);

		// The warning hides the current boss; turning the warning off does not bring the boss
		// back.
		if(p_isShow && bossCharAni != null)
		{
			bossCharAni.gameObject.SetActive(false);
		}
	}

	public void showJackpotFail()
	{
		jackpotFailTxt.gameObject.SetActive(true);
		jackpotFailTxt.Reset();

		socialTimer.gameObject.SetActive(false);
	}

	public void showJackpotWarn(bool p_isShow)
	{
		jackPotWarnAni.gameObject.SetActive(p_isShow);

		if(p_isShow)
			jackPotWarnAni.Reset();
	}

	IEnumerator showHitDamage(long p_damage)
	{
		// A floating damage number is placed on the HP marker in this object's layer, fades, and
		// rises for 1.5 seconds; it is then destroyed 1.8 seconds after the wait, 3.3 seconds in
		// all.
		Transform gainMoneyObj = (Transform)Instantiate(gainMoneyPre);
		gainMoneyObj.gameObject.layer = gameObject.layer;
		gainMoneyObj.parent = hpPointObj;
		gainMoneyObj.localScale = Vector3.one * 2f;
		gainMoneyObj.localPosition = new Vector3(0, 5, -1);

		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, .5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = "-"+ GameManager.Instance.ToStringMoney(p_damage, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);

		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back, 0f, 1.5f, EaseType.AnimationCurve);

		yield return new WaitForSeconds(1.5f);

		Destroy(gainMoneyObj.gameObject, 1.8f);
	}

	public void showFinalAttack()
	{
		StartCoroutine(showFinalAttackInterval());
	}

	IEnumerator showFinalAttackInterval()
	{
		if(bossCharAni != null)
		{
			bossCharAni.die();
		}

		finalAttackSpr.gameObject.SetActive(true);
		// The final-attack sprite shrinks from 3x to normal over 0.3 seconds and is hidden after
		// two seconds.
		finalAttackSpr.localScale = Vector3.one * 3f;
		HotweenAnimation.ScaleTo(finalAttackSpr, Vector3.one, 0f, .3f, EaseType.AnimationCurve);

		yield return new WaitForSeconds(2f);

		finalAttackSpr.gameObject.SetActive(false);
	}


	//-------------end boss--------------------//


	public void resetVipLock()
	{
		// Runs both level-based locks again: bet tab visibility and auto-spin items.
		setBetListLock();
		setAutoSpinListLabel();
	}
}
