/*
 * A pickable reward box for a bonus round. Reset hides the amount, loops the closed animation and
 * enables the collider. Open disables the collider, plays the opening animation and shows the
 * amount after a delay. The collider's enabled flag is the box's open state as IsOpen reports it,
 * so a box can be opened again only after Reset.
 */
using UnityEngine;
using System.Collections;

public class TOTBonusBox : MonoBehaviour {
	public Spine.Unity.SkeletonAnimation ani;

	public Transform sprFreeSpin;
	public tk2dTextMesh txtReward;

	public BoxCollider collider;

	public void Reset() {
		txtReward.gameObject.SetActive(false);
		ani.state.SetAnimation(0,"01",true);
		if(collider == null) collider = this.gameObject.GetComponent<BoxCollider>();
		collider.enabled = true;
	}

	public bool IsOpen() {
		if(collider == null) collider = this.gameObject.GetComponent<BoxCollider>();
		return !collider.enabled;
	}

	public void Open(long money=0, bool p_isSelect = false) {
		if(collider == null) collider = this.gameObject.GetComponent<BoxCollider>();
		collider.enabled = false;

		ani.state.SetAnimation(0,"02",false);

		StartCoroutine(OpenItem(money, p_isSelect));
	}
	
	IEnumerator OpenItem(long money=0, bool p_isSelect = false) {
		yield return new WaitForSeconds(1.333f);

		txtReward.gameObject.SetActive(true);
		txtReward.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		
		// Full white marks a box opened with p_isSelect true; other boxes show their amount in
		// grey.
		if(p_isSelect)
			txtReward.color = new Color(1f,1f,1f);
		else
			txtReward.color = new Color(0.5f,0.5f,0.5f);

		Vector3 pos = txtReward.transform.localPosition;
		// The text starts at the box centre, then fades in and slides back to its laid-out
		// position over 0.5 s.
		txtReward.transform.localPosition = Vector3.zero;
		HotweenAnimation.AlphaFromTo(txtReward,0,1,0,0.5f,Holoville.HOTween.EaseType.EaseInSine,0,Holoville.HOTween.LoopType.Yoyo);
		HotweenAnimation.MoveTo(txtReward.transform,pos,0f,0.5f,Holoville.HOTween.EaseType.EaseInSine);
	}

}
