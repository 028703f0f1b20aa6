// Stand-in for the Spine runtime's Skeleton, Slot, Attachment, AtlasPage, Event and ExposedList: the types SpineTypes.cs names; blank art gives them nothing to hold.
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
	}

	public class Slot
	{
	}

	public class Attachment
	{
	}

	public class AtlasPage
	{
	}

	public class Event
	{
	}

	public class ExposedList<T> : List<T>
	{
	}
}
