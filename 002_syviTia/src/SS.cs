/// <summary>
/// Social states of the Pirate table: the board cleared.
/// </summary>
public class SS
{
    public const int SS_CLEAR = 0;
}
