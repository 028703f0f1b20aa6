/*
 * Once isAuto is set at Start, spins the transform every frame about the up or forward axis at
 * rotSpd degrees per second, scaled by frame time, after first yielding one frame.
 */
using UnityEngine;
using System.Collections;

public class ObjRotate : MonoBehaviour {
	public enum RotType {up, down, left, right, forward};
	public RotType rotType = RotType.up;
	
	public float rotSpd = 360;
	
	public bool isAuto;
	
	private Transform myTransform = null;
	
	//---------------------------------------------
	void Start () {
		myTransform = this.transform;
		
		if(isAuto) {
			StartCoroutine(startRotate());
		}
	}

	//---------------------------------------------
	void Update () {
	}
	
	IEnumerator startRotate() {
		while(true){
			yield return null;
			
			if(rotType == RotType.up) {
				myTransform.Rotate(Vector3.up * rotSpd *Time.deltaTime);
			}
			else if(rotType == RotType.forward) {
				myTransform.Rotate(Vector3.forward * rotSpd *Time.deltaTime);
			}
		}
	}
	
}
