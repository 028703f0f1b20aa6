/*
 * Runs the bankruptcy popup. On start it sets the buttons' pressed sprites, fills the message
 * labels and starts a countdown of 2 minutes 30 seconds, refreshed each second. OnBankrup opens
 * the offer store once and blocks further presses until that store's close callback clears the
 * flag. When the countdown reaches zero, CancelRankrup closes the popup and, depending on game
 * type or scene, either sends a seat request or closes the connection.
 */
using System.Collections;
using System;
using UnityEngine;

public class SetBankrup : MonoBehaviour
{
	public N_SysFontText	labelText1;
	public N_SysFontText	labelText2;
	public UILabel	labelTime;

	protected DateTime BankrupTime;

	private bool block;
	private object blockOfferBtn = new object();

	void Start ()
	{
		transform.Find("Btn_Offer").GetComponent<UIButton>().pressedSprite = "popup_specialOffer_1";
		transform.Find("Btn_Cancel").GetComponent<UIButton>().pressedSprite = "popup_Btn_cancel_1";
		SetTimeCheck();

		labelText2.IsMultiLine = true;
		labelText1.Text = StringPack.STRING_BANKRUP_MSG_TXT_1;
		labelText2.Text = StringPack.STRING_BANKRUP_MSG_TXT_2;

	}
	
	public void OnBankrup()
	{
		lock (blockOfferBtn)
		{
			if (block)
			{
				return;
			}

			block = true;

			if ( PopupManager.Instance)
			{
				GameObject _popup = PopupManager.Instance.ShowOffer();

				if (_popup != null)
				{
					// When no starter pack has been ordered, N_StarterStore gets the close
					// callback; otherwise N_StorePop gets it.
					if(N_GData.instance.starterPackOrderCnt == 0)
					{
						_popup.GetComponent<N_StarterStore>().SetOnClose(new OnCBEvent(OnCloseOffer));
					}
					else
					{
						_popup.GetComponent<N_StorePop>().SetOnClose(new OnCBEvent(OnCloseOffer));
					}
				}
			}
		}
	}

	private void OnCloseOffer()
	{
		lock (blockOfferBtn)
		{
			block = false;
		}
	}
	
	public void SetTimeCheck()
	{
		BankrupTime = DateTime.Now;
		BankrupTime = BankrupTime.AddMinutes(2);
		BankrupTime = BankrupTime.AddSeconds(30);
		TimeSpan ts = BankrupTime - DateTime.Now;
		if ( labelTime )
			labelTime.text = string.Format("{0:00} : {1:00}",ts.Minutes,ts.Seconds);
		StartCoroutine("TimeCheck");
	}

	private IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(1.0f);
		TimeSpan ts = BankrupTime - DateTime.Now;
	
		// Minutes and Seconds are span components truncated toward zero, so any remaining time
		// between -1 and 1 second triggers CancelRankrup.
		if (ts.Minutes == 0 && ts.Seconds == 0)
		{
			CancelRankrup();
		}
		if ( labelTime )
			labelTime.text = string.Format("{0:00} : {1:00}",ts.Minutes,ts.Seconds);
		StartCoroutine("TimeCheck");
	}

	public void CancelRankrup()
	{
		PopupManager.Instance.ClosePanelPopup(gameObject);
        // Game type 1 and the baccarat and sic bo scenes send MPCS_SitDownReq with type 0 for the
        // player's own seat. Every other case closes the connection.
        if (LobbyManager.Instance.bGameType == 1 || SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame || SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo)
        {
            Debug.Log("Bankrup Send Packet Seatup Time Check!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            MPCS_SitDownReq kPacket = new MPCS_SitDownReq();
			kPacket.HWord = FPPacket_R.HPD_PLAY_R;
			kPacket.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
			kPacket.bType = 0;
			kPacket.bAutoSitdownType = 0;
			kPacket.cSeat = GlobalData.g_bMySeat;
			NetworkManager.SendPacketToGame(kPacket);
        }
        else
        {
            Debug.Log("Bankrup Send Packet MPBT_CONNECT_CLOSE !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            AndroidManager.Instance.sendConnectClose();
        }
        LobbyManager.Instance.checkShowFacebookSharePopup = true;
    }
}
