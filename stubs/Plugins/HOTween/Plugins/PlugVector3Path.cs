// Stand-in for HOTween's PlugVector3Path: a Vector3 path plug-in that moves a tweened value along its points at even speed.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] nodes;

		public PlugVector3Path(Vector3[] path)
		{
			nodes = path;
		}

		/// <summary>
		/// The path runs from the start value through the nodes; isRelative offsets the nodes by the
		/// start value. lengths holds the distance along the path to each point.
		/// </summary>
		internal Vector3[] Points(Vector3 start, bool isRelative, out float[] lengths)
		{
			Vector3[] points = new Vector3[nodes.Length + 1];
			lengths = new float[points.Length];
			points[0] = start;
			for (int i = 0; i < nodes.Length; i++) {
				points[i + 1] = isRelative ? start + nodes[i] : nodes[i];
				lengths[i + 1] = lengths[i] + Vector3.Distance(points[i], points[i + 1]);
			}
			return points;
		}

		internal static Vector3 At(Vector3[] points, float[] lengths, float t)
		{
			int last = points.Length - 1;
			if (last == 0 || lengths[last] <= 0) return points[last];
			float d = Mathf.Clamp01(t) * lengths[last];
			int i = 1;
			while (i < last && lengths[i] < d) i++;
			float span = lengths[i] - lengths[i - 1];
			float f = span > 0 ? (d - lengths[i - 1]) / span : 1;
			return Vector3.Lerp(points[i - 1], points[i], f);
		}
	}
}
