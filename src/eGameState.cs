/// <summary>
/// States of the baccarat table (dwTableState), one bit each: start, betting, dealing, cards open.
/// </summary>
public enum eGameState : uint
{
    STATE_NONE = 0,
    STATE_START = 1,
    STATE_BET = 2,
    STATE_CARD_DEALING = 4,
    STATE_CARD_OPEN = 8,
}
