/*
 * Drives the slot screen's bet, spin and result UI. Awake finds the scene's JWManager,
 * JWRillManager and JWBonusMode, then sets up the four bet tabs so their clicks go as
 * onSelectBetTap messages to JWManager's game object. The bet tab's SelectedIndex is the shared
 * state: getBetChip reads n64BetChip at that index, and setBetChipCurrent and onSelectBetTap copy
 * it into lastBetIndex through setLastBetIndex, which also refreshes bonus-mode position info.
 * Level limits in slotOptionInfo hide bet and auto-spin entries and show dim covers in their
 * place; tapping a cover reports the level it needs. The class also shows spin-count popups and
 * result panels, slides the UI off screen and back, and flies a bullet effect in two arcs to the
 * revolver.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class JWObjManager : MonoBehaviour
{
	// spinBts indexes besides 0 spin, 1 lock and 5 free spin; None shows no button
	public enum eSpinBtState
	{
		None = -1,
		FreeSpinStop = 2,
		/// <summary>
		/// ReState takes 3 and FreeSpinEnd 4 by implicit numbering following FreeSpinStop.
		/// </summary>
		ReState,
		FreeSpinEnd,
	}

	JWManager jwManager;
	JWRillManager jwRillManager;
	JWBonusMode jwBonusMode;

	public N_SocialTimer socialTimer;
	public tk2dTextMesh socialTablePointTxt;
	long _socialTablePoint;

	public GameObject betBtAni;

	/// <summary>
	/// Filled by initToggleBts from each bet tab's chip text and rewritten by setBetChips; four
	/// entries to match the fixed bet loops.
	/// </summary>
	tk2dTextMesh[] chipLabels = new tk2dTextMesh[4];
	tk2dTextMesh[] lineLabels = new tk2dTextMesh[4];

	/// <summary>
	/// Copy of the bet tab's SelectedIndex, taken only in setLastBetIndex.
	/// </summary>
	int lastBetIndex;

	/// <summary>
	/// Chip value per bet tab. getBetChip indexes it by SelectedIndex and getMaxBetChip by
	/// maxBetIndex, so it needs at least four entries for the fixed loops.
	/// </summary>
	public long[] n64BetChip;
	public tk2dTextMesh betChipLabel;
	public tk2dTextMesh lineLabel;
	public tk2dTextMesh totalbet;
	/// <summary>
	/// Chip times the fixed 30 lines, stored by setLineBetLabels and returned by getTotalBet.
	/// </summary>
	long tTotalbet;

	public tk2dTextMesh freeSpinCntTxt;
	public tk2dTextMesh reSpinCntTxt;

	public GameObject respinObj;
	public BoxCollider colliderBtnAutoSpin;
	public GameObject[] spinBts;
	public GameObject maxBetBt;

	public tk2dUIToggleButtonGroup betTabObjs;

	public GameObject payTable;
	public GameObject socialGuide;

	public int[] autoSpinCnts;
	public Transform[] autoSpinListItems;

	public GameObject autoSpinList;

	public GameObject youHaveParent;
	public Transform youHaveFreeSpinObj;
	public Transform youHaveReSpinObj;

	public Transform freeSpinResult;
	public Transform reSpinResult;
	public Transform bonugGameResult;
	public Transform boardGameResult;
	public Transform bigGameResult;

	public Transform bottomUIObj;
	public Transform slotUIObj;
	public Transform userUIObj;

	/// <summary>
	/// Overwritten in Start with the scene position, like the two private positions below;
	/// AllUIShow tweens back to these values.
	/// </summary>
	public Vector3 firstBottomUIPos;
	Vector3 firstSlotUIPos;
	Vector3 firstUserUIPos;
	Vector3 firstCharacterUIPos;

	public Spine.Unity.SkeletonAnimation revolver;
	public Transform bulletEff;

	/// <summary>
	/// Last unlocked bet index in loop order, set by setBetListLock; it stays 0 until that method
	/// runs.
	/// </summary>
	int maxBetIndex;

	void Awake()
	{
		jwManager = FindObjectOfType<JWManager>();
		jwRillManager = FindObjectOfType<JWRillManager>();
		jwBonusMode = FindObjectOfType<JWBonusMode>();

		// Starts with only index 0 of spinBts, the spin button. The lookups above must come first
		// because initToggleBts reads jwManager.
		setSpinBt(0);

		initToggleBts();
	}

	// Use this for initialization
	void Start()
	{
		// Taken in Start, before any AllUIHide tween can move these objects.
		firstBottomUIPos = bottomUIObj.localPosition;
		firstSlotUIPos = slotUIObj.localPosition;
		firstUserUIPos = userUIObj.localPosition;

		if(N_Utils.is4x3Resolution())
		{
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	void initToggleBts()
	{
		for(int i = 0; i < 4; i++)
		{
			// Expects children bet0 to bet3, each holding RadioBtn; a missing child throws here.
			tk2dUIItem t = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").GetComponent<tk2dUIItem>();
			t.sendMessageTarget = jwManager.gameObject;
			t.SendMessageOnClickMethodName = "onSelectBetTap";

			chipLabels[i] = betTabObjs.transform.Find("bet" + i).Find("RadioBtn").Find("Graphics").Find("chip").GetComponent<tk2dTextMesh>();
		}
	}

	/// <summary>
	/// The setter also writes the value, formatted as money, into socialTablePointTxt, so the label
	/// follows every assignment.
	/// </summary>
	long socialTablePoint {
		get { return _socialTablePoint; }
		set { 
			_socialTablePoint = value;
			socialTablePointTxt.text = GameManager.Instance.ToStringMoney(_socialTablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		} 
	}

	public void setSocialPoint(long p_n64TablePoint)
	{
		socialTablePoint = p_n64TablePoint;
	}

	public void onClickBets()
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eBet);
		betTabObjs.gameObject.SetActive(true);

		// Squashes the tab to a tenth of its height and tweens it back to full scale over 0.2 s.
		betTabObjs.transform.localScale = new Vector3(1, 0.1f, 1);
		HotweenAnimation.ScaleTo(betTabObjs.transform, Vector3.one, 0f, 0.2f);

		PopupManager.Instance.showJackpotReGuide();
		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	public int getLastBetIndex()
	{
		return lastBetIndex;
	}

	public void setLastBetIndex(int p_value)
	{
		// Every call also reruns the bonus mode's initPosInfo, so a bet change refreshes bonus
		// positions.
		Debug.LogWarning("setLastBetIndex : " + p_value);
		lastBetIndex = p_value;
		jwManager.jwBonusModeObj.initPosInfo();
	}

	public void onSelectBetTap()
	{
		// The chosen chip becomes the default bet, cast to uint, which setBetChipCurrent later
		// prefers over its argument.
		N_GData.instance.defaultBetMoney = (uint)getBetChip();

		closeBetTab();
		setLineBetLabels();
		setLastBetIndex(betTabObjs.SelectedIndex);

		if(jwManager.CurrentCharPos != null && jwManager.CurrentCharPos.Length > 0)
		{
			jwManager.jwBonusModeObj.initPosInfo();
		}

		PopupManager.Instance.setJackPotGuideMyPos(betTabObjs.SelectedIndex);
	}

	public void closeBetTab()
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eBet);

		betTabObjs.gameObject.SetActive(false);
	}

	public void closeTabs()
	{
		betTabObjs.gameObject.SetActive(false);
		autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Locks each tab whose dwBetLimit is above the player's level. Example: limits {0,10,20,30} at
	/// level 15 show bet0 and bet1, dim bet2 and bet3, and leave maxBetIndex at 1.
	/// </summary>
	public void setBetListLock()
	{
		for(int i = 0; i < 4; i++)
		{
			if(jwManager.slotOptionInfo.dwBetLimit[i] > GlobalData.g_bLevel)
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(false);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				betTabObjs.transform.Find("bet" + i).gameObject.SetActive(true);
				betTabObjs.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
				maxBetIndex = i;
			}
		}
	}

	public void setBetChipCurrent(uint p_betChip, int p_payLine)
	{
		// A stored default of zero counts as unset, so the passed chip is saved instead.
		if(N_GData.instance.defaultBetMoney > 0) p_betChip = N_GData.instance.defaultBetMoney;
		else N_GData.instance.defaultBetMoney = p_betChip;
	
		for(int i = 0; i < 4; i++)
		{
			// If no chip matches, SelectedIndex keeps its old value.
			if(n64BetChip[i] == p_betChip)
			{
				betTabObjs.SelectedIndex = i;
				break;
			}
		}

		// Searches from index 1 for the first limit above the level, then steps back one; index 0
		// is never checked. Example: limits {0,10,20,30} at level 15 break at 2, so _ii is 1 and a
		// selection of 3 is clamped to 1; at level 40 the loop runs to 4 and _ii is 3.
		int _ii = 1;

		for(; _ii < 4; _ii++)
		{
			if(GlobalData.g_bLevel < jwManager.slotOptionInfo.dwBetLimit[_ii])
			{
				break;
			}
		}
		_ii--;

		if(betTabObjs.SelectedIndex > _ii)
		{
			betTabObjs.SelectedIndex = _ii;
		}
		Debug.LogWarning("setBetChipCurrent :: SelectIndex : " + betTabObjs.SelectedIndex);

		setLastBetIndex(betTabObjs.SelectedIndex);

		setLineBetLabels();
	}

	public void setBetChips(long[] p_n64BetChip)
	{
		for(int i = 0; i < 4; i++)
		{
			// Labels are written from the argument before it replaces n64BetChip, so it must hold
			// at least four values.
			chipLabels[i].text = GameManager.Instance.ToStringMoney(p_n64BetChip[i], GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
		
		n64BetChip = p_n64BetChip;
		setLineBetLabels();
	}

	/// <summary>
	/// The default of -1 means read the current chip. Total is chip times 30; for example, a chip
	/// of 1000 shows and stores 30000.
	/// </summary>
	public void setLineBetLabels(long p_betChip = -1)
	{
		if (p_betChip == -1)
			p_betChip = getBetChip();

		betChipLabel.text = GameManager.Instance.ToStringMoney(p_betChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		totalbet.text = GameManager.Instance.ToStringMoney(p_betChip * getSelectedLine(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		
		tTotalbet = p_betChip * getSelectedLine();
	}

	/// <summary>
	/// Returns the first matching index, and 0 when nothing matches, the same as a match at index
	/// 0.
	/// </summary>
	public int getFindSelectedBetIndex(long p_betChip)
	{
		for (int i = 0; i < n64BetChip.Length; i++) {
			if(n64BetChip[i] == p_betChip)
				return i;
		}
		
		return 0;
	}

	public long getTotalBet()
	{
		return tTotalbet;
	}

	public byte getSelectedLine()
	{
		// Line count is fixed at 30 whatever the game type.
		return 30;
	}

	public long getBetChip()
	{
		return n64BetChip[betTabObjs.SelectedIndex];
	}

	/// <summary>
	/// Write-only: setting updates the label and stores nothing to read back.
	/// </summary>
	public byte freeSpinCnt
	{
		set
		{
			{
				freeSpinCntTxt.text = value.ToString();
			}
		}
	}

	public byte reSpinCnt
	{
		set
		{
			reSpinCntTxt.text = value.ToString();
		}
	}

	public void DisableBtnsForBonusGame()
	{
		// Shows index 1, the lock button, and turns off the auto-spin collider;
		// EnableBtnsForBonusGame undoes both.
		setSpinBt(1);

		colliderBtnAutoSpin.enabled = false;
	}

	public void EnableBtnsForBonusGame()
	{
		setSpinBt(0);

		colliderBtnAutoSpin.enabled = true;
	}

	public void setSpinBt(int p_index)
	{
		Debug.Log("setSpinBt " + p_index);

		N_Utils.setObjActiveInArr(spinBts, p_index);
	}

	public void gameTypeChanged()
	{
		setLineBetLabels();
		jwRillManager.showPayLineGameType();
	}

	public void showPayTable()
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eBet);
		payTable.SetActive(true);
	}

	public void showSocialGuide()
	{
		socialGuide.SetActive(true);
	}

	public void setAutoSpinListLabel()
	{
		// Rebuilt on each call from dwSpinCount. Items whose dwSpinLimit is above the player's
		// level are hidden behind their betDim cover.
		autoSpinCnts = new int[4];

		for(int i = 0; i < 4; i++)
		{
			autoSpinCnts[i] = (int)jwManager.slotOptionInfo.dwSpinCount[i];
			autoSpinListItems[i].Find("txt").GetComponent<tk2dTextMesh>().text = autoSpinCnts[i].ToString();

			if(GlobalData.g_bLevel < jwManager.slotOptionInfo.dwSpinLimit[i])
			{
				autoSpinListItems[i].gameObject.SetActive(false);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(true);
			}
			else
			{
				autoSpinListItems[i].gameObject.SetActive(true);
				autoSpinList.transform.Find("bg").Find("betDim" + i).gameObject.SetActive(false);
			}
		}
	}

	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop t = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		// The popup opens with showType 2; p_obj, which may be null, is handed over as its
		// callback object.
		t.showType = 2;
		t.callbackObj = p_obj;
	}

	/// <summary>
	/// Dim covers sit under a child named "bg"; covers whose "bg" belongs to the auto-spin list are
	/// auto-spin locks. The index comes from the digit in the item name, and 0 is never checked
	/// because index 0 is never locked here.
	/// </summary>
	public void openVipPop(tk2dUIItem item)
	{
		// Items not under a child named bg also take the auto-spin branch.
		if(item.transform.parent.name == "bg" && item.transform.parent.parent != autoSpinList.transform)
		{
			for(int i = 1; i < 4; i++)
			{
				// Matches the lowest digit from 1 to 3 in the name; for example, betDim2 under the
				// bet tab shows dwBetLimit[2]. A name with none of these digits shows no toast.
				if(item.name.Contains(""+i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, jwManager.slotOptionInfo.dwBetLimit[i]), 1f);
					break;
				}
			}
		}
		else
		{
			for(int i = 1; i < 4; i++)
			{
				if(item.name.Contains(""+i))
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERPLEVEL_LIMITED, jwManager.slotOptionInfo.dwSpinLimit[i]), 1f);
					break;
				}
			}
		}
	}

	public void showYouHaveFreeSpin(int p_cnt)
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eObtainSpin);

		// Spawns a copy of the prefab so the original stays untouched; the copy shows the count
		// and is destroyed after 3 s.
		Transform trsObj = Instantiate(youHaveFreeSpinObj);
		trsObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

		closeTabs();
		Destroy(trsObj.gameObject, 3);
	}

	public void showYouHaveReSpin(int p_cnt)
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eObtainSpin);

		Transform trsObj = Instantiate(youHaveReSpinObj);
		trsObj.Find("txt").Find("cnt").GetComponent<tk2dTextMesh>().text = p_cnt.ToString();

		closeTabs();
		Destroy(trsObj.gameObject, 3);
	}

	public void showFreeSpinResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		freeSpinResult.gameObject.SetActive(true);
		// Each result panel is activated and its N_ObjAutoHide gets the caller's callback before
		// the count and formatted total are filled in.
		freeSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		freeSpinResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		freeSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showReSpinResult(byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		reSpinResult.gameObject.SetActive(true);
		reSpinResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		reSpinResult.Find("respinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		reSpinResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBonusGameResult(byte p_freeSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		Debug.LogWarning("showBonusGameResult!!!! " + p_freeSpinCnt + " " + p_totalGain);

		bonugGameResult.gameObject.SetActive(true);
		bonugGameResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

		bonugGameResult.Find("freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		bonugGameResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBoardGameResult(byte p_freeSpinCnt, byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		Debug.LogWarning("showBoardGameResult!!!! " + p_freeSpinCnt + " " + p_totalGain);

		boardGameResult.gameObject.SetActive(true);
		boardGameResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
		// Board and big chance panels keep each value in its own finfo, rinfo or tinfo child.
		boardGameResult.Find("finfo/freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		boardGameResult.Find("rinfo/respinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		boardGameResult.Find("tinfo/totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void showBigChanceGameResult(byte p_freeSpinCnt, byte p_reSpinCnt, long p_totalGain, ObjectCallBack p_callback)
	{
		Debug.LogWarning("showBigChanceGameResult!!!! " + p_freeSpinCnt + " " + p_totalGain);

		bigGameResult.gameObject.SetActive(true);
		bigGameResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;
		
		bigGameResult.Find("finfo/freespinCnt").GetComponent<tk2dTextMesh>().text = p_freeSpinCnt.ToString();
		bigGameResult.Find("rinfo/respinCnt").GetComponent<tk2dTextMesh>().text = p_reSpinCnt.ToString();
		bigGameResult.Find("tinfo/totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public void AllUIHide()
	{		
		// Moves each root to x 1920 over 1 s and keeps its y and z.
		HotweenAnimation.MoveTo(bottomUIObj, new Vector3(1920, bottomUIObj.localPosition.y, bottomUIObj.localPosition.z), 0f, 1f);
		HotweenAnimation.MoveTo(slotUIObj, new Vector3(1920, slotUIObj.localPosition.y, slotUIObj.localPosition.z), 0f, 1f);
		HotweenAnimation.MoveTo(userUIObj, new Vector3(1920, userUIObj.localPosition.y, userUIObj.localPosition.z), 0f, 1f);
	}

	public void AllUIShow()
	{
		// Relies on Start having captured these positions.
		HotweenAnimation.MoveTo(bottomUIObj, firstBottomUIPos, 0f, 1f);
		HotweenAnimation.MoveTo(slotUIObj, firstSlotUIPos, 0f, 1f);
		HotweenAnimation.MoveTo(userUIObj, firstUserUIPos, 0f, 1f);
	}

	public void Reload(int bulletCnt)
	{
	}

	public IEnumerator Reload(Transform startTrs)
	{
		// Assigning parent keeps the world position, so the local position is set after each
		// reparent. The effect starts just in front of startTrs, then is moved under the reel
		// manager at z -50 before flying.
		Transform trs = Instantiate(bulletEff) as Transform;
		trs.parent = startTrs;
		trs.localPosition = new Vector3(0, 0, -1f);
		trs.localScale = Vector3.one;
		
		trs.parent = jwRillManager.transform;
		trs.localPosition = new Vector3(trs.localPosition.x, trs.localPosition.y, -50f);
		
		Vector3 startPos = trs.localPosition;
		float cTime = 0f;
		float trajectoryHeight = 100f;
		
		// cTime grows at twice deltaTime, so each leg takes about 0.5 s. Lerp clamps at 1, where
		// the sine lift returns to about 0, so the loop ends at the target.
		while (Vector3.Distance(trs.localPosition, new Vector3(0, 0, trs.localPosition.z)) > 0.01f)
		{
			yield return 0;
			
			cTime += Time.deltaTime * 2f;
			
			Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(0, 0, trs.localPosition.z), cTime);
			// The arc rises 100 units at its midpoint, when cTime is 0.5.
			currentPos.y += (trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI));
			
			Vector3 direction = (trs.localPosition - currentPos);
			trs.LookAt(direction.normalized);
			trs.localRotation = Quaternion.Euler(new Vector3(trs.localRotation.x, trs.localRotation.y, 0));
			trs.localPosition = currentPos;
		}
		
		// Snaps to the reel manager's origin so the second leg starts from an exact point.
		trs.localPosition = new Vector3(0, 0, 0);
		
		// Second leg: the same arc under the revolver, ending at local (0, 30).
		trs.parent = revolver.transform;
		trs.localPosition = new Vector3(trs.localPosition.x, trs.localPosition.y, -50f);
		
		startPos = trs.localPosition;
		cTime = 0f;
		
		while (Vector3.Distance(trs.localPosition, new Vector3(0, 30f, trs.localPosition.z)) > 0.01f)
		{
			yield return 0;
			
			cTime += Time.deltaTime * 2f;
			
			Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(0, 30, trs.localPosition.z), cTime);
			currentPos.y += (trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI));
			
			Vector3 direction = (trs.localPosition - currentPos);
			trs.LookAt(direction.normalized);
			trs.localPosition = currentPos;
			trs.localRotation = Quaternion.Euler(new Vector3(trs.localRotation.x, trs.localRotation.y, 0));
		}

		if(jwManager._espin == JWManager.eSpin.FreeSpin)
		{
			Debug.LogWarning("reload while freespin ... (" + jwManager.SentBetIndex + ") " + jwManager.bulletCollectedCount[jwManager.SentBetIndex]);
		}
		else
		{
			Debug.LogWarning("reload while normal spin ... (" + jwManager.SentBetIndex + ") " + jwManager.bulletCollectedCount[jwManager.SentBetIndex]);
		}

		Reload(jwManager.bulletCollectedCount[jwManager.SentBetIndex]);

		// Waits 1.333 s after arrival before removing the effect.
		yield return new WaitForSeconds(1.333f);

		Destroy(trs.gameObject);
	}

	public long getMaxBetChip()
	{
		// Uses the index from setBetListLock, so that method must run first for the value to
		// reflect the player's level.
		return n64BetChip[maxBetIndex];
	}

	public GameObject[] autoSpinBts;
	public void setAutoSpin(int p_onOff)
	{
		// The on/off value picks the index in autoSpinBts.
		N_Utils.setObjActiveInArr(autoSpinBts, p_onOff);
	}
}
