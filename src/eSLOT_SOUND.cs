/// <summary>
/// Slot sound numbers that SocialPayment plays by name: the social point result popup opens with 68,
/// as every game's showSocialResult plays it.
/// </summary>
public enum eSLOT_SOUND
{
	eSLOT_SOUND_DOUBLE_UP_PURPLE = 68,
}
