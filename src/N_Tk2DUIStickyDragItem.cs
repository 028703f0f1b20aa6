using UnityEngine;

/// <summary>
/// Drags its object with the touch on its tk2d UI item, keeping the offset from where the touch
/// first landed, and keeps the local position between limitLTPos (left, top) and limitRBPos
/// (right, bottom). Under the tk2d camera one screen pixel is one unit.
/// </summary>
public class N_Tk2DUIStickyDragItem : tk2dUIBaseItemControl {
	public Vector2 limitLTPos;
	public Vector2 limitRBPos;

	bool isDragging = false;
	Vector2 pressTouchPos;
	Vector3 pressLocalPos;

	void OnEnable()
	{
		if(uiItem != null) {
			uiItem.OnDown += ButtonDown;
			uiItem.OnUp += ButtonUp;
		}
	}

	void OnDisable()
	{
		if(uiItem != null) {
			uiItem.OnDown -= ButtonDown;
			uiItem.OnUp -= ButtonUp;
		}
		isDragging = false;
	}

	void ButtonDown()
	{
		isDragging = true;
		pressTouchPos = uiItem.Touch.position;
		pressLocalPos = transform.localPosition;
	}

	void ButtonUp()
	{
		isDragging = false;
	}

	void Update()
	{
		if(!isDragging)
			return;

		Vector2 delta = uiItem.Touch.position - pressTouchPos;
		Vector3 pos = pressLocalPos + new Vector3(delta.x, delta.y, 0f);
		pos.x = Mathf.Clamp(pos.x, limitLTPos.x, limitRBPos.x);
		pos.y = Mathf.Clamp(pos.y, limitRBPos.y, limitLTPos.y);
		transform.localPosition = pos;
	}
}
