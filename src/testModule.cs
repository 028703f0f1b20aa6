/*
 * Every 8 seconds, activates testModuleObject and sends it FiveOfAKindQuestComplete with 526. The
 * coroutine restarts itself by name, so the loop runs until it is stopped.
 */
using UnityEngine;
using System.Collections;

public class testModule : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        StartCoroutine("testModuleCoroutine");
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public GameObject testModuleObject;

    IEnumerator testModuleCoroutine()
    {
        // SetActive on an object that is already active does not call OnEnable again.
        testModuleObject.SetActive(true);

        testModuleObject.SendMessage("FiveOfAKindQuestComplete", 526);
        yield return new WaitForSeconds(8f);

        StartCoroutine("testModuleCoroutine");
    }
}
