// Stand-in for NGUI's controls (EventDelegate, UIButton, UIImageButton, UIButtonMessage, UIEventTrigger, UIToggle, UIInput, UIProgressBar, UISlider, UIScrollBar, UIPopupList): they keep their state and run their delegates.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	// Calls the target's method of that name, taking no arguments.
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (method != null) method.Invoke(mTarget, null);
	}

	// Runs each delegate of the list in order; delegates added while running wait for the next time.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}

public class UIButton : MonoBehaviour
{
	// The button whose onClick is running; null outside a click.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	[SerializeField] string mNormalSprite;
	[SerializeField] bool mIsEnabled = true;
	bool mHasColor;
	Color mColor;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mIsEnabled) ShowState();
		}
	}

	// A switched-off button shows its disabled sprite and colour and ignores clicks.
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			ShowState();
		}
	}

	void ShowState()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite == null) sprite = GetComponentInChildren<UISprite>();
		if (sprite == null) return;
		if (!mHasColor)
		{
			mColor = sprite.color;
			mHasColor = true;
		}
		string shown = mIsEnabled ? mNormalSprite : disabledSprite;
		if (!string.IsNullOrEmpty(shown)) sprite.spriteName = shown;
		sprite.color = mIsEnabled ? mColor : disabledColor;
	}

	// Sent by the UI camera when the button is clicked.
	void OnClick()
	{
		if (!isEnabled) return;
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}

public class UIImageButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
}

public class UIEventTrigger : MonoBehaviour
{
	// The trigger whose delegates are running; null otherwise.
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();

	// Sent by the UI camera when a touch goes down (true) or up (false) on the object.
	void OnPress(bool pressed)
	{
		if (!pressed || !enabled) return;
		UIEventTrigger previous = current;
		current = this;
		EventDelegate.Execute(onPress);
		current = previous;
	}
}

public class UIToggle : MonoBehaviour
{
	// The toggle whose onChange is running; null otherwise.
	public static UIToggle current;

	static List<UIToggle> mActive = new List<UIToggle>();

	// Toggles sharing a non-zero group are exclusive: one on at a time.
	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void OnEnable() { mActive.Add(this); }

	void OnDisable() { mActive.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mValue = !startsActive;
		Set(startsActive);
	}

	void Set(bool state)
	{
		if (mValue == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in mActive.ToArray())
				if (other != this && other.group == group && other.value) other.value = false;
		}
		mValue = state;
		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}

	// Sent by the UI camera when the toggle is clicked; an 'on' toggle of a group stays on.
	void OnClick()
	{
		if (!enabled) return;
		value = group != 0 && value ? true : !value;
	}
}

public class UIInput : MonoBehaviour
{
	public bool isSelected;

	[SerializeField] string mValue = "";

	// The typed text, shown on the input's label.
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mValue;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	// From 0 to 1.
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}
