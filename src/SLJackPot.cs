/*
 * Drives a jackpot celebration on one panel: Start pools 100 inactive coin objects,
 * JackPotAnimation launches them in ten timed waves through the coins' rigidbodies, and
 * showStarInterval sprays bursts of short-lived stars outward. OnJackpotAnimation must come after
 * Start, because the waves index into the filled pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class SLJackPot : MonoBehaviour {
    public GameObject prefab;
    public GameObject jackPotPanel;
    public GameObject blinder;
    public GameObject preLight;
    public Transform starPre;

    List<SLJackPotCoin> listChip = new List<SLJackPotCoin>();
	
    //! 코인 상하 움직임 방식 변경용 변수
	public float fUpPowerMin	= 15.0f;
	public float fUpPowerMax	= 20.0f;

	// Use this for initialization
	void Start () {
        // Each coin is parented to jackPotPanel, drawn at depth 1 and scaled to 0.9; the pool size
        // matches the 10 by 10 loops in JackPotAnimation.
        for (int i = 0; i < 100; i++)
        {
            GameObject instance = NGUITools.AddChild(jackPotPanel, prefab);
            instance.SetActive(false);

            SLJackPotCoin coin = instance.GetComponent<SLJackPotCoin>();
            coin.sprite.depth = 1;
            instance.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            listChip.Add(coin);
        }
	}

    Vector3 randomAround(Vector3 center, float minDist, float maxDist)
    {
        // Rotates up by a random angle about Z, giving a point in the XY plane at a random
        // distance between minDist and maxDist from center.
        Vector3 dir = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360f), Vector3.forward) * Vector3.up;
        dir *= UnityEngine.Random.Range(minDist, maxDist);
        return center + dir;
    }

	public void showStarAni(float tTime)
	{
		AudioManager.Instance.SetSound(20);

		StartCoroutine(showStarInterval(tTime));
	}

	IEnumerator showStarInterval(float tTime)
	{
		// One burst per 0.5 s while time remains, e.g. tTime 1.2 gives bursts at 1.2, 0.7 and 0.2,
		// so three.
		while(tTime > 0.0f)
		{
			for(int index =0; index< 15 ; index++)
			{
				Transform starObj = Instantiate(starPre) as Transform;
				starObj.parent = jackPotPanel.transform;
				
				starObj.localPosition = new Vector3(Random.Range(-70,70), Random.Range(-70,70), 0.0f);
				starObj.localScale = Vector3.one * Random.Range(0.4f, 1.5f);
				
				float ranDuration = Random.Range(2.0f, 4.0f);

				HotweenAnimation.MoveTo(starObj, N_Utils.randomAround(starObj.localPosition, 1000, 1100), 0.0f, ranDuration, EaseType.EaseOutSine);
				// Destroyed 0.1 s after its move ends.
				Destroy(starObj.gameObject, ranDuration+0.1f);
			}
			yield return new WaitForSeconds(0.5f);
			tTime = tTime - 0.5f;
		}
	}

    IEnumerator JackPotAnimation()
    {
		AudioManager.Instance.SetSound(50);

        for (int index = 0; index < 10; index++)
        {
            for (int j = 0; j < 10; j++)
            {
                GameObject instance = listChip[10 * index + j].gameObject;
                SLJackPotCoin coin = listChip[10 * index + j];
                
                instance.SetActive(true);
                // Integer Range excludes 70, so x is -70 to 69; each coin starts 500 units below
                // and gets a random sideways and upward velocity.
                instance.transform.localPosition = new Vector3(Random.Range(-70, 70), -500, 0.0f);
				coin.Reset(new Vector3(Random.Range(-3.5f, 3.5f),Random.Range(fUpPowerMin, fUpPowerMax),0.0f));
                coin.transform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(0, 180));
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnJackpotAnimation()
    {
        blinder.SetActive(true);
        StartCoroutine(JackPotAnimation());
    }

    public void EventLight(Transform transform)
    {
        GameObject effect = NGUITools.AddChild(jackPotPanel, preLight);
        effect.transform.localPosition = transform.localPosition;
        Destroy(effect, 1f);
    }

	void OnGUI () {

	}
}
