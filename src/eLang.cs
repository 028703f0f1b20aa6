/// <summary>
/// ClientInfo._nLangType as the baccarat table picks its dealer's voice by it; BC5Result plays
/// the same lines by number (1 one voice, 2 and 4 a second, 3 a third).
/// </summary>
public enum eLang
{
    L_KO = 1,
    L_EN = 2,
    L_ZH = 3,
    L_MX = 4,
}
