/*
 * Drives one clickable bonus box. Reset shows it closed and clickable; Open or NonChoiceBoxOpen
 * plays the "open" Spine animation, turns off its collider and, after a delay, reveals either a
 * free-spin sprite or a money amount. The collider's enabled flag is the box's only open/closed
 * state, and IsOpen reads it back.
 */
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;
using UnityEngine;

public class WWBonusBox : MonoBehaviour
{
    public SkeletonAnimation ani;
    public Transform sprFreeSpin;
    public tk2dTextMesh txtReward;
    public BoxCollider collider;

    /// <summary>
    /// Returns the box to its closed, full-colour state with both reward visuals hidden, and
    /// re-enables the collider so the box can be clicked again.
    /// </summary>
    public void Reset()
    {
		BoxColorReset ();
        sprFreeSpin.gameObject.SetActive(false);
        txtReward.gameObject.SetActive(false);

        ani.AnimationName = "close";
        ani.loop = false;
        ani.Reset();

        // The collider is fetched lazily here and in the other entry points, so whichever runs
        // first finds it even if the field was left empty.
        if (collider == null)
            collider = this.gameObject.GetComponent<BoxCollider>();
        collider.enabled = true;
    }

    public bool IsOpen()
    {
        if (collider == null)
            collider = this.gameObject.GetComponent<BoxCollider>();
        // A disabled collider is what marks the box as opened.
        return !collider.enabled;
    }

    public void Open( MS_BONUS_INFO.BONUS_TYPE type , long money = 0)
    {        
        if (collider == null)
            collider = this.gameObject.GetComponent<BoxCollider>();
		collider.enabled = false;

        ani.AnimationName = "open";
        ani.loop = false;
        ani.Reset();

		StartCoroutine( OpenItem( type, money ) );
    }

	public void NonChoiceBoxOpen( MS_BONUS_INFO.BONUS_TYPE type , long money = 0 )
	{
		if (collider == null)
			collider = this.gameObject.GetComponent<BoxCollider>();
		collider.enabled = false;

		// This differs from Open only in dimming the reward visuals to 40% grey first; Reset
		// restores white.
		TintColor ();
		ani.AnimationName = "open";
		ani.loop = false;
		ani.Reset();

		StartCoroutine( OpenItem( type, money ) );
	}

	public void TintColor()
	{
		var c = new Color ( 0.4f, 0.4f, 0.4f, 1f );
		sprFreeSpin.GetComponent<tk2dSprite>().color = c;
		txtReward.GetComponent<tk2dTextMesh>().color = c;
	}

	public void BoxColorReset()
	{
		var c = new Color ( 1f, 1f, 1f, 1f );
		sprFreeSpin.GetComponent<tk2dSprite>().color = c;
		txtReward.GetComponent<tk2dTextMesh>().color = c;
	}


	/// <summary>
	/// Waits 1.333 s after the open animation starts, then shows the reward. FREESPIN gets the
	/// sprite and every other type gets the money text. The shown item snaps to its local origin
	/// and tweens back to its stored position over 0.5 s while its alpha goes from 0 to 1.
	/// </summary>
	private IEnumerator OpenItem(MS_BONUS_INFO.BONUS_TYPE type, long money = 0)
    {
        yield return new WaitForSeconds(1.333f);
        
        if (type == MS_BONUS_INFO.BONUS_TYPE.FREESPIN)
        {
            sprFreeSpin.gameObject.SetActive(true);

            Vector3 pos = sprFreeSpin.transform.localPosition;
            sprFreeSpin.transform.localPosition = Vector3.zero;
            HotweenAnimation.AlphaFromTo(sprFreeSpin.gameObject.GetComponent<tk2dSprite>(), 0, 1, 0, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
            HotweenAnimation.MoveTo(sprFreeSpin.transform, pos, 0, 0.5f, EaseType.EaseInSine);
        }
        else
        {            
            txtReward.gameObject.SetActive( true );
            txtReward.text = GameManager.Instance.ToStringMoney( money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );

            Vector3 pos = txtReward.transform.localPosition;
            txtReward.transform.localPosition = Vector3.zero;
            HotweenAnimation.AlphaFromTo(txtReward, 0, 1, 0, 0.5f, EaseType.EaseInSine, 0, LoopType.Yoyo);
            HotweenAnimation.MoveTo(txtReward.transform, pos, 0, 0.5f, EaseType.EaseInSine);
        }

    }

}
