// Stand-in for NGUI's layout and scrolling (UIGrid, UITable, UIScrollView, UIDraggablePanel2, UIDraggableCamera, UICenterOnClick): grids, tables and lists place their children in rows.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	// Children per row; 0 keeps them all in one row.
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Orders the children by name rather than by their place under the grid.
	public bool sorted;

	// Lays the active children out left to right, rows going down.
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) children.Add(child);
		}
		if (sorted) children.Sort((a, b) => string.Compare(a.name, b.name, System.StringComparison.Ordinal));

		for (int i = 0; i < children.Count; i++)
		{
			int column = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = children[i].localPosition;
			children[i].localPosition = new Vector3(column * cellWidth, -row * cellHeight, pos.z);
		}
	}
}

public class UITable : MonoBehaviour
{
	public enum Direction { Down }

	// Children per row; 0 keeps them all in one row.
	public int columns;
	public Vector2 padding;
	public Direction direction = Direction.Down;
	// Set to lay the children out at the end of the frame.
	public bool repositionNow;

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Rows go down; each cell is as wide as its column's widest child and as tall as its row's tallest.
	void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) children.Add(child);
		}
		int perRow = columns > 0 ? columns : Mathf.Max(children.Count, 1);
		int rows = (children.Count + perRow - 1) / perRow;
		float[] widths = new float[perRow];
		float[] heights = new float[rows];
		Vector2[] sizes = new Vector2[children.Count];
		for (int i = 0; i < children.Count; i++)
		{
			sizes[i] = SizeOf(children[i]);
			widths[i % perRow] = Mathf.Max(widths[i % perRow], sizes[i].x);
			heights[i / perRow] = Mathf.Max(heights[i / perRow], sizes[i].y);
		}

		float y = 0f;
		for (int row = 0; row < rows; row++)
		{
			float x = 0f;
			for (int column = 0; column < perRow; column++)
			{
				int i = row * perRow + column;
				if (i >= children.Count) break;
				Vector3 pos = children[i].localPosition;
				children[i].localPosition = new Vector3(x + padding.x, -(y + padding.y), pos.z);
				x += widths[column] + padding.x * 2f;
			}
			y += heights[row] + padding.y * 2f;
		}
	}

	// The largest widget of the child, as its size.
	static Vector2 SizeOf(Transform child)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget widget in child.GetComponentsInChildren<UIWidget>())
		{
			size.x = Mathf.Max(size.x, widget.width);
			size.y = Mathf.Max(size.y, widget.height);
		}
		return size;
	}
}

public class UIScrollView : MonoBehaviour
{
	// How far the content is scrolled, 0 to 1 on each axis (0 is top left).
	Vector2 mDragAmount;

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mDragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}
}

// A scrolling list that makes one row, a copy of itemPrefab, per entry and has the caller fill each row.
public class UIDraggablePanel2 : MonoBehaviour
{
	public delegate void ItemCallback(UIListItem item, int index);

	public GameObject itemPrefab;
	public float itemHeight = 100f;
	public bool disableDragIfFits;

	List<UIListItem> mItems = new List<UIListItem>();

	// The space the rows take, around the panel's origin.
	public Bounds bounds
	{
		get
		{
			float height = mItems.Count * itemHeight;
			return new Bounds(new Vector3(0f, (itemHeight - height) * 0.5f, 0f), new Vector3(0f, height, 0f));
		}
	}

	public void Init(int count, ItemCallback callback)
	{
		RemoveAll();
		if (itemPrefab == null) return;
		for (int i = 0; i < count; i++)
		{
			UIListItem item = new UIListItem();
			item.Target = NGUITools.AddChild(gameObject, itemPrefab);
			if (mItems.Count > 0)
			{
				item.Prev = mItems[mItems.Count - 1];
				item.Prev.Next = item;
			}
			mItems.Add(item);
			item.SetIndex(i);
			item.Target.transform.localPosition = new Vector3(0f, -i * itemHeight, 0f);
			if (callback != null) callback(item, i);
		}
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in mItems)
			if (item.Target != null) Destroy(item.Target);
		mItems.Clear();
	}

	// Takes the row out and closes the gap; the rows below move up a place.
	public void RemoveItem(UIListItem item)
	{
		int index = mItems.IndexOf(item);
		if (index < 0) return;
		mItems.RemoveAt(index);
		if (item.Prev != null) item.Prev.Next = item.Next;
		if (item.Next != null) item.Next.Prev = item.Prev;
		item.Prev = item.Next = null;
		if (item.Target != null) Destroy(item.Target);
		for (int i = index; i < mItems.Count; i++)
		{
			mItems[i].SetIndex(i);
			if (mItems[i].Target != null) mItems[i].Target.transform.localPosition = new Vector3(0f, -i * itemHeight, 0f);
		}
	}
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UICenterOnClick : MonoBehaviour
{
	// Scrolls the nearest panel above so that this object sits at its centre.
	public void Click()
	{
		Vector3 offset = Vector3.zero;
		for (Transform t = transform; t.parent != null; t = t.parent)
		{
			offset += t.localPosition;
			UIPanel panel = t.parent.GetComponent<UIPanel>();
			if (panel == null) continue;
			Vector2 shift = new Vector2(offset.x - panel.baseClipRegion.x - panel.clipOffset.x, offset.y - panel.baseClipRegion.y - panel.clipOffset.y);
			panel.transform.localPosition -= new Vector3(shift.x, shift.y, 0f);
			panel.clipOffset += shift;
			return;
		}
	}
}
