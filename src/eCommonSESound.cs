/// <summary>
/// Sea Story effect sounds, as indexes into the scene's sound player list.
/// </summary>
public enum eCommonSESound
{
    OBJ_TOUCH = 1,
    SPIN_START = 30,
    JACKPOT_MINI,
    JACKPOT_MAJOR,
    JACKPOT_GRAND,
    JACKPOT_MEGA,
}
