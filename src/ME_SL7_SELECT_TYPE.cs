/// <summary>
/// Kinds of WOJ spin (the action sent with it): normal or free.
/// </summary>
public enum ME_SL7_SELECT_TYPE
{
    ME_SL_SELECT_NORMAL = 0,
    ME_SL_SELECT_FREESPIN = 1,
}
