/// <summary>
/// Music ids: the lobby's and the table's (AudioManager), and the Kitties machine's (its sound
/// player list).
/// </summary>
public class eBGM
{
    public const int LOBBY = 0;
    public const int N_BGM2 = 2;
    public const int KITTIES_NORMAL = 0;
    public const int KITTIES_FREESPIN = 1;
}
