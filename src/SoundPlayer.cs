/// <summary>
/// Reel sounds of the JB machine, as indexes into the scene's sound player list.
/// </summary>
public class SoundPlayer
{
    public enum ESndId
    {
        Stop1 = 3,
        Tension1 = 4,
    }
}
