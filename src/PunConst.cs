/// <summary>
/// What the WOJ top display announces.
/// </summary>
public class PunConst
{
    public enum PUN_TYPE
    {
        JACKPOT_EN_NORMAL = 2,
        BONUSGAME = 3,
    }
}
