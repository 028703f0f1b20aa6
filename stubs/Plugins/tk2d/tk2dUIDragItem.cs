// Stand-in for 2D Toolkit's tk2dUIDragItem: lets its UI item drag the object about; there is no pointer to follow, so it moves nothing.
using UnityEngine;

public class tk2dUIDragItem : tk2dUIBaseItemControl
{
}
