/*
 * Rocks the ship endlessly: after a random 1–3 s pause it rotates toward Vector3.forward*0.7 and
 * then *-0.7 over 1.5 s each, then toward *0.3 and *-0.3 over 3 s each, and finally back to zero.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class PirateShip : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
	Transform myTransform;
	void Start () {
		myTransform =transform;
		StartCoroutine(shipSway());
	}
	float swayTime = 1.5f;
	IEnumerator shipSway()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(1.0f , 3.0f));
			HotweenAnimation.RotationTo(myTransform , Vector3.forward*0.7f , 0.0f , swayTime ,EaseType.AnimationCurve);
			// Each wait is the tween length plus 0.05 s, so every rotation tween finishes before
			// the next one starts.
			yield return new WaitForSeconds(swayTime+0.05f);
			HotweenAnimation.RotationTo(myTransform , Vector3.forward*-0.7f , 0.0f , swayTime ,EaseType.AnimationCurve);
			yield return new WaitForSeconds(swayTime+0.05f);
			
			
			HotweenAnimation.RotationTo(myTransform , Vector3.forward*0.3f , 0.0f , swayTime*2.0f ,EaseType.AnimationCurve);
			yield return new WaitForSeconds(swayTime*2.0f+0.05f);
			HotweenAnimation.RotationTo(myTransform , Vector3.forward*-0.3f , 0.0f , swayTime*2.0f ,EaseType.AnimationCurve);
			yield return new WaitForSeconds(swayTime*2.0f+0.05f);
			HotweenAnimation.RotationTo(myTransform , Vector3.zero , 0.0f , swayTime ,EaseType.AnimationCurve);
			yield return new WaitForSeconds(swayTime+0.05f);
		}
	}
}
