// Stand-in for 2D Toolkit's tk2dUITextInput: a text field that keeps its text (up to its length limit), shows it or its empty text on its label, and opens the on-screen keyboard when its button is clicked.
using System.Collections;
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	public tk2dUIItem selectionBtn;
	public tk2dTextMesh inputLabel;
	public string emptyDisplayText = "";
	public int maxCharacterLength = 30;

	string text = "";
	TouchScreenKeyboard keyboard;

	public string Text
	{
		get { return text; }
		set
		{
			string t = value ?? "";
			if (t.Length > maxCharacterLength)
			{
				t = t.Substring(0, maxCharacterLength);
			}
			if (text != t)
			{
				text = t;
				ShowText();
			}
		}
	}

	// The keyboard opened for this field, or null while none is open.
	public TouchScreenKeyboard getKeyBoard()
	{
		return keyboard;
	}

	void OnEnable()
	{
		if (selectionBtn != null)
		{
			selectionBtn.OnClick += InputSelected;
		}
		ShowText();
	}

	void OnDisable()
	{
		if (selectionBtn != null)
		{
			selectionBtn.OnClick -= InputSelected;
		}
		keyboard = null;
	}

	void InputSelected()
	{
		keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, false, false);
		StartCoroutine(KeyboardLoop());
	}

	IEnumerator KeyboardLoop()
	{
		while (keyboard != null && !keyboard.done && keyboard.active)
		{
			Text = keyboard.text;
			yield return null;
		}
		if (keyboard != null)
		{
			Text = keyboard.text;
		}
		keyboard = null;
	}

	void ShowText()
	{
		if (inputLabel != null)
		{
			inputLabel.text = text.Length > 0 ? text : emptyDisplayText;
		}
	}
}
