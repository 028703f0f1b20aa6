/*
 * Shows one received gift row and claims that gift from the server. Set fills the row and stores
 * the gift sequence in the receive button's name. ReceiveGift reads that name back as the request
 * parameter, and uses IsReceiveStart on the CPopGift_GiftBox three parents up so only one claim
 * runs at a time across all rows. ApiGiftReceiveCallback then either updates the balance through
 * onReceiveSuccess and removes the row, or clears the flag and shows a failure popup.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class CPopGift_GiftBox_Item : MonoBehaviour {
	
	public MeshRenderer texProfile;
	public SysFontText txtNick;
	public SysFontText txtItem;
	public SysFontText txtDay;
	public tk2dUIItem btnReceive;
	
	string imageurl = string.Empty;
	
	long updateMoney = 0;
	long earnMoney = 0;
	
	void Set(Gift gift)
	{
		// The shared placeholder texture stays until the avatar load below finishes, and remains
		// if the avatar URL is empty.
		texProfile.material.mainTexture = AssignManager.Instance.textureLoad;
		
		txtNick.Text = gift.sNick;
		
		// A quantity other than one multiplies the amount: a gift text starting with "1.5K" and
		// quantity 3 becomes 4500 chips through RevertMoney.
		if(gift.iItemQty != 1)
		{
			txtItem.Text = RevertMoney(gift.sGift, gift.iItemQty);
		}
		else
		{
			txtItem.Text = gift.sGift;
		}
		
		// long.Parse throws if sDay is not an integer. Zero uses the today text, and any other
		// count is formatted into the days-ago text.
		long day = long.Parse(gift.sDay);
		string dayText = null;
		if(day == 1){
			dayText = string.Format(StringPack.STRING_DAY_AGO, day);
		}
		else if(day == 0){
			dayText = StringPack.STRING_TODAY; // 오늘받은
		}
		else{
			dayText = string.Format(StringPack.STRING_DAY_AGO, day);
		}
				
		txtDay.Text = dayText;
		// ReceiveGift sends this name as gift_seq, so it must hold the sequence before any claim.
		btnReceive.name = gift.sGiftSeq;
		
		imageurl = gift.sAvatarUrl;		
		if (string.IsNullOrEmpty(imageurl) == false)
		{
			AndroidManager.Instance.mgasclient.LoadTextureEnq( imageurl, string.Empty, delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
			{
				try{
					texProfile.material.mainTexture = aTexture;
				}catch (Exception){}
			});
            
		}
	}
	
	public string RevertMoney(string value, int itemQty) {
		char[] ch = {' '};
		// Only the first space-separated token is parsed, and the result is always suffixed with "
		// CHIP".
		string[] tmp = value.Split(ch);
		
		long money = GetOriginalMoney(tmp [0]) * itemQty;
	
		string moneyText = string.Format("{0}{1}", GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR_FLOAT), " CHIP");
		
		return moneyText;
	}
	
	/// <summary>
	/// Collects every digit into one number, honouring a decimal point, and keeps the last other
	/// non-digit as the unit, so "1.5K" reads as 1500. An unknown unit returns 0.
	/// </summary>
	public long GetOriginalMoney(string strMoney)
	{
		char[] chmoney = strMoney.ToCharArray();
		long money = 0;
		
		string type = string.Empty;
		
		long unitMoney = 0;
		long scale = 1;
		bool afterPoint = false;
		
		for(int i = 0; chmoney.Length > i; i++) {
			if(chmoney[i] >= '0' && chmoney[i] <= '9') {
				money = money * 10 + (chmoney[i] - '0');
				if(afterPoint) scale *= 10;
			}
			else if(chmoney[i] == '.') {
				afterPoint = true;
			}
			else {
				type = chmoney[i].ToString();
			}
		}
		
		switch(type) {
		case "":
			unitMoney = money;
			break;
			
		case "K":
			unitMoney = money * 1000;
			break;
			
		case "M":
			unitMoney = money * 1000 * 1000;
			break;
			
		case "B":
			unitMoney = money * 1000 * 1000 * 1000;
			break;
		}
		
		// Integer division drops any fraction of a chip, e.g. "1.2345K" gives 12345 * 1000 / 10000
		// = 1234.
		return unitMoney / scale;
	}

	
	public void ReceiveGift()
    {
		// The flag lives on the shared parent box, so a tap on any row is ignored while a claim is
		// in flight; the callback clears it on failure.
		if (this.transform.parent.parent.parent.GetComponent<CPopGift_GiftBox>( ).IsReceiveStart == true)
			return;
		
		this.transform.parent.parent.parent.GetComponent<CPopGift_GiftBox>( ).IsReceiveStart = true;
		
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().
														SetController("/GiftReceive").
														SetParam(delegate(MGASClient.MGASElement el) 
						{
							if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken) == true) return false;
							el.AddBodyParam("usn", GlobalData.g_iUSN).
							AddBodyParam("login_token", GlobalData.g_strLoginToken).
							AddBodyParam("gift_seq", this.btnReceive.name);
							
							return true;
						}).
						SetCallback(ApiGiftReceiveCallback));
	}
	
	void ApiGiftReceiveCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("ApiGiftReceiveCallback : " + text);

			JSONNode root = JSON.Parse(text);
			if (root != null)
			{
				// Only PROC_STAT "00" counts as success; a failed call, unparseable text or any
				// other status falls through to the failure popup.
				if ("00".Equals(root["PROC_STAT"].Value))
				{
					updateMoney = root["ACCOUNT_REAL"].AsLong;
					earnMoney = root["RECEIVE_CHP"].AsLong;
					N_GData.instance.reviewConditionBonusMoney += earnMoney;

					onReceiveSuccess();
					this.transform.parent.parent.parent.GetComponent<CPopGift_GiftBox>().RemoveItem(this);
					
					return;
				}
			}
		}
		
		this.transform.parent.parent.parent.GetComponent<CPopGift_GiftBox>( ).IsReceiveStart = false;
		CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL, null, PopupManager.MSG_TYPE.NONE);
	}
	
	void onReceiveSuccess()
	{
		CPopupManager.Instance.showEarnMoneyCoinEff(0, earnMoney, 0);
		
		// The server's ACCOUNT_REAL balance replaces the local one before the top menu animates
		// toward GlobalData.g_lTotAccount.
		GlobalData.SetUserAccount(updateMoney, 0);
		PassCoin data = new PassCoin();
		data.lEarn = GlobalData.g_lTotAccount;
		data.lTotalBet = 10; // to prevent splendid and rich (for trigger money change aniamtion)
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().CoinAnimation(data, true);
		// Animation time grows with chip count at 0.05 per chip plus one, so 20 chips take 2.
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, PanelTopUIMenu.getChipCnt(data) * 0.05f + 1);
	}
}
