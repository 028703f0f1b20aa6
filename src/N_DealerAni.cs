/*
 * Plays a Spine dealer animation in an endless random chain. Each time the object is enabled, a
 * coroutine plays clip "01" or "02", waits a fixed time, then picks again.
 */
using UnityEngine;
using System.Collections;

public class N_DealerAni : MonoBehaviour {

	Spine.Unity.SkeletonAnimation ani;

	float aniTime;
	float playTime = 2f;

	// Use this for initialization
	void Awake () {

		ani = gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();

	}
	
	// Use this for initialization
	void Start () {

	}
	
	void OnEnable () {
		rePlayAni();
	}

	void Update () {
	}

	void rePlayAni() {
		float rand = UnityEngine.Random.Range(0f, 1f);
		// About 65% of picks play "01" and hold it for 6.333 s; the rest play "02" for 2 s.
		if(rand <= 0.65f) {
			StartCoroutine(playType(0));
		} else {
			StartCoroutine(playType(1));
		}
	}

	IEnumerator playType(int pType) {
		if(pType == 0) {
			ani.AnimationName = "01";
			ani.Reset();
			yield return new WaitForSeconds(6.333f);
		} else {
			ani.AnimationName = "02";
			ani.Reset();
			yield return new WaitForSeconds(2f);
		}

		rePlayAni();
	}
}
