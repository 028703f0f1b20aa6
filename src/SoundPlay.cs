/// <summary>
/// Sounds of the Vegas bonus game, as indexes into the scene's sound player list.
/// </summary>
public class SoundPlay
{
    public class SoundType
    {
        public const int SFX_COMMON_CLICK = 1;
        public const int SFX_BONUS_SOUND1 = 30;
    }
}
