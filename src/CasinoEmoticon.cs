/*
 * Popup that sends an emoticon message: a tapped icon's GameObject name is parsed as the emoticon
 * number, mapped to message text and sent to the game server as a packet, then the popup closes.
 */
using UnityEngine;

public class CasinoEmoticon : CPopupBase
{	
	public Transform	myTrans;
	
    //-------------------------------------------------------------------------	
	protected override void onAwake()
	{
		isIgnoreDepth = true;
		base.onAwake();
	}
	//--------------------------------------------------------------------------
	public void OnClose()
	{
		Close();
	}
	//--------------------------------------------------------------------------
	protected override void onShow()
	{
		myTrans = transform;		
		base.onShow();
	}
	//--------------------------------------------------------------------------
	public void OnEmoticon(tk2dUIItem item)
	{	
		GameObject Icon = item.transform.gameObject;
		Debug.Log("OnEmoticonIconClick Name:" + Icon.name);
		AssignManager.Instance.SetTweenScale2(Icon, 0.3f);	
		
		// The icon name must be an integer string; int.Parse throws otherwise, so nothing is sent.
		int nEmoticonNum = int.Parse(Icon.name);
		
		string sMsg = GameManager.Instance.GetEmoticonMsg(nEmoticonNum);
		// Sending is skipped when the seat value is negative or no message exists for the number.
		if(GlobalData.g_bMySeat < 0 || sMsg == null)
			return;
		
		MPBT_MSG emoticonMsg = new MPBT_MSG();
		emoticonMsg.HWord = FPPacket.HPD_SYS;
		emoticonMsg.LWord = FPPacket.MPBT_MSG_TAG;
		emoticonMsg.bType = 1;
		emoticonMsg.cSeat = GlobalData.g_bMySeat;	
		emoticonMsg.bPlatform = 3;		
		emoticonMsg.bSiteKey = 8;	
		emoticonMsg.pMsg = sMsg;	
		
		NetworkManager.SendPacketToGame(emoticonMsg);
		
		onClose();
	}
}
