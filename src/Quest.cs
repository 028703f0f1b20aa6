/// <summary>
/// Quest numbers the Treasure of Maya machine hands uncast to QuestManager.CheckCompleteQuest. No
/// file shows the server's numbers for them, so they follow the highest quest number the game's
/// files use (575), in order.
/// </summary>
public class Quest
{
    public class eACTION
    {
        public const int TOM_SPIN_GAUGE_3_1STEP_CLEAR = 580;
    }
}
