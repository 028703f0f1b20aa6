/*
 * Flies this object along an arc from its local position to the target's position, expressed in
 * this object's parent space. When the object arrives, it invokes the optional callback and
 * destroys itself 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class N_PaticleShot : MonoBehaviour {

	public Transform targetTran;
	Transform myTransform;
	public float zDepth;
	/// <summary>
	/// Peak height of the arc, reached halfway, where sin(π/2) = 1.
	/// </summary>
	private float trajectoryHeight = 250;
	/// <summary>
	/// The flight lasts 1 / mvSpd seconds; for example, 2 gives 0.5 seconds.
	/// </summary>
	public float mvSpd = 1;
	shotEndCall callback;
	public delegate void shotEndCall();
	public Transform explosionEff;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void shotPaticle(Transform p_target, shotEndCall p_call = null){
		targetTran = p_target;
		myTransform = transform;
		callback = p_call;

		StartCoroutine(moveToTarget());
	}

	IEnumerator moveToTarget(){
		if(targetTran == null){
			yield break;
		}
		Vector3 startPos = myTransform.localPosition;
		// The target is briefly reparented to read its position in this object's parent space,
		// then put back; Transform.parent keeps its world position.
		Transform tParent = (targetTran.transform).parent;
		(targetTran.transform).parent = myTransform.parent;
		Vector3 targetPos = new Vector3(targetTran.localPosition.x, targetTran.localPosition.y, myTransform.localPosition.z);
		targetTran.parent = tParent;
		float cTime = 0;
		// Once cTime reaches 1, Lerp clamps to the target and the sine term becomes 0, which ends
		// the loop.
		while(Vector3.Distance(myTransform.localPosition, targetPos) > 0.01f){
			yield return 0;
			cTime += Time.deltaTime * mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);

			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
			
			myTransform.localPosition = currentPos;
		}
		if(callback != null){
			callback();
		}
		GameObject.Destroy(gameObject,0.3f);
	}
}
