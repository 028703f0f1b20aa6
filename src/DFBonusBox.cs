/*
 * A single pick box in the bonus round, driven by a Spine animation. Reset loops "idle" and
 * re-enables the collider. Open disables the collider, plays the named animation (with "_noselect"
 * appended for boxes the player did not pick) and starts OpenItem. After a delay, OpenItem fades
 * the reward text in, white when picked and gray otherwise, and then queues a looping "_roop"
 * animation on the picked box. The collider's enabled flag doubles as the open state that IsOpen
 * reports.
 */
using UnityEngine;
using Spine.Unity;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

public class DFBonusBox : MonoBehaviour {

	public SkeletonAnimation ani;
	public Transform sprFreeSpin;	//실버볼(기존재하지않음)

	public tk2dTextMesh txtReward;
	
	/// <summary>
	/// Fetched lazily from this GameObject by every method that touches it, so it may be left
	/// unassigned.
	/// </summary>
	public BoxCollider collider;
	public int BoxIndex;
	
	public void Reset()
	{
		txtReward.gameObject.SetActive(false);

		ani.state.SetAnimation(0, "idle", true);

		if(null == collider)
			collider = gameObject.GetComponent<BoxCollider>();

		collider.enabled = true;
	}

	public bool IsOpen()
	{
		if(null == collider)
			collider = gameObject.GetComponent<BoxCollider>();

		return (!collider.enabled);
	}

	public void Open(string aniName, bool isSelected ,long money = 0)
	{
		if(null == collider)
			collider = gameObject.GetComponent<BoxCollider>();

		collider.enabled = false;
		
		if(isSelected)
			ani.state.SetAnimation (0, aniName, false);
		else
		{
			string fileName = string.Empty;
			fileName = string.Format("{0}{1}",aniName,"_noselect");
			ani.state.SetAnimation (0, fileName, false);
		}

		StartCoroutine(OpenItem(aniName,isSelected,money));
	}

	IEnumerator OpenItem(string name , bool isSelected ,long money = 0)
	{
		yield return new WaitForSeconds(1.333f);

		if(isSelected)
			txtReward.color = Color.white;
		else
			txtReward.color = Color.gray;

		txtReward.gameObject.SetActive(true);
		txtReward.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		// Saves the text's layout position; the text is then moved to the box origin and tweened
		// back there while it fades in.
		Vector3 pos = txtReward.transform.localPosition;
		txtReward.transform.localPosition = Vector3.zero;
		HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
		
		HotweenAnimation.MoveTo(txtReward.transform, pos, 0f, 0.5f, EaseType.EaseInSine, null);

		yield return new WaitForSeconds(1.5f);

		if(isSelected)	// 선택된 상자 눌러 줘야 함
		{
			string fileName = string.Empty;
			fileName = string.Format("{0}{1}",name,"_roop");
			ani.state.AddAnimation(0, fileName, true, 0f);
		}
	}
}
