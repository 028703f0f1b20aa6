/*
 * Runs the double-up wheel for normal wins and for bonus results. A spin press sends a request to
 * the game server, and the reply picks a wheel stop. A HOTween tween then turns the wheel, after
 * which a success or fail sequence plays. Control passes onClickSpin → spin → sendPacketSpin, then
 * setNormalResult or setBonusDoubleupResult → rotStart → RotRotateTo, whose completion callback is
 * onRotStop or onRotStopForBonus depending on WOJManager.CurrentDoubleUpType. m_CurrentResult
 * carries the server's outcome from rotStart to those callbacks, and winMoney carries the
 * normal-mode amount through the success, fail and collect sequences. Button colliders and their
 * Spine animations are switched together at each step so input matches what is on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class WOJDoubleUp : MonoBehaviour
{
	/// <summary>
	/// Degrees between adjacent wheel stops; rotStart multiplies it by the stop index to choose
	/// where the wheel ends.
	/// </summary>
	private float oneAngle = 45f;

	private WOJObjManager objManager;

	private WOJManager wwManager;

	public tk2dUIItem spinBtnObj;

	public tk2dUIItem collectBtnObj;

	public tk2dUIItem doubleupBtnObj;

	public GameObject[] doubleupMoneyTexts;

	public GameObject[] doubleupTextObj;

	public Spine.Unity.SkeletonAnimation resultSpine;

	public Transform doubleupBottomObj;

	public Transform trBottomUI;

	public Transform trWheel;

	public Transform wheelObj;

	public Transform wheelCollPre;

	public WOJWheelRot nWheel;

	/// <summary>
	/// Written by BonusDoubleSuccess and BonusDoubleFail and read later by rotStopBonus to tell the
	/// manager how the bonus double-up ended.
	/// </summary>
	private bool isBonusSuccess;

	public tk2dUIItem[] togglBts;

	public N_UITKTextNumUpdater betTxt;

	public tk2dTextMesh winTxt;

	/// <summary>
	/// Amount from the last normal double-up reply; shown after a success, passed to
	/// onDoubleUpClose on a fail, and reset to 0 once a collect or fail sequence finishes.
	/// </summary>
	public long winMoney;

	public GameObject uiObj;

	public Transform topUITran;

	public Transform centerUITran;

	public Transform bottomUITran;

	private bool isWater;

	private byte spinResult;

	/// <summary>
	/// Outcome of the pending spin, set in rotStart before the tween starts so the completion
	/// callback can branch on it.
	/// </summary>
	private bool m_CurrentResult;

	public Spine.Unity.SkeletonAnimation spinSpineObj;

	public Spine.Unity.SkeletonAnimation doubleupSpineObj;

	public Spine.Unity.SkeletonAnimation collectSpineObj;

	/// <summary>
	/// Both managers are looked up once here; every later step assumes they exist in the scene.
	/// </summary>
	private void Awake()
	{
		objManager = UnityEngine.Object.FindObjectOfType<WOJObjManager>();
		wwManager = UnityEngine.Object.FindObjectOfType<WOJManager>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Each time the object is enabled, all three buttons start without input until
	/// initButtonCollider or clickDoubleUp turns some of them back on.
	/// </summary>
	private void OnEnable()
	{
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
	}

	/// <summary>
	/// Bonus double-ups leave collect and double-up off so the player can only spin; normal ones
	/// allow collect first. The spin button is not touched here.
	/// </summary>
	public void initButtonCollider(bool isBonusDoubleUp)
	{
		if (isBonusDoubleUp)
		{
			collectBtnObj.enabled = false;
			doubleupBtnObj.enabled = false;
		}
		else
		{
			collectBtnObj.enabled = true;
			doubleupBtnObj.enabled = false;
		}
	}

	/// <summary>
	/// Resets the panel: result hidden, spin idle, both result texts hidden. In bonus mode the
	/// collect and double-up sprites are hidden, and the text for CurrentBonusGameResultType shows
	/// the money (type 0) or the free-spin count (any other type). In normal mode the amount shown
	/// is the manager's winchipUpdater.originalValue.
	/// </summary>
	public void initButtons(bool isBonusDoubleUp)
	{
		Debug.Log("WOJMAnager : return Normal" + wwManager._espin);
		spinSpineObj.state.SetAnimation(0, "spin_idle", true);
		doubleupTextObj[0].gameObject.SetActive(false);
		doubleupTextObj[1].gameObject.SetActive(false);
		resultSpine.gameObject.SetActive(false);
		if (isBonusDoubleUp)
		{
			collectSpineObj.gameObject.SetActive(false);
			doubleupSpineObj.gameObject.SetActive(false);
			collectSpineObj.state.SetAnimation(0, "collect_disable", false);
			doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
			// CurrentBonusGameResultType also indexes doubleupTextObj, so it must be a valid index
			// into that array; only entries 0 and 1 are hidden above.
			if (wwManager.CurrentBonusGameResultType == 0)
			{
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(wwManager.CurrentBonusGameResultMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			}
			else
			{
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = string.Empty + wwManager.CurrentBonusGameResultFreeSpin;
			}
			doubleupTextObj[wwManager.CurrentBonusGameResultType].gameObject.SetActive(true);
		}
		else
		{
			collectSpineObj.gameObject.SetActive(true);
			doubleupSpineObj.gameObject.SetActive(true);
			collectSpineObj.state.SetAnimation(0, "collect_ilde", true);
			doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
			doubleupTextObj[0].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(wwManager.winchipUpdater.originalValue, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			doubleupTextObj[0].gameObject.SetActive(true);
		}
	}

	private IEnumerator initAnimation()
	{
		float preWheelYPos = trWheel.localPosition.y;
		float tVolume = 1f;
		bool isPreDown = true;
		yield return new WaitForSeconds(1.1f);
		while (true)
		{
			yield return 0;
			if (preWheelYPos < trWheel.localPosition.y && isPreDown)
			{
				tVolume /= 2f;
				isPreDown = false;
			}
			else if (preWheelYPos > trWheel.localPosition.y)
			{
				isPreDown = true;
			}
			if (preWheelYPos == trWheel.localPosition.y)
			{
				break;
			}
			preWheelYPos = trWheel.localPosition.y;
		}
	}

	private void initWheel()
	{
		for (int i = 0; i < 15; i++)
		{
			Transform wheelColl = Instantiate(wheelCollPre);
			wheelColl.parent = wheelObj;
			wheelColl.localPosition = Vector3.zero;
			wheelColl.localScale = Vector3.one;
			wheelColl.localEulerAngles = new Vector3(0f, 0f, 0f - oneAngle * (float)i);
			wheelColl.name = i.ToString();
		}
	}

	/// <summary>
	/// Locks all input before the request so a second press cannot send another spin while one is
	/// pending; the 0.1 s delay in spin lets the click animation start first.
	/// </summary>
	public void onClickSpin()
	{
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		spinSpineObj.state.SetAnimation(0, "spin_click", false);
		collectSpineObj.state.SetAnimation(0, "collect_disable", false);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
		StartCoroutine(spin(0.1f));
	}

	private IEnumerator spin(float p_waitTime)
	{
		yield return new WaitForSeconds(p_waitTime);
		sendPacketSpin();
	}

	/// <summary>
	/// Completion callback for normal-mode tweens. On a success the buttons are re-enabled later by
	/// NormalDoubleSuccess; on a fail they stay off and the bottom panel slides 1200 units right
	/// over 1.6 s.
	/// </summary>
	public void onRotStop()
	{
		if (m_CurrentResult)
		{
			// Coroutines here are started by name, so renaming any of these methods breaks the
			// call at runtime without a compile error.
			StartCoroutine("NormalDoubleSuccess");
			return;
		}
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		HotweenAnimation.MoveTo(doubleupBottomObj, new Vector3(doubleupBottomObj.localPosition.x + 1200f, doubleupBottomObj.localPosition.y, doubleupBottomObj.localPosition.z), 0f, 1.6f, EaseType.AnimationCurve);
		collectSpineObj.state.SetAnimation(0, "collect_disable", false);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
		StartCoroutine("NormalDoubleFail");
	}

	/// <summary>
	/// After a 2 s result animation, enables collect and double-up (spin stays off until
	/// clickDoubleUp) and shows winMoney as the new stake.
	/// </summary>
	private IEnumerator NormalDoubleSuccess()
	{
		resultSpine.gameObject.SetActive(true);
		resultSpine.state.SetAnimation(0, "success", false);
		WOJManager.sndPlayer.playSound(10);
		yield return new WaitForSeconds(2f);
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = true;
		doubleupBtnObj.enabled = true;
		collectSpineObj.state.SetAnimation(0, "collect_ilde", true);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_ilde", true);
		doubleupTextObj[0].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(winMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		QuestManager.Instance.CheckCompleteQuest(202);
		wwManager.wojTopDisplayObj.StartDisplay(2, winMoney);
		wwManager.LastWinMoney = winMoney;
	}

	/// <summary>
	/// Shows 0 at once, waits 2 s, restores the main UI, then waits 4.4 s more before handing
	/// winMoney to onDoubleUpClose and clearing it.
	/// </summary>
	private IEnumerator NormalDoubleFail()
	{
		resultSpine.gameObject.SetActive(true);
		resultSpine.state.SetAnimation(0, "fail", false);
		doubleupTextObj[0].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(0L, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		WOJManager.sndPlayer.playSound(11);
		QuestManager.Instance.CheckCompleteQuest(201);
		wwManager.wojTopDisplayObj.StartDisplay(0, 0L);
		yield return new WaitForSeconds(2f);
		objManager.NAllUIShow();
		yield return new WaitForSeconds(4.4f);
		wwManager.onDoubleUpClose(winMoney);
		winMoney = 0L;
	}

	/// <summary>
	/// Result sequence for a bonus win; the doubled value was already written by onRotStopForBonus.
	/// Money results (type 0) show the amount, other types show the free-spin count, and
	/// LastWinMoney is set from the money value in both cases.
	/// </summary>
	private IEnumerator BonusDoubleSuccess()
	{
		isBonusSuccess = true;
		resultSpine.gameObject.SetActive(true);
		resultSpine.state.SetAnimation(0, "success", false);
		WOJManager.sndPlayer.playSound(10);
		if (wwManager.CurrentBonusGameResultType == 0)
		{
			wwManager.wojTopDisplayObj.StartDisplay(2, wwManager.CurrentBonusGameResultMoney);
		}
		else
		{
			wwManager.wojTopDisplayObj.StartDisplay(7, wwManager.CurrentBonusGameResultFreeSpin);
		}
		wwManager.LastWinMoney = wwManager.CurrentBonusGameResultMoney;
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		collectSpineObj.state.SetAnimation(0, "collect_disable", false);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
		yield return new WaitForSeconds(2f);
		objManager.NAllUIShow();
		yield return new WaitForSeconds(4.4f);
		StartCoroutine("rotStopBonus");
	}

	/// <summary>
	/// Same timing as BonusDoubleSuccess (2 s, then 4.4 s) but records a failure; both end by
	/// starting rotStopBonus.
	/// </summary>
	private IEnumerator BonusDoubleFail()
	{
		isBonusSuccess = false;
		resultSpine.gameObject.SetActive(true);
		resultSpine.state.SetAnimation(0, "fail", false);
		WOJManager.sndPlayer.playSound(11);
		wwManager.wojTopDisplayObj.StartDisplay(0, 0L);
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		collectSpineObj.state.SetAnimation(0, "collect_disable", false);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
		yield return new WaitForSeconds(2f);
		objManager.NAllUIShow();
		yield return new WaitForSeconds(4.4f);
		StartCoroutine("rotStopBonus");
	}

	/// <summary>
	/// Completion callback for bonus tweens. A success doubles the stored bonus value in place on
	/// the manager, e.g. money 500 becomes 1000 or 5 free spins become 10. A failure leaves the
	/// stored value unchanged and only shows 0 on screen.
	/// </summary>
	public void onRotStopForBonus()
	{
		if (m_CurrentResult)
		{
			QuestManager.Instance.CheckCompleteQuest(202);
			if (wwManager.CurrentBonusGameResultType == 0)
			{
				wwManager.CurrentBonusGameResultMoney *= 2;
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(wwManager.CurrentBonusGameResultMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			}
			else
			{
				wwManager.CurrentBonusGameResultFreeSpin *= 2;
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = string.Empty + wwManager.CurrentBonusGameResultFreeSpin;
			}
			StartCoroutine("BonusDoubleSuccess");
		}
		else
		{
			QuestManager.Instance.CheckCompleteQuest(201);
			if (wwManager.CurrentBonusGameResultType == 0)
			{
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(0L, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			}
			else
			{
				doubleupTextObj[wwManager.CurrentBonusGameResultType].transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = "0";
			}
			StartCoroutine("BonusDoubleFail");
		}
	}

	/// <summary>
	/// Locks the network, sends the bonus result request, then after 2 s closes the bonus game with
	/// the recorded outcome without waiting for a reply.
	/// </summary>
	private IEnumerator rotStopBonus()
	{
		wwManager.SetNetworkLockTrue();
		NetworkManager.SendPacketToGame(new MPCS_EMPTY
		{
			HWord = FPPacketSL75.HPD_SL75,
			LWord = FPPacketSL75.MPCS_SL75_BONUS_RESULT_REQ_TAG
		});
		yield return new WaitForSeconds(2f);
		wwManager.OnCloseBonusGame(isBonusSuccess);
	}

	/// <summary>
	/// Tweens the wheel's angle property to fAng; timeScale is passed to HOTween.To as the duration
	/// in seconds, and function runs on completion. HOTween.Play() with no target acts on every
	/// tween, not just this one.
	/// </summary>
	public Tweener RotRotateTo(WOJWheelRot R, float fAng, float delay, float timeScale, EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback function = null)
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("angle", fAng);
		tweenParms.Ease(ease);
		tweenParms.Delay(delay);
		tweenParms.OnComplete(function);
		Tweener result = HOTween.To(R, timeScale, tweenParms);
		HOTween.Play();
		return result;
	}

	/// <summary>
	/// Normal mode sends the double-bonus request with no lock; any other type sets the network
	/// lock first and sends LWord 18.
	/// </summary>
	public void sendPacketSpin()
	{
		if (wwManager.CurrentDoubleUpType == (int)WOJManager.eDoubleType.NORMAL_DOUBLEUP)
		{
			NetworkManager.SendPacketToGame(new MPCS_EMPTY
			{
				HWord = FPPacketSL75.HPD_SL75,
				LWord = FPPacketSL75.MPCS_SL75_DOUBLE_BONUS_REQ_TAG
			});
			return;
		}
		wwManager.SetNetworkLock();
		NetworkManager.SendPacketToGame(new MPCS_EMPTY
		{
			HWord = FPPacketSL75.HPD_SL75,
			LWord = 18
		});
	}

	/// <summary>
	/// winMoney is stored before the disconnect check, so it holds the reply's amount even when
	/// bResult is 255. A result of 0 sends the wheel to stop 1 (fail); any other value except 255
	/// sends it to stop 0 (success).
	/// </summary>
	public void setNormalResult(MPSC_SL75_DOUBLE_BONUS_RES pck)
	{
		Debug.Log(" MPSC_SL75_DOUBLE_BONUS_RES " + pck.n64GainMoney);
		winMoney = pck.n64GainMoney;
		if (pck.bResult == byte.MaxValue)
		{
			PopupManager.Instance.CreatePopup_Ok("game server disconnected ! ", onDisconnected);
			return;
		}
		Debug.Log("Success Double Result!");
		if (pck.bResult == 0)
		{
			rotStart(1, false);
		}
		else
		{
			rotStart(0, true);
		}
		spinResult = pck.bResult;
	}

	/// <summary>
	/// Same mapping as setNormalResult: 255 opens the disconnect popup and no spin runs, 0 stops on
	/// index 1 as a fail, and other values stop on index 0 as a success.
	/// </summary>
	public void setBonusDoubleupResult(MPSC_SL75_BONUS_DOUBLE_RES pck)
	{
		if (pck.bResult == byte.MaxValue)
		{
			PopupManager.Instance.CreatePopup_Ok("game server disconnected ! ", onDisconnected);
			return;
		}
		Debug.Log("Success Bonus Double Result!");
		if (pck.bResult == 0)
		{
			rotStart(1, false);
		}
		else
		{
			rotStart(0, true);
		}
	}

	/// <summary>
	/// The angle is reset to 0 so the target is absolute. Target = -720 - (360 - 45 × index): index
	/// 0 gives -1080, exactly three turns back to the start; index 1 gives -1035, three turns short
	/// by 45°. Both tweens last 6 s with EaseOutCubic.
	/// </summary>
	private void rotStart(int p_index, bool isSuccesed)
	{
		nWheel.angle = 0f;
		m_CurrentResult = isSuccesed;
		if (wwManager.CurrentDoubleUpType == (int)WOJManager.eDoubleType.NORMAL_DOUBLEUP)
		{
			RotRotateTo(nWheel, -720f - (360f - oneAngle * (float)p_index), 0f, 6f, EaseType.EaseOutCubic, onRotStop);
		}
		else
		{
			RotRotateTo(nWheel, -720f - (360f - oneAngle * (float)p_index), 0f, 6f, EaseType.EaseOutCubic, onRotStopForBonus);
		}
		WOJManager.sndPlayer.playSound(9);
	}

	/// <summary>
	/// Popup callback for a 255 result; leaves the game for the casino lobby.
	/// </summary>
	public void onDisconnected()
	{
		NetworkManager.instance.OnGotoCasinoLobby();
	}

	private void setMoneyTxt()
	{
		betTxt.setLabelLongTextTween(winMoney, 0f, 0.7f, false);
		winTxt.text = GameManager.Instance.ToStringMoney(winMoney * 2, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Locks input and plays the collect sound before ShowUI starts the payout sequence.
	/// </summary>
	public void clickCollection()
	{
		WOJManager.sndPlayer.playSound(19);
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		spinSpineObj.state.SetAnimation(0, "spin_click", false);
		collectSpineObj.state.SetAnimation(0, "collect_disable", false);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
		StartCoroutine("ShowUI");
	}

	/// <summary>
	/// Slides the panel out, then after 2 s branches on mode. Normal mode restores the main UI and
	/// 5.9 s later pays winMoney, or winchipUpdater.originalValue when winMoney is 0 (collect
	/// before any spin). Bonus mode waits 6.5 s, sends the bonus result request and, 2 s later,
	/// closes the bonus game as a success.
	/// </summary>
	private IEnumerator ShowUI()
	{
		HotweenAnimation.MoveTo(doubleupBottomObj, new Vector3(doubleupBottomObj.localPosition.x + 1200f, doubleupBottomObj.localPosition.y, doubleupBottomObj.localPosition.z), 0f, 1.6f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(2f);
		if (wwManager.CurrentDoubleUpType == (int)WOJManager.eDoubleType.NORMAL_DOUBLEUP)
		{
			objManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");
			objManager.NAllUIShow();
			yield return new WaitForSeconds(5.9f);
			if (winMoney > 0)
			{
				wwManager.showCointEffect(winMoney);
				wwManager.wojTopDisplayObj.StartDisplay(2, winMoney);
				wwManager.LastWinMoney = winMoney;
			}
			if (winMoney == 0)
			{
				wwManager.wojTopDisplayObj.StartDisplay(2, wwManager.winchipUpdater.originalValue);
				wwManager.showCointEffect(wwManager.winchipUpdater.originalValue);
				wwManager.LastWinMoney = wwManager.winchipUpdater.originalValue;
			}
			winMoney = 0L;
		}
		else
		{
			objManager.NAllUIShow();
			yield return new WaitForSeconds(6.5f);
			NetworkManager.SendPacketToGame(new MPCS_EMPTY
			{
				HWord = FPPacketSL75.HPD_SL75,
				LWord = FPPacketSL75.MPCS_SL75_BONUS_RESULT_REQ_TAG
			});
			yield return new WaitForSeconds(2f);
			wwManager.OnCloseBonusGame(true);
		}
	}

	/// <summary>
	/// Starts another round: spin and collect become active, while double-up stays off until the
	/// next success.
	/// </summary>
	public void clickDoubleUp()
	{
		spinBtnObj.enabled = true;
		collectBtnObj.enabled = true;
		doubleupBtnObj.enabled = false;
		spinSpineObj.state.SetAnimation(0, "spin_idle", true);
		collectSpineObj.state.SetAnimation(0, "collect_ilde", true);
		doubleupSpineObj.state.SetAnimation(0, "doubleup_disable", false);
	}

	/// <summary>
	/// Press handlers only swap the button animation; the clicks themselves are handled by
	/// onClickSpin, clickCollection and clickDoubleUp.
	/// </summary>
	public void OnSpinPressUpEvent()
	{
		spinSpineObj.state.SetAnimation(0, "spin_idle", true);
	}

	public void OnSpinPressDownEvent()
	{
		spinSpineObj.state.SetAnimation(0, "spin_click", false);
	}

	public void OnCollectPressUpEvent()
	{
		collectSpineObj.state.SetAnimation(0, "collect_ilde", false);
	}

	public void OnCollectPressDownEvent()
	{
		collectSpineObj.state.SetAnimation(0, "collect_click", false);
	}

	public void OnDoublePressUpEvent()
	{
		doubleupSpineObj.state.SetAnimation(0, "doubleup_ilde", false);
	}

	public void OnDoublePressDownEvent()
	{
		doubleupSpineObj.state.SetAnimation(0, "doubleup_click", false);
	}
}
