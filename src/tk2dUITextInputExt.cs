/*
 * Implements a one-line text field drawn by a SysFontText label. Clicking selectionBtn, or calling
 * SetFocus, selects the field. Keystrokes then arrive through tk2dUIManager's OnInputUpdate, and
 * off the editor a touch keyboard opens and is mirrored by a coroutine. A press on any other UI
 * item, or the keyboard closing, deselects the field. Every change passes through the Text setter,
 * which truncates and redraws through FormatTextForDisplay, and a placeholder label shows while
 * the field is empty and idle.
 */
using UnityEngine;
using System.Collections;
 
[ExecuteInEditMode ]
[AddComponentMenu("2D Toolkit/UI/tk2dUITextInputExt" )]

public class tk2dUITextInputExt : MonoBehaviour
{
	
	
	
	public tk2dUILayout LayoutItem
	{
		get
		{
			return layoutItem;
		}
		set
		{
			// Moves the OnReshape subscription from the old layout to the new one, so only one
			// layout resizes the field.
			if (layoutItem != value)
			{
				if (layoutItem != null) {
					layoutItem.OnReshape -= LayoutReshaped;
				}
				layoutItem = value;
				if (layoutItem != null) {
					layoutItem.OnReshape += LayoutReshaped;
				}
			}
		}
	}
	
	public GameObject SendMessageTarget
	{
		get { return (selectionBtn!=null)?selectionBtn.sendMessageTarget:null; }
		set { if (selectionBtn!=null && selectionBtn.sendMessageTarget!=value) selectionBtn.sendMessageTarget = value; }
	}
	
	public bool IsFocus 
	{
		get { return isSelected; }
	}
	
	public float fieldLength = 1;
	public int maxCharacterLength = 30;
	public string passwordChar = "*";
	
	
	public virtual string Text
	{
		get { return text; }
		set
		{
			// Only a changed value is processed. Longer strings are cut to their first
			// maxCharacterLength characters, so 35 characters become 30.
			if (text != value)
			{
				text = value;
				if (text.Length > maxCharacterLength)
				{
					text = text.Substring(0, maxCharacterLength);
				}
				FormatTextForDisplay(text);
				if (isSelected) {
					SetCursorPosition();
				}
			}
		}
	}
	
	public tk2dUIItem selectionBtn;
	public SysFontText inputLabel;
	public SysFontText emptyDisplayLabel;
	public GameObject unSelectedStateGO;
	public GameObject selectedStateGO;
	public GameObject cursor;
	public string emptyDisplayText;
	public bool isPasswordField;
	public string SendMessageOnTextChangeMethodName = string.Empty;
	public string SendMessageOnDeselectMethodName = string.Empty;
	[HideInInspector][SerializeField]
	private tk2dUILayout layoutItem;
	
	protected string text = string.Empty;
	protected bool isSelected = false;
	private bool wasStartedCalled = false;
	private bool wasOnAnyPressEventAttached = false;
	private TouchScreenKeyboard keyboard;
	private bool listenForKeyboardText = false;
	private bool isDisplayTextShown = false;
	
	public System.Action<tk2dUITextInputExt> OnTextChange;
	public System.Action<tk2dUITextInputExt> OnInputDeselected;
	
	private void Awake()
	{
		 
		SetState();
		ShowDisplayText();
	}
	
	private void Start()
	{
		wasStartedCalled = true;
		if (tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress += AnyPress;
		}
		// On first activation, OnEnable runs before Start and skips subscribing. This flag is
		// cleared in OnDisable, so later enables resubscribe without adding the handler twice.
		wasOnAnyPressEventAttached = true;
	}
	
	private void OnEnable()
	{
		if (wasStartedCalled && wasOnAnyPressEventAttached == false && tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress += AnyPress;
		}
		if (layoutItem != null) {
			layoutItem.OnReshape += LayoutReshaped;
		}
		selectionBtn.OnClick += InputSelected;
	}
	
