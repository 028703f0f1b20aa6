/// <summary>
/// Kinds of the Vegas (SL63) spin request: a spin, a re-spin, a free spin, the bonus info and its result.
/// </summary>
public enum Me_SL63_REQUEST
{
    SL63_REQ_SELECT = 0,
    SL63_REQ_RESPIN = 1,
    SL63_REQ_FREESPIN = 2,
    SL63_REQ_BONUS_INFO = 3,
    SL63_REQ_BONUS_RESULT = 4,
}
