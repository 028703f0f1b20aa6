/// <summary>
/// Quest numbers the Trick or Treat machine hands uncast to QuestManager.CheckCompleteQuest. No file
/// shows the server's numbers for them, so they follow the highest quest number the game's files
/// use (575), in order.
/// </summary>
public class QuestValue
{
    public const int SLOT_TILTWILD_MONSTERKILL = 577;
}
