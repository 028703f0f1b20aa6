/*
 * On each enable, flashes a short light effect and grows the warmHole from nothing to 0.8 scale,
 * then turns on the light animation; hiding shrinks it and ends the space reel.
 */
using UnityEngine;
using System.Collections;

public class GalaxyCenterHoll : MonoBehaviour {

	public Transform warmHole;
	public Transform lightEff;
	public GalaxyRillManager rillManager;
	public GameObject lightAniObj;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable () {
		StartCoroutine(showWarmHole());
	}

	void OnDisable () {
		lightAniObj.SetActive(false);
	}


	IEnumerator showWarmHole () {
		
		warmHole.localScale = Vector3.zero;
		
		Transform lightEffObj = (Transform) Instantiate(lightEff);
		
		lightEffObj.parent = transform;
		lightEffObj.localScale = Vector3.one * 1.4f;
		lightEffObj.localPosition = Vector3.back * 1f;
		
		// The effect copy removes itself after 0.666 s.
		Destroy(lightEffObj.gameObject, 0.666f);
		warmHole.localPosition = Vector3.back * 50f;
		
		
		yield return new WaitForSeconds(0.1f);
		
		HotweenAnimation.ScaleTo(warmHole, Vector3.one * 0.8f, 0.31f, 2f, Holoville.HOTween.EaseType.AnimationCurve, null);


		yield return new WaitForSeconds(0.2f);

		lightAniObj.SetActive(true);
	}

	public void hideCenterHoll () {
		HotweenAnimation.ScaleTo(warmHole, Vector3.zero, 0f, 1f, Holoville.HOTween.EaseType.AnimationCurve, hideCallBack);
	}

	/// <summary>
	/// Deactivating runs OnDisable, which switches the light animation off, before the rill manager
	/// is told the space reel is over.
	/// </summary>
	public void hideCallBack () {
		gameObject.SetActive(false);
		rillManager.spaceRill.spaceRillOut();
		rillManager.spaceRillEnd();
	}
}
