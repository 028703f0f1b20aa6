// Stand-in for 2D Toolkit's tk2dUIToggleControl: an on/off control flipped by clicks on its UI item; shows its on or off state object.
using UnityEngine;

public class tk2dUIToggleControl : tk2dUIBaseItemControl
{
	public GameObject onStateGO;
	public GameObject offStateGO;

	[SerializeField] bool isOn;

	// Set by the toggle button group holding this control: a click then selects it in the group.
	internal tk2dUIToggleButtonGroup group;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn != value)
			{
				isOn = value;
				SetState();
			}
		}
	}

	void OnEnable()
	{
		SetState();
		if (uiItem != null)
		{
			uiItem.OnClick += ButtonClick;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick -= ButtonClick;
		}
	}

	void ButtonClick()
	{
		if (group != null)
		{
			group.ButtonClicked(this);
		}
		else
		{
			IsOn = !IsOn;
		}
	}

	void SetState()
	{
		ChangeGameObjectActiveStateWithNullCheck(onStateGO, isOn);
		ChangeGameObjectActiveStateWithNullCheck(offStateGO, !isOn);
	}
}
