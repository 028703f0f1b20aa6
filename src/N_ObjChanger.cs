/*
 * Stores the index and hands objs and the index to N_Utils.setObjActiveInArr; each enable
 * reapplies the stored index.
 */
using UnityEngine;

public class N_ObjChanger : MonoBehaviour {

	public GameObject[] objs;
	public int objIndex = 0;

	void OnEnable()
	{
		this.setObj( this.objIndex );
	}

	public void setObj(int p_index )
	{
		this.objIndex = p_index;

		N_Utils.setObjActiveInArr( objs, p_index );
	}
}
