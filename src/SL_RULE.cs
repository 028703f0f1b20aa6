/// <summary>
/// Sizes shared by the slot machines' packets: the four bet chips of a table.
/// </summary>
public enum SL_RULE
{
    CHIP_MAX = 4,
}
