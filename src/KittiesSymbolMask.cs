/*
 * Hides all symbolMask objects while the sibling SkeletonAnimation plays any animation listed in
 * disableMaskAnimName and shows them otherwise, rechecking each frame through a coroutine that
 * restarts itself, run between OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections;

public class KittiesSymbolMask : MonoBehaviour {
	
	public GameObject[]     symbolMask;
	public string[]			disableMaskAnimName;
	private int				active = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable() {
		StartCoroutine("CheckAnimationMask");
	}

	void OnDisable() {
		StopCoroutine("CheckAnimationMask");
	}

	IEnumerator CheckAnimationMask() {
	    for(int i=0; i<disableMaskAnimName.Length;i++){
			 if(this.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName == disableMaskAnimName[i].ToString()){
				 active = 1;
				 break;
			 } else {
				 active = 0;
			 }
		}
		ActiveMask(active);
		yield return 0;
		StartCoroutine("CheckAnimationMask");
	}

	void ActiveMask(int p_act){
		// An empty name list leaves active at -1 on the first pass, so the masks stay as they are.
		if(p_act == -1)
			return;

		if(p_act == 1){
			for(int i=0; i<this.symbolMask.Length; i++){
				symbolMask[i].SetActive(false);
			}
		} else {
			for(int i=0; i<this.symbolMask.Length; i++){
				symbolMask[i].SetActive(true);
			}
		}
	}
}
