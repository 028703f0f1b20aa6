/*
 * Shows a level-up popup with the new level, level bonus and share bonus, and closes it after
 * seven seconds or when the player closes it. SetInfo fills the texts, stores the win money,
 * reward flag and share key, and disables sharing for guests. OnEnable starts the auto-close
 * timer. OnClickClose closes the popup and, outside the casino lobby, sends an account draw for
 * the stored win money and notifies the achievement manager, using a different callback depending
 * on whether the level-up came from a reward.
 */
using UnityEngine;
using System.Collections;

public class N_UserLevelUpPop : CPopupBase
{
    tk2dTextMesh lBonus;
    tk2dTextMesh sBonus;
    tk2dTextMesh levelTxt;
    public GameObject sUpObj;
    public GameObject sDownObj;
    long mWinMoney;
    public tk2dUIUpDownButtonExt shareBtn;
    string strBigWinMoney;


    bool isByReward;


    string szShareKey = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnEnable()
    {
        StartCoroutine(closeInterval());
    }

    public void SetShareKey(string key)
    {
        szShareKey = key;
    }
    public string GetShareKey()
    {
        return szShareKey;
    }

    /// <summary>
    /// The level bonus text is set twice and only the second, "$1,234"-style value stays. The share
    /// line divides nFriendCnt by 100 with integer division, so 250 shows "X 2".
    /// </summary>
    public void SetInfo(long lWinMoney, long lBonusMoney,long nFriendCnt, string szShareKey, ushort wLevel = 0, long n64Exp = 0,bool p_isByReward = false)
    {

        isByReward = p_isByReward;

        AudioManager.Instance.SetSound(50U);

        SetShareKey(szShareKey);
        lBonus = this.transform.Find("window/cntInfo/levelBonusTxt").GetComponent<tk2dTextMesh>();
        sBonus = this.transform.Find("window/cntInfo/shareBonusTxt").GetComponent<tk2dTextMesh>();
        levelTxt = this.transform.Find("window/cntInfo/levelTxt").GetComponent<tk2dTextMesh>();

        mWinMoney = lWinMoney;
        lBonus.text = string.Format("{0}", lWinMoney);

        strBigWinMoney = string.Format("${0:N0}", lWinMoney);
        lBonus.text = strBigWinMoney;

        sBonus.text = string.Format("${0:N0} X {1} VIP bonus",lBonusMoney,nFriendCnt/100);
        levelTxt.text = wLevel.ToString();

        if (LobbyManager.Instance.bGuest == true)
        {
            shareBtn.Disabled = true;
            shareBtn.GetComponent<Collider>().enabled = false;
        }
        else
        {
            shareBtn.Disabled = false;
            shareBtn.GetComponent<Collider>().enabled = true;
        }
        
    }


    /// <summary>
    /// After seven seconds it runs the same close path as the button, including the draw packet.
    /// </summary>
    IEnumerator closeInterval()
    {
        yield return new WaitForSeconds(7.0f);
        OnClickClose();
    }

    /// <summary>
    /// Closing first means the draw packet and achievement callback run before the feed is posted.
    /// </summary>
    public void OnClickShare()
    {
        OnClickClose();
        GameManager.Instance.OnFacebookFeed(this);
    }


    /// <summary>
    /// In the casino lobby neither the packet nor the achievement call is made, but the game-open
    /// popup is shown in every case.
    /// </summary>
    public void OnClickClose()
    {
        onClickBtnClose();       

        if(isByReward)
        {
			if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
			{
	            NetworkManager.instance.sendPacketAccountDraw(mWinMoney);
	            N_AchieveManager.Instance.OnCloseLevelUpByReward(mWinMoney);
			}
        }
        else
        {
			if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
			{
	            NetworkManager.instance.sendPacketAccountDraw(mWinMoney);
	            N_AchieveManager.Instance.OnCloseLevelUp();
			}
        }
		
		PopupManager.Instance.showGameOpenPop();
    }



}
