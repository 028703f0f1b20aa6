/*
 * Pooled item that ObjectPool registers through initObj, which parents it under the pool at local
 * zero, records its scale and hides it. A positive autoHideTime counts down in Update, and once it
 * drops below zero the object is reset and deactivated; hide does the same at once. resetPos puts
 * the object back under the pool at its first scale, and isReset, which OnEnable clears, limits
 * that to once per activation.
 */
using UnityEngine;

public class OPObject : MonoBehaviour {
	public ObjectPool myPool = null;
	private Transform myTransform = null;
	
	public float autoHideTime = 0.0f;
	private Vector3 firstSize = Vector3.zero;
	
	//---------------------------------------------
	void Start () {
	}

	//---------------------------------------------
	void Update () {
		//.autoHideFrame 사용시 없애지 않고 내비두는 경우가 발생해서  일단은 시간 기반으로 변경.
		if(autoHideTime > 0) {
			autoHideTime -= Time.deltaTime;
		}
		
		// Only a negative value triggers hiding; zero means no timer is running.
		if(autoHideTime < 0) {
			autoHideTime = 0;
			resetPos();
			gameObject.SetActive(false);
		}
	}
	
	public void initObj(ObjectPool p_pool) {
		myPool = p_pool;
		
		if(myTransform == null) {
			myTransform = transform;
		}
		
		myTransform.parent = p_pool.transform;
		myTransform.localPosition = Vector3.zero;
		
		firstSize = myTransform.localScale;
		
		gameObject.SetActive(false);
	}
	
	private bool isReset = false;
	public void resetPos() {
		if(isReset) {
			return;
		}
		isReset = true;
		
		if(myPool != null) {
			if(myTransform == null) {
				myTransform = transform;
			}
			
			myTransform.parent = myPool.transform;
			myTransform.localPosition = Vector3.zero;
			myTransform.localScale = firstSize;
		}
	}
	
	private void hideObj() {
		autoHideTime = 0.05f;
	}
	
	public void hide() {
		resetPos();
		autoHideTime = 0.0f;
		gameObject.SetActive(false);
	}
	
	void OnEnable() {
		isReset = false;
	}

	void OnDestroy() {
	}
}
