/*
 * Runs a double-up spin whose outcome the server decides. A spin click disables the three buttons
 * and, after 0.1 s, sends a double-bonus request with choice 1. The reply arrives in setResult,
 * which stores the gained money and tweens the wheel to a success or failure stop. When the tween
 * completes it calls onRotStop, which either offers collect and double-up again or closes the
 * panel. Both closing paths hand the current winMoney to wwManager.onDoubleUpClose and then zero
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WOJBonusDoubleUp : MonoBehaviour {
	WOJObjManager objManager;
	WOJManager	wwManager;
	
	public tk2dUIItem spinBtnObj;
	public tk2dUIItem collectBtnObj;
	public tk2dUIItem doubleupBtnObj;

	public Transform		trBottomUI;
	public Transform		trWheel;
	public WOJWheelRot		nWheel;
	public long 			winMoney;

	private byte spinResult;

	private bool			m_CurrentResult;

	/// <summary>
	/// Degrees per wheel step; rotStart uses it to offset the stop angle by the result index.
	/// </summary>
	private float			oneAngle = 24f;

	// Use this for initialization
	void Awake () {
		objManager = GameObject.FindObjectOfType<WOJObjManager>();
		wwManager = GameObject.FindObjectOfType<WOJManager>();
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Each activation stops the background music and resets the buttons: spin and collect enabled,
	/// double-up disabled.
	/// </summary>
	void OnEnable()
	{
		WOJManager.sndPlayer.stopBGM();

		spinBtnObj.enabled = true;
		collectBtnObj.enabled = true;
		doubleupBtnObj.enabled = false;
	}

	/// <summary>
	/// Slides the bottom UI and the wheel to the origin, then follows the wheel's bouncing drop
	/// frame by frame. tVolume halves each time the wheel turns from falling to rising. The loop
	/// ends once the y position stays the same between two frames.
	/// </summary>
	IEnumerator initAnimation()
	{
		HotweenAnimation.MoveTo(trBottomUI, Vector3.zero, 0, 0.5f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(trWheel, Vector3.zero, 1.0f, 1.5f, Holoville.HOTween.EaseType.EaseOutBounce, null);

		float preWheelYPos = trWheel.localPosition.y;

		float tVolume = 1.0f;
		bool isPreDown = true;
		yield return new WaitForSeconds(1.1f);

		while(true)
		{
			yield return 0;

			if (preWheelYPos < trWheel.localPosition.y && isPreDown)
			{
				tVolume /= 2.0f;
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
	
	public void onClickSpin()
	{
		spinBtnObj.enabled = false;
		collectBtnObj.enabled = false;
		doubleupBtnObj.enabled = false;
		StartCoroutine(spin(0.1f));

	}

	IEnumerator spin(float p_waitTime)
	{
		yield return new WaitForSeconds(p_waitTime);

		sendPacketSpin();
	}

	/// <summary>
	/// Completion callback of the rotStart tween, and it relies on m_CurrentResult set there. On
	/// failure it hides the panel and passes winMoney, already taken from the server reply, to the
	/// manager.
	/// </summary>
	public void onRotStop()
	{
		if (m_CurrentResult)
		{
			spinBtnObj.enabled = false;
			collectBtnObj.enabled = true;
			doubleupBtnObj.enabled = true;
		}
		else
		{
			spinBtnObj.enabled = false;
			collectBtnObj.enabled = false;
			doubleupBtnObj.enabled = false;

			gameObject.SetActive(false);
			wwManager.onDoubleUpClose(winMoney);
			winMoney = 0;
		}
	}

	/// <summary>
	/// Tweens the wheel's "angle" property to fAng over timeScale seconds after delay, then invokes
	/// function when the tween completes.
	/// </summary>
	public Holoville.HOTween.Tweener RotRotateTo(WOJWheelRot R, float fAng, float delay, float timeScale, Holoville.HOTween.EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback function = null) {
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
		parms.Prop("angle", fAng); 
		
		parms.Ease(ease); 
		
		parms.Delay(delay); 
		
		parms.OnComplete(function);
		Holoville.HOTween.Tweener Ret = Holoville.HOTween.HOTween.To(R, timeScale,  parms );
		
		Holoville.HOTween.HOTween.Play();
		
		return Ret;
	}

	public void sendPacketSpin()
	{
		MPCS_SL75_DOUBLE_BONUS_REQ pck = new MPCS_SL75_DOUBLE_BONUS_REQ();
		pck.HWord = FPPacketSL75.HPD_SL75;     
		pck.LWord = FPPacketSL75.MPCS_SL75_DOUBLE_BONUS_REQ_TAG;   
		// Choice 1 is fixed here, while sendPacket sends whatever choice the caller passes.
		pck.bChoice = 1;

		NetworkManager.SendPacketToGame(pck);
	}

	public void setResult(MPSC_SL75_DOUBLE_BONUS_RES pck)
	{
		Debug.Log(" MPSC_SL75_DOUBLE_BONUS_RES " + pck.n64GainMoney);
		// winMoney is set before bResult is checked, so a 255 reply still overwrites it.
		winMoney = pck.n64GainMoney;
		// 255 is handled as a server disconnect: the popup's callback, onDisconnected, returns to
		// the casino lobby.
		if (pck.bResult == 255)
		{
			PopupManager.Instance.CreatePopup_Ok("game server disconnected ! ", new OnCBEvent(onDisconnected), false);
		}
		else
		{
			Debug.Log("Success Double Result!");

			if (pck.bResult == 0) // fail
			{
				PopupManager.Instance.showToastMsg("보너스 더블업 실패 연출 준비중..", 2.0f, 1000);
				// Index 0 for success and 1 for failure selects the stop angle in rotStart.
				rotStart(1, false);
			}
			else // successs
			{
				PopupManager.Instance.showToastMsg("보너스 더블업 성공 연출 준비중..", 2.0f, 1000);
				rotStart(0, true);
			}
			spinResult = pck.bResult;
		}
	}

	void rotStart(int p_index, bool isSuccesed)
	{
		nWheel.angle = 0;
		m_CurrentResult = isSuccesed;
		// Target is -720 - (360 - 24 * index), so index 0 gives -1080, three full turns, and index
		// 1 gives -1056, ending 24 degrees short. The angle is reset to 0 first so every spin
		// starts from the same place.
		RotRotateTo(nWheel, -720 - (360 - oneAngle * p_index), 0f, 6f, Holoville.HOTween.EaseType.EaseOutCubic, onRotStop);
	}

	public void onDisconnected()
	{
		NetworkManager.instance.OnGotoCasinoLobby();
	}

	public void sendPacket(byte p_choice)
	{
		MPCS_SL75_DOUBLE_BONUS_REQ pck = new MPCS_SL75_DOUBLE_BONUS_REQ();
		pck.HWord = FPPacketSL75.HPD_SL75;     
		pck.LWord = FPPacketSL75.MPCS_SL75_DOUBLE_BONUS_REQ_TAG;   
		pck.bChoice = p_choice;
		
		NetworkManager.SendPacketToGame(pck);
	}

	public void clickCollection()
	{
		// The coin effect and sound play only for a positive amount, but the panel closes either
		// way.
		if (winMoney > 0)
		{
			WOJManager.sndPlayer.playSound(19);
			wwManager.showCointEffect(winMoney);
		}

		gameObject.SetActive(false);
		wwManager.onDoubleUpClose(winMoney);
		winMoney = 0;
	}

	/// <summary>
	/// Restores the button state OnEnable sets, allowing another spin.
	/// </summary>
	public void clickDoubleUp()
	{
		spinBtnObj.enabled = true;
		collectBtnObj.enabled = true;
		doubleupBtnObj.enabled = false;
	}
}
