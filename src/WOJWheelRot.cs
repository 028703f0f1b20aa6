/*
 * Turns the object about its local Z axis via the angle property and records each change in
 * nowSpd.
 */
using UnityEngine;

public class WOJWheelRot : MonoBehaviour {
	
	Transform myTransform;
	public float nowSpd = 0f;
	
	float _rotAngle, beforeAngle;

	public float angle {
		get {
			return _rotAngle;
		}
		set {
			_rotAngle = value;
			// Change since the previous set, e.g. 30 then 25 gives -5.
			nowSpd = _rotAngle - beforeAngle;
			beforeAngle = _rotAngle;
			
			if(myTransform == null) {
				myTransform = transform;
			}
			
			myTransform.localRotation = Quaternion.Euler(0,0,_rotAngle);
		}
	}
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
