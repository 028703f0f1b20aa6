/// <summary>
/// AudioManager sound numbers of the QH table's players; User.cs plays the same sounds by number
/// at the same points (check 5, fold 3, bet timer tick 13, winner 14).
/// </summary>
public class eSound
{
    public const int eSOUND_FOLD = 3;
    public const int eSOUND_CHECK = 5;
    public const int eSOUND_BETTIMMERTICK = 13;
    public const int eSOUND_GAIN = 14;
}
