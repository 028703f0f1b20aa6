/*
 * Spawns a copy of the Spine prefab aniTran under this object on enable, when isCanShow is true.
 * Each enable first destroys the copy left by the previous one.
 */
using UnityEngine;
using Spine.Unity;

public class N_SkeletonAniActiveCon : MonoBehaviour {

	public Transform aniTran;
	Transform myTransform;
	SkeletonAnimation tAniObj;

	public bool isCanShow = false;
	bool isAlreadyDisAble = false;

	void OnEnable () {

		if(tAniObj != null)
		{
			this.detroyAni();
		}

		// Setting this on every enable makes the next OnDisable return early, so cleanup waits for
		// the next OnEnable.
		this.isAlreadyDisAble = true;
		if(this.myTransform == null)
		{
			this.myTransform = this.transform;
		}

		if(this.isCanShow == false)
		{
			return;
		}

		Transform ani = Object.Instantiate(aniTran) as Transform;
		// Parenting through .parent keeps world values, so position and scale are reset
		// afterwards.
		ani.parent =  this.myTransform;
		ani.localPosition = Vector3.zero;
		ani.localScale = Vector3.one;
		
		this.tAniObj = ani.GetComponent<SkeletonAnimation>();
		this.tAniObj.gameObject.SetActive(true);
	}
	

	void OnDisable()
	{
		if(this.isAlreadyDisAble == true)
		{
			return;
		}
		
		this.isAlreadyDisAble = true;
		this.detroyAni();
	}



    private void detroyAni()
    {
		if(this.tAniObj != null)
		{
			// Immediate destruction removes the old copy before a new one is made in the same
			// call.
			Object.DestroyImmediate(this.tAniObj.gameObject);
		}
	}

}
