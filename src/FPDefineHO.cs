/// <summary>
/// Holds the array sizes used by the HO card and result records.
/// </summary>
public class FPDefineHO
{
    public const int HO_MAX_POT = 9;
    public const int HO_MAX_PCARD = 2;
    public const int HO_MAX_BCARD = 5;
    public const int HO_RESULT_CARD = 5;
}
