/*
 * Each time the popup is enabled, it counts timeCount down on the label once per second and ends
 * at "0". timeCount is not restored, so a later enable continues from the remaining value.
 */
using UnityEngine;
using System.Collections;

public class QHDisconnectPop : MonoBehaviour {

    public int timeCount;
    public tk2dTextMesh timeCntTxt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        StartCoroutine(startCount());
    }

    IEnumerator startCount()
    {
        while (timeCount > 0)
        {
            timeCntTxt.text = timeCount.ToString();
            --timeCount;
            yield return new WaitForSeconds(1f);
        }
        timeCntTxt.text = "0";
    }
}
