/// <summary>
/// How CPopupManager.ShowMessageOk shows a message (its last argument, the font size; 0 keeps the
/// popup's own). The FSB bonus game shows the same "Game not checked yet" message with the default.
/// </summary>
public class E_POPUP_SHOW_MODE
{
    public const int CHINESE_MESSAGE = 0;
}
