// Stand-in for 2D Toolkit's tk2dUIUpDownButton: shows its down state object while its UI item is pressed and its up state object otherwise.
using UnityEngine;

public class tk2dUIUpDownButton : tk2dUIBaseItemControl
{
	public GameObject upStateGO;
	public GameObject downStateGO;

	bool isDown;

	protected virtual void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnUp += ButtonUp;
		}
		SetState();
	}

	protected virtual void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnUp -= ButtonUp;
		}
	}

	void ButtonDown()
	{
		isDown = true;
		SetState();
	}

	void ButtonUp()
	{
		isDown = false;
		SetState();
	}

	protected virtual void SetState()
	{
		ChangeGameObjectActiveStateWithNullCheck(upStateGO, !isDown);
		ChangeGameObjectActiveStateWithNullCheck(downStateGO, isDown);
	}
}
