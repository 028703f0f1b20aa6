/// <summary>
/// Quest actions the EQ machine reports to QuestManager.CheckCompleteQuest as their quest numbers;
/// no file shows the server's numbers for them, so they are numbered in order.
/// </summary>
public enum ENUM_QUEST_ACTION_TYPE
{
    QUEST_PLAY_ADD_CNT,
}
