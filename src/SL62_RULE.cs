/// <summary>
/// Sizes of the SL62 machine's result packet: the rows of a reel.
/// </summary>
public enum SL62_RULE
{
    MAX_HEIGHT = 3,
}
