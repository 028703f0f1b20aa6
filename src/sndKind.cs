/// <summary>
/// Sounds of the WOJ bonus wheel, as indexes into the scene's sound player list.
/// </summary>
public enum sndKind
{
    IN_WHEEL_STOP_SPIN = 30,
}
