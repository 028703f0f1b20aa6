/// <summary>
/// Holds fixed sizes, bet-button bits, state bits and timings for the classic slot game: five
/// wheels of eleven marks each, three visible lines, and up to twenty paylines and seats.
/// </summary>
public class FPDefineClassicSL
{
    public const int CS_MAX_SEAT = 20;
    public const int CS_MAX_PAYLINE = 20;
    public const int CS_VIEW_LINE = 3;

    public const int CS_MARK_IN_WHEEL = 11;
    public const int CS_NUM_OF_WHEEL = 5;

    public const int CS_BONUS_3MARK = 2;
    public const int CS_BONUS_4MARK = 3;
    public const int CS_BONUS_5MARK = 5;

    public const int MD_RSL_HI_VERSION = 1;
    public const int MD_RSL_LO_VERSION = 210;

    /// <summary>
    /// Each bet button takes one bit, 0x01 through 0x80, so one mask can enable any combination of
    /// the eight.
    /// </summary>
    public const int CS_BTN_BET1 = 0x00000001;
    public const int CS_BTN_BET2 = 0x00000002;
    public const int CS_BTN_BET3 = 0x00000004;
    public const int CS_BTN_BET4 = 0x00000008;
    public const int CS_BTN_BET5 = 0x00000010;
    public const int CS_BTN_BET6 = 0x00000020;
    public const int CS_BTN_BET7 = 0x00000040;
    public const int CS_BTN_BET8 = 0x00000080;

    public const int CS_STATE_NONE = 0x00000000; // 유저의 비어있는 상태
    public const int CS_STATE_START_TIME = 0x00000001; // 게임 시작 대기시간
    public const int CS_STATE_BET_TIME = 0x00000002;// 참가 베팅 시간
    public const int CS_STATE_SEND_TIME = 0x00000004; // 결과 표시시간
    public const int CS_STATE_END = 0x00000008; // 게임 종료
    /// <summary>
    /// TRANSFER sits at 0x800, far above the four state bits, so it can be set alongside any of
    /// them without clashing.
    /// </summary>
    public const int CS_STATE_TRANSFER = 0x00000800;     // 데이터 전송 중. 

    public const int CS_ANI_TIME = 14; //멈추는 시간 4초 + 회전 10초
    public const int CS_RESULT_TIME = 8;
    public const int CS_BET_TIME = 5;    // 5초

    public enum ME_SLJackpot
    {
        JP_NONE = 0,
        JP_777 = 1,
    }
}
