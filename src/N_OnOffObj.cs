/*
 * Deactivates otherObj while this object is enabled and reactivates it on disable, so the two
 * alternate.
 */
using UnityEngine;

public class N_OnOffObj : MonoBehaviour {

	public GameObject otherObj;

	void OnEnable()
	{
		if( this.otherObj != null )
		{
			this.otherObj.SetActive(false);
		}
	}

	void OnDisable()
	{
		if( this.otherObj != null )
		{
			this.otherObj.SetActive(true);
		}
	}
}
