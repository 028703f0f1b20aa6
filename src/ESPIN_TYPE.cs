/// <summary>
/// Spin modes of the Blazing machine, in the order of BlazingSlotManager.eSpin.
/// </summary>
public enum ESPIN_TYPE
{
    NORMAL = (int)BlazingSlotManager.eSpin.Normal,
}
