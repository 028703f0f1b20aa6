/*
 * Shows the player's invitable Facebook friends two per row in a scrollable area, along with
 * reward seals for the invite total. onShow asks the server for the invite total, which
 * ApiBuddyInviteCallback passes to SuccessInvite. It then loads the first friends page through
 * fbFriendsManager and builds rows in InitPanel. OnScroll adds, recycles or moves rows as the view
 * moves, and stores a new content length in renewlength. RefreshList applies that length and, when
 * more friends remain, requests the next page; OnFacebookFriendsListRefresh finishes that load.
 * CloseAnimation destroys every row so the next onShow rebuilds the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Holoville.HOTween;

public class CPopInviteYourFriends : CPopupBase
{
    /// <summary>
    /// Shown inside the content while a friends page loads and also reused to display the
    /// no-friends message; it is destroyed and set to null once rows are built.
    /// </summary>
    LoadingIndicator loadingIndicator;
    [SerializeField]
    private Transform[] seal;
    public tk2dTextMesh txtCount;
    /// <summary>
    /// Row transforms ordered from top to bottom, each holding two friend cells; null means the
    /// rows must be rebuilt on the next onShow.
    /// </summary>
    List<Transform> itemPool = null;
    public tk2dUIScrollableArea scrollArea;
    public Transform contentObj;
    /// <summary>
    /// Position of the first row; every later row sits 86 units lower.
    /// </summary>
    private Vector3 itemInitPos = new Vector3(0, 0, -0.1f);

    /// <summary>
    /// The first build fills countPerPage*2 friends (six rows), and scrolling lets the pool grow to
    /// countPerPage*2 rows before it starts recycling.
    /// </summary>
    private int countPerPage = 6;
    /// <summary>
    /// Content length worked out by OnScroll and applied by RefreshList; zero means nothing is
    /// pending.
    /// </summary>
    private float renewlength = 0;
	/// <summary>
	/// Set while the code itself moves the scroll value or waits on a page load, so OnScroll
	/// returns at once.
	/// </summary>
	private bool isForceScroll = false;
    /// <summary>
    /// Set by OnScroll when a next row would start past the last loaded friend; cleared by
    /// RefreshList and OnFacebookFriendsListRefresh.
    /// </summary>
    private bool reachedScrollEnd = false;
    protected override void onShow() {
        // The indicator is needed when the friend list is not loaded yet (count -1) or when
        // CloseAnimation tore the rows down.
        if (LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount() == -1 || itemPool == null)
        {
            if (loadingIndicator == null)
            {
				// Placed a third of the visible height below the content origin.
				loadingIndicator = LoadingIndicator.Create(contentObj, true, Vector3.zero + (Vector3.down * scrollArea.VisibleAreaLength / 3));
            }
            else
            {
                // Clearing the text removes a no-friends message left from an earlier showing.
                loadingIndicator.Text = string.Empty;
            }
        }
        if(ClientInfo.Instance._nLangType == 7)
        {
            // 포붤 경우 UI 위치정보 보정
            Transform trsParent = base.transform.Find("window/friendsRewards");
            // Moves the Count label under each of friends10, friends20, friends30 and friends40 to
            // a fixed x, keeping y and z.
            for (int i = 1; i <= 4; i++)
            {
                Transform trs = trsParent.Find("friends" + 10 * i + "/Count");
                trs.localPosition = new Vector3(12.81f, trs.localPosition.y, trs.localPosition.z);
            }
        }
        {
            // Asks the server for the current invite total; ApiBuddyInviteCallback turns the reply
            // into seals and the count label.
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/BuddyInvite/v2")
                .SetParam(
                    new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
                    {
                        // Without a user number or login token the parameter builder returns false
                        // and adds no body.
                        if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        {
                            return false;
                        }

                        el.AddBodyParam("usn", GlobalData.g_iUSN)
                        .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                        .AddBodyParam("buddy_fb_id", GlobalData.g_fbid)
                        ;

                        return true;
                    }))
                .SetCallback(ApiBuddyInviteCallback));
        }

        // If the first page is not loaded, InitPanel runs as the load callback. If the friends are
        // loaded but an earlier close destroyed the rows, the panel is rebuilt at once.
        if (LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount() == -1)
        {
            LobbyManager.Instance.fbFriendsManager.LoadNextInvitableFriends(InitPanel);
        }
		else if (itemPool == null) {
			InitPanel (true);
		}

        base.onShow();
    }
	
    void OnDestroy()
    {
        AndroidManager.Instance.mgasclient.RestartLoadTextureThread();
    }

    private void ApiBuddyInviteCallback(MGASClient.RESULT result, string text)
    {
        // Only a SUCCESS result updates the rewards; any other result leaves the seals and count
        // as they were.
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode jn = JSONNode.Parse(text);

            if (jn != null)
            {
                string PROC_STAT = string.Empty;

                JSONNode jnStat = jn["PROC_STAT"];
                if (jnStat != null)
                {
                    PROC_STAT = jnStat.Value;
                }

                Debug.Log("결과 에러코드 => " + PROC_STAT);

                // "00" is the success status, and INVITE_CNT must then be numeric or int.Parse
                // throws. Any other status, or a reply that parses to null, shows zero.
                if (PROC_STAT.Equals("00"))
                {
                    int iInviteCnt = int.Parse(jn["INVITE_CNT"].Value);
                    SuccessInvite(iInviteCnt);
                }
                else
                {
                    SuccessInvite(0);
                }
            }
            else
            {
                SuccessInvite(0);
            }
        }
    }

	// 성공시 초대 토탈수로 실패시 0으로 파라미터 넣어주세요.
    public void SuccessInvite(int iCount)
    {
        Debug.Log("SuccessInvite called " + iCount);

        // A negative count is treated as its absolute value.
        iCount = System.Math.Abs(iCount);

        // Turns on one seal per full ten, up to four: 27 turns on seals 0 and 1, and 45 turns on
        // all four. Seals already on stay on.
        for (int i = 10; i <= iCount && i <= 40; i = i + 10)
        {
            seal[i/10 - 1].gameObject.SetActive(true);
        }
        
        txtCount.text = string.Format("{0}^C4D1D02FF/40", iCount);
    }

    private void InitPanel(bool result)
    {
        Debug.LogWarning(" LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount() == " + LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount());
        for (int i = 0; i < LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount(); i++) {
            Debug.LogWarning(" - :: " + LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsName(i));
        }

        // A failed load or an empty list keeps the indicator and shows the no-friends text in it.
        if (result)
        {
            int count = LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount();

            if (count > 0)
            {
                Destroy(loadingIndicator.gameObject);
                loadingIndicator = null;

                if (itemPool == null)
                {
                    itemPool = new List<Transform>();
                }

                float length = 86f;
                int rowcount = 0;
                // At most twelve friends are placed at first; with 5 friends, end is 5.
                int end = Math.Min(countPerPage * 2, count);
                scrollArea.ContentLength = 0f;

                Transform t = null;
                int i;
                for (i = 0; i < end; i++)
                {
                    // An even index starts a new row from the bundle, with that friend in the left
                    // cell and the right cell hidden. The next odd index fills the right cell of
                    // the same row.
                    if (i % 2 == 0)
                    {
                        t = AndroidManager.Instance.bundleManager.Load("manager/InviteYourFriendsItem").transform;
                        t.GetComponent<CItemRoot>().left.SendMessage("Set", i);

                        t.parent = contentObj;
                        if (i > 0)
                        {
                            // Each new row goes 86 units below the previous row.
                            t.localPosition = Vector3.down * length + itemPool[itemPool.Count - 1].localPosition;
                        }
                        else
                        {
                            t.localPosition = itemInitPos;
                        }
                        itemPool.Add(t);
                        t.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
                    }
                    else
                    {
                        t.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
                        t.GetComponent<CItemRoot>().right.SendMessage("Set", i);
                    }

                }

                // After the loop i equals end, so an odd end means the last row has only a left
                // friend.
                if (i % 2 == 1)
                {
                    t.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
                }


                // Rows are i/2 rounded up: 5 friends give 3 rows and a content length of 258.
                scrollArea.ContentLength = length * (i / 2 + i % 2);
            }
            else
            {
                loadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
            }
        }
        else
        {
            loadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
        }
    }



    /// <summary>
    /// Keeps rows covering the visible window. When empty space opens below the last row, rows are
    /// added or recycled downward; when space opens above the first row, the bottom row is moved to
    /// the top. A row's cell indices come from its y: left = -y/86*2, so a row at y -172 shows
    /// friends 4 and 5.
    /// </summary>
    public void OnScroll()
    {
		if (isForceScroll)
			return;
		
		float length = 86f;
        // The sum is the gap between the bottom of the visible area and the last row; a positive
        // value means empty space is showing.
        if (scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y > 0f)
        {
            // Whole rows that fit the gap: visible 516, content y 100 and last row y -430 give
            // 186/86 = 2.
            int count = (int)((scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y) / length);

            // One-based number of the last row: y -430 gives row 6. totalrow is the row count
            // needed for all loaded friends.
            int lastrow = (int)(itemPool[itemPool.Count - 1].localPosition.y * -1 / length) + 1;
            int totalrow = (int)Math.Ceiling(LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount() / 2f);
            Debug.Log("lastrow : " + lastrow +
                " totalrow :  " + totalrow +
                " count : " + count +
                " t-l = " + (totalrow - lastrow));

            
            // Limits new rows to those that still have friends to show.
            if (totalrow > lastrow &&  count > 0)
            {
                count = Math.Min(count, totalrow - lastrow);
            }
          
            // The expression is the left index a next row would get: y -430 gives 12, so with 12
            // loaded friends nothing is added and the end is flagged.
            if ((int)(((itemPool[itemPool.Count - 1].localPosition.y - length) / length * 2f) * -1f) >= LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount())
            {
                reachedScrollEnd = true;
                count = 0;
            }

            int row = 0;
            for (int i = 0; i < count; i++)
            {
                Transform t;
                // Below twelve rows the pool grows with a fresh row; after that, the top row is
                // moved to the bottom.
                if (itemPool.Count < countPerPage * 2)
                {
                    t = AndroidManager.Instance.bundleManager.Load("manager/InviteYourFriendsItem").transform;
                    t.parent = contentObj;
                    t.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - length, itemPool[itemPool.Count - 1].localPosition.z);
                }
                else
                {

                    t = itemPool[0];
                    t.localPosition = new Vector3(t.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - length, t.localPosition.z);
                    itemPool.RemoveAt(0);
                }
                itemPool.Add(t);

                row = (int)((t.localPosition.y / length * 2) * -1);
                t.GetComponent<CItemRoot>().left.SendMessage("Set", row);
                // A row whose left cell holds the last friend hides its right cell.
                if (row + 1 < LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount())
                {
                    t.GetComponent<CItemRoot>().right.SendMessage("Set", row + 1);
                    t.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
                }
                else
                {
                    t.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
                }

                // Checked again after each added row so the loop stops at the last friend.
                if ((int)(((itemPool[itemPool.Count - 1].localPosition.y - length) / length * 2f) * -1f) >= LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount())
                {
                    reachedScrollEnd = true;
                    break;
                }
            }

            // When more friends remain to fetch, the content gets one extra row of room for the
            // loading indicator: a last row at y -430 gives 602, otherwise 516.
            if (reachedScrollEnd && !LobbyManager.Instance.fbFriendsManager.IsReachedLastInvitableFriends)
            {
                renewlength = ((-1f) * itemPool[itemPool.Count - 1].localPosition.y) + (length * 2);
            }
            else
            {
                renewlength = ((-1f) * itemPool[itemPool.Count - 1].localPosition.y) + length;
            }
            Debug.Log("OnScroll -" + reachedScrollEnd + " renewlength = " + renewlength + " ?? " + ((-1f) * itemPool[itemPool.Count - 1].localPosition.y));
        }
        else if (itemPool[0].localPosition.y + contentObj.localPosition.y < 0f)
        {
            // count is how many rows fit the space above the first row, rounded up; each pass
            // moves the bottom row to 86 units above the top row.
            int count = (int)Math.Ceiling((itemPool[0].localPosition.y + contentObj.localPosition.y) * -1f / length);
            Debug.Log("count 2 = " + count);
            for (int i = 0; i < count; i++)
            {
                // Stops once the top row is at y 0 or higher, because the next row would get a
                // negative index: a top row at 0 gives -2, one at -172 gives 2.
                if ((((itemPool[0].localPosition.y + length) / length) * 2) * -1 < 0)
                    break;

                Transform t = itemPool[itemPool.Count - 1];
                t.localPosition = new Vector3(t.localPosition.x, itemPool[0].localPosition.y + length, t.localPosition.z);
                itemPool.RemoveAt(itemPool.Count - 1);
                itemPool.Insert(0, t);

                // The moved row takes its indices from its new y, and both cells are shown.
                t.GetComponent<CItemRoot>().left.SendMessage("Set", (int)((t.localPosition.y / length * 2) * -1));
                t.GetComponent<CItemRoot>().right.SendMessage("Set", (int)((t.localPosition.y / length * 2) * -1) + 1);
                t.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Applies the renewlength left by OnScroll. When more friends remain, it also extends the
    /// content by the loading slot, shows the indicator there and requests the next page.
    /// </summary>
    public void RefreshList()
    {
        if (renewlength > 0)
        {
            float length = 86f;
            // Saves the scroll value so it can be put back after ContentLength changes.
            float temp = scrollArea.Value;

            Debug.Log("renewlength : " + renewlength + " " + temp + " " + reachedScrollEnd);

            if (reachedScrollEnd && !LobbyManager.Instance.fbFriendsManager.IsReachedLastInvitableFriends)
            {
                // An existing indicator means a load is already running, so no second request is
                // made.
                if (loadingIndicator == null)
                {
                    // Input stays off and isForceScroll stays set until
                    // OnFacebookFriendsListRefresh; temp is zeroed so the restore below is
                    // skipped.
                    scrollArea.allowScrollWheel = false;
                    scrollArea.allowSwipeScrolling = false;
					isForceScroll = true;
                    scrollArea.ContentLength = renewlength;
                    scrollArea.Value = temp + (length / scrollArea.ContentLength);
                    temp = 0;
                    // The indicator sits in the extra bottom slot, 86 units above the content end.
                    loadingIndicator = LoadingIndicator.Create(contentObj, true, new Vector3(0, (scrollArea.ContentLength - length) * -1, 0));
                    LobbyManager.Instance.fbFriendsManager.LoadNextInvitableFriends(OnFacebookFriendsListRefresh);
                }
            }
            else
            {
                scrollArea.ContentLength = renewlength;
            }

            // The restore is wrapped in isForceScroll so OnScroll returns at once if it runs
            // during the assignment.
            if (temp > 0)
            {
				isForceScroll = true;
                scrollArea.Value = temp;
				isForceScroll = false;
            }

            renewlength = 0;
            reachedScrollEnd = false;
        }
    }

    /// <summary>
    /// Ends a page load started by RefreshList. It removes the indicator, adds the next row if the
    /// new page has a friend for it, and gives scroll input back.
    /// </summary>
    private void OnFacebookFriendsListRefresh(bool isSuccessed)
    {
        float length = 86f;
        if (loadingIndicator != null)
        {
            Destroy(loadingIndicator.gameObject);
            loadingIndicator = null;
        }

        // Closing the popup during the load empties the pool; then only the scroll state is reset.
        if (itemPool == null || itemPool.Count == 0)
        {
            scrollArea.allowScrollWheel = true;
            scrollArea.allowSwipeScrolling = true;
            isForceScroll = false;
            reachedScrollEnd = false;
            return;
        }

        if (isSuccessed)
        {
            Debug.Log("isSuccessed!!!!!!!");
            // Same next-row index test as in OnScroll: a row is added only when its left friend
            // exists.
            if ((int)(((itemPool[itemPool.Count - 1].localPosition.y - length) / length * 2f) * -1f) < LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount())
            {
                Transform t;
                if (itemPool.Count < countPerPage * 2)
                {
                    t = AndroidManager.Instance.bundleManager.Load("manager/InviteYourFriendsItem").transform;
                    t.parent = contentObj;
                    t.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - length, itemPool[itemPool.Count - 1].localPosition.z);
                }
                else
                {

                    t = itemPool[0];
                    t.localPosition = new Vector3(t.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - length, t.localPosition.z);
                    itemPool.RemoveAt(0);
                }
                itemPool.Add(t);
                int row = (int)((t.localPosition.y / length * 2) * -1);
                t.GetComponent<CItemRoot>().left.SendMessage("Set", row);
                if (row + 1 < LobbyManager.Instance.fbFriendsManager.GetInvitableFriendsCount())
                {
                    t.GetComponent<CItemRoot>().right.SendMessage("Set", row + 1);
                    t.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
                }
                else
                {
                    t.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.Log("isSuccessed but no more ....");
                // With no new friend, the slot kept for the indicator is removed from the content
                // length.
                scrollArea.ContentLength -= length;
            }
        }
        else
        {
            Debug.Log("isSuccessed fail..................");
            scrollArea.ContentLength -= length;
        }

        scrollArea.allowScrollWheel = true;
        scrollArea.allowSwipeScrolling = true;
        isForceScroll = false;
        reachedScrollEnd = false;
    }

    // pop up 닫기 애니매이션
    protected override IEnumerator CloseAnimation() {
        // Destroying the rows and setting the pool to null makes the next onShow rebuild the list
        // through InitPanel.
        if(itemPool != null && itemPool.Count > 0)
        {
            for(int i = itemPool.Count - 1; i >= 0; i--)
            {
                Destroy(itemPool[i].gameObject);
                itemPool.RemoveAt(i);
            }
        }
        itemPool = null;



        if (windowObj != null)
        {
            // Shrinks the window to a tenth of its size over 0.1 seconds and waits for it to
            // finish.
            HotweenAnimation.ScaleTo(windowObj.transform, Vector3.one * 0.1f, 0f, 0.1f, EaseType.Linear, null);
            yield return new WaitForSeconds(0.1f);
        }
    }

}
