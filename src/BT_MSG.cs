/// <summary>
/// Kinds of table message (MPBT_MSG.bType); 6 is an emoticon.
/// </summary>
public enum BT_MSG
{
    USER_EMOTICON = 6,
}
