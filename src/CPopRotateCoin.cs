/*
 * A coin that falls, bounces on a floor line and then flies to a fixed point while sparking
 * lights. Show sets the start position, scale and velocity. Update runs the fall and bounce only
 * after ShowCoroutine sets isShown. The bounce starts AnimationResult, which tweens the coin to
 * vTarget and then closes it.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class CPopRotateCoin : CPopupBase
{
	private float timer = 0;
	/// <summary>
	/// Static, so every coin shares this floor y and the gravity below.
	/// </summary>
	public static float coinDownPos = -180f;
	/// <summary>
	/// Displacement added to the position once per frame.
	/// </summary>
	public Vector3 vMove;
	private Vector3 vTarget;
	private float fBounce = 3f;
	public static float fGravity = -14.8f;
	
	private bool isShown = false;
	protected override void onAwake()
	{
		isIgnoreDepth = true;
		base.onAwake();
		// The flight target is chosen by screen aspect.
		if (N_Utils.is4x3Resolution()) {
			vTarget = new Vector3(-253f, 390f, 0f);
		} else if (N_Utils.is16x10Resolution()) {
			vTarget = new Vector3(-263f, 328f, 0f);
		} else {
			vTarget = new Vector3(-253f, 288f, 0f);
		}
		
	}
	
	void Update()
	{
		if (!initialized || !isShown)
			return;

		timer += Time.deltaTime;
		if( timer > 0.01f ){
			timer = 0;
			// Rolled about every 0.01 seconds; only values 91 to 99 out of 0 to 99 spawn a light,
			// 9 chances in 100.
			if(Random.Range(0, 100) > 90)
				CPopupManager.Instance.ShowLight( transform );
		}
		
		// Each frame below the floor moves the coin up by fBounce and then halves it: 3, 1.5, 0.75
		// and so on. The ninth such frame brings fBounce to about 0.0059, which starts the final
		// move.
		if (transform.localPosition.y < coinDownPos)
		{
			vMove = new Vector3(vMove.x, fBounce);
			transform.localPosition += vMove;
			fBounce = fBounce/2.0f;
			if (fBounce <= 0.01f && fBounce * 2.0f > 0.01f)
			{
				// Starts only on the frame the bounce first passes 0.01.
				MoveMyMoney();
			}
			
			return;
		}
		
		// Above the floor, gravity scaled by frame time is added to the vertical step.
		vMove.y += fGravity * Time.deltaTime;
		transform.localPosition += vMove;
	}
	
	void MoveMyMoney()
	{
		StartCoroutine("AnimationResult");
	}
	
	IEnumerator AnimationResult() {
		float fAnimationTime = 0.5f;
		// Gives the target the coin's current z.
		vTarget = vTarget + Vector3.forward * transform.localPosition.z;
		HotweenAnimation.MoveTo(transform, vTarget, 0f, fAnimationTime, EaseType.Linear, null);
		HotweenAnimation.ScaleTo(transform, new Vector3(0.9f, 0.9f, 0.9f), 0f, fAnimationTime, EaseType.Linear, null);
		yield return new WaitForSeconds(0.5f);
		CompleteAnimation();
		yield break; 
	}

	public void CompleteAnimation() {
		AudioManager.Instance.SetSound (38);
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ().goUserProfile.SendMessage ("EventChipLight");
		Close();
	}
	
	Vector3 p;
	Vector3 z;
	public void Show(Vector3 pos, Vector3 zoom, Vector3 vMove)
	{
		p = pos;
		z = zoom;
		this.vMove = vMove;
		CPopupManager.Instance.StartCoroutine(ShowCoroutine());
	}

	protected override IEnumerator ShowCoroutine()
	{

		while (!initialized)
		{
			yield return new WaitForSeconds(0.01f);
		}

		if (!isIgnoreDepth)
		{
			PopupManager.Instance.goAlpha.SetActive(true);
			CPopupBase.tk2dUICameras(false);
		}

		// Only x and y come from pos; z stays as it was.
		transform.localPosition = new Vector3(p.x, p.y, transform.localPosition.z);
		transform.localScale = z;
		gameObject.SetActive(true);
		onShow();
		// Set last so Update starts only after the coin is placed and active.
		isShown = true;
	}

}
