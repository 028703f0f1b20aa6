/// <summary>
/// Sizes of the WOJ pay table: the rows the pay table packet holds.
/// </summary>
public enum ME_SL75_SYMBOL_INFO
{
    SL75_PAYTABLE_COUNT = 11,
}
