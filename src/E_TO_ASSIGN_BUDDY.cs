/// <summary>
/// Where a buddy is (MS_BuddyInfo.bPosition), as SetBuddy picks the row's buttons by it: a buddy
/// at AT_BUDDY gets the buddy buttons, any other place the join button. No file shows the server's
/// numbers, so they are numbered in order.
/// </summary>
public enum E_TO_ASSIGN_BUDDY
{
	AT_BUDDY,
}
