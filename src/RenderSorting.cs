/*
 * Once, in Awake, copies iSorting into the sorting order of the Renderer on this Spine
 * SkeletonAnimation's object.
 */
using UnityEngine;

public class RenderSorting : MonoBehaviour 
{
	public int iSorting;

	void Awake()
	{
		Transform myTrans = transform;
		Renderer mRender = myTrans.GetComponent<Spine.Unity.SkeletonAnimation> ().GetComponent<Renderer> ();
		mRender.sortingOrder = iSorting;
	}
}
