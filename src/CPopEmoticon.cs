/*
 * Plays a looping Spine animation at a given position under a given parent for three seconds, then
 * closes. SetUp must be called before the show coroutine runs, because that coroutine reads the
 * stored parent, position and animation name.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 이모티콘
/// </summary>
public class CPopEmoticon : CPopupBase
{
    [SerializeField]
	private Spine.Unity.SkeletonAnimation ani;

	private Transform trsParent;
	private Vector3 pos;

	private string animationName;


	public void SetUp(string aAnimationName, Transform aParent, Vector3 aPosition)
	{
		animationName = aAnimationName;
		trsParent = aParent;
		pos = aPosition;

		
		
	}

    //오버라이딩한 메서드
    protected override IEnumerator ShowCoroutine()
    {
		while(!initialized)
		{
			yield return new WaitForSeconds(0.01f);
		}

		// Stays hidden while it is reparented and the animation is set, and is shown only after
		// the frame ends.
		base.gameObject.SetActive(false);
		base.transform.parent = trsParent;
		base.transform.localPosition = pos + Vector3.back;

		ani.state.SetAnimation(0, animationName, true);
		yield return new WaitForEndOfFrame();

		base.gameObject.SetActive(true);




		yield return new WaitForSeconds(3f);
		Close();
    }

	public void DestroyNow()
    {
		base.StopAllCoroutines();
		onClose();
    }


}
