/*
 * One cell of the invite list. The popup passes it a friend index through a Set message, and the
 * cell shows that friend's name and picture and enables the send button according to the 24-hour
 * check. SendGift checks the remaining send count and the 24-hour rule, then opens a Facebook app
 * request for that one friend. LogCallback reads the recipient id from the request result and
 * posts it to /BuddyInvite/v2. ApiBuddyInviteCallback then updates the send count, the button, the
 * quests and the parent popup's reward display.
 */
using System;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine;

public class CPopInviteYourFriends_Item : MonoBehaviour
{
	public MeshRenderer texProfile;
    public SysFontText txtNick;
    public tk2dUIUpDownButtonExt btnSend;

    private Shader photoShader = null;

    /// <summary>
    /// fbid is the request recipient; fbkey, the picture value, is the key used for the 24-hour and
    /// send-count bookkeeping.
    /// </summary>
    private string fbid;
    private string fbkey;
    private int index = 0;


    /// <summary>
    /// Private, but reached through SendMessage("Set", index) from CPopInviteYourFriends. Cells are
    /// reused, so each call overwrites the fields and reloads the picture.
    /// </summary>
    private void Set(int index)
    {
        this.index = index;
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        Debug.LogWarning( LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsName(index));

        txtNick.Text = LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsName(index);
        fbkey = LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsPicture(index);
        fbid = LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsFBID(index);

        // The button is enabled only when isOverSent24H returns true for this key.
        if(LobbyManager.Instance.fbFriendsManager.isOverSent24H("InviteFriend", fbkey))
        {
            btnSend.Disabled = false;
        }
        else
        {
            btnSend.Disabled = true;
        }

        // Each finished load gives the renderer a new material built with the shader found above.
        AndroidManager.Instance.mgasclient.LoadTextureEnq(LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsPicture(index)
            , string.Empty, (MGASClient.RESULT result, string aText, Texture2D aTexture) =>
            {
                {
                    try
                    {
                        texProfile.material = new Material(photoShader);
                        texProfile.material.mainTexture = aTexture;

                    }
                    catch (System.Exception e)
                    {

                    }
                }
            });
    }

    public void SendGift()
    {
        // A send count of zero shows the total-limit message and sends nothing.
        if (LobbyManager.Instance.fbFriendsManager.getSendCount("InviteFriend") == 0)
        {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_TOTAL_LIMIT_OVER, null);
            return;
        }

        // Same 24-hour check as in Set; a false result returns without a message.
        if(false == LobbyManager.Instance.fbFriendsManager.isOverSent24H("InviteFriend", fbkey))
        {
            return;
        }

