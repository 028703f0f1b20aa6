/*
 * Fills and drives a weekly ranking popup with a grand league and a friend league.
 * CBApiWeeklyRanking takes a JSON response and sets the player's own rank sprites. It then appends
 * both ranking lists as WeeklyRank entries, shows the friend list and reward, and writes a
 * countdown to the coming Tuesday at 23:59:59. The ranking and reward buttons switch views through
 * ChangeList and ChangeReward, which bind the chosen list to a draggable panel. OnDisable destroys
 * the panel's items and empties both lists, so each opening needs the callback again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One row of either league, built from one JSON list element; every field but iUsn keeps the
/// string the response held.
/// </summary>
public class WeeklyRank
{
    public string sRank;
    public int iUsn;
    public string sBigWinMoney;
    public string sNick;
    public string sAvatarUrl;
    public WeeklyRanking.eWeeklyState eWeekly;
}

public class WeeklyRanking : MonoBehaviour 
{
    public enum eWeeklyState
    {
        FRIEND = 0,
        GRAND = 1,
    };

    /// <summary>
    /// Two-element arrays where index 0 is the grand tab and index 1 the friend tab, as ChangeList
    /// and ChangeReward set them.
    /// </summary>
    public UIButton[]   BtnReward;
    public UIButton[]   BtnRanking;
    /// <summary>
    /// Index 0 receives grand-league rank art and index 1 friend-league art, matching MY_RANK
    /// element i.
    /// </summary>
    public UISprite[]   spriteRank;

    public UILabel      labelTime;


    public Transform    myTrans;
    public GameObject   goListPanel;

    public UISprite     spriteReward;

    /// <summary>
    /// Entries only accumulate in the callback and are cleared in OnDisable.
    /// </summary>
    public List<WeeklyRank> lGrandRank = new List<WeeklyRank>();
    public List<WeeklyRank> lFriendRank = new List<WeeklyRank>();

    void Awake()
    {
        myTrans = transform;
    }


    void OnEnable()
    {
    }

    void CBApiWeeklyRanking( SimpleJSON.JSONNode node )
    {
        // 나의 등수 
        for( int i = 0 ; i < 2 ; ++i )
        {
            // Reads element i of the first MY_RANK entry; text not matched below leaves that
            // sprite unchanged.
            string result = node["MY_RANK"][0][i].Value;
            if( result == null )
                continue;

            switch(result)
            {
                // Only TOP 10 and NO RANK depend on i; the other cases use one fixed sprite
                // whatever the index.
                case "TOP 10":  spriteRank[i].spriteName = i == 0 ? "popup_weeklyRanking_grandLeague_top10" : "popup_weeklyRanking_friendLeague_top10"; break;
                case "TOP 10%": spriteRank[i].spriteName = "popup_weeklyRanking_grandLeague_top10%"; break;
                case "TOP 20%": spriteRank[i].spriteName = "popup_weeklyRanking_grandLeague_top20%"; break;
                case "TOP 1":   spriteRank[i].spriteName = "popup_weeklyRanking_friendLeague_top"; break;
                case "TOP 3":   spriteRank[i].spriteName = "popup_weeklyRanking_friendLeague_top3"; break;
                case "NO RANK": spriteRank[i].spriteName = i == 0 ? "popup_weeklyRanking_grandLeague_empty" : "popup_weeklyRanking_friendLeague_empty"; break;
            }
        }

        // 그랜드 리그의 리스트
        for( int i = 0 ; i < node["GRAND_RANK_LIST"].Count   ; ++i )
        {
            WeeklyRank rank = new WeeklyRank();
            rank.sRank = node["GRAND_RANK_LIST"][i]["rank"].Value;
            rank.sNick = node["GRAND_RANK_LIST"][i]["screen_name"].Value;
            rank.sBigWinMoney = node["GRAND_RANK_LIST"][i]["rank_value"].Value;
            rank.sAvatarUrl = node["GRAND_RANK_LIST"][i]["avatar_url"].Value;
            rank.eWeekly  = eWeeklyState.GRAND;
            // int.Parse throws if usn is not a number, which stops the rest of the callback,
            // including the countdown.
            rank.iUsn = int.Parse(node["GRAND_RANK_LIST"][i]["usn"].Value);

            lGrandRank.Add(rank);
        }

        // 프렌드 리그의 리스트 
        Debug.Log("Robin Weekly Ranking List Bug Test : " + node.ToString());
        for( int i = 0 ; i < node["FRIEND_RANK_LIST"].Count ; ++i )
        {
            WeeklyRank rank = new WeeklyRank();
            rank.sRank = node["FRIEND_RANK_LIST"][i]["rank"].Value;
            rank.sNick = node["FRIEND_RANK_LIST"][i]["screen_name"].Value;
            // Friend rows read weekly_big_win_money where grand rows read rank_value.
            rank.sBigWinMoney = node["FRIEND_RANK_LIST"][i]["weekly_big_win_money"].Value;
            rank.sAvatarUrl = node["FRIEND_RANK_LIST"][i]["avatar_url"].Value;
            rank.eWeekly = eWeeklyState.FRIEND;
            rank.iUsn = int.Parse(node["FRIEND_RANK_LIST"][i]["usn"].Value);

            lFriendRank.Add(rank);
            
        }
        
        Debug.Log("Robin Weekly Ranking List Bug Test : " + lFriendRank.Count);
        // The friend view is the default after each load.
        ChangeList(eWeeklyState.FRIEND);
        ChangeReward(eWeeklyState.FRIEND);

        DateTime Now = DateTime.Now;

        // Moves to the coming Tuesday, or stays on today if it is Tuesday: Sunday adds 2 and
        // Wednesday adds 6.
        switch (Now.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                Now = Now.AddDays(2);
                break;
            case DayOfWeek.Monday:
                Now = Now.AddDays(1);
                break;
            case DayOfWeek.Tuesday:
                Now = Now.AddDays(0);
                break;
            case DayOfWeek.Wednesday:
                Now = Now.AddDays(6);
                break;
            case DayOfWeek.Thursday:
                Now = Now.AddDays(5);
                break;
            case DayOfWeek.Friday:
                Now = Now.AddDays(4);
                break;
            case DayOfWeek.Saturday:
                Now = Now.AddDays(3);
                break;
        }
        // The deadline is 23:59:59 on that day; Now is then reset to the real time so the span is
        // measured from the current moment.
        DateTime future = new DateTime(Now.Year, Now.Month, Now.Day, 23, 59, 59);
        Now = DateTime.Now;

        //남은 시간 출력.
        TimeSpan span = future - Now;
        // With under one day left the label shows HH:MM, e.g. 5 h 7 min as 05:07. Otherwise the
        // days also go into the StringPack format, e.g. Wednesday 10:00 gives 6 days, 13, 59.
        // Seconds are dropped.
        if (span.Days == 0)
        {
            string SetHour = null;
            if (span.Hours >= 10)
            {
                int hours = span.Hours;
                SetHour = hours.ToString();
            }
            else
            {
                SetHour = "0" + span.Hours;
            }

            string SetMin = null;
            if (span.Minutes >= 10)
            {
                SetMin = span.Minutes.ToString();
            }
            else
            {
                SetMin = "0" + span.Minutes;
            }
            labelTime.text = SetHour + ":" + SetMin;
            SetHour = null;
            SetMin = null;
        }
        else
        {
            string SetHour = null;
            if (span.Hours >= 10)
            {
                SetHour = span.Hours.ToString();
            }
            else
            {
                SetHour = "0" + span.Hours;
            }

            string SetMin = null;
            if (span.Minutes >= 10)
            {
                SetMin = span.Minutes.ToString();
            }
            else
            {
                SetMin = "0" + span.Minutes;
            }
            labelTime.text = string.Format(StringPack.STRING_WEEKLYRANKING_DAYS_HOUR_MIN, span.Days, SetHour, SetMin);
            SetHour = null;
            SetMin = null;
        }
    }

    public void OnRankingButton()
    {
        // Chooses the view by the clicked button's GameObject name, so the button names must match
        // these strings; other names do nothing.
        switch( UIButton.current.name )
        {
            case "Btn_FriendRank":
                ChangeList( eWeeklyState.FRIEND );
                break;
            case "Btn_GrandRank":
                ChangeList( eWeeklyState.GRAND );
                break;
        }
    }

    public void OnRewardButton()
    {
        switch( UIButton.current.name )
        {
            case "Btn_FriendReward":
                ChangeReward( eWeeklyState.FRIEND );
                break;
            case "Btn_GrandReward":
                ChangeReward( eWeeklyState.GRAND );
                break;
        }
    }

    private void ChangeReward( eWeeklyState state )
    {
        // The chosen tab's button is disabled and its toggle set on; FRIEND uses index 1 and GRAND
        // index 0.
        switch( state )
        {
            case eWeeklyState.FRIEND:
                BtnReward[0].isEnabled = true;
                BtnReward[1].isEnabled = false;

                BtnReward[0].GetComponent<UIToggle>().value = false;
                BtnReward[1].GetComponent<UIToggle>().value = true;

                spriteReward.spriteName = "popup_weeklyRanking_rankingReward_friend";
                break;

            case eWeeklyState.GRAND:
                BtnReward[0].isEnabled = false;
                BtnReward[1].isEnabled = true;

                BtnReward[0].GetComponent<UIToggle>().value = true;
                BtnReward[1].GetComponent<UIToggle>().value = false;

                spriteReward.spriteName = "popup_weeklyRanking_rankingReward_grand";
                break;
        }
    }

    private void ChangeList( eWeeklyState state )
    {
        List< WeeklyRank > _rank = null;
        Debug.Log("Robin Weekly Ranking Grand List Bug Test : " + lGrandRank.Count);
        Debug.Log("Robin Weekly Ranking Friend List Bug Test : " + lFriendRank.Count);

        switch( state )
        {
            case eWeeklyState.FRIEND:
                _rank = lFriendRank;
                BtnRanking[0].isEnabled = true;
                BtnRanking[1].isEnabled = false;

                BtnRanking[0].GetComponent<UIToggle>().value = false;
                BtnRanking[1].GetComponent<UIToggle>().value = true;
                break;

            case eWeeklyState.GRAND:
                _rank =  lGrandRank;
                BtnRanking[0].isEnabled = false;
                BtnRanking[1].isEnabled = true;

                BtnRanking[0].GetComponent<UIToggle>().value = true;
                BtnRanking[1].GetComponent<UIToggle>().value = false;
                break;
        }
        Debug.Log("Robin Weekly Ranking List Test : " + _rank.Count);


        // The panel is told the count and calls this delegate for each item. Rows past the count
        // are hidden, and shown rows get their entry through SendMessage SetWeeklyItem, which the
        // item must handle.
        goListPanel.GetComponent<UIDraggablePanel2>().Init( _rank.Count , (UIListItem item, int index ) =>
        {
            Debug.Log("Robin Panel Index:" + index);
            if( index < _rank.Count )
            {
                item.Target.SetActive(true);
                item.Target.SendMessage("SetWeeklyItem" , _rank[index] );
            }
            else
            {
                item.Target.SetActive(false);
            }
        });
    }

    void OnDisable()
    {
        // Destroy takes effect after the current frame, so childCount and GetChild stay valid
        // while this loop runs.
        for( int i = 0, max = goListPanel.transform.childCount ; i < max ; ++i )
            Destroy(goListPanel.transform.GetChild(i).gameObject);
        // Cleared here so the next callback starts from empty lists instead of appending
        // duplicates.
        lGrandRank.Clear();
        lFriendRank.Clear();
    }

    public void ClosePopup()
    {
        // Hands this popup's own GameObject to PopupManager to close.
        PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);
    }

    public void GetInvite()
    {
        // PopUpType is set to 0 before the invite popup opens.
        LobbyManager.Instance.PopUpType = 0;
        CPopupManager.Instance.ShowInviteYourFriends();
    }
}
