/*
 * Turns once at Start to face targetPos as a world-space point; later changes are ignored.
 */
using UnityEngine;

public class N_LookAtPos : MonoBehaviour {

	public Vector3 targetPos = Vector3.zero;

	void Start () {
	
		this.transform.LookAt( this.targetPos );
	}
	

	void Update () {
	
	}
}
