namespace Defines
{
	/// <summary>
	/// Daily quest numbers (QuestManager.CheckCompleteQuest) of a sent gift: N_BuddyItem and
	/// CasinoBuddy count the same gift as quests 4, 5, 6 and the ten multiquests from 400.
	/// </summary>
	public enum QUEST_TYPE
	{
		QUEST_SEND_GIFT = 4,
		QUEST_SEND_GIFT_RANDOM = 5,
		QUEST_SEND_GIFT_RANDOM2 = 6,
		QUEST_MULTIQUEST_MINIGAME1 = 400,
	}
}
