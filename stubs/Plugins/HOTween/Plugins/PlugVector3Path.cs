// Stand-in for HOTween's PlugVector3Path: a Vector3 path plug-in that moves a tweened value along its points at even speed.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] nodes;
		readonly List<Vector3> points = new List<Vector3>();
		readonly List<float> lengths = new List<float>();

		public PlugVector3Path(Vector3[] path)
		{
			nodes = path;
		}

		/// <summary>
		/// The path runs from the start value through the nodes; isRelative offsets the nodes by the
		/// start value.
		/// </summary>
		internal void Begin(Vector3 start, bool isRelative)
		{
			points.Clear();
			lengths.Clear();
			points.Add(start);
			lengths.Add(0);
			foreach (Vector3 n in nodes) {
				Vector3 p = isRelative ? start + n : n;
				lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(points[points.Count - 1], p));
				points.Add(p);
			}
		}

		internal Vector3 At(float t)
		{
			float total = lengths[lengths.Count - 1];
			if (points.Count == 1 || total <= 0) return points[points.Count - 1];
			float d = Mathf.Clamp01(t) * total;
			int i = 1;
			while (i < points.Count - 1 && lengths[i] < d) i++;
			float span = lengths[i] - lengths[i - 1];
			float f = span > 0 ? (d - lengths[i - 1]) / span : 1;
			return Vector3.Lerp(points[i - 1], points[i], f);
		}
	}
}
