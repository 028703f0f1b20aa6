/*
 * On each enable it restarts a timer that deactivates the object after hideTime. On every disable,
 * whether from the timer, hideObj or elsewhere, it invokes callBackObj if one is set.
 */
using UnityEngine;
using System.Collections;

public class N_ObjAutoHide : MonoBehaviour {

	public float hideTime;
	public ObjectCallBack callBackObj;
	void Start () {
	
	}

	void Update () {
	
	}

	void OnEnable () 
	{
		this.StopAllCoroutines();
		this.StartCoroutine( this.hideInterval() );
	}

	void OnDisable () 
	{
		if(callBackObj != null)
		{
			this.callBackObj();
		}
	}

	IEnumerator hideInterval()
	{
		yield return new WaitForSeconds( this.hideTime );

		this.gameObject.SetActive(false);
	}

	public void hideObj()
	{
		this.gameObject.SetActive(false);
	}

}
