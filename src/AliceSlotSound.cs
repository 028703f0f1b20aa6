/// <summary>
/// Reel sounds of the Alice machine, as indexes into the scene's sound player list.
/// </summary>
public enum AliceSlotSound
{
    ETower_SPIN_STOP = 3,
    ETower_THRILL,
    ETower_THRILL2,
    ETOWER_EMPHASIS_SET_3,
    ETOWER_EMPHASIS_SET_4,
}
