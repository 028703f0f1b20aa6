/// <summary>
/// Baccarat table requests of the table packet family (BD.BC_PROTOCOL).
/// </summary>
public enum BCD
{
    BCS_SITDOWN_REQ = 49,
}
