/*
 * Sets a z rotation through angle and records in nowSpd the change since the previous set, per
 * call not per second: 10 then 13 gives 3.
 */
using UnityEngine;

public class N_WheelRot : MonoBehaviour 
{

	Transform myTransform;
	public float nowSpd = 0;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	private float _rotAngle;

	private float beforeAngle = 0;
	public float angle
	{
		get
		{
			return _rotAngle;
		}
		
		set
		{
			_rotAngle = value;
			nowSpd = _rotAngle - beforeAngle;
			beforeAngle = _rotAngle;

			if(myTransform == null)
			{
				myTransform = transform;
			}

			myTransform.localRotation = Quaternion.Euler(0, 0, _rotAngle);
		}
	}
}
