// Stand-in for HOTween's HOPath component: a path of points set on an object, made into a path plug-in for a tween.
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public List<Vector3> nodes = new List<Vector3>();

		public PlugVector3Path MakePlugVector3Path()
		{
			return new PlugVector3Path(nodes.ToArray());
		}
	}
}
