/// <summary>
/// Sounds of the Candy Break board, as indexes into the scene's sound player list.
/// </summary>
public class SND_IDX
{
    public const int SL_MOVE = 30;
    public const int SL_COMBO_1 = 31;
    public const int SL_SPECIAL = 32;
    public const int SL_BONUS_MATCH = 33;
}
