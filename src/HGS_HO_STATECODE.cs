/// <summary>
/// Hold'em seat state bits (FPDefine.MD_ST_*): sat out, not playing.
/// </summary>
public enum HGS_HO_STATECODE : uint
{
    HGS_HO_STATE_NOT_PLAY = FPDefine.MD_ST_SITOUT,
}
