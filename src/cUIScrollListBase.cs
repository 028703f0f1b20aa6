/*
 * Component through which a GameObject reaches the UIListItem that UIListItem.SetIndex binds to
 * it.
 */
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
	public UIListItem ListItem;
}
