/// <summary>
/// Spin kinds of the GD machine: the action sent with a spin (ME_SL74_ACTION_TYPE), the
/// extra-game result types, and the spin mode that ends the free spins.
/// </summary>
public enum SpinType
{
    NORMAL = (int)ME_SL74_ACTION_TYPE.NORMAL,
    FREE = (int)ME_SL74_ACTION_TYPE.FREE_SPIN,
    BONUS = (int)ME_SL74_ACTION_TYPE.BONUS,
    FREE_ALL = 2,
}
