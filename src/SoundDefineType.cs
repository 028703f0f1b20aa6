/// <summary>
/// Sound ids of the shared sound manager (AudioManager) used by the sic bo table: the social
/// result board's sound (68, as the other tables play it) and the button click.
/// </summary>
public class SoundDefineType
{
    public enum FNameType
    {
        SFX_UI_BTN = 1,
        SFX_N_SOCIAL_RESULT = 68,
    }
}
