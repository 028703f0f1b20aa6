/*
 * Flies a particle along an arc from one transform to another, then stops the target's animator
 * and reports quest progress. Set caches both transforms and starts the coroutine, which reparents
 * the particle under the target and moves it each frame until it reaches the target's local
 * origin.
 */
using UnityEngine;
using System.Collections;

public class CandyBreakSpecialSymbolParticle : MonoBehaviour
{
	private Transform myTransform;
	private Transform startTrs;
	private Transform endTrs;

	public void Set(Transform startTrs, Transform endTrs)
	{
		myTransform = transform;
		this.startTrs = startTrs;
		this.endTrs = endTrs;

		StartCoroutine(Throw());
	}

	private IEnumerator Throw()
	{
		myTransform.parent = startTrs;
		myTransform.localPosition = new Vector3(0, 0, -1);
		myTransform.localScale = Vector3.one;
		// Reparenting keeps world position, so the start point becomes a local offset from the
		// target.
		myTransform.parent = endTrs;

		myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, -50f);

		Vector3 startPos = myTransform.localPosition;
		float cTime = 0;
		float trajectoryHeight = 100;

		while (Vector3.Distance(myTransform.localPosition, new Vector3(0, 0, myTransform.localPosition.z)) > 0.01f)
		{
			yield return null;

			// cTime reaches 1 after about two seconds; then Lerp lands on the origin and the sine
			// lift is zero, ending the loop.
			cTime += Time.deltaTime * 0.5f;

			Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(0, 0, myTransform.localPosition.z), cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);

			Vector3 direction = myTransform.localPosition - currentPos;
			myTransform.LookAt(direction.normalized);
			myTransform.localRotation = Quaternion.Euler(new Vector3(myTransform.localRotation.x, myTransform.localRotation.y, 0.0f));

			myTransform.localPosition = currentPos;
		}

		yield return new WaitForSeconds(0.3f);

		endTrs.GetComponent<CandyBreakSpecialSymbolAnimator>().SetLife(false);

		QuestManager.Instance.CheckCompleteQuest(136, 1);

		Destroy(gameObject, 0.1f);
	}
}
