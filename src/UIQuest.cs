/// <summary>
/// Quest numbers the Wild Africa machine hands uncast to QuestManager.CheckCompleteQuest. No file
/// shows the server's numbers for them, so they follow the highest quest number the game's files
/// use (575), in order.
/// </summary>
public class UIQuest
{
    public class QuestID
    {
        public const int SLOT_RELEASE_SPECIALSYM = 579;
    }
}
