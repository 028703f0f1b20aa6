/*
 * Reveals a reward box. Open disables the collider, which doubles as the opened flag that IsOpen
 * reads and Reset restores, then a coroutine plays a sound if the box was selected, shows the
 * amount as money for chip boxes or as "X" plus the amount otherwise, and animates the label.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

public class TOMBonusBox : MonoBehaviour
{
	public bool isChipBtn;

	public tk2dTextMesh txtReward;

	public MeshCollider collider;

	private Vector3 firstTxtPos;

	public Vector3 selectedTxtPos;

	private void Awake()
	{
		// Captured once so every reveal can animate back to the label's position as placed.
		firstTxtPos = txtReward.transform.localPosition;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Reset()
	{
		txtReward.gameObject.SetActive(value: false);
		if (collider == null)
		{
			collider = base.gameObject.GetComponent<MeshCollider>();
		}
		collider.enabled = true;
	}

	public bool IsOpen()
	{
		if (collider == null)
		{
			collider = base.gameObject.GetComponent<MeshCollider>();
		}
		return !collider.enabled;
	}

	public void Open(long money = 0L, bool p_isSelect = false)
	{
		if (collider == null)
		{
			collider = base.gameObject.GetComponent<MeshCollider>();
		}
		collider.enabled = false;
		StartCoroutine(OpenItem(money, p_isSelect));
	}

	private IEnumerator OpenItem(long money = 0L, bool p_isSelect = false)
	{
		if (isChipBtn)
		{
			if (p_isSelect)
			{
				TOMSlotManager.sndPlayer.playSound(13);
			}
		}
		else if (money > 0)
		{
			if (p_isSelect)
			{
				TOMSlotManager.sndPlayer.playSound(14);
			}
		}
		else if (p_isSelect)
		{
			TOMSlotManager.sndPlayer.playSound(15);
		}
		// Selected boxes wait 1.1 s, then grow to 1.8x at selectedTxtPos and return after 1.4 s;
		// unselected boxes show greyed at once.
		if (p_isSelect)
		{
			yield return new WaitForSeconds(1.1f);
		}
		txtReward.gameObject.SetActive(value: true);
		if (isChipBtn)
		{
			txtReward.text = N_Utils.makeMoneyString(money, 4, 1);
		}
		else
		{
			txtReward.text = "X" + money;
		}
		if (p_isSelect)
		{
			txtReward.color = new Color(1f, 1f, 1f);
		}
		else
		{
			txtReward.color = new Color(0.5f, 0.5f, 0.5f);
		}
		// The label drops 50 units before tweening back to firstTxtPos, so it rises into place.
		txtReward.transform.localPosition += Vector3.down * 50f;
		txtReward.transform.localScale = Vector3.one;
		if (p_isSelect)
		{
			HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0f, 0.5f, EaseType.Linear);
			HotweenAnimation.ScaleTo(txtReward.transform, Vector3.one * 1.8f, 0f, 0.5f, EaseType.EaseOutCubic);
			HotweenAnimation.MoveTo(txtReward.transform, selectedTxtPos, 0f, 0.5f, EaseType.Linear);
			yield return new WaitForSeconds(1.4f);
			HotweenAnimation.ScaleTo(txtReward.transform, Vector3.one, 0f, 0.5f, EaseType.EaseOutCubic);
			HotweenAnimation.MoveTo(txtReward.transform, firstTxtPos, 0f, 0.5f, EaseType.Linear);
		}
		else
		{
			HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0f, 0.5f, EaseType.Linear);
			HotweenAnimation.MoveTo(txtReward.transform, firstTxtPos, 0f, 0.5f, EaseType.Linear);
		}
	}
}
