/// <summary>
/// The slot a shuffled box moves to, as SpecialDayBoxMoveEffect.Set takes it (1-based).
/// </summary>
public enum SPECIALDAY_BOXMOVEORDER
{
	Left = 1,
	Middle = 2,
	Right = 3,
}
