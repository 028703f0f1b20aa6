/*
 * Animates a coin sprite that cycles through eight frames, falls under gravity and bounces near a
 * floor height, then flies to a target position and destroys itself. Update drives the frames,
 * fall and bounce; once the bounce lift is small enough, a coroutine tweens the coin for half a
 * second before signalling the profile.
 */
using UnityEngine;
using System.Collections;

public class SLResultCoin : MonoBehaviour {

	public UISprite sprite;
	public Vector3		vMove;
	public GameObject	objLight;

	private float timer 				= 0;
	/// <summary>
	/// Keeps MoveMyMoney to a single call, since the bounce check keeps passing afterwards.
	/// </summary>
	protected bool  bMoving 			= false;

	private int currentIdx 				= 1;
	protected float fResist 			= 4f;
	private float fBounce 				= 3f;

	public static float fGravity 		= -14.8f;
	public static float coinDownPos 	= -180f;
	private Vector3 vTarget 			= new Vector3(-253, 288, 0);

	void Start() {
	
	}

	private void MoveMyMoney()
	{
		bMoving = true;
		StartCoroutine("AnimationResult");
	}

	public void SetTargetPos( Vector3 _vTarget )
	{
		vTarget = _vTarget;
	}

	public void CompleteAnimation()
	{
		AudioManager.Instance.SetSound(38);

		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.SendMessage("EventChipLight");
		Destroy(gameObject);
	}

	IEnumerator AnimationResult()
	{
		float fAnimationTime = 0.5f;
		HotweenAnimation.MoveTo(transform, vTarget, 0, fAnimationTime, Holoville.HOTween.EaseType.Linear);
		HotweenAnimation.ScaleTo(transform, new Vector3(0.9f , 0.9f , 0.9f ), 0, fAnimationTime, Holoville.HOTween.EaseType.Linear);

		// Matches the 0.5 s tween, so the destroy comes after it ends.
		yield return new WaitForSeconds(0.5f);
		CompleteAnimation();
	}

	void Update() {
	
		timer += Time.deltaTime;
		if( timer > 0.01f )
		{
			timer = 0;
			currentIdx++;
			if( currentIdx > 8 )
				currentIdx = 1;
			
			sprite.spriteName = string.Format("chipAni_0{0}",currentIdx.ToString());

			// Values 91 to 99 pass, about a 9% chance per frame step.
			if( Random.Range(0,100) > 90 )
				gameObject.transform.parent.SendMessage("EventLight",transform);
		}

		if( transform.localPosition.y < coinDownPos )
		{
			// Below the floor the lift halves each frame; from 3 it reaches 0.01 or less after
			// nine halvings.
			vMove = new Vector3(vMove.x,fBounce,0);
			transform.localPosition += vMove;

			fBounce = fBounce / 2;
			if( fBounce <= 0.01f && !bMoving )
				MoveMyMoney();
		}
		else
		{
			vMove.y += fGravity * Time.deltaTime;
			transform.localPosition += vMove;
		}

	}
}
