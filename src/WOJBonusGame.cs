/*
 * Plays the three-wheel bonus round whose results come from the server. setResult stores the bonus
 * info, loads it into each wheel and starts initWheelAni. initWheelAni shows the title, pops the
 * wheels out at slots taken from the reel symbols that triggered the bonus, and then starts
 * OnStartSpins. OnStartSpins spins the wheels one at a time, slides in the collect and double-up
 * buttons, and shows the total from the stored packet, so setResult must run first. Collect sends
 * a bonus-result request and closes the round through wwManager, while double-up hides this object
 * and sets the manager's double-up type. OnEnable resets the wheels, the buttons and the collect
 * guard for each round.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Spine;

public class WOJBonusGame : MonoBehaviour {
	WOJObjManager objManager;
	public WOJManager wwManager;

	/// <summary>
	/// Lets OnClickCollect start bonusCollect only once per activation; OnEnable clears it.
	/// </summary>
	bool sent = false;

	public GameObject		darkBgObj;
	public GameObject titleTxt;
	public GameObject titleTxtBg;
	public bool isWheelShow;

	public GameObject commonUIObj;
	public GameObject readyUIObj;
	public GameObject rewardUIObj;
	public GameObject gameOverUIObj;

	public WOJBonusWheel[] wheelItems;
	public GameObject bottomBtns;

	Vector3 tempVec;
	Vector3[] wheelFirstPos = new Vector3[3];
	public Spine.Unity.SkeletonAnimation cAni;
	public Spine.Unity.SkeletonAnimation dAni;

	private byte[,] wheelsInfo;
	/// <summary>
	/// Bonus info stored by setResult and read by OnStartSpins for the payout display.
	/// </summary>
	private MPSC_SL75_BONUS_INFO pck = null;

	System.Object oncloselock = new System.Object();

	// Use this for initialization
	void Awake () {
		objManager = GameObject.FindObjectOfType<WOJObjManager>();
		wwManager = GameObject.FindObjectOfType<WOJManager>();
		darkBgObj.SetActive(false);

		// Records each wheel's starting scene position; the array has room for three wheels.
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelFirstPos[i] = wheelItems[i].transform.localPosition;
		}
	}

	void OnEnable()
	{
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelItems[i].gameObject.SetActive(false);
		}
		// Parks the buttons 820 units right of the stored position, so the 820-unit slide left in
		// OnStartSpins brings them back onto it.
		bottomBtns.transform.localPosition = new Vector3(objManager.bonusBottomDoubleupFirstPos.x + 820, objManager.bonusBottomDoubleupFirstPos.y, objManager.bonusBottomDoubleupFirstPos.z);
		darkBgObj.SetActive(false);
		sent = false;
	}

	IEnumerator initWheelAni()
	{
		isWheelShow = false;
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelItems[i].transform.FindChild("ticker").gameObject.SetActive(false);
		}
		// Only the first wheel starts with its info shown.
		wheelItems[0].enableWheelInfo();
		wheelItems[1].disableWheelInfo();
		wheelItems[2].disableWheelInfo();

		rewardUIObj.SetActive(true);

		WOJManager.sndPlayer.playSound(6);
		titleTxt.gameObject.SetActive(true);
		titleTxtBg.gameObject.SetActive(true);
		titleTxt.transform.localScale = Vector3.one * 4f;
		// The title background starts transparent and fades in over 0.2 s while the title shrinks
		// from 4x to normal size.
		titleTxtBg.GetComponent<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 0f);

		HotweenAnimation.AlphaTo(titleTxtBg.GetComponent<tk2dSlicedSprite>(), 1f, 0f, 0.2f, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.ScaleTo(titleTxt.transform, Vector3.one, 0.0f, 0.2f, Holoville.HOTween.EaseType.Linear, null);

		yield return new WaitForSeconds(2.3f);

		titleTxt.gameObject.SetActive(false);
		titleTxtBg.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.9f);
		// Plays animation "02" on the three reel bonus symbols before the wheels appear.
		for (int i = 0; i < 3; i++)
		{
			wwManager.rillManager.bonusSymbols[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "02", false);
		}

		Vector3 boxBasePos = new Vector3(54.3f, -77.4f, 0);
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelItems[i].gameObject.SetActive(true);
			// Each wheel starts at the small-layout slot of its triggering symbol and grows from
			// zero to 0.6 scale; the MoveTo targets the spot it was just placed at.
			wheelItems[i].transform.localPosition = getObjPos(getViewLineIndex(i), true);
			wheelItems[i].transform.localScale = Vector3.zero;
			
			float delayTime = 0;
			
			HotweenAnimation.ScaleTo(wheelItems[i].transform, Vector3.one * 0.6f, delayTime, 0.4f, Holoville.HOTween.EaseType.Linear, null);
			HotweenAnimation.MoveTo(wheelItems[i].transform, getObjPos(getViewLineIndex(i), true), delayTime, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		}
		yield return new WaitForSeconds(1f);
		darkBgObj.SetActive(true);
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelItems[i].transform.FindChild("ticker").gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(2f);
		isWheelShow = true;
		// Started by name, so this string must match the OnStartSpins method.
		StartCoroutine("OnStartSpins");
	}

	/// <summary>
	/// Returns 3 * wheelIdx + vLineIdx of the matching bonus symbol. For example, wheel 1 with
	/// vLineIdx 2 gives 5. A wheelIdx or vLineIdx outside 0..2 gives 0.
	/// </summary>
	public int getViewLineIndex(int wheelIdx)
	{
		int returnData = 0;
		if (wheelIdx == 0)
		{
			if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 0)
			{
				returnData = 0;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 1)
			{
				returnData = 1;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 2)
			{
				returnData = 2;
			}
		}
		else if (wheelIdx == 1)
		{
			if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 0)
			{
				returnData = 3;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 1)
			{
				returnData = 4;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 2)
			{
				returnData = 5;
			}
		}
		else if (wheelIdx == 2)
		{
			if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 0)
			{
				returnData = 6;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 1)
			{
				returnData = 7;
			}
			else if (wwManager.rillManager.bonusSymbols[wheelIdx].GetComponent<WOJSymbolInfo>().vLineIdx == 2)
			{
				returnData = 8;
			}
		}
		return returnData;
	}
	
	/// <summary>
	/// Slots 0-2, 3-5 and 6-8 form three columns, and the position within each group picks the row.
	/// isFirst gives the small layout, with rows at y -122, -21 and 75. Otherwise the spinning
	/// layout is used, with rows closer together. An index outside 0..8 leaves tempVec unchanged,
	/// so the last computed position is returned.
	/// </summary>
	private Vector3 getObjPos(int posIdx, bool isFirst)
	{
		if (isFirst)
		{
			if (posIdx == 0)
			{
				tempVec = new Vector3(-41, -122, -24);
			}
			else if (posIdx == 1)
			{
				tempVec = new Vector3(-41, -21, -24);
			}
			else if (posIdx == 2)
			{
				tempVec = new Vector3(-41, 75, -24);
			}
			else if (posIdx == 3)
			{
				tempVec = new Vector3(216, -122, -12);
			}
			else if (posIdx == 4)
			{
				tempVec = new Vector3(216, -21, -12);
			}
			else if (posIdx == 5)
			{
				tempVec = new Vector3(216, 75, -12);
			}
			else if (posIdx == 6)
			{
				tempVec = new Vector3(470, -122, -1);
			}
			else if (posIdx == 7)
			{
				tempVec = new Vector3(470, -21, -1);
			}
			else if (posIdx == 8)
			{
				tempVec = new Vector3(470, 75, -1);
			}
		}
		else
		{
			if (posIdx == 0)
			{
				tempVec = new Vector3(14, -54, -24);
			}
			else if (posIdx == 1)
			{
				tempVec = new Vector3(14, -18, -24);
			}
			else if (posIdx == 2)
			{
				tempVec = new Vector3(14, 13, -24);
			}
			else if (posIdx == 3)
			{
				tempVec = new Vector3(216, -54, -26);
			}
			else if (posIdx == 4)
			{
				tempVec = new Vector3(216, -18, -26);
			}
			else if (posIdx == 5)
			{
				tempVec = new Vector3(216, 13, -26);
			}
			else if (posIdx == 6)
			{
				tempVec = new Vector3(400, -54, -28);
			}
			else if (posIdx == 7)
			{
				tempVec = new Vector3(400, -18, -28);
			}
			else if (posIdx == 8)
			{
				tempVec = new Vector3(400, 13, -28);
			}
		}
		return tempVec;
	}

	/// <summary>
	/// Spins the wheels strictly in the order 0, 1, 2. Each wheel is enlarged to full scale at its
	/// spin slot, spun after 1 s and given 3.5 s to finish. It then shrinks back to 0.6 at its
	/// first slot as the next wheel comes forward.
	/// </summary>
	IEnumerator OnStartSpins()
	{
		yield return new WaitForSeconds(0.1f);

		HotweenAnimation.ScaleTo(wheelItems[0].transform, Vector3.one * 1f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[0].transform, getObjPos(getViewLineIndex(0), false), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);

		// Fixed depths of -24, -12 and 0 layer the wheels in order; wheels 1 and 2 also call
		// ChangeWheelDepth when their turn comes.
		wheelItems[0].transform.localPosition = new Vector3(wheelItems[0].transform.localPosition.x, wheelItems[0].transform.localPosition.y, -24f);
		wheelItems[1].transform.localPosition = new Vector3(wheelItems[1].transform.localPosition.x, wheelItems[1].transform.localPosition.y, -12);
		wheelItems[2].transform.localPosition = new Vector3(wheelItems[2].transform.localPosition.x, wheelItems[2].transform.localPosition.y, 0);

		yield return new WaitForSeconds(1f);
		wheelItems[0].OnClickSpin();
		WOJManager.sndPlayer.playSound(7);
		yield return new WaitForSeconds(3.5f);

		HotweenAnimation.ScaleTo(wheelItems[0].transform, Vector3.one * 0.6f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[0].transform, getObjPos(getViewLineIndex(0), true), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.ScaleTo(wheelItems[1].transform, Vector3.one * 1f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[1].transform, getObjPos(getViewLineIndex(1), false), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);

		wheelItems[1].ChangeWheelDepth();

		yield return new WaitForSeconds(1f);
		wheelItems[1].OnClickSpin();
		WOJManager.sndPlayer.playSound(7);
		yield return new WaitForSeconds(3.5f);

		HotweenAnimation.ScaleTo(wheelItems[1].transform, Vector3.one * 0.6f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[1].transform, getObjPos(getViewLineIndex(1), true), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.ScaleTo(wheelItems[2].transform, Vector3.one * 1f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[2].transform, getObjPos(getViewLineIndex(2), false), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);

		wheelItems[2].ChangeWheelDepth();

		yield return new WaitForSeconds(1f);
		wheelItems[2].OnClickSpin();
		WOJManager.sndPlayer.playSound(7);
		yield return new WaitForSeconds(3.5f);

		HotweenAnimation.ScaleTo(wheelItems[2].transform, Vector3.one * 0.6f, 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(wheelItems[2].transform, getObjPos(getViewLineIndex(2), true), 0f, 0.4f, Holoville.HOTween.EaseType.Linear, null);
		yield return new WaitForSeconds(1.5f);
		bottomBtns.SetActive(true);

		// The button colliders stay off during the 1.3 s slide-in, so neither button can be
		// pressed while moving.
		bottomBtns.transform.FindChild("collectBt2").transform.FindChild("spinBt").gameObject.GetComponent<BoxCollider>().enabled = false;
		bottomBtns.transform.FindChild("doubleupBt2").transform.FindChild("spinBt").gameObject.GetComponent<BoxCollider>().enabled = false;

		HotweenAnimation.MoveTo(bottomBtns.transform, new Vector3(bottomBtns.transform.localPosition.x - 820f, bottomBtns.transform.localPosition.y, bottomBtns.transform.localPosition.z), 0, 1.3f, Holoville.HOTween.EaseType.EaseInStrong, null);
		yield return new WaitForSeconds(1.3f);

		bottomBtns.transform.FindChild("collectBt2").transform.FindChild("spinBt").gameObject.GetComponent<BoxCollider>().enabled = true;
		bottomBtns.transform.FindChild("doubleupBt2").transform.FindChild("spinBt").gameObject.GetComponent<BoxCollider>().enabled = true;

		// If the first wheel's result cell is 1, the jackpot type shows dwBetMoney times the
		// product of the second and third wheels' cells. For example, bet 100 with cells 5 and 3
		// shows 1500. Otherwise only the product of those two cells is shown, 15 in the same case.
		if (pck.bonusInfo.bWheelBoard[0, pck.bonusInfo.bResultIndex[0]] == 1)
		{
			// dwBetMoney is cast to long before multiplying, so the product is computed in 64
			// bits.
			wwManager.wojTopDisplayObj.StartDisplay((int)(PunConst.PUN_TYPE.JACKPOT_EN_NORMAL), (long)pck.bonusInfo.dwBetMoney * (pck.bonusInfo.bWheelBoard[1, pck.bonusInfo.bResultIndex[1]] * pck.bonusInfo.bWheelBoard[2, pck.bonusInfo.bResultIndex[2]]), 0);	
		}
		else
		{
			wwManager.wojTopDisplayObj.StartDisplay((int)(PunConst.PUN_TYPE.BONUSGAME), pck.bonusInfo.bWheelBoard[1, pck.bonusInfo.bResultIndex[1]] * pck.bonusInfo.bWheelBoard[2, pck.bonusInfo.bResultIndex[2]], 0);
		}
		wwManager.rillManager.hideAllMark();
	}

	public void OnClickCollect()
	{
		if (sent) return;
		sent = true;
		StartCoroutine("bonusCollect");
	}

	/// <summary>
	/// These four pointer handlers switch the Spine button animations between a looping idle and a
	/// one-shot click.
	/// </summary>
	public void OnClickUpCollect()
	{
		cAni.state.SetAnimation(0, "collect_idle", true);
	}

	public void OnClickDownCollect()
	{
		cAni.state.SetAnimation(0, "collect_click", false);
	}

	public void OnClickUpDoubleUp()
	{
		dAni.state.SetAnimation(0, "doubleup_idle", true);
	}

	public void OnClickDownDoubleUp()
	{
		dAni.state.SetAnimation(0, "doubleup_click", false);
	}

	/// <summary>
	/// Slides the buttons off over 1.3 s, sends the bonus-result request, then waits 2 s before
	/// closing the round.
	/// </summary>
	IEnumerator bonusCollect()
	{
		HotweenAnimation.MoveTo(bottomBtns.transform, new Vector3(bottomBtns.transform.localPosition.x + 820f, bottomBtns.transform.localPosition.y, bottomBtns.transform.localPosition.z), 0, 1.3f, Holoville.HOTween.EaseType.EaseInStrong, null);
		yield return new WaitForSeconds(1.3f);

		lock(oncloselock)
		{
			MPCS_EMPTY pck = new MPCS_EMPTY();
			pck.HWord = FPPacketSL75.HPD_SL75;     
			pck.LWord = FPPacketSL75.MPCS_SL75_BONUS_RESULT_REQ_TAG;   
			
			NetworkManager.SendPacketToGame(pck);
			yield return new WaitForSeconds(2.0f);
			wwManager.OnCloseBonusGame(true);
			// Deactivation comes last because disabling the object stops its running coroutines,
			// this one included.
			gameObject.SetActive(false);
		}
	}

	public void OnClickDoubleUp()
	{
		HotweenAnimation.MoveTo(bottomBtns.transform, new Vector3(bottomBtns.transform.localPosition.x + 820f, bottomBtns.transform.localPosition.y, bottomBtns.transform.localPosition.z), 0, 1.3f, Holoville.HOTween.EaseType.EaseInStrong, null);
		// The 1.4 s wait in doubleUpMoveEvent outlasts the 1.3 s slide-out before this object is
		// deactivated.
		StartCoroutine(doubleUpMoveEvent());
	}

	IEnumerator doubleUpMoveEvent()
	{
		yield return new WaitForSeconds(1.4f);
		this.gameObject.SetActive(false);
		// Set after this object is deactivated, followed by hiding all UI through objManager.
		wwManager.CurrentDoubleUpType = 1;
		objManager.NAllUIHide(true);
	}

	/// <summary>
	/// Hides all UI, then after 4 s places the double-up bottom panel 1200 units right of its
	/// stored position and slides it back over 1.3 s.
	/// </summary>
	IEnumerator onBottomMove()
	{
		objManager.NAllUIHide(true);
		yield return new WaitForSeconds(4f);

		wwManager.doubleUpObj.doubleupBottomObj.localPosition = new Vector3(objManager.bottomDoubleupFirstPos.x + 1200, objManager.bottomDoubleupFirstPos.y, objManager.bottomDoubleupFirstPos.z);
		HotweenAnimation.MoveTo(wwManager.doubleUpObj.doubleupBottomObj, new Vector3(wwManager.doubleUpObj.doubleupBottomObj.localPosition.x - 1200f, wwManager.doubleUpObj.doubleupBottomObj.localPosition.y, wwManager.doubleUpObj.doubleupBottomObj.localPosition.z), 0, 1.3f, Holoville.HOTween.EaseType.EaseInStrong, null);
	}

	public void setResult(MPSC_SL75_BONUS_INFO pck)
	{			
		// Must be stored before OnStartSpins reads it; each call starts a fresh initWheelAni run.
		this.pck = pck;
		for (int i = 0; i < wheelItems.Length; i++)
		{
			wheelItems[i].initWheelInfo(pck);
		}

		StartCoroutine(initWheelAni());
	}

	public void OnClickBackground()
	{
	}
}
