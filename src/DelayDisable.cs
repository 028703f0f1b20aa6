/*
 * Every enable starts a coroutine that waits fDelayTime seconds, then sends the message named by
 * strEventFun to targetGameObject if one is assigned.
 */
using UnityEngine;
using System.Collections;

public class DelayDisable : MonoBehaviour {

	public GameObject targetGameObject;
	public float fDelayTime = 1.0f;
	public string strEventFun = string.Empty;

	void OnEnable()
	{
		StartCoroutine("IEDelayTime");
	}


	IEnumerator IEDelayTime()
	{
		yield return new WaitForSeconds(fDelayTime);
		OnDelayTimeDisable();
	}

	public void OnDelayTimeDisable()
	{
		if(targetGameObject != null)
		{
			targetGameObject.SendMessage(strEventFun);
		}
	}
}
