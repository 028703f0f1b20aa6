/*
 * Drives one bonus box through its Spine animations: idle, not selected, opening, and a looping
 * selected state. Its collider doubles as the open flag: Open disables it, Reset enables it, and
 * IsOpen reports its disabled state. The reward sprite is revealed after a delay and, for the
 * picked box, slides upward.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Holoville.HOTween;

public class JBBonusBox : MonoBehaviour
{
	public SkeletonAnimation ani;
	public tk2dSprite txtReward;
	public BoxCollider collider;
	public int boxNum;
	private Vector3 pos;

	private string idleAniName			= "ilde";
	private string nonSelectAniName		= "noselect";
	private string selectAniName		= "select";
	private string selectIdleAniName	= "select_loop";

	/// <summary>
	/// Indexed directly by the multiple byte, so 1, 2, 3 and 5 pick a sprite and 0 and 4 pick an
	/// empty name.
	/// </summary>
	private string[] eggMultiple = { string.Empty, "jack_bonusx1", "jack_bonusx2", "jack_bonusx3", string.Empty, "jack_bonusx5" };

	void Awake()
	{
		// The reward text's starting position, used by Reset.
		pos = txtReward.transform.localPosition;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Reset()
	{
		txtReward.gameObject.SetActive(false);
		txtReward.transform.localPosition = pos;
		ani.state.SetAnimation(0, idleAniName, true);
		if (collider == null) collider = gameObject.GetComponent<BoxCollider>();
		collider.enabled = true;
	}

	/// <summary>
	/// Any disabled collider reads as open, including when JBBonusGame turns colliders off during
	/// its intro.
	/// </summary>
	public bool IsOpen()
	{
		if (collider == null) collider = gameObject.GetComponent<BoxCollider>();
		return !collider.enabled;
	}

	public void NonSelect()
	{
		ani.state.SetAnimation(0, nonSelectAniName, false);
	}

	public void Open(byte p_multiple, bool p_isSelect = false)
	{
		if (collider == null) collider = gameObject.GetComponent<BoxCollider>();
		collider.enabled = false;
		JBSlotManager.sndPlayer.playSound(18);
		ani.state.SetAnimation(0, selectAniName, false);
		StartCoroutine(OpenItem(p_multiple, p_isSelect));
	}

	/// <summary>
	/// The picked box waits 1.5 s before its select loop. The reveal then follows 0.5 s later. pos
	/// is re-saved before the 50-unit slide, so Reset returns the text to its spot before the
	/// slide.
	/// </summary>
	IEnumerator OpenItem(byte p_multiple, bool p_isSelect = false)
	{
		float moveDis = 50f;
		if (p_isSelect)
		{
			yield return new WaitForSeconds(1.5f);
			ani.state.SetAnimation(0, selectIdleAniName, true);
		}
		yield return new WaitForSeconds(0.5f);
		txtReward.gameObject.SetActive(true);
		txtReward.SetSprite(eggMultiple[p_multiple]);
		pos = txtReward.transform.localPosition;
		if (p_isSelect)
		{
			HotweenAnimation.MoveTo(txtReward.transform, new Vector3(txtReward.transform.localPosition.x, txtReward.transform.localPosition.y + moveDis, txtReward.transform.localPosition.z), 0f, 0.5f, EaseType.Linear, null);
			JBSlotManager.sndPlayer.playSound(19);
		}
	}
}
