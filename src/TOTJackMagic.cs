/*
 * A projectile that flies in an arc from its spawn point to a target symbol. On arrival it spawns
 * an explosion, turns off the symbol's wild fire box and destroys itself. Nothing moves until
 * shotBullet sets the target and starts the flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TOTJackMagic : MonoBehaviour {
	public TOTSymbol targetSymbol;
	private float trajectoryHeight = 250f;
	public float mvSpd = 1f;
	private Transform myTransform;

	public float zDepth;

	public Transform explosionEff;
	
	void Start () {

	}

	void Update () {
	
	}

	public void shotBullet(TOTSymbol p_target)
	{
		targetSymbol = p_target;
		myTransform = transform;

		StartCoroutine(moveToTarget());
	}

	IEnumerator moveToTarget()
	{
		if(targetSymbol == null) yield break;

		Vector3 startPos = myTransform.localPosition;

		Transform tParent = targetSymbol.transform.parent;
		// Moves the symbol under this projectile's parent for a moment to read its position in
		// that space, then restores the original parent.
		targetSymbol.transform.parent = myTransform.parent;
		Vector3 targetPos = new Vector3(targetSymbol.transform.localPosition.x,targetSymbol.transform.localPosition.y,myTransform.localPosition.z);
		targetSymbol.transform.parent = tParent;

		float cTime = 0f;

		while(Vector3.Distance(myTransform.localPosition, targetPos) > 0.01f) {
			yield return 0;
			cTime += Time.deltaTime * mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);
			// cTime grows by mvSpd per second. The sine term lifts the path by up to 250 units
			// (cTime 0.5 gives the full 250) and is zero at both ends, so the loop can end on the
			// target.
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
			myTransform.localPosition = currentPos;
		}

		Debug.Log("myTransform.localPosition "+myTransform.localPosition);

		Transform explosionEffObj = Instantiate(explosionEff) as Transform;
		explosionEffObj.parent = myTransform.parent;
		explosionEffObj.localPosition = myTransform.localPosition;
		// The explosion is removed after 0.6 s and the projectile after 0.3 s.
		Destroy(explosionEffObj.gameObject, 0.6f);

		if(targetSymbol != null) {
			targetSymbol.showWildFireBox(false);
		}

		Destroy(this.gameObject, 0.3f);
	}

}
