/// <summary>
/// Doubly linked list node, with UIListItem adding a data index and a GameObject. When SetIndex
/// receives a new index and a Target is set, it points the Target's cUIScrollListBase back at this
/// item.
/// </summary>
public class ListItemBase
{
	public ListItemBase Prev;
	
	public ListItemBase Next;
	
	public ListItemBase()
	{
		this.Prev = this.Next = null;
	}
};

public class UIListItem : ListItemBase
{
	public int Index;

	public UnityEngine.GameObject Target;
	
	public UIListItem()
	{
		Index = -1;
		Target = null;
	}
	
	public void SetIndex(int index)
	{
		if(Index != index)
		{
			Index = index;

			if(Target != null)
			{
				cUIScrollListBase uiItem = Target.GetComponent<cUIScrollListBase>();

				uiItem.ListItem = this;
			}
		}
	}
}
