/*
 * Invokes its callback whenever the object is disabled, hideObj included.
 */
using UnityEngine;

public class CandyBreakSlotYouHaveFreeSpin : MonoBehaviour {

	public ObjectCallBack callBackObj;
	
	void OnDisable()
	{
		if(callBackObj != null)
		{
			callBackObj();
		}
	}
	
	public void hideObj()
	{
		gameObject.SetActive(false);
	}
}
