/// <summary>
/// The special-day popups' sounds, by their index in the popup's N_SoundPlayer (SpecialDayCash
/// plays the same steps by number).
/// </summary>
public enum SPECIALDAY_SND
{
	BoxMoving = 1,
	AfterAlign = 2,
	ShuffleMoving = 3,
	Selected = 4,
	NotSelected = 5,
}
