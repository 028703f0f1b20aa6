/// <summary>
/// Client type id and tournament rebuy/add-on action values.
/// </summary>
class FPDefine_T
{
    public const int MD_CLIENTTYPE_THO = 101;   // 홀덤파라오 

    /// <summary>
    /// The action values are single bits (1, 2, 4, 8), so they can be combined with OR and tested
    /// with AND. A new value needs the next unused bit, 0x10.
    /// </summary>
    public const int MD_RAB_NONE   = 0x0; // 액션을 선택하지 않음..
    public const int MD_RAB_REBUY  = 0x1; // 리바인을  요청함..
    public const int MD_RAB_DREBUY = 0x2; // 더블 리바인 요청함 //Buy_in이 실패했을 경우에도 날림...
    public const int MD_RAB_ADDON  = 0x4; // Add_on을  요청함..
    public const int MD_RAB_CANCEL = 0x8; // 탈락처리...
}
