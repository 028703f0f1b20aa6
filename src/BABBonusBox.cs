/*
 * Drives one box in a bonus pick game: opening it plays a one-shot Spine animation and then
 * reveals either a row of hearts with a growing light (character boxes) or a money label that
 * fades and slides into place (barrel boxes). Awake saves the starting positions of the hearts and
 * light so Reset can put them back. Reset returns the box to its looping idle animation and
 * re-enables its collider; IsOpen reports a disabled collider as opened. Open disables the
 * collider, picks the select or no-select animation and starts OpenItem, which waits 0.333 s,
 * plays a sound, waits 1 s more and then reveals the result.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Holoville.HOTween;

public class BABBonusBox : MonoBehaviour {
	public bool isCharBtn;
	public SkeletonAnimation ani;
	public tk2dTextMesh txtReward;
	public BoxCollider collider;
	public string idleAniName;
	public string selectAniName;
	public string noSelectAniName;

	public Transform[] heartTrans;
	public Transform lightTran;

	Vector3 lightFirstPos;
	Vector3[] heartFirstPos;
	
	void Awake()
	{
		// Positions are saved only for character boxes, and Reset reads heartFirstPos only under
		// the same check.
		if (isCharBtn) {
			lightFirstPos = lightTran.localPosition;

			heartFirstPos = new Vector3[heartTrans.Length];
			for (int i=0; i<heartTrans.Length; i++) {
				heartFirstPos[i] = heartTrans[i].localPosition;
			}
		}
	}

	public void Reset()
	{
		//character bonus initialize
		if (isCharBtn) {
			//heart move save parent
			for (int i=0; i<heartTrans.Length; i++) {
				// Hearts are reattached to this box before their saved local positions are
				// restored, because showHeart hands these same transforms to BABBonusGame.
				heartTrans[i].parent = transform;
				heartTrans[i].localPosition = heartFirstPos[i];
			}
			lightTran.gameObject.SetActive(false);
		}

		// A count of 0 hides every heart without starting the light.
		showHeart (0, false);
		//barrel bonus initialize
		txtReward.gameObject.SetActive (false);

		ani.AnimationName = idleAniName;
		ani.loop = true;
		ani.Reset ();
		
		// The collider is fetched lazily here, in IsOpen and in Open, so any of them can run
		// first.
		if (collider == null)
			collider = gameObject.GetComponent<BoxCollider> ();
		collider.enabled = true;
	}

	public void showHeart(int p_heartCnt, bool p_isSelect = false)
	{
		// Barrel boxes have no hearts, so nothing happens for them.
		if (!isCharBtn)
			return;

		//heart default hide
		foreach(Transform t in heartTrans)
		{
			t.gameObject.SetActive(false);
		}

		//heart front
		for(int i=0; i< p_heartCnt; i++)
		{
			// p_heartCnt must not exceed heartTrans.Length, or this index goes out of range.
			heartTrans[i].gameObject.SetActive(true);
			setAni(heartTrans[i], "idle", true);
		}
		
		if(p_isSelect)
		{
			//light show
			lightTran.gameObject.SetActive(true);

			// Gives the selected box's hearts to the BABBonusGame two levels up the hierarchy.
			transform.parent.parent.GetComponent<BABBonusGame>().heartTrans = heartTrans;

			//light move
			if(p_heartCnt == 1)
			{
				lightTran.localPosition = new Vector3(heartTrans[0].localPosition.x, lightTran.localPosition.y, lightTran.localPosition.z);
			}
			else if(p_heartCnt == 2)
			{
				// Centres the light between two hearts; with hearts at x -20 and 20 it lands at x
				// 0.
				lightTran.localPosition = new Vector3((heartTrans[0].localPosition.x + heartTrans[1].localPosition.x)/2, lightTran.localPosition.y, lightTran.localPosition.z);
			}
			else
			{
				// Any other count puts the light back at its saved position.
				lightTran.localPosition = lightFirstPos;
			}

			//light scale0 to scale1
			lightTran.localScale = Vector3.zero;
			// Grows the light from zero to twice its size over 0.5 s.
			HotweenAnimation.ScaleTo(lightTran, Vector3.one * 2f, 0f, 0.5f, EaseType.AnimationCurve);
		}
	}

	public void lightHide()
	{
		// Only an active light shrinks; it stays active at zero scale afterwards.
		if (lightTran.gameObject.activeSelf) 
		{
			HotweenAnimation.ScaleTo(lightTran, Vector3.zero, 0f, 0.5f, EaseType.AnimationCurve);
		}
	}

	/// <summary>
	/// Sets the animation on track 0 of the Spine skeleton on the target, which must have a
	/// SkeletonAnimation.
	/// </summary>
	public static void setAni(Transform p_target, string aniName, bool p_isLoop){
		SkeletonAnimation tempAni = p_target.GetComponent<SkeletonAnimation>();
		tempAni.state.SetAnimation(0,aniName,p_isLoop);
	}
	
	public bool IsOpen()
	{
		if (collider == null)
			collider = gameObject.GetComponent<BoxCollider> ();
		// The opened state is the collider's disabled state, so a box can be picked only once
		// until Reset.
		return !collider.enabled;
	}

	public void Open(long money=0, bool p_isSelect = false)
	{
		if (collider == null)
			collider = gameObject.GetComponent<BoxCollider> ();
		collider.enabled = false;

		// Character boxes choose their animation by p_isSelect, barrel boxes by whether money is
		// positive.
		if (isCharBtn) {
			if (p_isSelect)
				ani.AnimationName = selectAniName;
			else
				ani.AnimationName = noSelectAniName;
		} else {
			if (money > 0)
				ani.AnimationName = selectAniName;
			else
				ani.AnimationName = noSelectAniName;
		}
		ani.loop = false;
		ani.Reset ();
		StartCoroutine (OpenItem (money,p_isSelect));
	}
	
	IEnumerator OpenItem(long money=0, bool p_isSelect = false)
	{
		yield return new WaitForSeconds(0.333f);

		if (isCharBtn) {
			if (p_isSelect)
				BABSlotManager.sndPlayer.playSound (SoundBAB.SLOT_CHARGEN_BTN_ON);
		} else {
			if (money > 0) {
				// Barrel sounds play only for the selected box; a zero amount plays the off sound.
				if (p_isSelect)
					BABSlotManager.sndPlayer.playSound (SoundBAB.SLOT_BARREL_BTN_ON);
			} else {
				if (p_isSelect)
					BABSlotManager.sndPlayer.playSound (SoundBAB.SLOT_BARREL_BTN_OFF);
			}
		}

		yield return new WaitForSeconds(1f);

		if (isCharBtn) {
			//heartdesk display
			showHeart((int)money, p_isSelect);
		} else if (money > 0) {
			//txt display
			txtReward.gameObject.SetActive (true);
			txtReward.text = GameManager.Instance.ToStringMoney (money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

			if (p_isSelect)
				txtReward.color = new Color (1f, 1f, 1f);
			else
				txtReward.color = new Color (.5f, .5f, .5f);

			// The label jumps to the centre and then moves back to its laid-out position while
			// fading in, both over 0.5 s.
			Vector3 pos = txtReward.transform.localPosition;
			txtReward.transform.localPosition = Vector3.zero;

			HotweenAnimation.AlphaFromTo (txtReward, 0f, 1f, 0f, 0.5f, EaseType.EaseInSine);
			HotweenAnimation.MoveTo (txtReward.transform, pos, 0f, 0.5f, EaseType.EaseInSine);
		}
	}
}
