/// <summary>
/// The Panda spin button's faces (index into its spin buttons): ready, off while spinning, free
/// spins.
/// </summary>
public enum eSpinOnOff
{
    SPIN_GENERAL_ON = 0,
    SPINNING_DISABLE = 1,
    SPIN_FREESPIN_ON = 5,
}
