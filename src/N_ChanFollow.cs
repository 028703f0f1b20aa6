/*
 * Each frame keeps this object's local y within followYMinDis and followYMaxDis of the target's.
 * Once the gap leaves that range, the whole local position snaps to the target's plus the bound on
 * y. Example: max 50, target at y 0, self at y 80 moves to the target's position plus 50 up.
 */
using UnityEngine;

public class N_ChanFollow : MonoBehaviour {

	public Transform target;
	Transform myTransform;

	public float followYMaxDis;
	public float followYMinDis;


	void Start () {

		this.myTransform = this.transform;
	}

	void Update () {
	
		if( this.myTransform.localPosition.y - this.target.localPosition.y > this.followYMaxDis )
		{
			this.myTransform.localPosition = this.target.localPosition + Vector3.up * this.followYMaxDis;
		}
		else if( this.myTransform.localPosition.y - this.target.localPosition.y < this.followYMinDis ) 
		{
			this.myTransform.localPosition = this.target.localPosition + Vector3.up * this.followYMinDis;
		}
	}


}
