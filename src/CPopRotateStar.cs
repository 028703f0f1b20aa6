/*
 * Animates a star popup that falls under gravity, bounces with shrinking height at a fixed floor,
 * then flies to a corner target, shrinks and closes with a sound. Show stores position, scale and
 * velocity and starts ShowCoroutine. Once the base class reports initialized, ShowCoroutine places
 * the star and sets isShown, which lets Update begin the motion.
 */
using UnityEngine;
using System.Collections;

public class CPopRotateStar : CPopupBase {
	
	private float fBounce = 3.0f;
	private float timer;
 	public Vector3 vMove;
	private Vector3 vTarget;
	public static float starDownPos = -180f ;
	public static float fGravity = -14.8f ;
	
	private bool isShown ;
 	private Vector3 p ;
 	private Vector3 z ;
 
	// Use this for initialization
	protected override void onAwake () {
		 isIgnoreDepth = true;
		 base.onAwake();
		 
		// The target x is fixed. Only y changes with the aspect ratio, with one value for 4:3, one
		// for 16:10 and one for all other screens.
		if( N_Utils.is4x3Resolution() ){
			vTarget = new Vector3( -263 , 440 , 0f );
		}else if( N_Utils.is16x10Resolution() ){
			vTarget = new Vector3( -263 ,362 , 0f );
		}else{
			vTarget = new Vector3( -263 ,328 , 0f );
		}
	}
	
	void Update () {
		if( !initialized ) return ;
		if( !isShown ) return;
		
		timer += Time.deltaTime;
		// Random.Range with ints excludes 100, so only 91 to 99 pass. That gives about a 9% chance
		// of a light effect on each 0.01 s tick.
		if( timer > 0.01f ){
			timer = 0f;
			if(Random.Range(0 , 100) > 90){
				CPopupManager.Instance.ShowLight(transform);
			}
		}
		
		// Below the floor, each frame pushes the star up by fBounce and halves it: 3, 1.5, 0.75 …
		// 0.0117. That ninth push leaves 0.0059, which triggers the exit once.
		if( transform.localPosition.y < starDownPos ){
			vMove = new Vector3( vMove.x , fBounce , 0f );
			transform.localPosition += vMove;
			fBounce /= 2.0f ;
			// Starts only on the frame the bounce first passes 0.01.
			if( fBounce <= 0.01f && fBounce * 2.0f > 0.01f ){
				MoveMyExp();
			}
		}else{
			vMove.y += fGravity * Time.deltaTime ;
			transform.localPosition += vMove;
 		}
	}
	
	void MoveMyExp(){
		StartCoroutine("AnimationResult");
	}
	
	IEnumerator AnimationResult(){
		float fAnimationTime = 0.5f;
		
		// vTarget has z 0, so the star keeps its current depth and moves only in x and y.
		vTarget = vTarget + Vector3.forward * (transform.localPosition.z);
		HotweenAnimation.MoveTo(this.transform ,
							vTarget , 
							0f , fAnimationTime , 
							Holoville.HOTween.EaseType.Linear );

		HotweenAnimation.ScaleTo( transform ,
							new Vector3(0.9f , 0.9f , 0.9f) ,
							0f , fAnimationTime , 
							Holoville.HOTween.EaseType.Linear );

		yield return new WaitForSeconds( 0.5f );
		
		CompleteAnimation();
	}
	
	public void CompleteAnimation(){
		AudioManager.Instance.SetSound(38);
		Close();
	}
	
	public void Show(Vector3 pos , Vector3 zoom , Vector3 vMove){
		p = pos ;
		z = zoom ;
		this.vMove = vMove ;
		// Runs on the manager because this popup stays inactive until ShowCoroutine activates it,
		// and Unity cannot start coroutines on inactive objects.
		CPopupManager.Instance.StartCoroutine( ShowCoroutine() );
	}
	
	protected override IEnumerator ShowCoroutine(){
		while( !initialized )  yield return new WaitForSeconds( 0.01f );
		
		if( !isIgnoreDepth ) {
			PopupManager.Instance.goAlpha.SetActive(true);
			CPopupBase.tk2dUICameras(false);
		}
		transform.localPosition = new Vector3(p.x , p.y , transform.localPosition.z);
		transform.localScale = z;
		
		gameObject.SetActive(true);
		onShow();
		
		isShown = true;
	}
}
