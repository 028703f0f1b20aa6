/// <summary>
/// Shared sound ids of the table and slot screens: the common button click and the sounds named
/// after their numbers.
/// </summary>
public class SOUND_INDEX
{
    public const int COMMON_BUTTON = 1;
    public const int SND500 = 500;
    public const int SND606 = 606;
}
