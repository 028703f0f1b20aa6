/*
 * Drives one pickable box in the bonus round. Reset returns the box to a closed, looping idle
 * state, hides every reward visual and enables its collider. Open disables the collider, plays the
 * select or noselect animation and starts OpenItem to reveal the reward. The collider's enabled
 * state serves as the open flag, so IsOpen is true only after Open has run and before the next
 * Reset. OpenItem picks the visual by type: 0 shows money text, 1 the free-spin sprite and 2 the
 * chance sprite. A selected box gets full alpha and a sound, and for type 2 it also sends extra
 * chances up the hierarchy.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class GDBonusBox : MonoBehaviour 
{
	public SkeletonAnimation ani;
	public Transform sprChance;
	public Transform sprFreeSpin;
	public tk2dTextMesh txtReward;
	public BoxCollider collider;

	private string idleAniName = "idle";
	private string selectAniName = "select";
	private string selectIdleAniName = "select_idle";
	private string noSelectAniName = "noselect";


	// Use this for initialization
	void Start () 
	{	
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Reset()
	{
		sprFreeSpin.gameObject.SetActive(false);
		sprChance.gameObject.SetActive(false);
		txtReward.gameObject.SetActive(false);

		ani.AnimationName = idleAniName;
		ani.loop = true;
		ani.Reset();

		// The collider is looked up lazily in Reset, IsOpen and Open, so any of them can run first
		// even when no reference was assigned.
		if(collider == null)
		{
			collider = gameObject.GetComponent<BoxCollider>();
		}
		collider.enabled = true;
	}

	public bool IsOpen()
	{
		if(collider == null)
		{
			collider = gameObject.GetComponent<BoxCollider>();
		}
		return !collider.enabled;
	}

	public void Open(byte p_type, long money = 0, bool p_isSelect = false)
	{
		if(collider == null)
		{
			collider = gameObject.GetComponent<BoxCollider>();
		}

		collider.enabled = false;

		if(p_isSelect)
		{
			ani.AnimationName = selectAniName;
		}else
		{
			ani.AnimationName = noSelectAniName;
		}

		ani.loop = false;
		ani.Reset();

		StartCoroutine(OpenItem(p_type, money, p_isSelect));
	}

	IEnumerator OpenItem(byte p_type, long money = 0, bool p_isSelect = false)
	{
		if(p_isSelect)
		{
			// A selected box waits 1.5 seconds for the non-looping select animation to finish
			// before switching to the looping select_idle, while an unselected box reveals its
			// reward at once.
			yield return new WaitForSeconds(1.5f);
			ani.state.SetAnimation(0, selectIdleAniName, true);
		}

		if(p_type == 0) //Money
		{
			txtReward.gameObject.SetActive(true);
			txtReward.text =GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

			// The reward is snapped to the box centre and then tweened back to its saved local
			// position over 0.5 s, so it seems to rise out of the box.
			Vector3 pos = txtReward.transform.localPosition;
			txtReward.transform.localPosition = Vector3.zero;

			if(p_isSelect)
			{
				HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
				GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.BONUS_MONEY);
			}else
			{
				HotweenAnimation.AlphaFromTo(txtReward, 0f, 0.5f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
			}
			
			HotweenAnimation.MoveTo(txtReward.transform, pos, 0f, 0.5f, EaseType.EaseInSine, null);

		}else if(p_type == 1) //FreeSpin
		{
			sprFreeSpin.gameObject.SetActive(true);
			Vector3 pos = sprFreeSpin.transform.localPosition;
			sprFreeSpin.transform.localPosition = Vector3.zero;

			if(p_isSelect)
			{
				HotweenAnimation.AlphaFromTo(sprFreeSpin.gameObject.GetComponent<tk2dSprite>(), 0f, 1f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
				GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.BONUS_FREESPIN);
			}else
			{
				HotweenAnimation.AlphaFromTo(sprFreeSpin.gameObject.GetComponent<tk2dSprite>(), 0f, 0.5f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
			}
			
			HotweenAnimation.MoveTo(sprFreeSpin.transform, pos, 0f, 0.5f, EaseType.EaseInSine, null);
		}else if(p_type == 2) //Chance
		{
			sprChance.gameObject.SetActive(true);
			Vector3 pos = sprChance.transform.localPosition;
			sprChance.transform.localPosition = Vector3.zero;

			if(p_isSelect)
			{
				HotweenAnimation.AlphaFromTo(sprChance.gameObject.GetComponent<tk2dSprite>(), 0f, 1f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
				// The chance count travels in money, cast to byte, and reaches any addChance
				// method on the grandparent's components by SendMessage.
				transform.parent.parent.SendMessage("addChance", (byte)money);
				GDSlotManager.sndPlayer.playSound(GDSlotManager.GDSound.BONUS_FREESPIN);
			}else
			{
				HotweenAnimation.AlphaFromTo(sprChance.gameObject.GetComponent<tk2dSprite>(), 0f, 0.5f, 0f, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
			}
			
			HotweenAnimation.MoveTo(sprChance.transform, pos, 0f, 0.5f, EaseType.EaseInSine, null);
		}
	}
}
