/*
 * Defines play direction and enable/disable conditions, with reverse at -1, forward at 1 and the
 * neutral choice at 0.
 */
namespace AnimationOrTween
{
	public enum Direction {
		Reverse=-1,
		Toggle=0,
		Forward=1,
	}

	public enum DisableCondition {
		DisableAfterReverse=-1,
		DoNotDisable=0,
		DisableAfterForward=1,
	}

	public enum EnableCondition {
		DoNothing=0,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
