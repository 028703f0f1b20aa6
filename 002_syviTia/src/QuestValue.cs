/// <summary>
/// Quest numbers the Trick or Treat machine hands uncast to QuestManager.CheckCompleteQuest; no file
/// shows the server's numbers for them, so they are numbered in order.
/// </summary>
public class QuestValue
{
    public const int SLOT_TILTWILD_MONSTERKILL = 0;
}
