/*
 * Destroys its own GameObject one second after Start, which gives a one-shot effect a fixed
 * lifetime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteAnimation : MonoBehaviour {
	private Transform myTrans;

	private void Awake() {
		myTrans = transform;
	}

	private void Start() {
		StartCoroutine ("AnimationCheck");
	}

	private IEnumerator AnimationCheck() {
		yield return new WaitForSeconds (1.0f);

		Destroy (myTrans.gameObject);
	}
}