	private void OnDisable()
	{
		if (tk2dUIManager.Instance__NoCreate != null)
		{
			tk2dUIManager.Instance.OnAnyPress -= AnyPress;
			if (listenForKeyboardText) {
				tk2dUIManager.Instance.OnInputUpdate -= ListenForKeyboardTextUpdate;
			}
		}
		wasOnAnyPressEventAttached = false;
		selectionBtn.OnClick -= InputSelected;
		listenForKeyboardText = false;
		if (layoutItem != null) {
			layoutItem.OnReshape -= LayoutReshaped;
		}
	}
	
	public void SetFocus()
	{
		SetFocus(true);
	}
	
	public void SetFocus(bool focus)
	{
		// Only a real change of focus acts, so repeated calls never subscribe twice.
		if (!IsFocus && focus)
		{
			InputSelected();
		}
		else if (IsFocus && !focus)
		{
			InputDeselected();
		}
	}
	
	protected virtual void FormatTextForDisplay(string modifiedText)
	{
		if (isPasswordField == true)
		{
			int textLength = modifiedText.Length;
			// Masking keeps the length, so three characters become three copies of passwordChar's
			// first character, or '*' when passwordChar is empty.
			char passwordCharacter = passwordChar.Length > 0 ? passwordChar[0] : '*';
			modifiedText = string.Empty;
			modifiedText = modifiedText.PadRight(textLength, passwordCharacter);
		}
		 
		inputLabel.Text = modifiedText;
		// Drops characters from the front until the rendered width fits fieldLength. This keeps
		// the end of the text, where typing happens, visible.
		while (inputLabel.GetComponent<Renderer>().bounds.extents.x * 2 > fieldLength)
		{
			 
			modifiedText = modifiedText.Substring(1, modifiedText.Length - 1);
			 
			inputLabel.Text = modifiedText;
		}
		
		// The placeholder appears only when nothing is shown and the field is not listening for
		// input.
		if (modifiedText.Length == 0 && listenForKeyboardText == false)
		{
			ShowDisplayText();
		}
		else
		{
			HideDisplayText();
		}
	}
	
