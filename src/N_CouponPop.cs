/*
 * Runs a coupon popup in which the user types a 16-character code, reformatted with dashes as it
 * changes, and then a 6-character auth value. sendCoupon and sendAuth send lobby packets,
 * useCoupon posts the code to /CouponUse, and checkLucky777 asks for lucky pack box chips and
 * opens the box through the lobby when the first chip value is positive. isSending stops repeat
 * sends; it is cleared by setSendingState, showCouponUI, resetCoupon and both MGAS responses.
 * Update polls the text lengths to drive formatting and the placeholder objects.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class N_CouponPop : CPopupBase
{

	public tk2dUITextInput couponInputLabel;
	public tk2dUITextInput authInputLabel;

	public GameObject[] couponUIs;

	/// <summary>
	/// Lengths seen on the last frame; a change in length counts as an edit, so an edit that keeps
	/// the same length is not reformatted.
	/// </summary>
	private int beforeCouponLength;
	private int beforeauthLength;
	public GameObject[] dummyTxts;

	private bool isSending;

	/// <summary>
	/// The three chip values from the lucky box check, handed to the lobby as one array.
	/// </summary>
	long[] chips = new long[3];

	protected override void onShow(){
		// Registers this popup as couponUI on the lobby, if one exists.
		CasinoLobby pop = GameObject.FindObjectOfType<CasinoLobby> ();
		if (pop != null) {
			pop.couponUI = this;
		}
		this.showCouponUI ();
		// Passes null because it is not called as a message callback here.
		checkLucky777(null);
		base.onShow ();
	}

	void Update(){

		if (couponInputLabel.Text.Length != beforeCouponLength) {
			Debug.Log("couponTxtOnChange call ");
			couponTxtOnChange();
			// Reformatting gives the same result when run again, because dashes are stripped
			// first, so a second pass after the text updates changes nothing.
			beforeCouponLength = couponInputLabel.Text.Length;
		}

		if (authInputLabel.Text.Length != beforeauthLength) {
			authTxtOnChange();
			beforeauthLength = authInputLabel.Text.Length;
		}
		//MGST-4828 - 더미 텍스트 지우는 로직 추가
		if (TouchScreenKeyboard.visible) {
			// Index -1 hides every placeholder while the keyboard is open.
			N_Utils.setObjActiveInArr(dummyTxts, -1);
		}else{
			if(couponInputLabel.Text.Length == 0 ){
				dummyTxts[0].SetActive(true);
			}
			if(authInputLabel.Text.Length == 0 ){
				dummyTxts[1].SetActive(true);
			}
		}


	}

	public void couponTxtOnChange(){

		TouchScreenKeyboard keyboard = couponInputLabel.getKeyBoard();
		string text = couponInputLabel.Text;

		// For example, ABCD1234EFGH5678 becomes ABCD-1234-EFGH-5678; the insert points 4, 9 and 14
		// account for the dashes already added.
		text = text.Replace("-", string.Empty);
		Debug.Log("cOUNT : =" + text.Length);
		if(text.Length > 16){
			text = text.Substring(0,16);
		}
		if (text.Length > 4) {
			text = text.Insert(4, "-");
		} 		
		if (text.Length > 9) {			
			text = text.Insert(9, "-");						
		} 
		if (text.Length > 14) {			
			text = text.Insert(14, "-");
		}


		// Writes through the open keyboard if there is one, otherwise straight to the label.
		if (keyboard != null) {
			keyboard.text =  text;
		} else {
			couponInputLabel.Text = text;
		}




		if(couponInputLabel.Text.Length == 0 ){

			dummyTxts[0].SetActive(true);
		}else{
			dummyTxts[0].SetActive(false);
		}

	}

	public void authTxtOnChange(){

		if(authInputLabel.Text.Length == 0 ){
			
			dummyTxts[1].SetActive(true);
		}else{
			dummyTxts[1].SetActive(false);
		}
	}

	public void setSendingState(bool p_value){
		this.isSending = p_value;
	}

	public void sendCoupon(){
		if (isSending) {
			return;
		}

		// A length of 19 is 16 characters plus 3 dashes, so only a complete code passes.
		if (couponInputLabel.Text.Length < 19) {
			CPopupManager.Instance.ShowMessageOk (StringPack.STRING_COUPON_CHECK);
			return;		
		}
		this.isSending = true;
				
		// Dashes are stripped before sending, so the server gets the 16 raw characters.
		string szCoupon = couponInputLabel.Text.Replace ("-", string.Empty);
		
		PopupManager.Instance.AddLoading();
		NetworkManager.SendPacketToLobby(new LMCS_COUPONE_CHECK_REQ(){
			HWord = 20491,
			LWord = 49168,
			nUserNo = DataHelper.Instance().Find<UserNo>().userNo,
			szCouponNo = szCoupon,
			
		});
		
		return;
	}

	public void sendAuth(){
		if (isSending) {
			return;
		}

		// The auth value must be exactly 6 characters.
		if (authInputLabel.Text.Length != 6) {
			CPopupManager.Instance.ShowMessageOk (StringPack.STRING_COUPON_CHECK);
			return;		
		}
		this.isSending = true;
		
		// The coupon number is sent again together with the auth value.
		string szCoupon = couponInputLabel.Text.Replace ("-", string.Empty);
		string szAuth = authInputLabel.Text.Replace ("-", string.Empty);
		
		PopupManager.Instance.AddLoading();
		NetworkManager.SendPacketToLobby(new LMCS_COUPONE_USE_REQ(){
			HWord = 20491,
			LWord = 49170,
			nUserNo = DataHelper.Instance().Find<UserNo>().userNo,
			szCouponNo = szCoupon,
			szSerialNo = szAuth,
			
		});
		
		return;
	}

	public void useCoupon(){
		// No isSending check or loading indicator here; couponResponse clears both.
		string couponNo = couponInputLabel.Text.Replace ("-", string.Empty);
		AndroidManager.Instance.mgasclient.Enq (
			MGASClient.MGASElement.Create ().SetController ("/CouponUse").SetParam (
				new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
					if (GlobalData.g_iUSN == 0 || GlobalData.g_strLoginToken == null || GlobalData.g_strLoginToken == "") {
						return false;
					}			
					el.AddBodyParam("usn", (object)GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("coupon_no", couponNo);
					return true;
				})).SetCallback (new MGASClient.MGASCallback (couponResponse))
		);
	}

	public void showSecondAuth(){
		N_Utils.setObjActiveInArr(couponUIs, 1);
	}

	public void coupon777UseDone(long p_money){
		N_LobbyManager pop = GameObject.FindObjectOfType<N_LobbyManager>();
		if (pop != null) {
			pop.showNewIcon( 1, true);
		}
		// Once the message is dismissed, checkLucky777 runs again to refresh the lucky box.
		CPopupManager.Instance.ShowMessageOk(string.Format(StringPack.STRING_777COUPON_SUCCESS, GameManager.Instance.ToStringMoney(p_money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL)), checkLucky777);
	}

	public void checkLucky777(CPopupBase p_pop){

		PopupManager.Instance.AddLoading ();

		AndroidManager.Instance.mgasclient.Enq (
			MGASClient.MGASElement.Create ().SetController ("Payment/LuckyPackBoxCheck").SetParam (
				new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
					if (GlobalData.g_iUSN == 0 || GlobalData.g_strLoginToken == null || GlobalData.g_strLoginToken == "") {
						return false;
					}			
					el.AddURiParam ((object)GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken);
					return true;
				})).SetCallback (new MGASClient.MGASCallback (checkLucky777Response))
		);
	}

	public void checkLucky777Response(MGASClient.RESULT result, string text){
		// Cleared before parsing, whatever the result.
		isSending = false;
		PopupManager.Instance.ClearLoading ();
		Debug.Log ("checkLucky777Response " + text);
		JSONNode json = JSONNode.Parse(text);

		if (json != null) {
			// Any error while reading the chips is swallowed, and chips keeps whatever values were
			// set before the error.
			try{
			chips [0] = json ["List"] ["CHIP1"].AsLong;
			chips [1] = json ["List"] ["CHIP2"].AsLong;
			chips [2] = json ["List"] ["CHIP3"].AsLong;

			N_LobbyManager lobby = GameObject.FindObjectOfType<N_LobbyManager> ();
			// The box opens only when a lobby exists and CHIP1 is positive.
			if (lobby != null && chips [0] > 0) {
				showLuckyChipBox ();
			}
			}catch(Exception){
			}
		}
	}

	public void showLuckyChipBox(){
		// Closes this popup before handing the chips to the lobby.
		ClosePop ();
		GameObject.FindObjectOfType<N_LobbyManager> ().showLuckyChipBox (chips);
	}


	public void showCouponUI(){
		isSending = false;
		N_Utils.setObjActiveInArr (couponUIs, 0);
	}

	public void resetCoupon(){
		isSending = false;
		this.showCouponUI ();
		couponInputLabel.Text = string.Empty;
		authInputLabel.Text = string.Empty;
	}

	public void FailedResponseApi(){
		this.ClosePop ();
		CPopupManager.Instance.ShowMessageOk (StringPack.STRING_NETWORK_ERROR_MSG);
	}

	public void couponResponse(MGASClient.RESULT result, string text){
		PopupManager.Instance.ClearLoading ();
		JSONNode json = JSONNode.Parse (text);
		this.isSending = false;
		if (json != null) {
			string resultCode = string.Empty;

			// PROC_STAT codes are grouped into message strings; an unknown code or null JSON gives
			// the generic failure.
			resultCode = json["PROC_STAT"].Value;
			if("00".Equals(resultCode)){
				
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_SUCCESS);
				N_LobbyManager pop = GameObject.FindObjectOfType<N_LobbyManager>();
				if (pop != null) {
					pop.showNewIcon( 1, true);
				}
				// Only the coupon field is cleared on success.
				couponInputLabel.Text = string.Empty;
				
			}else if("42".Equals(resultCode)){
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_FAIL1);
			}else if("26".Equals(resultCode)||"27".Equals(resultCode)){
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_FAIL2);
			}else if("21".Equals(resultCode)||"22".Equals(resultCode)||
			         "41".Equals(resultCode)||"43".Equals(resultCode)||"44".Equals(resultCode)||"99".Equals(resultCode)){
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_FAIL3);
			}else if("23".Equals(resultCode)||"24".Equals(resultCode)||"25".Equals(resultCode)||"28".Equals(resultCode)){
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_FAIL4);
			}else{
				CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COUPON_FAILE);
			}

		} else {
			CPopupManager.Instance.ShowMessageOk (StringPack.STRING_COUPON_FAILE);
		}
	}

	public void ClosePop(){
		this.Close ();
	}
	
}
