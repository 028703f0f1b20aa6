/*
 * One NGUI popup serves every tournament message: finish results, rebuy offers and add-on offers.
 * Each SetPopup method turns the panel on, stores its kind in _type, picks the title sprite and
 * fills up to three labels. It then shows either Close alone or OK with Cancel. The button
 * handlers branch on _type: OK sends a MPCS_MoreChipsReq for rebuy, double or add-on, and Close on
 * a prize or ticket finish reconnects to the lobby. The rebuy offer also starts a named timer
 * coroutine that hides the panel, and prize and ticket finishes launch fireworks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TournamentPopup : MonoBehaviour {

	/// <summary>
	/// Set by the setup methods and read back by the OK and Close handlers; None is only the value
	/// before any setup call.
	/// </summary>
	public enum ePopupType {
		ePopupType_None = 0,
		ePopupType_Rebuy,
		ePopupType_Finish,
		ePopupType_FinishPrize,
		ePopupType_FinishTicket,
		ePopupType_AddonOk,
		ePopupType_AddonOkCancel,
	}

	/// <summary>
	/// Enabling and disabling this panel is how the popup is shown and hidden, so the same instance
	/// serves each message in turn.
	/// </summary>
	public UIPanel _Panel;
	public UISprite _sprTitle;

	/// <summary>
	/// Carries the UIToggle whose value OnOKButtonClick reads to choose double over rebuy; only the
	/// rebuy popup with the 0x02 flag shows it.
	/// </summary>
	public GameObject _objToggle;
	public UILabel _lblDouble;

	public UILabel _lblMsg0;
	public UILabel _lblMsg1;
	public UILabel _lblMsg2;

	public UIImageButton _btnOk;
	public UIImageButton _btnCancel;
	public UIImageButton _btnClose;

	/// <summary>
	/// Prefab cloned by RandFirework as children of _objPointFirework.
	/// </summary>
	public GameObject _objFirework;
	public GameObject _objPointFirework;

	/// <summary>
	/// Deactivated once an add-on purchase is sent from OnOKButtonClick.
	/// </summary>
	public GameObject _objAddon;

	/// <summary>
	/// Records which setup ran last, so the shared buttons know what they are answering.
	/// </summary>
	ePopupType _type = ePopupType.ePopupType_None;

	// Use this for initialization
	void Start () {
	}

	IEnumerator TestCode() {
		yield return new WaitForSeconds(2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Prize finish: the rank goes into the second label and the prize, formatted as money, into
	/// the third. Only Close shows, and closing reconnects to the lobby.
	/// </summary>
	public void SetPopupFinishMoney(ushort wRank, long lMoney) {

		_Panel.enabled = true;
		_type = ePopupType.ePopupType_FinishPrize;
		
		_sprTitle.spriteName = "popup_title_finished";
		
		_objToggle.SetActive(false);
		_lblDouble.enabled = false;
		
		_lblMsg0.text = StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU;
		_lblMsg1.enabled = true;
		_lblMsg1.text = string.Format(StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG, wRank);
		_lblMsg2.enabled = true;
		_lblMsg2.text = string.Format(StringPack.STRING_TOURNAMENT_FINISH_PRIZE, GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
		
		
		_btnClose.gameObject.SetActive(true);
		_btnOk.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
		
		OnFirework();
	}
	
	/// <summary>
	/// Same layout as the prize finish, with the ticket name run through
	/// GameManager.ToStringTournament instead of a money amount.
	/// </summary>
	public void SetPopupFinishTicket(ushort wRank, string strTickName) {

		_Panel.enabled = true;
		_type = ePopupType.ePopupType_FinishTicket;
		
		_sprTitle.spriteName = "popup_title_finished";
		
		_objToggle.SetActive(false);
		_lblDouble.enabled = false;
		
		_lblMsg0.text = StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU;
		_lblMsg1.enabled = true;
		_lblMsg1.text = string.Format(StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG, wRank);
		_lblMsg2.enabled = true;
		_lblMsg2.text = string.Format(StringPack.STRING_TOURNAMENT_FINISH_TICKET, GameManager.Instance.ToStringTournament(strTickName));
		
		_btnClose.gameObject.SetActive(true);
		_btnOk.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
		
		OnFirework();
	}
	
	/// <summary>
	/// Finish with no prize: the third label is hidden, no fireworks play, and Close only hides the
	/// panel.
	/// </summary>
	public void SetPopupFinish(ushort wRank) {

		_Panel.enabled = true;
		_type = ePopupType.ePopupType_Finish;
		
		_sprTitle.spriteName = "popup_title_finished";



		
		_objToggle.SetActive(false);
		_lblDouble.enabled = false;
		
		_lblMsg0.text = StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU;
		_lblMsg1.enabled = true;
		_lblMsg1.text = string.Format(StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG, wRank);
		_lblMsg2.enabled = false;
		
		_btnClose.gameObject.SetActive(true);
		_btnOk.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
	}

	/// <summary>
	/// bButton is a bit mask, and only 0x02 is tested here, so 0x03 shows the double toggle and
	/// 0x01 hides it. bWaitTime is the number of seconds before the offer closes itself.
	/// </summary>
	public void SetPopUpRebuy(byte bButton, byte bWaitTime) {
		//0x01 = Re-Purchase
		//0x02 = Double Down

		_Panel.enabled = true;
		_type = ePopupType.ePopupType_Rebuy;
		
		_sprTitle.spriteName = "popup_title_rebuy";


			if((bButton & 2) > 0) {
			_objToggle.SetActive(true);
			_lblDouble.enabled = true;
		} else {
			_objToggle.SetActive(false);
			_lblDouble.enabled = false;
		}
		
		// The price shown comes from GameManager.Instance.lTournamentRebuyMoney, not from the
		// arguments.
		_lblMsg0.text = string.Format(StringPack.STRING_TOURNAMENT_REBUY,
		                              GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentRebuyMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
		_lblMsg1.enabled = false;
		_lblMsg2.enabled = false;
		
		_btnClose.gameObject.SetActive(false);
		_btnOk.gameObject.SetActive(true);
		_btnCancel.gameObject.SetActive(true);

		// Started by name so that the string form of StopCoroutine in OnOKButtonClick can stop it;
		// bWaitTime is passed in as bTime.
		StartCoroutine("OnTimerClose", bWaitTime);
	}
	
	public void SetPopupAddOnOk() {
		_Panel.enabled = true;
		_type = ePopupType.ePopupType_AddonOk;
		
		_sprTitle.spriteName = "popup_title_addon";
		
		_objToggle.SetActive(false);
		_lblDouble.enabled = false;
		
		_lblMsg0.text = StringPack.STRING_TOURNAMENT_ADDON_COMPLETE1;
		_lblMsg1.enabled = true;
		_lblMsg1.text = StringPack.STRING_TOURNAMENT_ADDON_COMPLETE2;
		_lblMsg2.enabled = false;
		
		_btnClose.gameObject.SetActive(true);
		_btnOk.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// bButton is only logged. The price and chip count both come from GameManager, the price
	/// printed with MONEY_TYPE_NODALAR and the chips with MONEY_TYPE_NORMAL.
	/// </summary>
	public void SetPopupAddOnOkCancel(byte bButton) {

		//0x04 = Add-On

		Debug.Log("SetPopupAddOnOkCancel bButton:" + bButton);

		_Panel.enabled = true;
		_type = ePopupType.ePopupType_AddonOkCancel;
		
		_sprTitle.spriteName = "popup_title_addon";
		
		_objToggle.SetActive(false);
		_lblDouble.enabled = false;
		
		_lblMsg0.text = string.Format(StringPack.STRING_TOURNAMENT_ADDON_CHIP1,
		                              GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentAddonMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR));
		_lblMsg1.enabled = true;
		_lblMsg1.text = string.Format(StringPack.STRING_TOURNAMENT_ADDON_CHIP2,
		                              GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentAddonChips, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
		_lblMsg2.enabled = false;

		_btnClose.gameObject.SetActive(false);
		_btnOk.gameObject.SetActive(true);
		_btnCancel.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides the panel only; _type and the label and button states stay as the last setup left
	/// them.
	/// </summary>
	public void SetPopupAddOnDelete() {
		_Panel.enabled = false;
	}



	/// <summary>
	/// Only the rebuy and add-on offer types send a request; for any other _type the OK click just
	/// hides the panel.
	/// </summary>
	public void OnOKButtonClick() {

		if(_type == ePopupType.ePopupType_Rebuy) {

			UIToggle uiToggle = _objToggle.GetComponent<UIToggle>();

			MPCS_MoreChipsReq req = new MPCS_MoreChipsReq();

			// The request's bButton reuses the flag values of the rebuy mask: 2 when the double
			// toggle is on, 1 for a plain rebuy.
			if(uiToggle.value) {
				req.bButton = 2;	// double
			} else {
				req.bButton = 1;	// rebuy
			}

			req.bMethod = 0;	// buy

			NetworkManager.SendPacketToGame(req);

		} else if(_type == ePopupType.ePopupType_AddonOkCancel) {

			MPCS_MoreChipsReq req = new MPCS_MoreChipsReq();
			
			// 4 is the add-on flag noted in SetPopupAddOnOkCancel.
			req.bButton = 4;	// addon
			req.bMethod = 0;	// buy

			NetworkManager.SendPacketToGame(req);

			_objAddon.SetActive(false);
		}
		
		// Hiding the panel also stops a running OnTimerClose, so it cannot disable a later popup.
		StopCoroutine("OnTimerClose");
		_Panel.enabled = false;
	}
	
	/// <summary>
	/// Hides the panel without sending any request.
	/// </summary>
	public void OnCancelButtonClick() {
		_Panel.enabled = false;
	}

	/// <summary>
	/// The panel is hidden first for every type. Only the ticket and prize finishes then reconnect
	/// to the lobby; a plain finish does nothing more.
	/// </summary>
	public void OnCloseButtonClick() {
		_Panel.enabled = false;

		if(_type == ePopupType.ePopupType_Finish) {

		} else if(_type == ePopupType.ePopupType_FinishTicket) {
			NetworkManager.ConnectToLobby();
		} else if(_type == ePopupType.ePopupType_FinishPrize) {
			NetworkManager.ConnectToLobby();
		}
	}

	/// <summary>
	/// bTime is a byte, so the wait runs from 0 to 255 seconds before the panel is disabled.
	/// </summary>
	IEnumerator OnTimerClose(byte bTime) {
		Debug.Log ("OnTimerClose0 bTime:" + bTime);
		yield return new WaitForSeconds(bTime);

		Debug.Log ("OnTimerClose1 bTime:" + bTime);
		_Panel.enabled = false;
	}

	public void OnFirework() {
		StartCoroutine("RandFirework");
	}

	/// <summary>
	/// Plays both firework sounds at once, then clones the firework prefab three times. The first
	/// goes left at (-400,100), the second right at (450,100) after 0.5 s, and the third left and
	/// higher at (-450,200) after another 1.5 s, so the last appears 2 s in.
	/// </summary>
	IEnumerator RandFirework() {

		Debug.Log ("RandFirework");

		AudioManager.Instance.SetSound((int)AudioManager.eUIAudio.MAIN_GRAND_FIREWORK1);
		AudioManager.Instance.SetSound((int)AudioManager.eUIAudio.MAIN_GRAND_FIREWORK2);

		Vector3 pos = new Vector3(-400.0f,100.0f,0.0f);
		GameObject obj = NGUITools.AddChild(_objPointFirework, _objFirework);
		obj.transform.localPosition = pos;
		yield return new WaitForSeconds(0.5f);

		
		pos = new Vector3(450.0f,100.0f,0.0f);
		obj = NGUITools.AddChild(_objPointFirework, _objFirework);
		obj.transform.localPosition = pos;
		yield return new WaitForSeconds(1.5f);
		
		pos = new Vector3(-450.0f,200.0f,0.0f);
		obj = NGUITools.AddChild(_objPointFirework, _objFirework);
		obj.transform.localPosition = pos;
	}
	
}
