/// <summary>
/// Quest actions the EQ machine reports to QuestManager.CheckCompleteQuest as their quest numbers.
/// No file shows the server's numbers for them, so they follow the highest quest number the game's
/// files use (575), in order.
/// </summary>
public enum ENUM_QUEST_ACTION_TYPE
{
    QUEST_PLAY_ADD_CNT = 576,
}
