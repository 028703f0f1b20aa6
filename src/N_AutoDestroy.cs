/*
 * Destroys its own GameObject destroyTime seconds after Start; at 0 it goes at the end of the
 * current frame.
 */
using UnityEngine;

public class N_AutoDestroy : MonoBehaviour {

	public float destroyTime;

	void Start () {
	
		Object.Destroy( this.gameObject, this.destroyTime );
	
	}

}
