/// <summary>
/// Mark bits of the Blazing machine's result cells, as BlazingTopUI tests them.
/// </summary>
public enum aSYMBOL
{
    Blazing = (int)ME_SL88_MARK.BLAZING,
}