	protected virtual void ListenForKeyboardTextUpdate()
	{
		bool textEntered = false;
		string result = text;
		
		// Backspace drops the last character of the stored text. Return, Tab and Escape are
		// ignored, and every other character is appended.
		foreach (char _char in Input.inputString)
		{
			// Backspace
			if (_char == "\b"[0])
			{
				if (text.Length != 0)
				{
					result = text.Substring(0, text.Length - 1);
					textEntered = true;
				}
			}
			else
			{
				// Return
				if (_char == "\n"[0] || _char == "\r"[0])
				{
					continue;
				}
				else 
				{
					// Tab or Escape
					if (_char == '\t' || _char == (char)27)
					{
						continue;
					}
					else
					{
						result += _char;
						textEntered = true;
					}
				}
			}
		}
		
		// Nothing fires unless a character was added or removed. Setting Text also applies the
		// length limit, and RequireReceiver makes Unity log an error if the target lacks the
		// method.
		if (textEntered)
		{
			Text = result;
			if (OnTextChange != null)
			{
				OnTextChange(this);
			}
			if (SendMessageTarget != null && SendMessageOnTextChangeMethodName.Length > 0)
			{
				SendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this, SendMessageOptions.RequireReceiver);
			}
		}
	}
	
	private void InputSelected()
	{
		if (text.Length == 0)
		{
			HideDisplayText();
		}
		isSelected = true;
		if (!listenForKeyboardText)
		{
			tk2dUIManager.Instance.OnInputUpdate += ListenForKeyboardTextUpdate;
		}
		listenForKeyboardText = true;
		SetState();
		SetCursorPosition();
		
		// Off the editor, the touch keyboard also opens with the current text.
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor  ) {
			TouchScreenKeyboard.hideInput = false;
			keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, false, false);
			StartCoroutine(TouchScreenKeyboardLoop());
		}
		
	}
	
	private IEnumerator TouchScreenKeyboardLoop()
	{
		// Copies the keyboard text every frame until the keyboard is done or hidden, then
		// deselects unless that already happened. InputDeselected nulls keyboard, which ends this
		// loop on the next frame.
		while(keyboard != null && keyboard.done == false && keyboard.active == true)
		{
			Text = keyboard.text;
			yield return null;
		}
		if(keyboard != null)
		{
			Text = keyboard.text;
		}
		if (isSelected) 
		{
			InputDeselected();
		}
	}
	
	private void InputDeselected()
	{
		if (text.Length == 0)
		{
			ShowDisplayText();
		}
		isSelected = false;
		if (listenForKeyboardText)
		{
			tk2dUIManager.Instance.OnInputUpdate -= ListenForKeyboardTextUpdate;
		}
		listenForKeyboardText = false;
		SetState();
		
		if(keyboard != null && keyboard.done == false) {
			keyboard.active = false;	
		}
		keyboard = null;
		
		Debug.Log("tk2dUITextInputExt::InputDeselected()");
		
		if (OnInputDeselected != null)
		{
			OnInputDeselected(this);
		}
		if (SendMessageTarget != null && SendMessageOnDeselectMethodName.Length > 0)
		{
			SendMessageTarget.SendMessage(SendMessageOnDeselectMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}
	
	private void AnyPress()
	{
		if (isSelected)
		{
			// A press on this field's own button keeps focus. A press on any other item, or on
			// none, deselects the field.
			if (tk2dUIManager.Instance.PressedUIItem != selectionBtn)
			{
				InputDeselected();
			}
		}
	}
	
	private void SetState()
	{
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(unSelectedStateGO, !isSelected);
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(selectedStateGO, isSelected);
		tk2dUIBaseItemControl.ChangeGameObjectActiveState(cursor, isSelected);
	}
	
	protected virtual void SetCursorPosition()
	{
		StartCoroutine("updateCursorPos");
	}
	
	IEnumerator updateCursorPos(){
		yield return new WaitForSeconds(0.01f);
		// After a 0.01 s wait, the cursor's x becomes the label's x plus its x scale, while y and
		// z are kept.
		cursor.transform.localPosition = new Vector3((inputLabel.transform.localPosition.x) + inputLabel.transform.localScale.x, cursor.transform.localPosition.y, cursor.transform.localPosition.z);
	}
	
	private void ShowDisplayText()
	{
		// The flag makes showing and hiding the placeholder idempotent. emptyDisplayLabel is
		// optional, but inputLabel is not.
		if (isDisplayTextShown == false)
		{
			isDisplayTextShown = true;
			if (emptyDisplayLabel != null)
			{
				emptyDisplayLabel.Text = emptyDisplayText;
				tk2dUIBaseItemControl.ChangeGameObjectActiveState(emptyDisplayLabel.gameObject, true);
			}
			tk2dUIBaseItemControl.ChangeGameObjectActiveState(inputLabel.gameObject, false);
		}
	}
	
	private void HideDisplayText()
	{
		if (isDisplayTextShown == true)
		{
			isDisplayTextShown = false;
			if (emptyDisplayLabel != null) tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(emptyDisplayLabel.gameObject, false);
			tk2dUIBaseItemControl.ChangeGameObjectActiveState(inputLabel.gameObject, true);
		}
	}
	
	private void LayoutReshaped(Vector3 dMin, Vector3 dMax)
	{
		// The field grows by the change in layout width: a min moved by -10 and a max by +10 add
		// 20. text is cleared first so the setter sees a change and redraws at the new width.
		fieldLength += dMax.x - dMin.x;
		string t = text;
		text = string.Empty;
		Text = t;
	}
}
