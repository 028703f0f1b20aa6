/*
 * Pins this object to its starting local position each frame and plays sound 14 on collision, once
 * until contact ends for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class EQWheelObjColl : MonoBehaviour {



	Transform myTransform;
	ObjRotate parentRot;
	Vector3 firstPos;
	
	N_WheelRot wheelRot;

	/// <summary>
	/// Used as a flag: 1000 allows the next sound, 0 blocks it until forceTimecheck restores it.
	/// </summary>
	float backPow = 1000;
	float forceTime = 0.1f;

	float forceTimer = 0.1f;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		firstPos = myTransform.localPosition;
		parentRot = myTransform.parent.parent.GetComponent< ObjRotate >();
		wheelRot = myTransform.parent.parent.GetComponent< N_WheelRot >();
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.localPosition = firstPos;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(backPow > 0)
		{
			backPow = 0;
			EQManager.sndPlayer.playSound(14);

			StartCoroutine(forceTimecheck());
		}
	}

	/// <summary>
	/// Each contact frame refills the timer, so the block lasts until 0.1 s pass without contact.
	/// </summary>
	void OnCollisionStay2D (Collision2D coll) {
		forceTimer = forceTime;
	}


	IEnumerator forceTimecheck () {
		forceTimer = forceTime;

		while(forceTimer > 0)
		{
			forceTimer -= Time.deltaTime;

			yield return 0;
		}

		backPow = 1000;

	}


}
