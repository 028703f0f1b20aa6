/// <summary>
/// Quest numbers the Pang machine hands uncast to QuestManager.CheckCompleteQuest. No file shows the
/// server's numbers for them, so they follow the highest quest number the game's files use (575),
/// in order.
/// </summary>
public class WEEK_QUEST_TYPE
{
    public const int VIP_SLOT_MORE_THEN_LEVEL = 581;
}
