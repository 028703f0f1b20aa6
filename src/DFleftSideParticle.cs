/*
 * Flies this object along an arc to a target symbol, then raises the freezy level. shotBullet
 * starts moveToTarget, which ends by calling slotManager.SetFreezyLevel, playing FreezyLvUP_C and
 * destroying the object after 0.3 s. With a null target it stops at once and does none of these.
 */
using UnityEngine;
using System.Collections;

public class DFLeftSideParticle : MonoBehaviour {
	public GameObject targetSymbol;
	Transform myTransform;
	public float zDepth = 0;

	int targetIdx;
	DFSlotManager slotManager;
	// Use this for initialization
	void Start () {
		
	}

	void Awake(){
		slotManager = FindObjectOfType<DFSlotManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void shotBullet(GameObject p_target , int idx){
		targetSymbol = p_target;
		myTransform = transform;
		StartCoroutine(moveToTarget());
		targetIdx = idx;
	}

	public Transform explosionEffect;
	private float trajectoryHeight = 250;

	IEnumerator moveToTarget(){
		if(targetSymbol == null)
		{
			yield break;
		}
		
		Vector3 startPos = myTransform.localPosition;
		Transform tParent = targetSymbol.transform.parent;
		// Briefly reparenting the target reads its position in this object's parent space; its
		// parent is then restored.
		targetSymbol.transform.parent = myTransform.parent;
		
		Vector3 targetPos = new Vector3(targetSymbol.transform.localPosition.x, targetSymbol.transform.localPosition.y, myTransform.localPosition.z);
		
		targetSymbol.transform.parent = tParent;
		float cTime = 0;
		while(Vector3.Distance(myTransform.localPosition , targetPos)  > 0.01f){
			yield return 0;
			
			// With mvSpd 1 the flight takes about one second; at cTime 0.5 it is at the midpoint
			// lifted 250 units, and past 1 Lerp clamps to the target so the loop ends.
			cTime += Time.deltaTime * mvSpd;
			Vector3 currentPos = Vector3.Lerp(startPos,targetPos,cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
			myTransform.localPosition = currentPos;
		}

		Debug.Log("myTransform.localPosition " + myTransform.localPosition);

		slotManager.SetFreezyLevel();
		DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.FreezyLvUP_C);

		Destroy(this.gameObject , 0.3f);
	}
	public float mvSpd = 1;
}
