/*
 * Plays the penguin entrance. Each enable restarts a sequence: hide the skeleton, wait 1.5
 * seconds, show a temporary free-spin count popup for 1.2 seconds, wait another 1.5 seconds, then
 * play a sound and show and restart the skeleton animation.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;


public class PangSlotPenguinAct : MonoBehaviour
{
	public GameObject youHaveFreeSpin;

	public SkeletonAnimation skeletonAni;

	void Awake()
	{
	}

	void Start()
	{

	}

	void Update()
	{
	}


	void OnEnable()
	{
		// Stopping first keeps a re-enable from running two sequences at once.
		StopAllCoroutines();
		StartCoroutine( playAniInterval() );
	}

	IEnumerator playAniInterval()
	{
		skeletonAni.gameObject.SetActive( false );

		yield return new WaitForSeconds( 1.5f );

		PangSlotManager pangManager = FindObjectOfType<PangSlotManager>();
		var tObj = Instantiate( youHaveFreeSpin ) as GameObject;
		tObj.transform.Find( "txt" ).Find( "cnt" ).GetComponent<tk2dTextMesh>().text = pangManager.bFreeSpin_Count.ToString();
		Destroy( tObj, 1.2f );


		yield return new WaitForSeconds( 1.5f );

		PangSlotManager.sndPlayer.playSound( 12 ); // penguin pop
		skeletonAni.gameObject.SetActive( true );
		skeletonAni.Reset();
	}

}
