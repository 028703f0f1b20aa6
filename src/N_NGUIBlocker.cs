/*
 * While this component is enabled it re-activates blockObj every frame, and deactivates it when
 * this component is disabled.
 */
using UnityEngine;

public class N_NGUIBlocker : MonoBehaviour {

	public GameObject blockObj;

	void Update () {

		if( blockObj != null )
		{
			this.blockObj.SetActive(true);
		}
	}

	void OnDisable () 
	{

		if( blockObj != null )
		{
			this.blockObj.SetActive(false);
		}
	}

}
