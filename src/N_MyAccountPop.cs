/*
 * Runs an account popup whose profile, game-level and VIP tabs are chosen by index through
 * tabGroup and accountObjs. onShow hides all panels, hides the coupon button when viewing another
 * user or outside the casino lobby, and picks the start tab. For the player's own profile, while
 * the monthly package has time left, it shows an effect that a coroutine turns off at the timeout.
 */
using UnityEngine;
using System.Collections;


public class N_MyAccountPop : CPopupBase {

	public GameObject[] accountObjs;
	public tk2dUIToggleButtonGroup tabGroup;
	public GameObject[] tabToggleBts;
	public int showType;
	public int tUserId;
	public GameObject titleSpr;
	public GameObject callbackObj;
	public GameObject couponBt;
	public GameObject[] shotGiftBtObj;
	public GameObject[] vipObjs;

	public GameObject monthlyPaymentUserEffects;
	protected override void onShow(){
		N_Utils.setObjActiveInArr (accountObjs, -1);
		// A tUserId of 0 means the player's own account.
		if (tUserId != 0 && tUserId != GlobalData.g_iMyUserNo) {
			couponBt.SetActive(false);
		}

		this.setStartToggle ();

		if(!string.IsNullOrEmpty(GlobalData.g_strMonthlyPackageOrderId)
			&& (GlobalData.g_spanMonthlyPackageTimeOut - System.DateTime.Now).TotalSeconds > 0
			&&( tUserId == 0|| tUserId == GlobalData.g_iMyUserNo))
			SetMonthlyPaymentUserEffect(true);
		else
			SetMonthlyPaymentUserEffect(false);

		if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
			couponBt.SetActive(false);
		}
		base.onShow();
	}
	public void showCouponUI(){
		PopupManager.Instance.ShowCoupon ();
	}

	private void setStartToggle(){

		// showType 10 is the view of another user; with the player's own id it falls back to tab
		// 0.
		if (showType == 10 && tUserId == GlobalData.g_iMyUserNo) {
			showType = 0;
		}

		if (showType == 10) {
			tabGroup.SelectedIndex = 0;

			// Hides every tab button except the first.
			for(int i=1; i< tabToggleBts.Length;i++){
								tabToggleBts[i].gameObject.SetActive(false);
			}
			titleSpr.SetActive(false);
			N_Utils.setObjActiveInArr (accountObjs, 0);
			N_Utils.setObjActiveInArr(shotGiftBtObj, -1);
		}else{			
			tabGroup.SelectedIndex = showType;
			N_Utils.setObjActiveInArr (accountObjs, showType);
		}
	}

	public void showProfile(){
		tabGroup.SelectedIndex = 0;
		N_Utils.setObjActiveInArr (accountObjs, 0);
		if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
			couponBt.SetActive(false);
		}
	}

	public void showGameLv(){
		tabGroup.SelectedIndex = 1;
		N_Utils.setObjActiveInArr (accountObjs, 1);
	}

	public void showVip(){
		tabGroup.SelectedIndex = 2;
		N_Utils.setObjActiveInArr (accountObjs, 2);
	}

	public void clickVipAll(){
		N_Utils.setObjActiveInArr (vipObjs, 1);
	}

	public void clickVipNow(){
		N_Utils.setObjActiveInArr (vipObjs, 0);
	}
	
	public void closePop(){

		SetMonthlyPaymentUserEffect(false);

		// Notifies callbackObj by SendMessage before closing.
		if(callbackObj)
			callbackObj.SendMessage ("OnCloseProfilePop");
		Close ();
	}

		public void SetMonthlyPaymentUserEffect(bool enable)
	{
		// Stops any running timer first, so only one is ever running.
		StopCoroutine("TurnOffMonthlyPaymentUserEffect");
		monthlyPaymentUserEffects.SetActive(enable);
		if(enable)
			StartCoroutine("TurnOffMonthlyPaymentUserEffect");
	}

	IEnumerator TurnOffMonthlyPaymentUserEffect()
	{
		float seconds = 0;
		if(!string.IsNullOrEmpty(GlobalData.g_strMonthlyPackageOrderId))
		{
			// Clamped at 0, so an expired package waits no time.
			seconds = (float)(GlobalData.g_spanMonthlyPackageTimeOut - System.DateTime.Now).TotalSeconds;
			if(seconds < 0)
				seconds = 0;
		}

		yield return new WaitForSeconds(seconds);
		
		monthlyPaymentUserEffects.SetActive(false);
	}

	public void showMonthlyPackageStore(){

		closePop();
		PopupManager.Instance.ShowDailyAttendance(false);
	}
}
