/// <summary>
/// Reel and symbol sounds of the GOF and Alice machines, as indexes into the scene's sound player
/// list.
/// </summary>
public enum eSlotSound
{
    ETower_SPIN_STOP = (int)AliceSlotSound.ETower_SPIN_STOP,
    ETower_THRILL = (int)AliceSlotSound.ETower_THRILL,
    ETower_THRILL2 = (int)AliceSlotSound.ETower_THRILL2,
    ETOWER_EMPHASIS_SET_3 = (int)AliceSlotSound.ETOWER_EMPHASIS_SET_3,
    ETOWER_EMPHASIS_SET_4 = (int)AliceSlotSound.ETOWER_EMPHASIS_SET_4,
    Alarm = 10,
    DrunkHit,
    bonus_Vocal,
    bonus_Vocal2,
    Start_win_c,
    Win_d,
    win_1,
    win_1_end,
    Anim_01,
    Anim_02f,
}
