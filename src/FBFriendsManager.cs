/*
 * Keeps paged lists of the player's Facebook friends who play the game and of friends who can be
 * invited, plus daily send quotas stored in PlayerPrefs. A load call checks for the user_friends
 * permission, asks for it through a login if it is absent, then fetches one Graph API page of 16
 * and stores that page's after cursor for the next call. Game-friend pages are then sent to the
 * game server, whose reply fills in account number, money and push flag before the caller's
 * callback runs; invitable pages finish at once. Index-based getters read the results back in
 * arrival order, and only one load of each kind can be pending at a time.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;
using System.Text;
using UnityEngine;

/// <summary>
/// Disposable holder of friend data; once FreeManagedObjects has run, the count getters return -1
/// and the index getters return their empty defaults.
/// </summary>
public class FBFriendsManager : CBaseDisposable
{
    /// <summary>
    /// Details of one game-playing friend; only the name comes from the Graph page, and usn, money
    /// and the push flag keep their defaults until the server reply is applied.
    /// </summary>
    public class Friend
    {
        public string name;
        public long money;
        public int usn;
        public bool isReceivingPushAllowed;

        public Friend(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Graph paging cursor for the next game-friends page; empty means the next load starts from
    /// the first page.
    /// </summary>
    private string game_friends_after = string.Empty;
    /// <summary>
    /// Facebook ids in the order first received; the index getters look up an id here, then read
    /// its details from game_friends.
    /// </summary>
    private List<string> game_friends_list;
    private Dictionary<string, Friend> game_friends;
    /// <summary>
    /// Guards the countdown of pending server replies in ApiFacebookFriendsCallback.
    /// </summary>
    private object objlock = new object();


    /// <summary>
    /// Name and picture URL of a friend who can be invited.
    /// </summary>
    public class InvitableFriend
    {
        public string name;
        public string picture;

        public InvitableFriend(string name, string picture)
        {
            this.name = name;
            this.picture = picture;
        }
    }

    /// <summary>
    /// Same cursor role as game_friends_after, for the invitable_friends edge.
    /// </summary>
    private string invitable_friends_after = string.Empty;
    private List<string> invitable_friends_list;
    private Dictionary<string, InvitableFriend> invitable_friends;


    /// <summary>
    /// Receives true when a page was loaded or no pages remain, and false on a Graph, login or
    /// server failure.
    /// </summary>
    public delegate void OnLoadComplete(bool isSuccessed);

    public FBFriendsManager()
    {

        game_friends_list = new List<string>();
        game_friends = new Dictionary<string, Friend>();


        invitable_friends_list = new List<string>();
        invitable_friends = new Dictionary<string, InvitableFriend>();
    }



    /// <summary>
    /// Parses a stamp written by todayHKTime and reports whether at least 24 hours have passed,
    /// taking now as UTC plus 8 hours; the stamp is written with ToString and read with Parse, both
    /// in the current culture's date format.
    /// </summary>
    bool isOver24H(string prev)
    {
        DateTime previous = DateTime.Parse(prev);
        TimeSpan timeSpan = DateTime.Now.ToUniversalTime().AddHours(8) - previous;

        return timeSpan.TotalHours >= 24;
    }

    /// <summary>
    /// Builds the daily stamp from the current UTC time, moved to the 8 o'clock hour of the same
    /// UTC date with minutes and seconds dropped.
    /// </summary>
    string todayHKTime()
    {
        DateTime now = DateTime.Now.ToUniversalTime();
        return now.AddHours((now.Hour * -1) + 8).AddMinutes(now.Minute * -1).AddSeconds(now.Second * -1).AddMilliseconds(now.Millisecond).ToString();
    }
    /// <summary>
    /// Returns how many sends remain for this key and the logged-in USN. While the stamp is under
    /// 24 hours old, the stored remainder is returned, even when it is 0; a missing or expired
    /// stamp resets the quota to 20 and writes a new stamp. Example: the first call ever writes the
    /// stamp and returns 20.
    /// </summary>
    public int getSendCount(string key)
    {
        int count = -1;
        if (PlayerPrefs.HasKey(key + "LastDate" + GlobalData.g_iUSN) && !isOver24H(PlayerPrefs.GetString(key + "LastDate" + GlobalData.g_iUSN)))
        {
            count = PlayerPrefs.GetInt(key + "Remaind" + GlobalData.g_iUSN);
        }

        if (count == -1)
        {
            count = 20;
            PlayerPrefs.SetString(key + "LastDate" + GlobalData.g_iUSN, todayHKTime());
            PlayerPrefs.SetInt(key + "Remaind" + GlobalData.g_iUSN, count);
        }

        return count;
    }

    /// <summary>
    /// Spends one send. getSendCount may first reset an expired quota; a positive count then drops
    /// by one (20 becomes 19), and the local send time to this receiver is stored for
    /// isOverSent24H. At 0 nothing is written.
    /// </summary>
    public void decreaseCount(string key, string receiver)
    {
        int count = getSendCount(key);

        if (count > 0)
        {
            --count;
            PlayerPrefs.SetString(key + " to " + receiver + " from " + GlobalData.g_iUSN, DateTime.Now.ToString());
            PlayerPrefs.SetInt(key + "Remaind" + GlobalData.g_iUSN, count);
        }
    }

    /// <summary>
    /// True when this key was never sent to the receiver, or when the stored local send time is at
    /// least 24 hours old; unlike the quota, this uses local time, not UTC plus 8.
    /// </summary>
    public bool isOverSent24H(string key, string receiver)
    {
        bool isOver = true;

        if (PlayerPrefs.HasKey(key + " to " + receiver + " from " + GlobalData.g_iUSN))
        {
            DateTime date = DateTime.Parse(PlayerPrefs.GetString(key + " to " + receiver + " from " + GlobalData.g_iUSN));
            isOver = (DateTime.Now - date).TotalHours >= 24;
        }

        return isOver;
    }
    #region GAME_FRIENDS
    /// <summary>
    /// -1 means not loaded yet: the list is gone, or it is empty while more pages may exist. 0 is
    /// returned only after the last page arrived with no friends.
    /// </summary>
    public int GetGameFriendsCount()
    {
        if (game_friends_list == null)
            return -1;
        if (game_friends_list.Count == 0 && isReachedLastGameFriends == false)
            return -1;

        return game_friends_list.Count;
    }
    
    /// <summary>
    /// An out-of-range index gives string.Empty; the other game-friend getters fall back to 0 or
    /// null in the same way, and also when the id has no entry in game_friends.
    /// </summary>
    public string GetGameFriendsFBID(int index)
    {
        if (game_friends_list != null && index >= 0 && index < game_friends_list.Count)
            return game_friends_list[index];

        return string.Empty;
    }

    public string GetGameFriendsName(int index)
    {
        if (game_friends_list != null && index >= 0 && index < game_friends_list.Count && game_friends.ContainsKey(game_friends_list[index]))
            return game_friends[game_friends_list[index]].name;

        return string.Empty;
    }

    public long GetGameFriendsMoney(int index)
    {
        if (game_friends_list != null && index >= 0 && index < game_friends_list.Count && game_friends.ContainsKey(game_friends_list[index]))
            return game_friends[game_friends_list[index]].money;

        return 0;
    }

    public int GetGameFriendsUsn(int index)
    {
        if (game_friends_list != null && index >= 0 && index < game_friends_list.Count && game_friends.ContainsKey(game_friends_list[index]))
            return game_friends[game_friends_list[index]].usn;

        return 0;
    }

    public Friend GetGameFriend(int index)
    {
        if (game_friends_list != null && index >= 0 && index < game_friends_list.Count && game_friends.ContainsKey(game_friends_list[index]))
            return game_friends[game_friends_list[index]];

        return null;
    }

    public bool IsReachedLastGameFriends
    {
        get
        {
            return isReachedLastGameFriends;
        }
    }
    #endregion


    #region INVITABLE_FRIENDS

    /// <summary>
    /// Same -1 rule as GetGameFriendsCount, applied to invitable friends.
    /// </summary>
    public int GetInvitableFriendsCount()
    {
        if (invitable_friends_list == null)
            return -1;
        if (invitable_friends_list.Count == 0 && isReachedLastInvitableFriends == false)
            return -1;

        return invitable_friends_list.Count;
    }

    /// <summary>
    /// Unlike the other getters, an out-of-range index gives null here, not string.Empty.
    /// </summary>
    public string GetInvitableFriendsFBID(int index)
    {
        if (invitable_friends_list != null && index >= 0 && index < invitable_friends_list.Count)
            return invitable_friends_list[index];

        return null;
    }
    
    public string GetInvitableFriendsName(int index)
    {
        if (invitable_friends_list != null && index >= 0 && index < invitable_friends_list.Count && invitable_friends.ContainsKey(invitable_friends_list[index]))
            return invitable_friends[invitable_friends_list[index]].name;

        return string.Empty;
    }


    public string GetInvitableFriendsPicture(int index)
    {
        if (invitable_friends_list != null && index >= 0 && index < invitable_friends_list.Count && invitable_friends.ContainsKey(invitable_friends_list[index]))
            return invitable_friends[invitable_friends_list[index]].picture;

        return string.Empty;
    }

    public bool IsReachedLastInvitableFriends
    {
        get
        {
            return isReachedLastInvitableFriends;
        }
    }
    #endregion

    /// <summary>
    /// Clears and nulls each dictionary together with its id list, so the count and index getters
    /// fall back to their defaults.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        if (game_friends != null)
        {
            game_friends.Clear();
            game_friends = null;

            game_friends_list.Clear();
            game_friends_list = null;
        }

        if (invitable_friends != null)
        {
            invitable_friends.Clear();
            invitable_friends = null;

            invitable_friends_list.Clear();
            invitable_friends_list = null;
        }
    }

    #region FETCH_PLAYERINFO

    /// <summary>
    /// Skips ids already present, so repeated or overlapping pages keep one entry, with the first
    /// name received.
    /// </summary>
    private void AddGameFriends(string fbid, string fbname)
    {
        if (!game_friends.ContainsKey(fbid))
        {
            game_friends.Add(fbid, new Friend(fbname));
            game_friends_list.Add(fbid);
        }
    }

    /// <summary>
    /// Set once a Graph reply has no after cursor; later loads then report success without sending
    /// a request.
    /// </summary>
    bool isReachedLastGameFriends = false;
    private OnLoadComplete loadNextGameFriendsCallback = null;
    /// <summary>
    /// Requests the next page of game friends. While a callback is pending, the call returns at
    /// once and its own callback is never invoked. Expects AccessToken.CurrentAccessToken to be
    /// set, because its permissions are read directly.
    /// </summary>
    public void LoadNextGameFriends(OnLoadComplete LoadNextGameFriendsCallback)
    {
        if (loadNextGameFriendsCallback != null)
            return;

        // isLoading is shared with the invitable-friends load, so the completion of either load
        // clears it.
        isLoading = true;
        loadNextGameFriendsCallback = LoadNextGameFriendsCallback;

        if (isReachedLastGameFriends)
        {

            Debug.Log("LoadNextGameFriends :: reached last page ...");

            loadNextGameFriendsCallback(true);
            loadNextGameFriendsCallback = null;
            isLoading = false;

            return;
        }
        // With no cursor, this is the first page, so the permission is checked here; later pages
        // reuse the cursor without checking again.
        if (string.IsNullOrEmpty(game_friends_after))
        {
            bool hasFriendsPermission = false;
            foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
            {
                if ("user_friends".CompareTo(permission) == 0)
                {
                    hasFriendsPermission = true;
                    break;
                }
            }
            if (hasFriendsPermission == true)
            {
                FB.API("me/friends?fields=id,first_name&limit=16", HttpMethod.GET, OnLoadNextGameFriends);
            }
            else
            {
                // Asks for the permission through a read login; the page is requested only if the
                // new token lists user_friends, otherwise the load ends with false.
                FB.LogInWithReadPermissions(new string[] { "user_friends" }, delegate (ILoginResult result)
                {
                    if (result.Cancelled == false && string.IsNullOrEmpty(result.Error))
                    {
                        foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
                        {
                            if ("user_friends".CompareTo(permission) == 0)
                            {
                                FB.API("me/friends?fields=id,first_name&limit=16", HttpMethod.GET, OnLoadNextGameFriends);
                                return;
                            }
                        }
                    }

                    isLoading = false;
                    loadNextGameFriendsCallback(false);
                    loadNextGameFriendsCallback = null;
                });
            }
        }
        else
        {
            Debug.Log("LoadNextGameFriends :: " + game_friends_after);

            FB.API("me/friends?fields=id,first_name&limit=16&after=" + game_friends_after, HttpMethod.GET, OnLoadNextGameFriends);
        }
    }
    /// <summary>
    /// True from the start of either load until one of its completion paths clears it.
    /// </summary>
    public bool isLoading { get; private set; }

    /// <summary>
    /// Handles one Graph page: stores the next cursor or marks the last page, adds the friends,
    /// then sends their ids to the game server. The caller's callback runs here only on a Graph
    /// error, a null parse result or an empty page; otherwise ApiFacebookFriendsCallback finishes
    /// the load.
    /// </summary>
    private void OnLoadNextGameFriends(IGraphResult result)
    {
        bool isSuccessed = false;
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("OnLoadNextGameFriends error :: " + result.Error);
        }
        else
        {
            Debug.Log("OnLoadNextGameFriends :: " + result.RawResult);

            JSONNode friends = JSON.Parse(result.RawResult);
            if (friends == null)
            {
            }
            else
            {
                // A missing after cursor marks the last page and empties the cursor, so the next
                // load returns at once with true.
                if(friends["paging"] != null && friends["paging"]["cursors"] != null && friends["paging"]["cursors"]["after"] != null)
                {
                    game_friends_after = friends["paging"]["cursors"]["after"].Value;
                    isReachedLastGameFriends = false;
                }
                else
                {
                    game_friends_after = string.Empty;
                    isReachedLastGameFriends = true;
                }

                JSONArray data = friends["data"].AsArray;
                if (data != null && data.Count > 0)
                {
                    // Number of server replies to wait for, counted down in
                    // ApiFacebookFriendsCallback. For a page of 16 friends, 16 / 20 + 1 = 1
                    // request; each request lists the ids of the whole page.
                    loadPlayerInfoPages = (data.Count / kSplitPerRequest) + 1;
                    for (int i = 0; i < loadPlayerInfoPages; ++i)
                    {
                        StringBuilder list = new StringBuilder();

                        foreach (JSONNode friend in data)
                        {
                            AddGameFriends(friend["id"].Value, friend["first_name"].Value);

                            list.Append(friend["id"].Value).Append(",");
                        }
                        // Removes the trailing comma, so "a,b," becomes "a,b"; data is non-empty
                        // here, so the builder always holds at least one id.
                        list.Remove(list.Length - 1, 1);

                        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().
                                                SetController("/FacebookFriends").
                                                SetParam(new MGASClient.MGASSetParam(delegate (MGASClient.MGASElement el)
                                                {
                                                    // Adds no body and returns false when there is no
                                                    // logged-in USN or login token.
                                                    if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                                                        return false;

                                                    el.AddBodyParam("usn", GlobalData.g_iUSN)
                                                    .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                                                    .AddBodyParam("facebook_friends", list.ToString());

                                                    return true;
                                                })).
                                                SetRetryCount(2).
                                                SetTimeout(10).
                                                SetCallback(ApiFacebookFriendsCallback));

                        
                    }

                    // Leaves the callback and isLoading for the server reply to settle.
                    return;
                }
            }
            // Also reached for a null parse result or an empty page, and both count as success.
            isSuccessed = true;
        }


        if (loadNextGameFriendsCallback != null)
        {
            loadNextGameFriendsCallback(isSuccessed);
            loadNextGameFriendsCallback = null;
        }

        isLoading = false;
    }

    /// <summary>
    /// Divisor used to split a page into server requests.
    /// </summary>
    const int kSplitPerRequest = 20;
    int loadPlayerInfoPages = 0;
    /// <summary>
    /// Fills in the account number, money and push flag for friends from the server reply. Every
    /// reply counts down the pages; the last one completes the load with its own result.
    /// </summary>
    private void ApiFacebookFriendsCallback(MGASClient.RESULT result, string text)
    {
        Debug.Log("ApiFacebookFriendsCallback : " + text);
        bool isSuccessed = false;

        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode res = SimpleJSON.JSON.Parse(text);
            // Only a PROC_STAT of "00" counts as success; any other reply leaves isSuccessed false
            // but still counts down below.
            if (res["Result"] != null && res["Result"]["PROC_STAT"] != null && "00".Equals(res["Result"]["PROC_STAT"].Value))
            {
                JSONArray list = res["List"].AsArray;
                if (list != null && list.Count > 0)
                {
                    foreach (JSONNode friend in list)
                    {
                        Debug.Log(friend.ToString());

                        // USERID carries three leading characters before the Facebook id; the
                        // remaining id must already be in game_friends, because the dictionary
                        // indexer is used directly.
                        string fbid = friend["USERID"].Value.Substring(3);
                        Friend f = game_friends[fbid];


                        f.usn = friend["USN"].AsInt;
                        f.money = friend["TOTALMONEY"].AsLong;
                        // A missing FRIENDS field or a value of 1 allows pushes; any other value
                        // denies them.
                        if (friend["FRIENDS"] == null || (friend["FRIENDS"] != null && friend["FRIENDS"].AsInt == 1))
                        {
                            f.isReceivingPushAllowed = true;
                        }
                        else
                        {
                            f.isReceivingPushAllowed = false;
                        }
                        
                        
                    }
                }
                isSuccessed = true;
            }
        }

        // Each reply counts down once under the lock; when the count reaches 0 and a callback is
        // pending, that callback receives this reply's result and is cleared, so the next load can
        // start.
        lock (objlock)
        {
            --loadPlayerInfoPages;
            if (loadPlayerInfoPages == 0 && loadNextGameFriendsCallback != null)
            {
                loadNextGameFriendsCallback(isSuccessed);
                loadNextGameFriendsCallback = null;
            }
        }
        
        isLoading = false;
    }
    #endregion
    #region INVITABLE_FRIENDS

    /// <summary>
    /// Like AddGameFriends, keeps the first entry per id, here with its picture URL.
    /// </summary>
    private void AddInvitableFriends(string fbid, string fbname, string picture)
    {
        if (!invitable_friends.ContainsKey(fbid))
        {
            invitable_friends.Add(fbid, new InvitableFriend(fbname, picture));
            invitable_friends_list.Add(fbid);
        }
    }


    bool isReachedLastInvitableFriends = false;
    private OnLoadComplete loadNextInvitableFriendsCallback = null;
    /// <summary>
    /// Same flow as LoadNextGameFriends, against the invitable_friends edge with pictures
    /// requested; the page ends in OnLoadNextInvitableFriends with no game-server step.
    /// </summary>
    public void LoadNextInvitableFriends(OnLoadComplete LoadNextInvitableFriendsCallback)
    {
        if (loadNextInvitableFriendsCallback != null)
            return;

        isLoading = true;

        loadNextInvitableFriendsCallback = LoadNextInvitableFriendsCallback;

        if (isReachedLastInvitableFriends)
        {

            Debug.Log("LoadNextInvitableFriends :: reached last page ...");

            loadNextInvitableFriendsCallback(true);
            loadNextInvitableFriendsCallback = null;
            isLoading = false;

            return;
        }

        if (string.IsNullOrEmpty(invitable_friends_after))
        {
            bool hasFriendsPermission = false;
            foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
            {
                if ("user_friends".CompareTo(permission) == 0)
                {
                    hasFriendsPermission = true;
                    break;
                }
            }
            if (hasFriendsPermission == true)
            {
                FB.API("me/invitable_friends?fields=id,first_name,picture&limit=16", HttpMethod.GET, OnLoadNextInvitableFriends);
            }
            else
            {
                FB.LogInWithReadPermissions(new string[] { "user_friends" }, delegate (ILoginResult result)
                {
                    if (result.Cancelled == false && string.IsNullOrEmpty(result.Error))
                    {
                        foreach (string permission in AccessToken.CurrentAccessToken.Permissions)
                        {
                            if ("user_friends".CompareTo(permission) == 0)
                            {
                                FB.API("me/invitable_friends?fields=id,first_name,picture&limit=16", HttpMethod.GET, OnLoadNextInvitableFriends);
                                return;
                            }
                        }
                    }

                    isLoading = false;
                    loadNextInvitableFriendsCallback(false);
                    loadNextInvitableFriendsCallback = null;
                });
            }
        }
        else
        {
            Debug.Log("LoadNextInvitableFriends :: " + invitable_friends_after);

            FB.API("me/invitable_friends?fields=id,first_name,picture&limit=16&after=" + invitable_friends_after, HttpMethod.GET, OnLoadNextInvitableFriends);
        }
    }

    /// <summary>
    /// Stores the cursor or marks the last page, adds each friend with the URL found at
    /// picture.data.url, and completes the load. Any reply without a Graph error counts as success,
    /// including a null parse result.
    /// </summary>
    private void OnLoadNextInvitableFriends(IGraphResult result)
    {
        bool isSuccessed = false;
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("OnLoadNextInvitableFriends error :: " + result.Error);
        }
        else
        {
            Debug.Log("OnLoadNextInvitableFriends :: " + result.RawResult);

            JSONNode friends = JSON.Parse(result.RawResult);
            if (friends == null)
            {
            }
            else
            {
                if (friends["paging"] != null && friends["paging"]["cursors"] != null && friends["paging"]["cursors"]["after"] != null)
                {
                    invitable_friends_after = friends["paging"]["cursors"]["after"].Value;
                    isReachedLastInvitableFriends = false;
                }
                else
                {
                    invitable_friends_after = string.Empty;
                    isReachedLastInvitableFriends = true;
                }
                JSONArray data = friends["data"].AsArray;
                if (data != null && data.Count > 0)
                {
                    foreach (JSONNode friend in data)
                    {
                        AddInvitableFriends(friend["id"].Value, friend["first_name"].Value, friend["picture"]["data"]["url"].Value);
                    }
                }
            }

            isSuccessed = true;
        }

        if (loadNextInvitableFriendsCallback != null)
        {
            loadNextInvitableFriendsCallback(isSuccessed);
            loadNextInvitableFriendsCallback = null;
        }
        isLoading = false;
    }
    #endregion
}
