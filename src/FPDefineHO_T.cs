/// <summary>
/// Holds the THO high and low version numbers, 1 and 3.
/// </summary>
class FPDefineHO_T
{
    public const int MD_THO_HI_VERSION = 1;
    public const int MD_THO_LO_VERSION = 3;
}
