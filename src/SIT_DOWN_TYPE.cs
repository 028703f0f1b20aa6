/// <summary>
/// Kinds of sit-down request: sitting down to play (1).
/// </summary>
public enum SIT_DOWN_TYPE
{
    DOWN_GAMEPLAY = 1,
}
