/*
 * Rocks this object about its z axis through a fixed series of HOTween rotations when rollStart is
 * called, and each call restarts from a zero angle.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PirateWheel : MonoBehaviour {
	Transform myTransform;
	/// <summary>
	/// Holds the running tween so resetWheel can remove it before a restart.
	/// </summary>
	Tweener tweenAni = null;
	float swayTime = .5f;
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//버튼을 클릭하면 바퀴가 돌아감
	public void rollStart(){
		StopAllCoroutines();
		StartCoroutine(wheelRoll());
	}
	void resetWheel(){
		myTransform.localEulerAngles = Vector3.zero;
		if(tweenAni != null){
			HotweenAnimation.DestoryAnimation(tweenAni);
		}
	}
	IEnumerator wheelRoll(){
		resetWheel();

		// The angles go +6.1, -6.1, +3, -3 and then 0 degrees, and each wait is the tween time
		// plus 0.05 s, so one run lasts 3.75 s.
		tweenAni = HotweenAnimation.RotationTo(myTransform, Vector3.forward * 6.1f, 0f, swayTime, EaseType.EaseOutExpo);

		yield return new WaitForSeconds(swayTime + 0.05f);

		tweenAni = HotweenAnimation.RotationTo(myTransform, Vector3.forward * -6.1f, 0f, swayTime, EaseType.EaseOutExpo);

		yield return new WaitForSeconds(swayTime + 0.05f);

		tweenAni = HotweenAnimation.RotationTo(myTransform, Vector3.forward * 3f, 0f, swayTime * 2f, EaseType.EaseOutExpo);

		yield return new WaitForSeconds(swayTime * 2f + 0.05f);

		tweenAni = HotweenAnimation.RotationTo(myTransform, Vector3.forward * -3f, 0f, swayTime * 2f, EaseType.EaseOutExpo);
		
		yield return new WaitForSeconds(swayTime * 2f + 0.05f);

		tweenAni = HotweenAnimation.RotationTo(myTransform, Vector3.zero, 0f, swayTime, EaseType.EaseOutExpo);

		yield return new WaitForSeconds(swayTime + 0.05f);
		
		// A null value tells resetWheel that no tween is left to remove.
		tweenAni = null;
	}
}
