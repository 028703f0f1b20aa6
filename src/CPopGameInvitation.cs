/*
 * Shows a scrollable list of game friends, two per row, so the player can send each one an
 * invitation. onShow either builds the first rows at once or asks the friends manager for a page,
 * with InitPanel as the callback. As the view moves, OnScroll recycles a pool of row objects and
 * stores a pending content length in renewlength, which RefreshList then applies. When the bottom
 * is reached and the manager still has friends to load, RefreshList locks scrolling, shows a
 * loading row and fetches the next page; OnFacebookFriendsListRefresh then appends a row and
 * unlocks. Rows sit at y = -86 × row, so a row's left friend index is -2y/86.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Holoville.HOTween;

/// <summary>
/// CPopGameInvitation : element = ( friend picture + nick )
/// </summary>
public class CPopGameInvitation : CPopupBase
{
	public SysFontText[] txtFonts;
	
	private LoadingIndicator loadingIndicator;
	
	private Vector3 itemInitPos = new Vector3(0f, 0f, -0.1f);
	/// <summary>
	/// Sets two limits: the first load places countPerPage × 2 friends (7 rows), and OnScroll
	/// recycles rows once the pool holds 14 rows.
	/// </summary>
	private int countPerPage = 7; // 한 페이지 당 Item 개수
	/// <summary>
	/// Row transforms, ordered top to bottom. The list stays null until InitPanel first runs, and
	/// onShow uses that to decide whether to build the panel.
	/// </summary>
	private List<Transform> itemPool;
	public tk2dUIScrollableArea scrollArea;
	public Transform contentObj;

	/// <summary>
	/// Content length computed by OnScroll and applied later by RefreshList; 0 means nothing is
	/// pending.
	/// </summary>
	private float renewlength = 0f;
	/// <summary>
	/// True while the code moves the scroll area itself or waits for a page load; OnScroll returns
	/// at once while it is set.
	/// </summary>
	private bool isForceScroll = false;
	/// <summary>
	/// Set when the row after the last pooled row would start at or past the friend count.
	/// RefreshList or the page callback clears it after use.
	/// </summary>
	private bool reachedScrollEnd = false;

	protected override void onShow()
	{	
		for(int i =0;  i < txtFonts.Length ; i++)
		{
			txtFonts[i].Text = StringPack.STRING_GAMEINVITE_TITLE[i] ;
		}
		
		// A count of -1 means no friends are loaded yet. An existing indicator is reused with its
		// text cleared; a new one is placed a third of the visible length below the content
		// origin.
		if(LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == -1 || itemPool == null) 
		{
			if(loadingIndicator == null)
				loadingIndicator = LoadingIndicator.Create(contentObj, true, Vector3.zero + Vector3.down * scrollArea.VisibleAreaLength / 3f);
			else 
				loadingIndicator.Text = string.Empty;
		}
		
		// InitPanel runs either as the load callback or directly when friends are known but no
		// rows exist; when both are present nothing is rebuilt.
		if(LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == -1) 
		{	
			LobbyManager.Instance.fbFriendsManager.LoadNextGameFriends(InitPanel);
		}
		else if(itemPool == null)
		{
			InitPanel(true);
		}
		base.onShow();
	}

	/// <summary>
	/// result is the load outcome. On failure or zero friends the loading indicator shows the
	/// no-friend text, so the indicator must already exist here.
	/// </summary>
	private void InitPanel(bool result)
	{
		if(result)
		{
			int count = LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount();
			if(count > 0)
			{
				Destroy(loadingIndicator.gameObject);
				loadingIndicator = null;				
				
				if(itemPool == null ) itemPool = new List<Transform>();
				float itemHeight = 86f; // 한 아이템의 길이

				// 초기로딩옵션
				int startIndex = 0;
				// Up to 14 friends are placed at first. For example, 5 friends give i = 0..4: rows
				// for 0/1 and 2/3, and 4 alone.
				int endIndex = Mathf.Min(countPerPage * 2 , count);
				scrollArea.ContentLength = 0;
				
				// 초기로딩 : countPerPage * 2
				Transform item = null;
				int i = 0;
				for(i = startIndex; i < endIndex; i++)
				{
					// An even index starts a new row 86 below the previous one, fills its left
					// slot and hides its right slot; the following odd index reveals and fills
					// that row's right slot.
					if(i % 2 == 0)
					{
						item = AndroidManager.Instance.bundleManager.Load("manager/GameInvitationItem").transform;
						item.GetComponent<CItemRoot>().left.SendMessage("Set", i);
						item.parent = contentObj;
						
						if(i > 0)
							item.localPosition = Vector3.down * itemHeight + itemPool[itemPool.Count - 1].localPosition;
						else
							item.localPosition = itemInitPos;		
						
						itemPool.Add(item);		
						
						item.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
					}	
					else
					{	
						item.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
						item.GetComponent<CItemRoot>().right.SendMessage("Set", i);
					}	
				}
					
				// After the loop, i is the number of friends placed, and the length set below
				// counts rows as i/2 + i%2: 5 friends give 2 + 1 = 3 rows, or 258 units.
				if(i % 2 == 1) item.Find("right").gameObject.SetActive(false);
				
				// 초기로딩 : 스크롤길이재설정
				scrollArea.ContentLength = itemHeight * ((i/2) + i%2);
				
				return;
			}
		}
		loadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
	}

	/// <summary>
	/// The first branch adds or recycles rows below the tail when the visible bottom passes the
	/// last row. The second moves tail rows above the head when the view scrolls back past the
	/// first row.
	/// </summary>
	public void OnScroll()
	{		
		if(isForceScroll) return;
		float itemHeight = 86f; // 한 아이템의 길이
		
		// A positive sum means the visible area extends below the last row by that many units.
		if(scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y > 0)
		{
			int count = (int)((scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y)/ itemHeight);
			// Gives the tail's 1-based row number: y = -258 gives 4.
			int lastrow = (int)((itemPool[itemPool.Count - 1].localPosition.y * -1) / itemHeight ) + 1;
			int totalrow = (int)System.Math.Ceiling(LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount()  / 2.0);
			Debug.Log("lastrow : " + lastrow + " totalrow :  " + totalrow + " count : " + count +" t-l = "+(totalrow - lastrow));
			
			// When rows remain, the gap count is capped at the remaining rows. When none remain,
			// count stays as computed and the end test below zeroes it.
			if(totalrow > lastrow && count > 0)
			{
				count = System.Math.Min(count, (totalrow - lastrow));
			}
			// Computes the friend index of the row that would follow the tail. A tail at y = -258
			// gives (-344/86)·2·-1 = 8, so with 8 friends the end is reached and nothing is added.
			if((int)((itemPool[itemPool.Count - 1].localPosition.y - itemHeight) / itemHeight * (2) * (-1))
				>= LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == true)
			{
				//Loading 회수
				reachedScrollEnd = true;
				count = 0;
			}
			for(int i = 0; i < count; i++)
			{
				Transform item;
				// Below 14 rows a new row is loaded under the tail. After that the head row is
				// moved under the tail, so the pool never grows past 14.
				if(itemPool.Count < countPerPage * 2)
				{
					 item = AndroidManager.Instance.bundleManager.Load("manager/GameInvitationItem").transform;
					 item.parent = contentObj;
					 item.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemHeight , itemPool[itemPool.Count - 1].localPosition.z);
				}
				else 
				{
					item = itemPool[0];
					item.localPosition = new Vector3(item.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemHeight, item.localPosition.z);
					itemPool.RemoveAt(0);
				}
				itemPool.Add(item);
				// Left friend index from the row's new position; the right slot takes index + 1
				// only if that friend exists.
				var index = (int)((item.localPosition.y/ itemHeight) * (2) * (-1));
				
				item.GetComponent<CItemRoot>().left.SendMessage("Set", index);
				
				if (index + 1 < LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
				{	
					item.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
					item.GetComponent<CItemRoot>().right.SendMessage("Set", index + 1);
				}
				else 				
					item.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
				
				// The same end test runs after each added row, so the loop stops on the row
				// holding the last friends.
				if((int)((itemPool[itemPool.Count - 1].localPosition.y - itemHeight) / itemHeight * (2) * (-1))
					>= LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == true)
				{
					//Loading 회수
					reachedScrollEnd = true;
					break; //for문 떠남
				}					
			}//for end
			
			// renewlength is the tail's depth plus one row. It gets one more row when the list has
			// ended but the manager has further friends, leaving room for the loading indicator
			// RefreshList places there.
			if(reachedScrollEnd && !LobbyManager.Instance.fbFriendsManager.IsReachedLastGameFriends)
				renewlength = -1 * itemPool[itemPool.Count - 1].localPosition.y + itemHeight * 2;
			else	
				renewlength = -1 * itemPool[itemPool.Count - 1].localPosition.y + itemHeight;

			Debug.Log("OnScroll -"+reachedScrollEnd+ " renewlength = " + renewlength + " ?? " + (-1 * itemPool[itemPool.Count - 1].localPosition.y));
		}
		//Pool head -> tail
		else if(itemPool[0].localPosition.y + contentObj.localPosition.y < 0)
		{
			// Counts the rows missing above the head, rounded up: a head top lying 100 below the
			// visible top gives 2.
			int count = (int)System.Math.Ceiling((itemPool[0].localPosition.y + contentObj.localPosition.y) * (-1) / itemHeight);
			Debug.Log("count 2 = "+count);
			for(; count > 0; count--) 
			{
				// Stops once the head is row 0: y = 0 yields -2, and no row may sit above it.
				if((itemPool[0].localPosition.y + itemHeight) / itemHeight * (2) * (-1) < 0) 
					break;
				
				Transform item = itemPool[itemPool.Count - 1];
				item.localPosition = new Vector3(item.localPosition.x, itemPool[0].localPosition.y + itemHeight, item.localPosition.z);
				itemPool.RemoveAt(itemPool.Count - 1);
				itemPool.Insert(0 , item);	
				item.GetComponent<CItemRoot>().left.SendMessage("Set", (int)((item.localPosition.y/ itemHeight) * (2)) * (-1));
				// A row above the head is never the list's last row, so both slots are filled.
				item.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
				item.GetComponent<CItemRoot>().right.SendMessage("Set", (int)((item.localPosition.y/ itemHeight) * (2) * (-1) + 1));
			}
		}
	}//OnScroll End

	public void RefreshList()
	{
		// Does nothing unless OnScroll has stored a length.
		if(renewlength > 0)
		{
			float itemHeight = 86f; // 한 아이템의 길이
			float tempValue  = scrollArea.Value;
			Debug.Log("renewlength : " + renewlength + " "+tempValue + " " +reachedScrollEnd);
			
			// At the end with more friends to load, the content gains the extra row and input is
			// locked. isForceScroll stays set until OnFacebookFriendsListRefresh clears it, and
			// tempValue is zeroed so the restore below is skipped.
			if(reachedScrollEnd && !LobbyManager.Instance.fbFriendsManager.IsReachedLastGameFriends)  //Loading view
			{
				if(loadingIndicator == null)
				{
					
					scrollArea.allowScrollWheel = false;
					scrollArea.allowSwipeScrolling = false;
					isForceScroll = true;
					scrollArea.ContentLength = renewlength;
					// Nudges the scroll value by one row's share of the new length.
					scrollArea.Value = tempValue + (itemHeight/scrollArea.ContentLength);
					tempValue= 0;
					// The indicator sits in the extra row: a length of 430 puts it at y = -344.
					loadingIndicator = LoadingIndicator.Create(contentObj, true, new Vector3(0 , (scrollArea.ContentLength - itemHeight ) * -1 ,0));
					LobbyManager.Instance.fbFriendsManager.LoadNextGameFriends(OnFacebookFriendsListRefresh);
				}
			}
			else
				scrollArea.ContentLength = renewlength;
			
			// The saved value is reapplied with isForceScroll set, so OnScroll ignores the change.
			if(tempValue > 0)
			{
				isForceScroll = true;
				scrollArea.Value = tempValue;
				isForceScroll = false;	
			}
			renewlength = 0;
			reachedScrollEnd = false;
		}
	 }
	
	void OnDestroy()
	{
		AndroidManager.Instance.mgasclient.RestartLoadTextureThread();
	}
	
	/// <summary>
	/// Runs once the page requested by RefreshList arrives; the loading indicator is removed in
	/// every case.
	/// </summary>
	private void OnFacebookFriendsListRefresh(bool isSuccessed)
	{		
		float itemHeight = 86f; // 한 아이템의 길이
		if(loadingIndicator != null)
		{
			Destroy(loadingIndicator.gameObject);
			loadingIndicator = null;
		}
		
		if(isSuccessed == true)
		{	
			Debug.Log("isSuccessed!!!!!!!");
			// Appends at most one row, and only when the row after the tail has a friend; later
			// rows come from further OnScroll calls.
			if((int)((itemPool[itemPool.Count - 1].localPosition.y - itemHeight) / itemHeight * (2) * (-1))
				< LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == true)
			{
				Transform item;
				if(itemPool.Count < countPerPage * 2)
				{
					 item = AndroidManager.Instance.bundleManager.Load("manager/GameInvitationItem").transform;
					 item.parent = contentObj;
					 item.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemHeight , itemPool[itemPool.Count - 1].localPosition.z);
				}
				else 
				{
					item = itemPool[0];
					item.localPosition = new Vector3(item.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemHeight, item.localPosition.z);
					itemPool.RemoveAt(0);
				}
				itemPool.Add(item);
				var index = (int)((item.localPosition.y/ itemHeight) * (2) * (-1));				
				item.GetComponent<CItemRoot>().left.SendMessage("Set", index);				
				if (index + 1 < LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
				{	
					item.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
					item.GetComponent<CItemRoot>().right.SendMessage("Set", index + 1);
				}
				else 				
					item.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
			}
			else 
			{
				Debug.Log("isSuccessed but no more ....");
				// With nothing new, the extra row RefreshList added is taken back out of the
				// content length; a failed load does the same below.
				scrollArea.ContentLength -= itemHeight;
			}
		}
		else
		{	
			Debug.Log("isSuccessed fail..................");
			scrollArea.ContentLength -= itemHeight;
		}
		// Undoes the input lock and the flags set in RefreshList.
		scrollArea.allowScrollWheel = true;
		scrollArea.allowSwipeScrolling = true;
		isForceScroll = false;
		reachedScrollEnd = false;
	}//OnFacebookFriendsListRefresh End
	
	protected override IEnumerator CloseAnimation ()
	{
		if(itemPool != null && itemPool.Count > 0)
		{		
			// Rows are destroyed from the end, so RemoveAt never shifts the indices still to
			// visit.
			for(int i = itemPool.Count - 1; i >=0 ; i--)
			{
				Destroy(itemPool[i].gameObject);
				itemPool.RemoveAt(i);
			}
		}
		
		if(windowObj != null)
		{
			// Shrinks the window to a tenth of its size over 0.1 seconds, then waits out that
			// time.
			HotweenAnimation.ScaleTo(windowObj.transform, Vector3.one * 0.1f, 0f, 0.1f, EaseType.Linear, null);
			yield return new WaitForSeconds(0.1f);
		}
	}
}//Class End
