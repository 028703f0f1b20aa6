/*
 * Drives one row of the quest list. SetQuest fills the row's labels, reward text and badges from a
 * QuestList entry and keeps its quest number, completion flag and target count. Tapping the row
 * opens or closes a detail panel by playing the tweens on goTween forward or in reverse, and
 * OnFinishedTween runs when a tween ends; if a reward claim was queued while the panel was closed,
 * it is sent at that point. CBApiQuestReward turns the server reply into a RewardData, tells the
 * quest window and shows the reward popup. RefreshQuest and OnUpdateQuestList then reload the list
 * and re-run SetQuest for the follow-up quest.
 */
using UnityEngine;
using static MGASClient;
using System;
using SimpleJSON;

public class QuestItem : MonoBehaviour
{
    public GameObject goNewQuestIcon;
    public GameObject goRewardString;
    public GameObject goReceiveBtn;
    public GameObject goTween;
    public N_SysFontText questDetailString;
    public N_SysFontText rewardDetailBaseString;
    public N_SysFontText rewardDetailBonusString;
    /// <summary>
    /// Owning popup, used to close other details before this one opens and to reposition the list
    /// after closing.
    /// </summary>
    public SetQuestRenewalPop setQuestRenewalPop;

    private TweenScale tweenScale;
    private TweenColor tweenColor;

    /// <summary>
    /// Direction of the last tween started; OnFinishedTween and refreshIconState read it to tell an
    /// opening panel from a closing one.
    /// </summary>
    private bool tweenForward;

    private string qName = string.Empty;
    private int _questNum;
    private int questNum
    {
        get{ return _questNum;}
        set{ _questNum = value;}
    }
    /// <summary>
    /// Set by RefreshQuest and matched in OnUpdateQuestList to find the row's follow-up quest once
    /// the list is reloaded.
    /// </summary>
    private int nextQuestNum;

    private bool bComplete;
    /// <summary>
    /// Set when the claim is pressed, so repeated presses send one request; cleared again when the
    /// server rejects the claim or SetQuest loads new data.
    /// </summary>
    private bool bReqReceiveReward;
    /// <summary>
    /// Target count kept from SetQuest so UpdateItem can rebuild the progress title without the
    /// QuestList entry.
    /// </summary>
    private int qlComCnt;

    void Awake()
    {
        // goTween must carry both a TweenScale and a TweenColor, since every open and close plays
        // both.
        tweenScale = goTween.GetComponent<TweenScale>();
        tweenColor = goTween.GetComponent<TweenColor>();
    }

