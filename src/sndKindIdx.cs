/// <summary>
/// Sounds of the JB jack, as indexes into the scene's sound player list.
/// </summary>
public class sndKindIdx
{
    public const int Jump = 10;
}
