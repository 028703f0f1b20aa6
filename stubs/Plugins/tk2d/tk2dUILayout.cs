// Stand-in for 2D Toolkit's tk2dUILayout: a layout box that would tell listeners by how much its corners moved; nothing reshapes it here.
using System;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
#pragma warning disable 67
	public event Action<Vector3, Vector3> OnReshape;
#pragma warning restore 67
}
