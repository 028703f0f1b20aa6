/// <summary>
/// Sounds of the FSB bonus pick, as indexes into the scene's sound player list.
/// </summary>
public class FSBSoundPlayer
{
    public class EFSBGM
    {
        public const int BONUS_RANDOM_SELECT = 3;
    }

    public class EFSBSound
    {
        public const int REEL_FREE_AUTO_BTN_IDLE = 30;
        public const int REEL_FREE_AUTO_BTN_HIDE = 31;
        public const int REEL_FREE_AUTO_BTN_SELECT = 32;
        public const int REEL_FREE_AUTO_BTN_CLICK = 33;
        public const int REEL_FREE_AUTO_BTN_RANDOM_SELECT = 34;
        public const int REEL_FREE_AUTO_AOC_FREESPIN_RETRY_UI = 35;
    }
}
