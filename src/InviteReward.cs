/*
 * Marks an invite reward as achieved only once. It swaps the background sprite, then shows the
 * stamp shrinking from scale 30 to normal over half a second.
 */
using UnityEngine;
using Holoville.HOTween;

public class InviteReward : MonoBehaviour
{
	protected Transform myTrans;
	protected UISprite spriteBack;
	public GameObject goStamp;
	protected bool bAnimation;

	void Awake()
	{
		myTrans = transform;
		spriteBack = myTrans.GetComponent<UISprite>();
	}

	public void InviteAchieve()
	{
		if (bAnimation)
			return;

		spriteBack.spriteName = "popup_inviteRewards_image_dis";
		goStamp.SetActive(true);
		goStamp.transform.localScale = new Vector3(30f, 30f, 30f);
		HotweenAnimation.ScaleTo(goStamp.transform, new Vector3(1f, 1f, 1f), 0f, 0.5f, EaseType.Linear, null);
		bAnimation = true;
	}
}
