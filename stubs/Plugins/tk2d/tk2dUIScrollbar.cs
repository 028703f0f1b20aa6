// Stand-in for 2D Toolkit's tk2dUIScrollbar: a scroll bar or slider that keeps its value between 0 and 1.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	[SerializeField] float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}
