// Stand-in for 2D Toolkit's tk2dUIItem: a pressable UI item; on press and release it raises OnDown, OnUp and OnClick and sends their messages to its target.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
	public string SendMessageOnClickMethodName = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	bool isPressed;
	tk2dUITouch touch;

	public bool IsPressed
	{
		get { return isPressed; }
	}

	public tk2dUITouch Touch
	{
		get { return touch; }
	}

	// A press at the given screen position; a disabled or inactive item takes none. Pressed again
	// while held, the touch moves there.
	public void Press(tk2dUITouch pressTouch)
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		touch = pressTouch;
		if (isPressed)
		{
			return;
		}
		isPressed = true;
		tk2dUIManager.Instance.ItemPressed(this);
		if (OnDown != null)
		{
			OnDown();
		}
		Send(SendMessageOnDownMethodName);
	}

	// Ends the press; released over the item, it is a click.
	public void Release(bool overItem)
	{
		if (!isPressed)
		{
			return;
		}
		isPressed = false;
		tk2dUIManager.Instance.ItemReleased(this);
		if (OnUp != null)
		{
			OnUp();
		}
		Send(SendMessageOnReleaseMethodName);
		if (overItem)
		{
			if (OnClick != null)
			{
				OnClick();
			}
			Send(SendMessageOnClickMethodName);
		}
	}

	void OnDisable()
	{
		Release(false);
	}

	void Send(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}
