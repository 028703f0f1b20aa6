/// <summary>
/// Shared table sounds, as indexes into the scene's sound player list.
/// </summary>
public class SndPlayer
{
    public class GLOBAL_SND
    {
        public const int WIN_BET = 42;
    }
}
