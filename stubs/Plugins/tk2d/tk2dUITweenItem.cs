// Stand-in for 2D Toolkit's tk2dUITweenItem: scales its object to onDownScale while its UI item is pressed and back when released.
using UnityEngine;

public class tk2dUITweenItem : tk2dUIBaseItemControl
{
	public Vector3 onDownScale = new Vector3(0.9f, 0.9f, 0.9f);

	Vector3 onUpScale;

	void Awake()
	{
		onUpScale = transform.localScale;
	}

	void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnUp += ButtonUp;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnUp -= ButtonUp;
		}
		transform.localScale = onUpScale;
	}

	void ButtonDown()
	{
		transform.localScale = onDownScale;
	}

	void ButtonUp()
	{
		transform.localScale = onUpScale;
	}
}
