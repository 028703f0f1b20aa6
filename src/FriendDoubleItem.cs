using UnityEngine;

/// <summary>
/// One row of a two-column friend list; a null second item hides the right cell.
/// </summary>
public class FriendDoubleItem : cUIScrollListBase
{
	public GameObject[] friendItems;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Sets the items.
	/// </summary>
	/// <param name='item1'>
	/// Item1.
	/// </param>
	/// <param name='item2'>
	/// Item2.
	/// </param>
	public void setItems(BuddyRank item1, BuddyRank item2 = null)
	{
		// SendMessage needs a receiver method of this name on the item, or Unity logs an error.
		friendItems[0].SendMessage("SetInvite", item1);
		if (item2 == null)
		{
			// Hidden cells are never re-shown here, so a reused row that gets two items keeps its
			// right cell hidden.
			friendItems[1].SetActive(false);
		}
		else
		{
			friendItems[1].SendMessage("SetInvite", item2);
		}
	}

	public void setBuddyInfos(MS_BuddyInfo item1, MS_BuddyInfo item2 = null)
	{
		friendItems[0].SendMessage("SetGift", item1);
		if (item2 == null)
		{
			friendItems[1].SetActive(false);
		}
		else
		{
			friendItems[1].SendMessage("SetGift", item2);
		}
	}

	public void setGCMBuddyInfos(MS_BuddyInfo item1, MS_BuddyInfo item2 = null)
	{
		friendItems[0].SendMessage("SetItemGCMUserFriend", item1);
		if (item2 == null)
		{
			friendItems[1].SetActive(false);
		}
		else
		{
			friendItems[1].SendMessage("SetItemGCMUserFriend", item2);
		}
	}
}
