/// <summary>
/// Quest numbers the Kitties machine hands uncast to QuestManager.CheckCompleteQuest. No file shows
/// the server's numbers for them, so they follow the highest quest number the game's files use
/// (575), in order.
/// </summary>
public class QuestWork
{
    public const int e_BIG_WIN_SPIN = 578;
}
