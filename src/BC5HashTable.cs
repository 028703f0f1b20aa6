/// <summary>
/// Baccarat bet kinds, as indexes of the per-kind bet totals (in BCTableHelper.ePositionIndex
/// order).
/// </summary>
public class BC5HashTable
{
    public enum eBetType
    {
        BetType_PLAYER = (int)BCTableHelper.ePositionIndex.PLAYER,
        BetType_BANKER = (int)BCTableHelper.ePositionIndex.BANKER,
        BetType_TIE = (int)BCTableHelper.ePositionIndex.TIE,
        BetType_PLAYERPAIR = (int)BCTableHelper.ePositionIndex.PLAYER_PAIR,
        BetType_BANKERPAIR = (int)BCTableHelper.ePositionIndex.BANKER_PAIR,
    }
}
