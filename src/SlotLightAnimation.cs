/*
 * Pulls the object toward vTarget in local space: velocity starts at 5 units up, gains fGravity
 * per second along the unit direction to the target each frame, and is added to the position.
 */
using UnityEngine;

public class SlotLightAnimation : MonoBehaviour {
	public Vector3 vTarget;
	Vector3 vDir;
	Vector3 vMove;
	Transform myTrans;
	
	public float fPower = 3.0f;
	public float fGravity = 9.8f;
	
	// Use this for initialization
	void Start () {
		myTrans = this.gameObject.transform;
		vMove = new Vector3(0,5,0);
		
		Debug.Log("vMove Start "+vMove.ToString());
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vDir = vTarget - myTrans.localPosition;
		
		float dis = Vector3.Distance(Vector3.zero,vDir);
		
		if(dis < 1)
		{
			Debug.Log("Destroy");
		}
		
		vDir.Normalize();

		vMove += vDir * fGravity * Time.deltaTime;

		myTrans.localPosition += vMove;
		
		Debug.Log("vMove CurrentPos "+myTrans.localPosition.ToString()+" Dir:"+vDir.ToString());
	}
}
