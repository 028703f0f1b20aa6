/// <summary>
/// The GD spin button's faces (index into its spin buttons): ready, locked while a spin runs, and
/// the free-spin stop.
/// </summary>
public enum eSLButtonType
{
    eBtSpin = 0,
    eBtLock = 1,
    eBtStop = 5,
}
