/*
 * A UITexture whose angle property rotates it about the Z axis whenever set, caching its transform
 * on first use.
 */
using UnityEngine;

public class RotUITexture : UITexture
{
	private float _angle;
	private Transform trTransform;
	protected float smooth = 20f;

	public float angle
	{
		get
		{
			return _angle;
		}
		set
		{
			_angle = value;
			if(trTransform == null)
				trTransform = transform;
			trTransform.localRotation = Quaternion.Euler(0f, 0f, _angle);
		}
	}
}
