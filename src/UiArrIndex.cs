/// <summary>
/// The panels of the Blazing top UI, as indexes into BlazingTopUI.arrGoUi, in the order of the
/// BLAZING_TOP_TYPE flags that select them.
/// </summary>
public enum UiArrIndex
{
    S_NORM = 0,
    S_WIN_1,
    S_WIN_2,
    S_WIN_3,
    S_CONGRATULATION,
    S_SHOWBLAZINGWIN,
    S_PAY_TABLE,
}
