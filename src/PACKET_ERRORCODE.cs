/// <summary>
/// Error codes the tables hand to their own OnSysError; SitButton sends 8 when a sit request comes
/// while the player is signing out.
/// </summary>
public enum PACKET_ERRORCODE
{
    SYS_ERR_SIGNOUT_DONTDOTHIS = 8,
}
