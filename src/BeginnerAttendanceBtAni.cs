/*
 * Plays the money_box Spine animation once after a random wait of 10 to 20 seconds, then picks a
 * new wait and repeats; Start begins the cycle and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class BeginnerAttendanceBtAni : MonoBehaviour
{
    Spine.Unity.SkeletonAnimation money_box;
    float waitTime;
	// Use this for initialization
	void Start ()
    {
        money_box = transform.Find("money_box").GetComponent<Spine.Unity.SkeletonAnimation>();
        waitTime = Random.Range(10f, 20f);
        StartCoroutine("RandomAni");
	}

    void OnDisable()
    {
        StopAllCoroutines();
    }
    IEnumerator RandomAni()
    {
        yield return new WaitForSeconds(waitTime);
        money_box.AnimationName = "money_box";
        money_box.loop = false;
        money_box.Reset();
        waitTime = Random.Range(10f, 20f);
        StartCoroutine("RandomAni");
    }
}
