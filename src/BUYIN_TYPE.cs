/// <summary>
/// Automatic buy-in on sitting down: none (0) or the table's maximum.
/// </summary>
public enum BUYIN_TYPE
{
    MAX_BUYIN = 1,
}
