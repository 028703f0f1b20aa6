/// <summary>
/// WW reel stop sounds, as indexes into the scene's sound player list.
/// </summary>
public enum WWSoundIndex
{
    R3 = 3,
}
