/*
 * When spawned, moves the object 700 units below its local position while scaling it to 1.5, then
 * destroys it after 5.6 seconds.
 */
using UnityEngine;

public class MoneyEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AudioManager.Instance.SetSound(50);
        // The target is fixed from the local position at Start.
        HotweenAnimation.MoveTo( transform,
            transform.localPosition + Vector3.down * 700,
            3,
            2.5f);

        HotweenAnimation.ScaleTo(transform,
            Vector3.one * 1.5f,
            3,
            2.5f);
        Destroy(gameObject, 5.6f);
	}
}
