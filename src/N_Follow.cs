/*
 * Moves the local position toward the target's at 500 units per second without overshooting; with
 * no target it stays put.
 */
using UnityEngine;

public class N_Follow : MonoBehaviour {


	public Transform targetPos;
	Transform myTransform;

	void Awake () {
	
		this.myTransform = this.transform;

	}
	void Start () {
	
	}

	void Update()
	{
		if( this.targetPos)
		{
			this.myTransform.localPosition = Vector3.MoveTowards(this.myTransform.localPosition, targetPos.localPosition, Time.deltaTime * 500);
		}
	}
}