        string[] arr24Ids = new string[1];
        arr24Ids[0] = fbid;
        // The arguments are the message, one recipient, no filters or exclusions, at most 10
        // recipients, empty data and then the title; LogCallback receives the result.
        Facebook.Unity.FB.AppRequest(
            "Come Play This Full House Casino Go~!",
            arr24Ids,
            null,
            null, 10, string.Empty, "Full House Casino",
            LogCallback);
    }


    private void LogCallback(Facebook.Unity.IAppRequestResult response)
    {
        Debug.Log("Facebook App Request Result : " + response.RawResult);

        JSONNode parsedResponse = JSON.Parse(response.RawResult);

        // A cancelled or failed request records nothing.
        if (response.Cancelled || !String.IsNullOrEmpty(response.Error))
        {
            return;
        }

        string buddy_fb_id = null;

        // The recipient id comes from a "to" string, else a "to[0]" key, else the first element of
        // a "to" array. If none is found, buddy_fb_id stays null and the request is still posted.
        if(!String.IsNullOrEmpty(parsedResponse["to"].Value))
        {
            buddy_fb_id = parsedResponse["to"].Value;
            UnityEngine.Debug.Log("CPopInviteYourFriends_Item::LogCallback - buddy_fb_id is " + buddy_fb_id + " (use)[\"to\"].Value ... ");
        }
        else if(!String.IsNullOrEmpty(parsedResponse["to[0]"].Value))
        {
            buddy_fb_id = parsedResponse["to[0]"].Value;
            UnityEngine.Debug.Log("CPopInviteYourFriends_Item::LogCallback - buddy_fb_id is " + buddy_fb_id + " (use)[\"to[0]\"].Value ... ");
        }
        else if (parsedResponse["to"].AsArray != null && parsedResponse["to"].AsArray.Count > 0)
        {
            buddy_fb_id = parsedResponse["to"][0].Value;
            UnityEngine.Debug.Log("CPopInviteYourFriends_Item::LogCallback - buddy_fb_id is " + buddy_fb_id + " (use)[\"to\"][0].Value ... ");
        }
        else
        {
            UnityEngine.Debug.Log("CPopInviteYourFriends_Item::LogCallback - buddy_fb_id is not set ... ");
        }

        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
            .SetController("/BuddyInvite/v2")
            .SetParam(
                new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
                {
                    // Same guard as in the popup: without a user number or login token the builder
                    // returns false.
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    {
                        return false;
                    }

                    el.AddBodyParam("usn", GlobalData.g_iUSN)
                    .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                    .AddBodyParam("buddy_fb_id", buddy_fb_id)
                    ;

                    return true;
                }))
            .SetCallback(ApiBuddyInviteCallback));
    }

    private void ApiBuddyInviteCallback(MGASClient.RESULT result, string text)
    {
        if(result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode jn = JSONNode.Parse(text);

            if (jn != null)
            {
                string PROC_STAT = string.Empty;
                string PROC_MSG = string.Empty;

                JSONNode jnStat = jn["PROC_STAT"];
                if (jnStat != null)
                {
                    PROC_STAT = jnStat.Value;
                }

                JSONNode jnMsg = jn["PROC_MSG"];
                if(jnMsg != null)
                {
                    PROC_MSG = jnMsg.Value;
                }

                Debug.Log("결과 에러코드 => " + PROC_STAT);

                // On "00", the send count for this key is decreased and the button disabled before
                // the reply message is checked, so an already-invited reply also uses up the send.
                if (PROC_STAT.Equals("00"))
                {
                    LobbyManager.Instance.fbFriendsManager.decreaseCount("InviteFriend", fbkey);
                    btnSend.Disabled = true;

                   // INVITE_CNT must be numeric or int.Parse throws.
                   int iInviteCnt = int.Parse(jn["INVITE_CNT"].Value);
                   Debug.Log("초대한 유저수 : " + iInviteCnt);

                   if(PROC_MSG.Equals("ALREADY INVITE USER"))
                   {
                       // 이미 친구에게 보낸 경우
                       CPopupManager.Instance.ShowMessageOk(StringPack.STRING_ALREADY_INVITE, null);
                   }
                   else
                   {
                       // When this message closes, the popup five parents up gets the new total,
                       // so the cell must stay at that depth under CPopInviteYourFriends.
                       CPopupManager.Instance.ShowMessageOk(StringPack.STRING_INVITE, (CPopupBase obj) =>
                   {
                       transform.parent.parent.parent.parent.parent.GetComponent<CPopInviteYourFriends>().SuccessInvite(iInviteCnt);
                   });

                       // Each of the three invite quests advances by one.
                       QuestManager.Instance.CheckCompleteQuest(QuestManager.QUEST_SPECIFIC_TYPE.Q_INVITE_FRIENDS, 1);
                       QuestManager.Instance.CheckCompleteQuest(QuestManager.QUEST_SPECIFIC_TYPE.Q_DIRECT_INVITE_FRIENDS_1, 1);
                       QuestManager.Instance.CheckCompleteQuest(QuestManager.QUEST_SPECIFIC_TYPE.Q_DIRECT_INVITE_FRIENDS_2, 1);
                   }
                }
                else
                {
                    // Any other status shows the failure message; a SUCCESS reply that parses to
                    // null shows nothing.
                    CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL, null);
                }
            }
        }
        else
        {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL, null);
        }
    }
}
