// Stand-in for 2D Toolkit's tk2dUIManager: the one UI manager; knows the pressed item, raises OnAnyPress on each press and OnInputUpdate each frame.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	public event Action OnAnyPress;
	public event Action OnInputUpdate;

	public tk2dUIItem PressedUIItem { get; private set; }

	public static tk2dUIManager Instance
	{
		get
		{
			if (Instance__NoCreate == null)
			{
				instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			}
			return instance;
		}
	}

	public static tk2dUIManager Instance__NoCreate
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<tk2dUIManager>();
			}
			return instance;
		}
	}

	void Update()
	{
		if (OnInputUpdate != null)
		{
			OnInputUpdate();
		}
	}

	// Called by an item as it is pressed and released.
	internal void ItemPressed(tk2dUIItem item)
	{
		PressedUIItem = item;
		if (OnAnyPress != null)
		{
			OnAnyPress();
		}
	}

	internal void ItemReleased(tk2dUIItem item)
	{
		if (PressedUIItem == item)
		{
			PressedUIItem = null;
		}
	}
}
