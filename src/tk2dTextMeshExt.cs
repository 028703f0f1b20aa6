/*
 * Adds a width property to tk2dTextMesh, taken from the x size of the estimated mesh bounds for
 * the current text.
 */
using System.Collections;

using UnityEngine;
using Holoville.HOTween;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[AddComponentMenu("2D Toolkit/Text/tk2dTextMeshExt")]
public class tk2dTextMeshExt : tk2dTextMesh
{	
	public float width
	{
		get { return GetTextWidth(text); }
	}
	
	Hashtable dict;
	private float GetTextWidth(string s)
	{
		return GetEstimatedMeshBoundsForString(s).size.x;
	}
	
}
