/// <summary>
/// The Sea Story spin button's faces (index into its spin buttons): ready, spinning, free spins,
/// re-spins.
/// </summary>
public enum eSlotSpinBtnMode
{
    SPIN_PRESS = 0,
    SPIN_HOLD = 1,
    FREESPIN_PLAYING = 5,
    RESPIN_PLAYING = 6,
}
