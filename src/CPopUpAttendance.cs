/*
 * Drives a day-by-day attendance reward board. Reset clears every day tile and requests the
 * event's day list, and ApiBeginnerAttendanceEventGet marks each tile from its ORDER_STATUS. A tap
 * on the tile that can be claimed posts the claim. On success the tile is sealed with a shrinking
 * stamp, and SealCompleted either shows a reward popup and unlocks the next tile or, for kind 3,
 * applies for an event that may open a game. onClickIdx carries the tapped tile index from the
 * click through every later callback, and data must be loaded before any click is handled.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using SimpleJSON;

public class CPopUpAttendance : CPopupBase
{
    private int eventSeq = 0;
    public GameObject[] items;
    /// <summary>
    /// -1 until a tile is tapped. It is then parsed from the tile's object name and used to index
    /// both data and items, so each tile must be named by its index (0, 1, ...).
    /// </summary>
    private int onClickIdx = -1;

    /// <summary>
    /// When false, onClose hands control back to CasinoLobby's popup sequence; when true, onClose
    /// may start the guest flow instead.
    /// </summary>
    private bool popupByUser = false;

    JSONArray data = null;
    JSONNode rewardResult = null;

    /// <summary>
    /// Set only for guests who claim day index 0, 2 or 6. onClose passes it to the lobby and then
    /// clears it.
    /// </summary>
    bool isRewarded = false;
    public GameObject casinoLobbyObj;
    public BoxCollider colliderHideBtn;

    /// <summary>
    /// Clears every tile back to its unclaimed look before the request, so a reused popup shows no
    /// stale state. The day list arrives later in ApiBeginnerAttendanceEventGet.
    /// </summary>
    public void Reset(int eventSeq, bool popupByUser = false)
    {
        foreach (GameObject item in items)
        {
            tk2dSprite background = null;
            Debug.Log(item.name);
            background = item.transform.FindChild("Background").GetComponent<tk2dSprite>();
            background.color = new Color(1f, 1f, 1f);
            item.transform.Find("completed").gameObject.SetActive(false);
            item.transform.Find("todayFrame").gameObject.SetActive(false);
            item.transform.Find("light").GetComponent<tk2dSprite>().SetSprite("g_beginner_event_bg3");
        }
        this.eventSeq = eventSeq;
        this.popupByUser = popupByUser;

        // data stays null until a successful response sets it.
        data = null;
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/AttendanceEvent").SetParam(el => {
            // The parameter callback returns false when there is no logged-in user (USN 0 or an
            // empty token). Otherwise it puts the user number, token and event sequence into the
            // request URI.
            if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(eventSeq);
            return true;
        }).SetCallback(ApiBeginnerAttendanceEventGet));
    }

    void ApiBeginnerAttendanceEventGet(MGASClient.RESULT result, string text)
    {
        Debug.Log("ApiBeginnerAttendanceEventGet : " + text);
        switch (result)
        {
            case MGASClient.RESULT.SUCCESS:
                JSONNode getObj = JSON.Parse(text);
                if ("00".Equals(getObj["Result"]["PROC_STAT"].Value))
                {
                    // The list is indexed by tile position, so it needs at least items.Length
                    // entries.
                    data = getObj["List"].AsArray;
                    // Index of a status-2 tile seen earlier in this pass, or -1 if none has been
                    // seen yet.
                    int comp = -1;
                    for (int i = 0; i < items.Length; ++i)
                    {
                        // Status 1 greys and locks a claimed tile, and 2 frames and enables the
                        // tile that can be claimed now. Status 3 frames a later tile only while no
                        // status-2 tile came before it. For statuses 1,2,3,3 only tile 1 gets a
                        // frame; for 1,3,3 both status-3 tiles do.
                        switch (data[i]["ORDER_STATUS"].AsInt)
                        {
                            case 1:
                                items[i].transform.Find("completed").gameObject.SetActive(true);
                                items[i].transform.Find("light").GetComponent<tk2dSprite>().SetSprite("g_beginner_event_bg2");
                                items[i].transform.FindChild("Background").GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f);
                                items[i].SetActive(false);
                                items[i].SetActive(true);
                                items[i].GetComponent<BoxCollider>().enabled = false;
                                break;
                            case 2:
                                comp = i;
                                items[comp].transform.Find("todayFrame").gameObject.SetActive(true);
                                items[i].GetComponent<BoxCollider>().enabled = true;
                                break;
                            case 3:
                                if (comp == -1)
                                {
                                    items[i].transform.Find("todayFrame").gameObject.SetActive(true);
                                    items[i].GetComponent<BoxCollider>().enabled = true;
                                }
                                break;
                            case 0:
                            default:
                                break;
                        }
                    }
                }
                break;
            // A failed call or a non-"00" result changes no tile and leaves data as Reset left it.
            case MGASClient.RESULT.GENERAL_FAIL:
                break;
        }
    }

    public void OnClickItem(tk2dUIItem _item)
    {
        // The tapped tile's name is its index; int.Parse throws if the name is not a number.
        onClickIdx = int.Parse(_item.name);

        switch (data[onClickIdx]["ORDER_STATUS"].AsInt)
        {
            // The collider is disabled first, so repeated taps cannot send a second claim while
            // this one is pending. event_day is 1-based, so tile 0 claims day 1.
            case 2:
                items[onClickIdx].GetComponent<BoxCollider>().enabled = false;
                AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/AttendanceEvent").SetParam(el =>
                {
                    if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken)
                      .AddBodyParam("event_seq", eventSeq)
                      .AddBodyParam("event_day", (onClickIdx + 1));
                    return true;
                }).SetCallback(ApiBeginnerAttendanceEventRewardReceived));
                break;
            // A tile that is not yet due shows a toast and ignores taps for one second. Every
            // other status does nothing.
            case 3:
                items[onClickIdx].GetComponent<BoxCollider>().enabled = false;
                CPopupManager.Instance.ShowToastMsg(StringPack.STRING_BEGINNER_ATTENDANCE_TOMORROW, 1.0f);
                StartCoroutine(EnableItem());
                break;
        }
    }

    /// <summary>
    /// onClickIdx is read when the wait ends, so a tap on another tile within that second changes
    /// which collider is re-enabled.
    /// </summary>
    IEnumerator EnableItem()
    {
        yield return new WaitForSeconds(1f);
        items[onClickIdx].GetComponent<BoxCollider>().enabled = true;
    }

    void ApiBeginnerAttendanceEventRewardReceived(MGASClient.RESULT result, string text)
    {
        Debug.Log("ApiBeginnerAttendanceEventRewardReceived : " + text);
        switch (result)
        {
            case MGASClient.RESULT.SUCCESS:
                rewardResult = JSON.Parse(text);
                if ("00".Equals(rewardResult["Result"]["PROC_STAT"].Value))
                {
                    items[onClickIdx].transform.Find("todayFrame").gameObject.SetActive(false);
                    items[onClickIdx].transform.Find("completed").gameObject.SetActive(true);
                    items[onClickIdx].transform.FindChild("Background").GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    items[onClickIdx].SetActive(false);
                    items[onClickIdx].SetActive(true);
                    items[onClickIdx].GetComponent<BoxCollider>().enabled = false;
                    Transform completeSeal = items[onClickIdx].transform.Find("completed");
                    // The seal starts at five times its size and shrinks to normal over 0.4 s.
                    // SealCompleted runs when the tween finishes.
                    completeSeal.localScale = new Vector3(5, 5, 1);
                    HotweenAnimation.ScaleTo(completeSeal, Vector3.one, 0f, 0.4f, EaseType.Linear, SealCompleted);
                    // Returning here keeps the claimed tile's collider off.
                    return;
                }
                break;
            case MGASClient.RESULT.GENERAL_FAIL:
                break;
        }

        // Any failure re-enables the tile so the claim can be tried again.
        items[onClickIdx].GetComponent<BoxCollider>().enabled = true;
    }

    private void SealCompleted()
    {
        Debug.Log("SealCompleted");
        FindObjectOfType<CasinoLobby>().sndPlayer.playSound(4);
        // rewardResult holds the claim response stored by
        // ApiBeginnerAttendanceEventRewardReceived.
        int itemKind = rewardResult["List"]["ITEM_KIND"].AsInt;
        long rewardCount = rewardResult["List"]["REWARD_CNT"].AsLong;

        switch (itemKind)
        {
            case 1:
            case 2:
                // Kind 2 counts are divided by 1000 with integer division, so 25000 becomes 25 and
                // 2500 becomes 2. Kind 1 passes unchanged and is flagged true to the reward popup.
                if (itemKind != 1)
                    rewardCount = rewardCount / 1000;
                GameObject rewardPanel = PopupManager.Instance.createRewardPop();
                rewardPanel.GetComponent<N_RewardPop>().setReward(StringPack.STRING_DAILY_EXP_BONUS_GET, rewardCount, (itemKind == 1), rewardResult["List"]["USER_LEVEL_POINT"].AsLong, rewardResult["List"]["LEVEL_UP_YN"].AsBool, rewardResult["List"]["VIP_LEVELUP_YN"].AsBool, null, 0);

                // Frames and enables the next day's tile when one exists; claiming the last tile
                // unlocks nothing.
                if (onClickIdx + 1 < items.Length)
                {
                    items[onClickIdx + 1].transform.Find("todayFrame").gameObject.SetActive(true);
                    items[onClickIdx + 1].GetComponent<BoxCollider>().enabled = true;
                }

                if (LobbyManager.Instance.bGuest)
                {
                    // Only day indexes 0, 2 and 6 (days 1, 3 and 7) mark a guest as rewarded.
                    if (onClickIdx == 0 || onClickIdx == 2 || onClickIdx == 6)
                        this.isRewarded = true;
                }
                break;

            // Kind 3 shows no reward popup and unlocks no next tile. It applies for the response's
            // EVENT_NO instead. Any other kind only plays the sound.
            case 3:
                AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/EventApplicant").SetParam(el =>
                {
                    if (GlobalData.g_iUSN == 0 || String.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", rewardResult["List"]["EVENT_NO"].Value);
                    return true;
                }).SetCallback(ApiEventApplicantEventCallback));
                break;
        }
    }

    void ApiEventApplicantEventCallback(MGASClient.RESULT result, string text)
    {
        Debug.Log(string.Format("ApiEventApplicantEventCallback => {0}", text));
        switch (result)
        {
            case MGASClient.RESULT.SUCCESS:
                var res = JSON.Parse(text);
                if (res == null)
                    return;
                // This handler reads PROC_STAT at the top of the response rather than under
                // Result. Any value other than "00" does nothing.
                switch (res["PROC_STAT"].Value)
                {
                    case "00":
                        FindObjectOfType<N_LobbyManager>().baseUIChanged();
                        this.gameObject.SetActive(false);
                        // Tile index 1 opens blackjack and index 4 the slot game, each tagged with
                        // the response's event number. Every other tile only hides the popup.
                        if (onClickIdx == 1)
                        {
                            N_GData.instance.setAttGameEventCode((int)N_GData.GAME_TYPE_CODE.BLACKJACK, rewardResult["List"]["EVENT_NO"].AsInt);
                            FindObjectOfType<N_LobbyManager>().downLoadOrSetGame((int)N_GData.GAME_TYPE_CODE.BLACKJACK);
                        }
                        else if (onClickIdx == 4)
                        {
                            N_GData.instance.setAttGameEventCode((int)N_GData.GAME_TYPE_CODE.SLOT, rewardResult["List"]["EVENT_NO"].AsInt);
                            FindObjectOfType<N_LobbyManager>().downLoadOrSetGame((int)N_GData.GAME_TYPE_CODE.SLOT);
                        }
                        break;
                }
                break;
            case MGASClient.RESULT.GENERAL_FAIL:
                break;
        }
    }

    public void OnClickHide()
    {
    }

    /// <summary>
    /// CloseCoroutine has taken this popup off the shared stack; the dim overlay is hidden and the UI
    /// cameras restored when it was the last one.
    /// </summary>
    protected override void onClose()
    {        
        this.gameObject.SetActive(false);
        
        if (!isIgnoreDepth)
        {
            if (CPopupManager.Instance.popupStack.Count == 0)
            {
                PopupManager.Instance.goAlpha.SetActive(false);
                tk2dUICameras(true);
            }
        }
        Debug.Log("onClose : " + this.gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);

        // An automatically shown popup hands control back to CasinoLobby. When popupChkPck.bResult
        // is 0 it shows the next ordered popup; otherwise it runs the Facebook share check with
        // isRewarded.
        if (!popupByUser)
        {
            if (casinoLobbyObj == null) casinoLobbyObj = GameObject.Find("CasinoLobby");
            if (casinoLobbyObj.GetComponent<CasinoLobby>().popupChkPck.bResult == 0)
                casinoLobbyObj.SendMessage("showNextOrderPop");
            else
                casinoLobbyObj.SendMessage("checkFacebookShareEvent", isRewarded);
        }
        else if (LobbyManager.Instance.bGuest && isRewarded)
            ButtonManager.Instance.GeustPeristalsis();

        isRewarded = false;

        // Shows the lobby's attendance button again before the popup destroys itself.
        FindObjectOfType<N_LobbyManager>().beginnerAttendanceBt.gameObject.SetActive(true);
        Destroy(this.gameObject);
    }
}
