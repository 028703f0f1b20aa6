/*
 * Shows a claimed quest reward and applies it. SetData fills the amount label for money (type 1)
 * or EXP, then calls ClosePopUp at once. ClosePopUp hides the popup's visible parts, starts
 * CoinEffect, applies the reward, plays the earn effect and asks the quest row to RefreshQuest.
 * After two seconds CoinEffect calls OnClosePopUp, which can open the account popup for a VIP rise
 * or a level-up popup before closing this panel. When both happen, the level-up popup waits for
 * OnCloseProfilePop.
 */
using UnityEngine;
using System.Collections;
using System;

public class QuestRewardPop : PanelResult
{
    private QuestManager.RewardData data;
    public N_UILabelSetter earnTxt;

    public void SetData(QuestManager.RewardData data)
    {
        earnTxt.gameObject.SetActive(false);
		this.data = data;
		// Each branch hides the icon of the other reward kind.
		if (data.reward_type == 1)
		{
			transform.Find ("Sprite/startSpr").gameObject.SetActive (false);
			transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = string.Format ("$ {0:#,###0}", data.reward_cnt);
		}
		else
		{
			transform.Find ("Sprite/chip").gameObject.SetActive (false);
			transform.Find ("Label").gameObject.GetComponent<UILabel> ().text = string.Format ("EXP {0:#,###0}", data.reward_cnt);
		}
		transform.Find ("sysFont").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_QUEST_REWARD_GET_TXT;
        // The popup never waits for the OK button; the effect and the reward start right away.
        ClosePopUp();
	}

    public void ClosePopUp()
    {
        // The OK button stays disabled and hidden while the effect runs; OnClosePopUp and
        // OnCloseProfilePop enable it again.
        transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = false;
        transform.Find("Btn_Ok").gameObject.SetActive(false);
        transform.Find("Title").gameObject.SetActive(false);
        transform.Find("PopUp_BG").gameObject.SetActive(false);
        transform.Find("sysFont").gameObject.SetActive(false);
        transform.Find("Sprite").gameObject.SetActive(false);
        transform.Find("Label").gameObject.SetActive(false);
        transform.Find("bg").gameObject.SetActive(false);

        if (data.reward_type == 1)
        {
            StartCoroutine("CoinEffect");
            
            // In the casino lobby no account draw packet is sent from here; in every other scene
            // the reward count is sent with sendPacketAccountDraw.
            if( SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby )
            {
                //로비에서 여기 들어옴
            }
            else
            {
                NetworkManager.instance.sendPacketAccountDraw(data.reward_cnt);
                if( SceneManager.Instance._eSceneState == SceneManager.eScene.wwSlot )
                {
                    //ws 슬롯에서 여기 들어옴
                }
            }
        }
        else
        {
            StartCoroutine("CoinEffect");
            GlobalData.g_bLevel = (byte)data.user_level;
            // Undoes the division by 1000 in CBApiQuestReward: a count of 50 adds 50,000 points.
            GlobalData.g_lFPPoint += (data.reward_cnt * 1000);
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().
				goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        }
        setEarnMoney(data.reward_cnt);
        // Any exception from the message is ignored so the popup still finishes even without a
        // quest row to refresh.
        try
        {
            data.nQI.SendMessage("RefreshQuest");
        }
        catch (Exception)
        {
        }
    }

    private void setEarnMoney(long p_reward)
    {
		if (data.reward_type == 1)
			CPopupManager.Instance.showEarnMoneyCoinEff (0, p_reward, 0);
		else
			CPopupManager.Instance.showEarnExpEff (p_reward);
    }

	private void OnEnable()
	{
	}
    public void OnClosePopUp()
    {
        // Vip up
        if (data.vip_levelup_yn)
        {
            // Stored one below the received level, matching the userVipLv + 1 lookups used for
            // bonus ratios.
            GlobalData.userVipLv = data.vip_level - 1;
            N_MyAccountPop acc = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
            acc.showType = 2;
            acc.gameObject.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
            // With a level-up as well, the panel stays open here and is closed later in
            // OnCloseProfilePop, which also shows the level-up popup.
            if (data.levelup_yn)
            {
                acc.callbackObj = this.gameObject;
                transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
                return;
            }
        }
        else if (data.levelup_yn)
        {
            Debug.LogError(" Quest Achieve 1 !! ");
            //Add levelup popup.
            GlobalData.g_bLevel = (byte)data.user_level;
            long vip_bonus = 0;
            vip_bonus = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);
            // The share bonus ratio uses the same userVipLv + 1 lookup as the quest bonus ratio.
            PopupManager.Instance.CreateLevelUpByRewardPopup(data.levelup_bonus, ClientInfo.Instance.shareBonus, vip_bonus, string.Empty, (ushort)data.user_level, 0L);
        }
		transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
		PopupManager.Instance.ClosePanelPopup (this.gameObject);
    }

    /// <summary>
    /// Runs the steps that OnClosePopUp skips when a VIP rise and a level-up come together: it
    /// refreshes the quest, closes the panel, sets the level and shows the level-up popup.
    /// </summary>
    public void OnCloseProfilePop()
    {
        try
        {
            data.nQI.SendMessage("RefreshQuest");
        }
        catch (Exception)
        {
        }
        transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
		PopupManager.Instance.ClosePanelPopup (this.gameObject);
        GlobalData.g_bLevel = (byte)data.user_level;
        long vip_bonus = 0;
        vip_bonus = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);
        PopupManager.Instance.CreateLevelUpByRewardPopup(data.levelup_bonus, ClientInfo.Instance.shareBonus, vip_bonus, string.Empty, (ushort)data.user_level, 0L);
    }

    public System.Collections.IEnumerator CoinEffect()
    {
        Debug.Log("CoinEffect Called ");
		// Gives the earn effect two seconds before the follow-up popups and the close.
		yield return new WaitForSeconds (2.0f);
        OnClosePopUp();
    }
}
