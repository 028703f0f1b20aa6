/*
 * destroy waits p_time seconds and then destroys the whole GameObject immediately; destroyObj does
 * it right away. The wait runs on this object, so deactivating it first cancels the pending
 * destruction.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class N_SkeletonAniDestroyer : MonoBehaviour {

	public SkeletonAnimation skelAni;

	public void destroy(float p_time)
	{
		this.StartCoroutine( this.destroyInterval(p_time) );
	}

	private IEnumerator destroyInterval(float p_time)
	{
		yield return new WaitForSeconds( p_time );

		this.destroyObj();
	}

	public void destroyObj()
	{
		Object.DestroyImmediate(this.gameObject);
	}
	

}
