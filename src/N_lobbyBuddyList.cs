using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lobby's row of Facebook friends who play: one N_BuddyItem per loaded friend, side by side in
/// the scroll area's content. Dragging the row asks for the next page of friends.
/// </summary>
public class N_lobbyBuddyList : MonoBehaviour {

	public tk2dUIScrollableArea scrollArea;
	public Transform contentObj;
	public GameObject buddyItem;
	public float itemWidth = 150f;	// width of one item

	private List<N_BuddyItem> items = new List<N_BuddyItem>();

	/// <summary>
	/// Shows the friends loaded so far, reusing the items already made and hiding the rest.
	/// </summary>
	public void setBuddyList()
	{
		FBFriendsManager friends = LobbyManager.Instance.fbFriendsManager;
		int count = friends != null ? Mathf.Max(friends.GetGameFriendsCount(), 0) : 0;

		for (int i = 0; i < count; i++)
		{
			if (i >= items.Count)
			{
				GameObject item = (GameObject)Instantiate(buddyItem);
				item.transform.parent = contentObj;
				item.transform.localPosition = new Vector3(itemWidth * i, 0f, 0f);
				items.Add(item.GetComponent<N_BuddyItem>());
			}
			items[i].gameObject.SetActive(true);
			items[i].setBuddy(i);
		}

		for (int i = count; i < items.Count; i++)
		{
			items[i].gameObject.SetActive(false);
		}

		scrollArea.ContentLength = itemWidth * count;
	}

	public void RefreshList()
	{
		FBFriendsManager friends = LobbyManager.Instance.fbFriendsManager;
		if (friends == null)
			return;

		if (friends.IsReachedLastGameFriends || friends.isLoading)
		{
			setBuddyList();
			return;
		}

		friends.LoadNextGameFriends(onLoadNext);
	}

	private void onLoadNext(bool isSuccessed)
	{
		if (isSuccessed && this != null)
			setBuddyList();
	}
}
