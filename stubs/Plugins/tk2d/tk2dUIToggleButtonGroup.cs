// Stand-in for 2D Toolkit's tk2dUIToggleButtonGroup: keeps one of its toggle buttons on, the selected one, and reports each change to its target.
using System;
using UnityEngine;

/// <summary>
/// Awake points each toggle at this group, and a toggle's click comes back through ButtonClicked as
/// an index. Setting SelectedIndex to a new value turns only that toggle on.
/// </summary>
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] tk2dUIToggleControl[] toggleBtns = new tk2dUIToggleControl[0];
	[SerializeField] int selectedIndex;

	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";

	public tk2dUIToggleControl[] ToggleBtns
	{
		get { return toggleBtns; }
	}

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex != value)
			{
				selectedIndex = value;
				SetToggles();
				if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnChangeMethodName))
				{
					sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this, SendMessageOptions.RequireReceiver);
				}
			}
		}
	}

	void Awake()
	{
		foreach (tk2dUIToggleControl toggle in toggleBtns)
		{
			if (toggle != null)
			{
				toggle.group = this;
			}
		}
		SetToggles();
	}

	internal void ButtonClicked(tk2dUIToggleControl toggle)
	{
		int index = Array.IndexOf(toggleBtns, toggle);
		if (index >= 0)
		{
			SelectedIndex = index;
		}
	}

	void SetToggles()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			if (toggleBtns[i] != null)
			{
				toggleBtns[i].IsOn = i == selectedIndex;
			}
		}
	}
}
