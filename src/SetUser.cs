/*
 * Fills a user info panel with level, chips, rake-back and ticket count, and loads the user's
 * portrait. Both public setters pick the portrait source the same way: a user without a Facebook
 * number gets an avatar from the platform client, and any other user gets a picture downloaded
 * over HTTP. Each setter stops the previous load of that kind before it starts a new one. lRake
 * keeps the last rake-back value that was shown.
 */
using UnityEngine;
using System.Collections;

public class SetUser : MonoBehaviour {
	
	public UILabel uiLv;
	
	public UILabel uiNick;
	
	public UILabel uiChip;
	
	public UILabel uiRakeBake;

	public UILabel uiRate;
	
	public UILabel uiPeakChip;
	
	public UILabel uiBiggestPot;
	
	public UILabel uiTicket;
	
	public UISprite uiGage;
	
	public UISprite uiRake;
	
	public Material uiUserMaterial;
	
	public UITexture uiUserProfile;
	
	/// <summary>
	/// Alternates between 1 and 2 to pick the rake-back sprite frame.
	/// </summary>
	int iRake = 1;
	
	Transform myTrans;
	
	/// <summary>
	/// Holds the rake-back amount last written to uiRakeBake.
	/// </summary>
	long lRake;
	
	void Awake()
	{
		myTrans = transform;
	}
	
	/// <summary>
	/// Shows the loading texture until the avatar callback arrives. The texture is replaced, and
	/// copied to LobbyManager, only on SUCCESS.
	/// </summary>
	IEnumerator LoadPortrait(int userNo)
	{
		uiUserProfile.mainTexture = AssignManager.Instance.textureLoad;
		
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userNo.ToString()), 
		                                                    delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
		                                                    {
			                                                    if ( result == MGASClient.RESULT.SUCCESS ) 
			                                                    {
				                                                    uiUserProfile.mainTexture = aTexture;
				
				                                                    LobbyManager.Instance.tUserProfile = aTexture;
			                                                    }
		                                                    }
		                                                    );
		// The request finishes through the callback, so the coroutine ends after one frame.
		yield return 0;
	}
	
	/// <summary>
	/// The picture URL is built from GlobalData.g_fbid.
	/// </summary>
	IEnumerator DownLoadFacebookTexture(long facebookNo)
	{	
		string url = string.Format("https://graph.facebook.com/{0}/picture", GlobalData.g_fbid);
		using (WWW www = new WWW(url))
		{
			yield return www;
			
			// On a download error the current texture, normally the previous portrait, stays in
			// place.
			if (www.error != null)
			{
				yield break;
			}
			
			uiUserProfile.mainTexture = www.texture;
		}
	}

	public void SetUserPopUp(MS_UserProfile profile)
	{
		// A facebookNo of 0 selects the avatar path.
		if( DataHelper.Instance().Find<UserID>().facebookNo == 0 )
		{	
			StopCoroutine("LoadPortrait");
			StartCoroutine(LoadPortrait(GlobalData.g_iUSN));
		}
		else
		{
			StopCoroutine("DownLoadFacebookTexture");
			StartCoroutine(DownLoadFacebookTexture(DataHelper.Instance().Find<UserID>().facebookNo));
		}
		
		uiNick.text  = profile.osNickName;
		uiLv.text = string.Format("Lv {0}",GlobalData.g_bLevel);
		uiChip.text = GameManager.Instance.ToStringMoney(GlobalData.g_lTotAccount,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		uiRakeBake.text = GameManager.Instance.ToStringMoney(GlobalData.g_lRakeBack, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		lRake = GlobalData.g_lRakeBack;
		uiTicket.text = GlobalData.g_usTicketCount.ToString();
	}
	
	/// <summary>
	/// Unlike SetUserPopUp, this takes level and money from the account packet rather than from
	/// GlobalData, and it does not set the nickname.
	/// </summary>
	public void SetUserState(MS_AccountInfo account)
	{
		if( DataHelper.Instance().Find<UserID>().facebookNo == 0 )
		{	
			StopCoroutine("LoadPortrait");
			StartCoroutine(LoadPortrait(GlobalData.g_iUSN));
		}
		else
		{
			StopCoroutine("DownLoadFacebookTexture");
			StartCoroutine(DownLoadFacebookTexture(DataHelper.Instance().Find<UserID>().facebookNo));
		}
		
		uiLv.text = string.Format("Lv{0}",account.bUserLevel);
		uiChip.text = GameManager.Instance.ToStringMoney(account.n64TotalAccount,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		uiRakeBake.text = GameManager.Instance.ToStringMoney(account.n64RakeBack, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		lRake = account.n64RakeBack;
		
		// The gauge is full only when bUserLevel is 100, giving level 99; every other level leaves
		// it at 0.
		int level = account.bUserLevel - 1;
		float gage = 0;
		
		if( level == 99 )
			gage = 1.0f;
		
		// An object named "Profile" does not update the gauge.
		if( myTrans.name != "Profile") 
			uiGage.fillAmount = gage;
	}
	
	/// <summary>
	/// Only the object named "Profile" sends a profile request to the lobby.
	/// </summary>
	public void OnRakeReceive()
	{
		if( myTrans.name == "Profile" )
		{			
			NetworkManager.SendPacketToLobby(new LMCS_UserProfileReq() { nUserNo = GlobalData.g_iUSN, LWord = FPPacket_LSMC.LMCS_USER_PROFILE_REQ_TAG, HWord = FPPacket_LSMC.HPD_LM_ASK });
		}
	}
	
	/// <summary>
	/// Every 0.7 seconds it swaps between "Lobby_rakeback_1" and "Lobby_rakeback_2", then restarts
	/// itself by name so that StopCoroutine("RakeBackAnimation") can end the loop.
	/// </summary>
	IEnumerator RakeBackAnimation()
	{
		yield return new WaitForSeconds(0.7f);
		
		if( iRake == 1 ) iRake = 2;
		else iRake = 1;
		
		uiRake.spriteName = "Lobby_rakeback_"+ iRake ;
		
		StartCoroutine("RakeBackAnimation");
	}
}
