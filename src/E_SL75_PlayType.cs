/// <summary>
/// WOJ spin modes of a result: normal, free spin, and the last free spin.
/// </summary>
public enum E_SL75_PlayType
{
    SL75_PlayType_Normal = 0,
    SL75_PlayType_FreeSpin = 1,
    SL75_PlayType_FreeSpin_Complete = 2,
}
