/// <summary>
/// Values the bingo table names: the block collider's layer (Unity's Default, as the baccarat
/// table sets it), the jackpot guide's type that shows the message inside the game (bg2 of
/// PopupJackpotGuide), and the big win share types (ME_SHARET's BIGWIN_1..4).
/// </summary>
public class GameDefine
{
    public const int LAYER_DEFAULT = 0;

    public const int GTYPE_INNER_BINGO = 2;

    public const int STYPE_WIN2000 = (int)ME_SHARET.BIGWIN_1;
    public const int STYPE_WIN5000 = (int)ME_SHARET.BIGWIN_2;
    public const int STYPE_WIN10000 = (int)ME_SHARET.BIGWIN_3;
    public const int STYPE_WIN20000 = (int)ME_SHARET.BIGWIN_4;
}
