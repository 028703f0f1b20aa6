/// <summary>
/// The three gift boxes of the special-day popups, by their index in arrGoBox.
/// </summary>
public enum SPECIALDAY_BOX
{
	Left = 0,
	Middle = 1,
	Right = 2,
}
