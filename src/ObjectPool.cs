/*
 * Keeps a fixed set of OPObject instances made from one template. Awake moves the pool 2000 units
 * up and builds it from preTargetObj. initPool uses the template itself as slot 0, clones it for
 * the other slots and registers each one, which hides them. getObject activates and returns the
 * first inactive object, or null when all are active.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {
	
	private Transform myTransform = null;
	
	public GameObject preTargetObj = null;
	
	private OPObject[] objsArr;
	public byte poolSize = 1;
	
	//---------------------------------------------
	void Awake () {
		
		transform.localPosition = (Vector3.up)*2000;
		if(preTargetObj) {
			initPool(preTargetObj, poolSize);
		}
	}
	
	public void initPool(GameObject p_targetObj, byte p_poolSize) {
		myTransform = transform;
		poolSize = p_poolSize;
		
		objsArr = new OPObject[p_poolSize];
		// The template must carry an OPObject, because slot 0 is the template's own component.
		objsArr[0] = p_targetObj.GetComponent<OPObject>();
		
		for(int i=1; i<p_poolSize; ++i) {
			objsArr[i] = (Instantiate(p_targetObj) as GameObject).GetComponent<OPObject>();
			objsArr[i].initObj(this);
		}
		
		objsArr[0].initObj(this);
	}

	public GameObject getObject() {
		foreach(OPObject t_obj in objsArr) {
			if(t_obj.gameObject.activeSelf == false) {
				t_obj.gameObject.SetActive(true);
				return t_obj.gameObject;
			}
		}
		
		Debug.LogWarning("getObject = Null");
		return null;
	}
	
	//---------------------------------------------
	void Start () {
	}

	//---------------------------------------------
	void Update () {
	}
}