    public void SetQuest(QuestList ql)
    {
        UISprite sprGamemark = transform.Find("00_GameType/GameTypeMark").gameObject.GetComponent<UISprite>();
        UILabel lbGamemark = transform.Find("00_GameType/GameTypeString").gameObject.GetComponent<UILabel>();
        // Game type 0 gets the common icon; other types pick the slot or non-slot icon through
        // FPDefine.IsSlotGame.
        if(ql.iGameType == 0)
        {
            sprGamemark.spriteName = "popup_list_icon0";
            lbGamemark.text = "COMMON";
        }
        else
        {
            if(FPDefine.IsSlotGame((MD_CLIENTTYPE_ID)ql.iGameType))
            {
                sprGamemark.spriteName = "popup_list_icon2";
                lbGamemark.text = StringPack.GetGameName((MD_CLIENTTYPE_ID)ql.iGameType);
            }
            else
            {
                sprGamemark.spriteName = "popup_list_icon1";
                lbGamemark.text = StringPack.GetGameName((MD_CLIENTTYPE_ID)ql.iGameType);
            }
        }
        sprGamemark.MakePixelPerfect();
        if (ql.bComplete == true)
        {
            transform.Find("01_Title/QuestTitleString").gameObject.GetComponent<N_SysFontText>().Text = ql.sQuestName;
        }
        else
        {
            // Incomplete quests show progress, e.g. 1234 of 5000 achieved gives "Name
            // (1,234/5,000)".
            transform.Find("01_Title/QuestTitleString").gameObject.GetComponent<N_SysFontText>().Text = string.Format("{0} ({1:#,###0}/{2:#,###0})",ql.sQuestName,ql.iAchieveCnt,ql.iCompleteCnt);
        }
        qName = ql.sQuestName;
        qlComCnt = ql.iCompleteCnt;
        this.bComplete = ql.bComplete;
        // Cleared because a reused row may still hold a pending claim flag from the quest it
        // showed before.
        bReqReceiveReward = false;

        questNum = ql.iQuestNum;
        // The "Quest New Icon <n>" PlayerPrefs key holds the badge state per quest: 0 shows the
        // new badge, 1 hides it, and a completed quest drops the key and shows the receive button
        // instead.
        if(ql.bComplete == true)
        {
            PlayerPrefs.DeleteKey("Quest New Icon " + ql.iQuestNum);
            goNewQuestIcon.SetActive(false);
            goReceiveBtn.SetActive(true);
        }
        else
        {
            goReceiveBtn.SetActive(false);
            if(PlayerPrefs.HasKey("Quest New Icon " + ql.iQuestNum))
            {
                if(PlayerPrefs.GetInt("Quest New Icon " + ql.iQuestNum) == 0)
                {
                    goNewQuestIcon.SetActive(true);
                }
                else
                {
                    if(goTween.activeSelf)
                    {
                        goNewQuestIcon.SetActive(false);
                        goReceiveBtn.SetActive(false);
                    }
                    else
                        goNewQuestIcon.SetActive(false);

                }
            }
            else
            {
                // A quest seen for the first time gets the key stored as 0, so its badge stays
                // until the detail is opened.
                PlayerPrefs.SetInt("Quest New Icon " + ql.iQuestNum, 0);
                goNewQuestIcon.SetActive(true);
            }
        }
        float fVIPQuest = 0;
        // The ratio is read for userVipLv + 1 and used as a percentage: a reward of 1000 with
        // ratio 10 shows "+ $ 100" and a total of "$ 1,100".
        fVIPQuest = AndroidManager.Instance.sqlitemanager.GetVIPQuestBonusRatio(GlobalData.userVipLv + 1);
        questDetailString.Text = ql.sQuestContents;
        if(ql.iRewardType == 1)
        {
            rewardDetailBaseString.Text = string.Format("$ {0:#,###0}",ql.iRewardCnt);
            rewardDetailBonusString.Text = string.Format("+ $ {0:#,###0}",ql.iRewardCnt * fVIPQuest / 100);
            goRewardString.GetComponent<N_SysFontText>().Text = string.Format("$ {0:#,###0}",(ql.iRewardCnt + (ql.iRewardCnt * fVIPQuest /100)));
        }
        else if(ql.iRewardType == 2)
        {
            rewardDetailBaseString.Text = string.Format("EXP {0:#,###0}",ql.iRewardCnt);
            rewardDetailBonusString.Text = string.Format("+ EXP {0:#,###0}",ql.iRewardCnt * fVIPQuest / 100);
            goRewardString.GetComponent<N_SysFontText>().Text = string.Format("EXP {0:#,###0}",(ql.iRewardCnt + (ql.iRewardCnt * fVIPQuest /100)));
        }
        else
        {
            // For other reward types the breakdown labels are hidden, and goRewardString keeps
            // whatever text it held before.
            rewardDetailBaseString.gameObject.SetActive(false);
            rewardDetailBonusString.gameObject.SetActive(false);
        }
    }

    public void OnToggleDetail()
    {
        // CloseDetail returns true only when the panel was open and has started closing; otherwise
        // the panel is opened.
        if (!CloseDetail(true))
        {
            OpenDetail();
        }
        refreshIconState();
    }

