/// <summary>
/// Kinds of WW reel stop sound: the normal one.
/// </summary>
public enum WWSoundType
{
    NORMAL = 0,
}
