/*
 * Shows a reward message and amount, then immediately hides its own visuals, applies the reward
 * and destroys itself two seconds later. Both setReward overloads store the reward state and then
 * call closePop. closePop starts CoinEffect and then handles the reward by kind. For chips outside
 * the casino lobby it sends a draw request. For experience it applies any level or VIP increase
 * and the new point total. In every case it ends by playing the earn effect.
 */
using UnityEngine;
using System.Collections;

public class N_RewardPop : PanelResult
{
    private bool isChip;
    private long reward;
    private long userLevelInfo;
    private bool isLevelUp;
    private bool isVIPLevelUp;
    private N_AccountVip pAccountVip;
    private long levelupBonusMoney;
    public N_UILabelSetter earnTxt;

    // Use this for initialization
    void Start()
    {
        earnTxt.gameObject.SetActive(false);
    }
    
    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Short form: the level value comes from the current GlobalData.g_lFPPoint, so an exp reward
    /// writes the same total back. The level-up, VIP and bonus fields are not set here and keep
    /// whatever values they held.
    /// </summary>
    public void setReward(string p_msg, long p_reward, bool p_isChip)
    {
        earnTxt.gameObject.SetActive(false);
        isChip = p_isChip;
        reward = p_reward;
        userLevelInfo = GlobalData.g_lFPPoint;
        transform.Find("sysFont").GetComponent<N_SysFontText>().Text = p_msg;
        if (p_isChip)
        {
            // The format #,###0 groups thousands and always prints at least one digit: 1234567
            // becomes "$ 1,234,567" and 0 becomes "$ 0".
            transform.Find("Label").GetComponent<UILabel>().text = string.Format("$ {0:#,###0}", p_reward);
        }
        else
        {
            transform.Find("Label").GetComponent<UILabel>().text = string.Format("EXP {0:#,###0}", p_reward);
        }

        transform.Find("Sprite").Find("chip").gameObject.SetActive(p_isChip);
        transform.Find("Sprite").Find("startSpr").gameObject.SetActive(!p_isChip);
        closePop();
    }

    /// <summary>
    /// Full form: the caller passes the new point total and whether the level or the VIP level
    /// rose. levelupBonusMoney defaults to 0.
    /// </summary>
    public void setReward(
        string p_msg, 
        long p_reward, 
        bool p_isChip, 
        long userLevelInfo, 
        bool isLevelUp, 
        bool isVIPLevelUp, 
        N_AccountVip pAccountVip, 
        long levelupBonusMoney = 0)
    {
        earnTxt.gameObject.SetActive(false);
        isChip = p_isChip;
        reward = p_reward;
        this.userLevelInfo = userLevelInfo;
        this.isLevelUp = isLevelUp;
        this.isVIPLevelUp = isVIPLevelUp;
        this.pAccountVip = pAccountVip;
        this.levelupBonusMoney = levelupBonusMoney;

        transform.Find("sysFont").GetComponent<N_SysFontText>().Text = p_msg;
        if (p_isChip)
        {
            transform.Find("Label").GetComponent<UILabel>().text = string.Format("$ {0:#,###0}", p_reward);
        }
        else
        {
            transform.Find("Label").GetComponent<UILabel>().text = string.Format("EXP {0:#,###0}", p_reward);
        }

        transform.Find("Sprite").Find("chip").gameObject.SetActive(p_isChip);
        transform.Find("Sprite").Find("startSpr").gameObject.SetActive(!p_isChip);
        closePop();
    }

    void setEarnMoney(long p_reward)
    {
        if (isChip)
        {
            CPopupManager.Instance.showEarnMoneyCoinEff(0, p_reward);
        }
        else
        {
            CPopupManager.Instance.showEarnExpEff(p_reward);
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Called straight from setReward, so the message is set and hidden in the same frame. The OK
    /// button is disabled and hidden here, and CoinEffect only re-enables it just before the object
    /// is destroyed.
    /// </summary>
    public void closePop()
    {
        transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = false;
        transform.Find("Btn_Ok").gameObject.SetActive(false);
        transform.Find("Title").gameObject.SetActive(false);
        transform.Find("PopUp_BG").gameObject.SetActive(false);
        transform.Find("sysFont").gameObject.SetActive(false);
        transform.Find("Sprite").gameObject.SetActive(false);
        transform.Find("Label").gameObject.SetActive(false);
        transform.Find("bg").gameObject.SetActive(false);

        // Started by name, so renaming CoinEffect would stop the delayed destroy without any
        // compile error.
        StartCoroutine("CoinEffect");

        if (isChip)
        {
            // sendPacketAccountDraw is called with the reward only when the current scene is not
            // the casino lobby.
            if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
            {
            }
            else
            {
                NetworkManager.instance.sendPacketAccountDraw(reward);
            }
        }
        else
        {
            if (isLevelUp)
            {
                // The level is incremented before the popup is created, so the popup receives the
                // new level. The share-bonus ratio is looked up for the VIP level one above the
                // current one.
                GlobalData.g_bLevel++;
                PopupManager.Instance.CreateLevelUpByRewardPopup(
                    levelupBonusMoney, 
                    ClientInfo.Instance.shareBonus,
                    AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1),
                   "",
                    GlobalData.g_bLevel
                );
            }
            if (isVIPLevelUp)
            {
                AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().setUserVip(GlobalData.userVipLv + 1);
            }
			
            // The stored total is applied before the profile's OnChangeExp is called, so that
            // refresh already sees the new value.
            GlobalData.g_lFPPoint = userLevelInfo;
			
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        }

        setEarnMoney(reward);
    }

    /// <summary>
    /// Waits two seconds, then re-enables the OK button and destroys the popup's GameObject.
    /// </summary>
    public IEnumerator CoinEffect()
    {
        Debug.Log("CoinEffect Called ");
        int iChipCnt = 17;
        yield return new WaitForSeconds(2.0f);

        transform.Find("Btn_Ok").gameObject.GetComponent<UIButton>().enabled = true;
        Destroy(this.gameObject);
        yield break;
    }
}