    public void OnFinishedTween()
    {
        GameObject go = transform.Find("Background").gameObject;
        if (tweenForward == false)
        {
            // The closing tween has finished, so the panel is hidden and the plain background
            // restored.
            goTween.SetActive(false);
            go.GetComponent<UISprite>().spriteName = "popup_challenge_bar";
            go.GetComponent<UIButton>().normalSprite = "popup_challenge_bar";
        }
        else
        {

            go.GetComponent<UISprite>().spriteName = "popup_challenge_bar_me";
            go.GetComponent<UIButton>().normalSprite = "popup_challenge_bar_me";
            if (bComplete == true)
            {
                // A claim queued by OnClickReceiveReward is sent only now that the opening tween
                // is done; the button check stops a second request, because ReqReceiveReward hides
                // the button.
                if (bReqReceiveReward && goReceiveBtn.activeSelf)
                {
                    ReqReceiveReward();
                }					
            }

            transform.Find("00_GameType/GameTypeMark").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        transform.Find("Background").gameObject.GetComponent<UICenterOnClick>().Click();
        // The parent must hold a UITable, since the row's height changes when the panel opens or
        // closes.
        transform.parent.gameObject.GetComponent<UITable>().repositionNow = true;
    }

    private void refreshIconState()
    {
        if (tweenForward == false)
        {
            if (bComplete == false)
                goRewardString.SetActive(true);
        }
        else
        {
            // Opening an incomplete quest marks its badge as seen by storing 1, so later SetQuest
            // calls keep it hidden.
            if (bComplete == false)
            {
                PlayerPrefs.SetInt("Quest New Icon " + questNum, 1);
                goNewQuestIcon.SetActive(false);
                goRewardString.SetActive(true);
            }
        }
    }

    public bool CloseDetail(bool checkReposition)
    {
        if (goTween.activeSelf)
        {
            tweenForward = false;
            tweenScale.PlayReverse();
            tweenColor.PlayReverse();

            if (checkReposition)
                setQuestRenewalPop.CheckReposition();

            return true;
        }
        return false;
    }

    private void OpenDetail()
    {
        // setQuestRenewalPop is asked to close details first, before this row's panel starts its
        // opening tween.
        setQuestRenewalPop.CloseDetail();

        tweenForward = true;
        goTween.SetActive(true);
        tweenScale.PlayForward();
        tweenColor.PlayForward();
    }

    public void OnClickReceiveReward()
    {
        if (!bReqReceiveReward)
        {
            bReqReceiveReward = true;

            // With the panel closed, the panel opens first and OnFinishedTween sends the request
            // when the tween ends.
            if (!goTween.activeSelf)
            {
                OpenDetail();
            }
            else
            {
                ReqReceiveReward();
            }
        }
    }

    private void ReqReceiveReward()
    {
        // The button is hidden before the request so it can't be pressed again; a rejected claim
        // shows it again.
        goReceiveBtn.SetActive(false);
        QuestManager.Instance.ReqQuestReward(questNum, CBApiQuestReward);
    }

    void CBApiQuestReward(RESULT result, string text)
    {
        if (result == RESULT.SUCCESS) {

            JSONNode jNode = JSON.Parse (text);
            if (jNode != null) {		            
                string procStat = string.Empty;
                var retNode = jNode ["Result"] ["PROC_STAT"];
                if (retNode != null) {
                    procStat = retNode.Value;
                }
                Debug.Log ("CBApiQuestComplete 결과 에러코드 => " + string.Format("{0} ", procStat));
                Debug.Log ("CBApiQuestReward "+text);
                // A PROC_STAT of "00" means the claim succeeded; any other value, including a
                // missing field that leaves procStat empty, restores the button and clears the
                // flag so the player can retry.
                if (procStat.Equals ("00")) {
                    var listNode = jNode ["List"];
                    if (listNode != null) {
                        QuestManager.RewardData reward = new QuestManager.RewardData ();
                        reward.ql = QuestManager.Instance.FindQuestQuestNum (questNum);
                        reward.reward_type = listNode ["REWARD_TYPE"].AsInt;
                        reward.reward_cnt = listNode ["REWARD_CNT"].AsInt;
                        if (reward.reward_type == 2) {
                            // EXP counts are divided by 1000 with integer division, so 50000
                            // becomes 50; QuestRewardPop multiplies by 1000 again when it adds the
                            // points.
                            reward.reward_cnt /= 1000;
                        }
                        reward.next_quest = listNode ["NEXT_QUEST"].AsInt;
                        reward.levelup_yn = listNode ["LEVELUP_YN"].AsBool;
                        reward.user_level = listNode ["USER_LEVEL"].AsInt;
                        reward.vip_level = listNode ["VIP_LEVEL"].AsInt;
                        reward.levelup_bonus = listNode ["LEVELUP_BONUS"].AsInt;
                        reward.level_point = listNode ["LEVEL_POINT"].AsLong;
                        // A missing or empty share key is stored as null.
                        if (listNode ["SHARE_AUTH_KEY"] != null && !String.IsNullOrEmpty(listNode ["SHARE_AUTH_KEY"].Value)) {
                            reward.share_auth_key = listNode ["SHARE_AUTH_KEY"].Value;
                        } else {
                            reward.share_auth_key = null;
                        }
                        reward.all_quest_seq = listNode ["ALL_QUEST_SEQ"].AsInt;
                        reward.all_complete_cnt = listNode ["ALL_COMPLETE_CNT"].AsInt;
                        reward.qi = this;
                        // A positive ALL_QUEST_SEQ is the number of another quest, whose row
                        // UpdateItem refreshes through the quest window; when ALL_COMPLETE_CNT is
                        // 0, QuestManager.CheckCompleteQuest is called for that quest first.
                        if (reward.all_quest_seq > 0) {
                            if (reward.all_complete_cnt == 0) {
                                QuestManager.Instance.CheckCompleteQuest (reward.all_quest_seq, 1);
                                GameObject questWindow = PopupManager.Instance.FindQuestWindow ();
                                if (questWindow != null) {
                                    questWindow.SendMessage ("UpdateQuestItem", reward);
                                }
                            } else {
                                GameObject questWindow = PopupManager.Instance.FindQuestWindow ();
                                if (questWindow != null) {
                                    questWindow.SendMessage ("UpdateQuestItem", reward);
                                }
                            }
                        }
                        // The reward popup is shown whether or not another quest was affected.
                        PopupManager.Instance.ShowQuestReward (reward);
                    }
                } else {
                    goReceiveBtn.SetActive(true);
                    bReqReceiveReward = false;
                }
            }
		}
    }

    public void RefreshQuest()
    {
        QuestList ql = QuestManager.Instance.FindQuestQuestNum(questNum);
        if (ql.linked >= 0)
        {
            // A link of 0 reloads the same quest number and a positive link names the follow-up
            // quest; the number is queued in nextQuestNumArr before the list is requested again.
            nextQuestNum = (ql.linked == 0 ? questNum : ql.linked);
            QuestManager.Instance.nextQuestNumArr.Add(nextQuestNum);
            QuestManager.Instance.RecvQuestList(gameObject);
        }
        else
        {
            // A negative link means no quest follows, so the popup is told UpdateAfterReward with
            // false.
            setQuestRenewalPop.SendMessage("UpdateAfterReward",false);
        }
    }

    public void OnUpdateQuestList()
    {
        int questListCount = QuestManager.Instance.QuestCount;
        bool bHasNewQuest = false;

        for (int i = 0; i < questListCount; i++)
        {
            // QuestManager indexes are 1-based here, so index i+1 is read for each of the
            // QuestCount entries.
            QuestList ql = QuestManager.Instance.FindQuestIndex(i+1);
            if (ql != null)
            {
                if (ql.iQuestNum == nextQuestNum)
                {
                    // The follow-up quest is stored as seen before SetQuest, so it shows no new
                    // badge.
                    PlayerPrefs.SetInt("Quest New Icon " + ql.iQuestNum, 1);
                    SetQuest(ql);
                }

                if (ql.bComplete)
                {
                    bHasNewQuest = true;
                }
            }
        }

        // The top menu badge is shown when any loaded quest is complete and hidden otherwise.
        if (bHasNewQuest)
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(PanelTopUIMenu.MENU_IDX.MENU_QUEST);
        else
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(PanelTopUIMenu.MENU_IDX.MENU_QUEST);

        setQuestRenewalPop.SendMessage("CheckCompleteIcon");
    }

    public bool UpdateItem(QuestManager.RewardData data)
    {
        // Only the row whose quest number equals all_quest_seq handles the data and returns true.
        if (this.questNum == data.all_quest_seq)
        {
            int backup_complete_cnt = data.all_complete_cnt;
            // Progress is rebuilt as target minus remaining: with a target of 5 and
            // all_complete_cnt 2 the title shows "(3/5)".
            transform.Find ("01_Title/QuestTitleString").gameObject.GetComponent<N_SysFontText> ().Text = string.Format ("{0} ({1:#,###0}/{2:#,###0})", qName, qlComCnt - backup_complete_cnt, qlComCnt);
            // The two counts match only when all_complete_cnt is 0, and then the row switches to
            // the claimable state.
            if((qlComCnt - backup_complete_cnt) == qlComCnt)
            {
                goNewQuestIcon.gameObject.SetActive(false);
                goReceiveBtn.gameObject.SetActive(true);
                goRewardString.gameObject.SetActive(true);
                bReqReceiveReward = false;
                bComplete = true;
            }
            return true;
        }
        return false;
    }
}
