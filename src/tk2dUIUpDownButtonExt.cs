using UnityEngine;

/// <summary>
/// Up/down button with a disabled look. Disabled only changes what is shown: the UI item still
/// takes presses, so callers check Disabled or turn the collider off themselves.
/// </summary>
public class tk2dUIUpDownButtonExt : tk2dUIUpDownButton {
	public GameObject disabledStateGO;
	bool disabled = false;

	public bool Disabled
	{
		get {
			return disabled;
		}
		set {
			if(disabled != value) {
				disabled = value;
				SetState();
			}
		}
	}

	protected override void SetState()
	{
		if(disabled) {
			// Without a disabled object the up state stays shown.
			ChangeGameObjectActiveStateWithNullCheck(upStateGO, disabledStateGO == null);
			ChangeGameObjectActiveStateWithNullCheck(downStateGO, false);
			ChangeGameObjectActiveStateWithNullCheck(disabledStateGO, true);
		}
		else {
			ChangeGameObjectActiveStateWithNullCheck(disabledStateGO, false);
			base.SetState();
		}
	}
}
