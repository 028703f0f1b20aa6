/*
 * Flies a projectile along an arc from its position to a random point near a target, then leaves a
 * short-lived explosion and destroys itself; shotBullet starts the flight.
 */
using UnityEngine;
using System.Collections;

public class PirateBullet : MonoBehaviour {
	public Transform targetTran;

	Transform myTransform;
	
	public float zDepth;

	public Transform explosionEff;


	float trajectoryHeight = 250f;
	public float mvSpd = 1;
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void shotBullet(Transform p_target) {
		targetTran = p_target;

		myTransform = transform;

		StartCoroutine(moveToTarget());
	}

	/// <summary>
	/// cTime climbs by mvSpd per second, so mvSpd 1 takes about a second, and the sine term lifts
	/// the path by up to 250 units at the halfway point. Once cTime passes 1, Lerp and Clamp01 hold
	/// the bullet at targetPos, which ends the loop.
	/// </summary>
	IEnumerator moveToTarget() {
		Vector3 startPos = myTransform.localPosition;
		
		// The aim point is offset by up to 100 units on each axis and keeps the bullet's own
		// depth.
		Vector3 targetPos = new Vector3(targetTran.localPosition.x + Random.Range(-100f, 100f), targetTran.localPosition.y + Random.Range(-100f, 100f), myTransform.localPosition.z);
	
		float cTime = 0f;
		while (Vector3.Distance(myTransform.localPosition, targetPos) > 0.01f ) {
			yield return 0;
			
			cTime += Time.deltaTime * mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
			
			myTransform.localPosition = currentPos;
		}

		Debug.Log("myTransform.localPosition " + myTransform.localPosition);

		Transform explosionEffObj = (Transform)Instantiate(explosionEff);
		explosionEffObj.parent = myTransform.parent;
		explosionEffObj.localPosition = myTransform.localPosition;

		Destroy(explosionEffObj.gameObject, 1f);

		Destroy(gameObject);
	}
}
