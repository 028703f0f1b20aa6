/// <summary>
/// Quest numbers the lobby's buddy screen hands uncast to QuestManager.CheckCompleteQuest. The gift
/// ones are 4, 5 and 6, as N_BuddyItem sends them after the same gift; no file shows the invite
/// ones, so they follow the highest quest number the game's files use (575), in order.
/// </summary>
public class MissionDetailCode
{
    public const int BUDDY_GIFT = 4;
    public const int BUDDY_GIFT_RECIEVE = 5;
    public const int BUDDY_GIFT_ALL = 6;
    public const int CASINOLOBY_INVITEPOPUP_SEND = 586;
    public const int CASINOLOBY_INVITE_BUDDIES = 587;
    public const int CASINOLOBY_INVITE_ALL = 588;
}
