/// <summary>
/// Symbol effect sounds of the Kitties reels: the win line and the running symbol.
/// </summary>
public enum Effect
{
    Line = 5,
    Run = 6,
}
