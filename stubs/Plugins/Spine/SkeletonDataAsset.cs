// Stand-in for spine-unity's SkeletonDataAsset and AtlasAsset: the skeleton and atlas art a SkeletonAnimation is built from; blank here.
using Object = UnityEngine.Object;

namespace Spine.Unity
{
	public class SkeletonDataAsset : Object
	{
		// A skeleton is drawn from one atlas or more; blank art leaves the first slot empty.
		public AtlasAsset[] atlasAssets = new AtlasAsset[1];

		/// <summary>
		/// Drops loaded skeleton data; blank art loads none.
		/// </summary>
		public void Reset()
		{
		}
	}

	public class AtlasAsset : Object
	{
		/// <summary>
		/// Drops the loaded atlas; blank art loads none.
		/// </summary>
		public void Reset()
		{
		}
	}
}
