/// <summary>
/// Kinds of table message (MPBT_MSG.bType); 6 is an emoticon.
/// </summary>
public enum ME_MSG_TYPE
{
    ME_MSG_TYPE_EMOTICON = 6,
}
