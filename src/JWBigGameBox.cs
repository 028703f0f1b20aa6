/*
 * Drives one box of the pick-a-box bonus: its Spine skeleton animation, its collider, and the
 * free-spin, re-spin and money reward displays. The collider's enabled state doubles as the open
 * flag. Reset turns it on, while Open (a player's pick) and NonChoiceBoxOpen (an automatic reveal
 * of an unpicked box) turn it off before starting the OpenItem coroutine. OpenItem waits, then
 * shows the reward view that matches the bonus type with a fade and a slide from the box centre,
 * and leaves picked boxes in a looping animation. TintColor grays unpicked boxes, and
 * BoxColorReset undoes that on Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class JWBigGameBox : MonoBehaviour
{
    public SkeletonAnimation ani;
    public Transform sprFreeSpin;
    public tk2dTextMesh txtReward;
    public BoxCollider collider;

	public Transform sprReSpin;

    public void Reset()
    {
        BoxColorReset();

        sprFreeSpin.gameObject.SetActive(false);
        txtReward.gameObject.SetActive(false);
		sprReSpin.gameObject.SetActive(false);
        ani.state.SetAnimation(0, "idle", true);

        // The collider field may be unassigned, so each method that touches it fetches the
        // BoxCollider lazily.
        if (collider == null)
            collider = gameObject.GetComponent<BoxCollider>();

        collider.enabled = true;
    }

    public bool IsOpen()
    {
        if (collider == null)
            collider = gameObject.GetComponent<BoxCollider>();

        // Open and NonChoiceBoxOpen disable the collider, so a disabled collider means the box has
        // been opened and takes no more clicks.
        return !collider.enabled;
    }

    public void Open(MS_SL76_BONUS_INFO.BONUS_TYPE type, byte cnt, long money = 0)
    {
        if (collider == null)
            collider = gameObject.GetComponent<BoxCollider>();

        collider.enabled = false;
		ani.state.SetAnimation(0, "select", false);

        // Picked boxes pass index 0; the sound check in OpenItem applies only to unpicked ones.
        StartCoroutine(OpenItem(type, true, cnt, 0, money));
    }

    public void NonChoiceBoxOpen(MS_SL76_BONUS_INFO.BONUS_TYPE type, byte cnt, int idx, long money = 0)
    {
        if (collider == null)
            collider = gameObject.GetComponent<BoxCollider>();

        collider.enabled = false;

        TintColor();

        ani.state.SetAnimation(0, "noselect", false);
        StartCoroutine(OpenItem(type, false, cnt, idx, money));
    }

    public void TintColor()
    {
        // Gray at 40% brightness with full alpha marks rewards the player did not pick.
        var tintColor = new Color(0.4f, 0.4f, 0.4f, 1f);
		sprFreeSpin.GetComponent<tk2dSprite>().color = tintColor;
        sprFreeSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().color = tintColor;
		sprReSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().color = tintColor;
		txtReward.GetComponent<tk2dTextMesh>().color = tintColor;
		sprReSpin.GetComponent<tk2dSprite>().color = tintColor;
    }

    public void BoxColorReset()
    {
        var resetColor = new Color(1f, 1f, 1f, 1f);
        sprFreeSpin.GetComponent<tk2dSprite>().color = resetColor;
		sprFreeSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().color = resetColor;
		sprReSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().color = resetColor;
		sprReSpin.GetComponent<tk2dSprite>().color = resetColor;
        txtReward.GetComponent<tk2dTextMesh>().color = resetColor;
    }

    IEnumerator OpenItem(MS_SL76_BONUS_INFO.BONUS_TYPE type, bool selected, byte cnt, int idx, long money = 0)
    {
        // Only the first unpicked box (index 0) plays the select sound, so a batch reveal makes
        // one sound rather than one per box.
        if (!selected && idx == 0)
            JWManager.sndPlayer.playSound((int)JWSlotSoundPlayer.SoundType.BONUS_SELECT);

        // Together the two waits hold the reward back for 1.333s, after which picked boxes play
        // the pin sound.
        yield return new WaitForSeconds(0.333f);

        yield return new WaitForSeconds(1f);
        if (selected)
            JWManager.sndPlayer.playSound((int)JWSlotSoundPlayer.SoundType.BONUS_SELECT_PIN);

        // Types other than FREESPIN, RESPIN and MONEY show no reward view.
        if (type == MS_SL76_BONUS_INFO.BONUS_TYPE.FREESPIN)
        {
            sprFreeSpin.gameObject.SetActive(true);
            sprFreeSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = string.Format("x {0}", cnt);
			// Save the laid-out position, snap to the box's local origin and tween back over 0.5s,
			// so the reward seems to slide out of the box while fading in from alpha 0.
			var pos = sprFreeSpin.transform.localPosition;
			sprFreeSpin.transform.localPosition = Vector3.zero;

			HotweenAnimation.AlphaFromTo(sprFreeSpin.gameObject.GetComponent<tk2dSprite>(), 0f, 1f, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine,0,Holoville.HOTween.LoopType.Yoyo);
			HotweenAnimation.MoveTo(sprFreeSpin.transform, pos, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine, null);

        }
		else if (type == MS_SL76_BONUS_INFO.BONUS_TYPE.RESPIN)
		{
			sprReSpin.gameObject.SetActive(true);
			sprReSpin.transform.FindChild("cnt").GetComponent<tk2dTextMesh>().text = string.Format("x {0}", cnt);
			var pos = sprReSpin.transform.localPosition;
			sprReSpin.transform.localPosition = Vector3.zero;

			HotweenAnimation.AlphaFromTo(sprReSpin.gameObject.GetComponent<tk2dSprite>(), 0f, 1f, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine,0,Holoville.HOTween.LoopType.Yoyo);
			HotweenAnimation.MoveTo(sprReSpin.transform, pos, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine, null);
		}
        else if (type == MS_SL76_BONUS_INFO.BONUS_TYPE.MONEY)
        {
            // MONEY shows the money value through GameManager's money formatting; cnt is not used
            // for this type.
            txtReward.gameObject.SetActive(true);
            txtReward.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			var pos = txtReward.transform.localPosition;
			txtReward.transform.localPosition = Vector3.zero;

			HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine,0,Holoville.HOTween.LoopType.Yoyo);
			HotweenAnimation.MoveTo(txtReward.transform, pos, 0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine, null);
        }

        // After 0.7s more, picked boxes switch to a looping select animation; unpicked ones keep
        // the animation that NonChoiceBoxOpen started.
        if (selected)
        {
            yield return new WaitForSeconds(0.7f);
            ani.state.SetAnimation(0, "select_loop", true);
        }
    }
}
