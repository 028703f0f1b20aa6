/// <summary>
/// Sounds of the JW big game, as indexes into the scene's sound player list.
/// </summary>
public class JWSlotSoundPlayer
{
    public enum SoundType
    {
        INTRO_BIG_GAME = 30,
        BONUS_SELECT = 31,
        BONUS_SELECT_PIN = 32,
    }
}
