/*
 * Shows the player's game friends as a scrolling two-column list built from at most fourteen
 * recycled row objects. Each row sits 86 units below the previous one, starting at y 0, and its
 * left friend index is derived from its y: the row at y -172 holds friends 4 and 5. OnEnable loads
 * friends or calls InitPanel to build the first rows, and OnScroll moves pooled rows to follow the
 * view and records renewlength. RefreshList applies that length and, at the end of the loaded
 * friends, asks for more, which OnFacebookFriendsListRefresh adds. isForceScroll and
 * reachedScrollEnd carry state between these steps.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class CPopGift_SendGift : MonoBehaviour {
	LoadingIndicator loadingIndicator;

	List<Transform> itemPool;
	
	/// <summary>
	/// Seven pairs per page; the pool grows to twice that, fourteen rows, before rows start being
	/// recycled.
	/// </summary>
	int countPerPage = 14 / 2;
	
	public tk2dUIScrollableArea scrollArea;
	public Transform contentObj;
	
	float renewlength = 0;
	
	/// <summary>
	/// True while the code itself moves the scroll value, so OnScroll ignores those moves.
	/// </summary>
	bool isForceScroll = false;
	Vector3 itemInitPos = new Vector3(0, 0, -0.1f);
	bool reachedScrollEnd = false;
	
	void OnEnable()
	{
		if (LobbyManager.Instance.bGuest == true) {	
			if (loadingIndicator == null)
			{
				loadingIndicator = LoadingIndicator.Create(contentObj, true, Vector3.zero + (Vector3)Vector3.down * scrollArea.VisibleAreaLength/3);
			}	
			
			loadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
			return;
		}
		
		// A count of -1 means friends are not loaded yet; the indicator is shown blank while
		// loading or building.
		if (LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == -1 || itemPool == null)
		{
			if (loadingIndicator == null)
			{
				loadingIndicator = LoadingIndicator.Create(contentObj, true, Vector3.zero + (Vector3)Vector3.down * scrollArea.VisibleAreaLength/3);
			}
			else
			{
				loadingIndicator.Text = string.Empty;
			}
		}	
		
		if (LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() == -1)
		{		
			LobbyManager.Instance.fbFriendsManager.LoadNextGameFriends(new FBFriendsManager.OnLoadComplete( InitPanel ));	
		}
		else if (itemPool == null)
		{
			InitPanel(true);
		}
	}
	
	void OnDestroy()
	{
		// Each row queues an avatar load on the shared client's texture thread in its Set, and
		// that thread is restarted when this panel is destroyed.
		AndroidManager.Instance.mgasclient.RestartLoadTextureThread();
	}
	
	void InitPanel(bool result)
	{
		if (result == true) {
			
			int itemcount = LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount();
			if( itemcount > 0 ) 
			{
				Destroy(loadingIndicator.gameObject);
				loadingIndicator = null;

				if (itemPool == null) itemPool = new List<Transform>();

				float itemLength = 86;
				int i = 0;
				// Counts friends, not rows: at most 14 friends fill 7 rows here, and OnScroll adds
				// the rest.
				int columCount = Mathf.Min(countPerPage * 2, itemcount);
				scrollArea.ContentLength = 0;
				Transform item = null;
				
				for (; i < columCount; ++i)
				{
					// Even indices start a new row with only its left half shown; the next odd
					// index fills the right half of that row.
					if (i % 2 == 0)
					{
						item = AndroidManager.Instance.bundleManager.Load("lobby/SendGiftItem").transform;
						item.GetComponent<CItemRoot>().left.SendMessage("Set", i);
						item.parent = contentObj;
						if (i > 0)
						{
							item.localPosition = Vector3.down * itemLength + (Vector3)itemPool[itemPool.Count - 1].localPosition;
						}
						else
						{
							item.localPosition = itemInitPos;
						}
						
						itemPool.Add(item);
						item.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
					}
					else
					{
						item.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
						item.GetComponent<CItemRoot>().right.SendMessage("Set", i);
					}
				}
					
				// An odd count ends with i odd and a last row with no right friend, e.g. 5 friends
				// give three rows.
				if (i % 2 == 1)
				{
					item.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
				}

				// For 5 friends, 5 / 2 + 5 % 2 = 3 rows, so the length is 258.
				scrollArea.ContentLength = itemLength * (i / 2 + i % 2);
			
				return;
			}
		}		
		
		// Reached after a failed load or with zero friends; the indicator created in OnEnable
		// carries the message.
		loadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
	}
	
	public void OnScroll()
	{
		if (isForceScroll == true) return;
		
		float itemLength = 86;
		// Positive when the visible area reaches past the last pooled row, so rows must be
		// appended below.
		if (scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y > 0)
		{
			// Whole rows of empty space, clamped to the friend rows not yet shown when both values
			// are positive.
			int count = (int)((scrollArea.VisibleAreaLength + contentObj.localPosition.y + itemPool[itemPool.Count - 1].localPosition.y) / itemLength);
			int lastRow = (int)(itemPool[itemPool.Count - 1].localPosition.y * -1 / itemLength) + 1;
			int totalRow = (int)System.Math.Ceiling((double)LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount() / 2);
			
			Debug.Log ("lastrow : " + lastRow + " totalrow :  " + totalRow + " count : " + count + " t-l = " + (totalRow - lastRow));
			if ((totalRow > lastRow) && (count > 0))
			{
				count = Mathf.Min(count, totalRow - lastRow);
			}
			// Left index of the row that would come next: a last row at -172 gives 258 / 86 * 2 =
			// 6, so with six or fewer friends nothing is added.
			if ((int)((itemPool[itemPool.Count - 1].localPosition.y - itemLength) / itemLength * 2 * -1) >= LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
			{
				reachedScrollEnd = true;
				count = 0;
			}
			
			for (int j = 0; j < count; j++)
			{
				Transform transform;
				// Under fourteen rows a new row is loaded; after that the top row moves to the
				// bottom and is reused.
				if (itemPool.Count < countPerPage * 2)
				{
					transform = AndroidManager.Instance.bundleManager.Load("lobby/SendGiftItem").transform;
					transform.parent = contentObj;
					transform.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemLength, itemPool[itemPool.Count - 1].localPosition.z);
				}
				else
				{
					transform = itemPool[0];
					transform.localPosition = new Vector3(transform.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemLength, transform.localPosition.z);
					itemPool.RemoveAt(0);
				}
				
				itemPool.Add(transform);
				
				int index = (int)(transform.localPosition.y / itemLength * 2 * -1);
				transform.GetComponent<CItemRoot>().left.SendMessage("Set", index);
				
				if (index + 1 < LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
				{
					transform.GetComponent<CItemRoot>().right.SendMessage("Set", index + 1);
					transform.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
				}
				else
				{
					transform.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
				}
				
				if ((int)((itemPool[itemPool.Count - 1].localPosition.y - itemLength) / itemLength * 2 * -1) >= LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
				{
					reachedScrollEnd = true;
					break;
				}
			}
			
			// At the end with more friends still to fetch, one extra row of length is reserved for
			// the loading indicator.
			if (reachedScrollEnd == true && LobbyManager.Instance.fbFriendsManager.IsReachedLastGameFriends == false)
			{
				renewlength = -1 * itemPool[itemPool.Count - 1].localPosition.y + itemLength * 2;
			}
			else
			{
				renewlength = -1 * itemPool[itemPool.Count - 1].localPosition.y + itemLength;
			}
			Debug.Log ("OnScroll -" + reachedScrollEnd + " renewlength = " + renewlength + " ?? " + -1 * itemPool[itemPool.Count - 1].localPosition.y);
		}
		else if (itemPool[0].localPosition.y + contentObj.localPosition.y < 0)
		{
			int count = (int)System.Math.Ceiling((double)((itemPool[0].localPosition.y + contentObj.localPosition.y) * -1 / itemLength));
			Debug.Log ("count 2 = " + count);
			for (; count > 0; count--)
			{
				// Stops once the first row is row 0, since a row above it would have a negative
				// friend index.
				if ((itemPool[0].localPosition.y + itemLength) / itemLength * 2 * -1 < 0) break;
				
				Transform transform = itemPool[itemPool.Count - 1];
				transform.localPosition = new Vector3(transform.localPosition.x, itemPool[0].localPosition.y + itemLength, transform.localPosition.z);
														
				itemPool.RemoveAt(itemPool.Count - 1);
				itemPool.Insert(0, transform);
				
				transform.GetComponent<CItemRoot>().left.SendMessage("Set", (int)(transform.localPosition.y / itemLength * 2 * -1));
				
				transform.GetComponent<CItemRoot>().right.SendMessage("Set", (int)(transform.localPosition.y / itemLength * 2 * -1 + 1));
				// Rows above the pool are always full pairs, because only the final row can lack a
				// right friend.
				transform.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
			}
		}
	}
	
	public void RefreshList()
	{	
		if (renewlength > 0)
		{
			float itemLength = 86;

			float tempvalue = scrollArea.Value;
			Debug.Log ("renewlength : " + renewlength + " " + tempvalue + " " + reachedScrollEnd);
			
			if (reachedScrollEnd == true && LobbyManager.Instance.fbFriendsManager.IsReachedLastGameFriends == false)
			{
				// No new request is started while an indicator exists.
				if (loadingIndicator == null)
				{
					scrollArea.allowScrollWheel = false;
					scrollArea.allowSwipeScrolling = false;
				
					// Scrolling stays locked and OnScroll stays disabled until
					// OnFacebookFriendsListRefresh releases them.
					isForceScroll = true;
					scrollArea.ContentLength = renewlength;
					// Shifts the value by one row's fraction of the new length, e.g. 86 / 860 =
					// 0.1; tempvalue is zeroed so the restore below does not undo it.
					scrollArea.Value = tempvalue + itemLength / scrollArea.ContentLength;
					tempvalue = 0;
					
					// Placed at the top of the reserved extra row.
					loadingIndicator = LoadingIndicator.Create(contentObj, true, new Vector3(0, (scrollArea.ContentLength - itemLength) * -1, 0));
					
					LobbyManager.Instance.fbFriendsManager.LoadNextGameFriends(new FBFriendsManager.OnLoadComplete( OnFacebookFriendsListRefresh ));
				}
			}
			else
			{
				scrollArea.ContentLength = renewlength;	
			}
			
			// The earlier value is put back after the length change, with isForceScroll set so
			// OnScroll returns early meanwhile.
			if(tempvalue > 0)
			{
				isForceScroll = true;
				scrollArea.Value = tempvalue;
				isForceScroll = false;
			}
			
			renewlength = 0;
			reachedScrollEnd = false;
		}
	}
	
	void OnFacebookFriendsListRefresh(bool isSuccessed)
	{
		float itemLength = 86;
		
		if (loadingIndicator != null)
		{
			Destroy(loadingIndicator.gameObject);
			loadingIndicator = null;
		}
		
		if (isSuccessed == true)
		{
			Debug.Log("isSuccessed!!!!!!!");
			// Adds at most one row per load; later OnScroll calls add the rest.
			if ((int)((itemPool[itemPool.Count - 1].localPosition.y - itemLength) / itemLength * 2 * -1) < LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
			{
				Transform transform;
				if (itemPool.Count < countPerPage * 2)
				{
					transform = AndroidManager.Instance.bundleManager.Load("lobby/SendGiftItem").transform;
					transform.parent = contentObj;
					transform.localPosition = new Vector3(itemPool[itemPool.Count - 1].localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemLength, itemPool[itemPool.Count - 1].localPosition.z);
				}
				else
				{
					transform = itemPool[0];
					transform.localPosition = new Vector3(transform.localPosition.x, itemPool[itemPool.Count - 1].localPosition.y - itemLength, transform.localPosition.z);
					itemPool.RemoveAt(0);
				}
				
				itemPool.Add(transform);
		
				int index = (int)(transform.localPosition.y / itemLength * 2 * -1);
				transform.GetComponent<CItemRoot>().left.SendMessage("Set", index);
				
				if (index + 1 < LobbyManager.Instance.fbFriendsManager.GetGameFriendsCount())
				{
					transform.GetComponent<CItemRoot>().right.SendMessage("Set", index + 1);
					transform.GetComponent<CItemRoot>().right.gameObject.SetActive(true);
				}
				else
				{
					transform.GetComponent<CItemRoot>().right.gameObject.SetActive(false);
				}
			}
			else
			{
				Debug.Log("isSuccessed but no more ....");
				// No new row fits, so the reserved indicator row is taken off the length.
				scrollArea.ContentLength -= itemLength;
			}
		}
		else
		{
			Debug.Log("isSuccessed fail..................");
			scrollArea.ContentLength -= itemLength;	
		}
		
		// Releases the lock set in RefreshList whatever the load result.
		scrollArea.allowScrollWheel = true;
		scrollArea.allowSwipeScrolling = true;
		isForceScroll = false;
		reachedScrollEnd = false;
	}
	
	public void DestroyItemPool()
	{
		if (itemPool != null && itemPool.Count > 0)
		{
			// Walks backwards so RemoveAt never shifts entries still to visit; the list itself
			// stays allocated.
			for (int i = itemPool.Count - 1; i >= 0; --i)
			{
				Destroy(itemPool[i].gameObject);
				itemPool.RemoveAt(i);
			}
		}	

	}
}
