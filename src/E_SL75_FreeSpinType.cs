/// <summary>
/// Kinds of the WOJ extra-game result: the bonus or the free spins.
/// </summary>
public enum E_SL75_FreeSpinType
{
    SL75_FreeSpinType_FreeSpin = 1,
    SL75_FreeSpinType_Bonus = 2,
}
