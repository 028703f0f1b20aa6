/// <summary>
/// Symbol ids of the Galaxy machine (GalaxySymbol.symbolSprNames): the three ships, the gate and the wilds, then the ids past the pictures.
/// </summary>
public class GalaxySpaceKind
{
    public const int FIRST = 6;
    public const int SECOND = 7;
    public const int THIRD = 8;
    public const int GATE = 9;
    public const int WILD = 10;
    public const int WILD_2 = 11;
    public const int HotshotWild = 12;
    public const int SCATTER = 13;
}
