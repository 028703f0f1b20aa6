/*
 * Moves a particle from its spot to a target in an arc, then bursts and removes it. shotMagic
 * plays the move sound, stores the target and the dice flag, and starts moveToTarget. That
 * coroutine adds a start burst for non-dice shots, arcs toward the target, bursts again on arrival
 * and destroys the particle 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class JWParticle : MonoBehaviour
{
	public GameObject targetObj;

	Transform myTransform;
	public float zDepth;
	
	int targetIdx;
	float trajectoryHeight = 50f;

	public float mvSpd = 1;

	public Transform explosionEff;

	bool isDiceParticle;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void shotMagic(GameObject p_target, bool isDice)
	{
		JWManager.sndPlayer.playSound((int)JWManager.eSoundList.eParticleMove);

		isDiceParticle = isDice;
		targetObj = p_target;
		
		myTransform = transform;

		StartCoroutine(moveToTarget());
	}		

	IEnumerator moveToTarget()
	{
		// With no target the coroutine ends at once and the particle is not destroyed.
		if(targetObj == null)
		{
			yield break;
		}

		if(!isDiceParticle)
		{
			Transform explosionEffObj0 = Instantiate(explosionEff) as Transform;
			explosionEffObj0.parent = myTransform.parent;
			explosionEffObj0.localPosition = myTransform.localPosition;
			Destroy(explosionEffObj0.gameObject, 0.6f);
		}
		
		Vector3 startPos = myTransform.localPosition;

		Transform tParent = targetObj.transform.parent;
		// The target is parented here only long enough to read its position in the particle's
		// parent space; the parent setter keeps its world position, and the old parent is
		// restored.
		targetObj.transform.parent = myTransform.parent;
		Vector3 targetPos = new Vector3(targetObj.transform.localPosition.x, targetObj.transform.localPosition.y, myTransform.localPosition.z);
		targetObj.transform.parent = tParent;

		float cTime = 0f;

		while (Vector3.Distance(myTransform.localPosition, targetPos) > 0.01f)
		{
			yield return 0;
			
			// With mvSpd 1 the flight takes about 1 s; with 2, about 0.5 s.
			cTime += Time.deltaTime * mvSpd;

			Vector3 currentPos = Vector3.Lerp(startPos, targetPos, cTime);
			// The arc adds up to 50 units of height at the midpoint.
			currentPos.y += (trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI));

			myTransform.localPosition = currentPos;
		}

		Debug.Log("myTransform.localPosition " + myTransform.localPosition);
		
		Transform explosionEffObj = Instantiate(explosionEff) as Transform;
		explosionEffObj.parent = myTransform.parent;
		explosionEffObj.localPosition = myTransform.localPosition;
		Destroy(explosionEffObj.gameObject, 0.6f);
		
		Destroy(gameObject, 0.3f);
	}
}
