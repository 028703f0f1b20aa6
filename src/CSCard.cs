/*
 * Drives one reel symbol of a slot-style spinner. A coroutine restarts itself to push the sprite
 * downward at a speed that ramps up to a cap. LateUpdate wraps the symbol back above its prevCard
 * once it falls past the bottom. StopSpin snaps it to a slot set by its index and eases it into
 * place. Cards are chained through prevCard, so the wrap keeps each one 149 units above its
 * neighbour, and SetMarkInfo and SetAnimation choose the symbol image and any looping frame
 * animation.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CSCard : MonoBehaviour {
	public float fSpinSpeed = -2000.0f;
	/// <summary>
	/// Vertical gap between neighbouring symbols, used both for wrapping and for the stop slots.
	/// </summary>
	protected Vector3 vcDistance = new Vector3(0.0f, 149.0f, 0.0f);
	public  bool bSpin = true;

	public enum eCardState {
		NORMAL,
		SPIN,
		STOP,
	}
	protected eCardState eState 	= eCardState.NORMAL;
	protected Transform myTrans;
	public CSCard prevCard;
	public CSCard nextCard;
	UISprite mySprite;
	public int id;
	public GameObject effect;
	public bool isAnim;

	public GameObject goTopAnchor;
	private string sName;
	private int iIndex;

	public string SpriteName {
		set{
			sName = value;
		}
		get {
			return sName;
		}
	}

	public float speed{
	set{
	fSpinSpeed = value;
	}
	get{
	return fSpinSpeed;
	}
	}

	public UISprite sprite{
	set{
	mySprite = value;
	}
	get{
	return mySprite;
	}
	}

	private void Awake() {
		myTrans 	= this.transform;
		mySprite = myTrans.GetComponent<UISprite>();
	}

	public void SetIndex(int idx) {
		iIndex = idx;
	}


	/// <summary>
	/// Restarts itself by name on each pass while bSpin holds. From -2000 the speed grows by 500
	/// per pass until it reaches 5000 (14 passes), so a negative start first moves the symbol
	/// upward before it runs down.
	/// </summary>
	IEnumerator CardSpin(){
		yield return new WaitForSeconds(0.001f);
		if(bSpin){
			if(fSpinSpeed<5000.0f){fSpinSpeed += 500.0f;}
			myTrans.localPosition -= new Vector3 ( 0.0f , fSpinSpeed * Time.deltaTime , 0.0f );
			StartCoroutine("CardSpin");
		}
	}

	void CotoutineLoop(){
		StopCoroutine("StopSpin");
	}

	/// <summary>
	/// Lets a caller yield until StopSpin has set the stop state and started the settling tween;
	/// the tween itself keeps running afterwards.
	/// </summary>
	public IEnumerator StopCheck(){
		yield return StartCoroutine("StopSpin");
	}

	IEnumerator StopSpin(){
		yield return null;

		bSpin = false;
		StopCoroutine("CardSpin");
		eState = eCardState.STOP;
		// Snaps to a start slot 447 units above the target, so the ease always travels the same
		// distance; for index 2 it goes from y 447 to 0.
		myTrans.localPosition = new Vector3(0.0f,149.0f,0.0f)+(vcDistance * iIndex);

		Debug.Log("StopSpin index:"+iIndex+" OriPos:"+myTrans.localPosition);

		Vector3 vecTarget = new Vector3(0.0f,-298.0f,0.0f)+(vcDistance * iIndex);
		Debug.Log("StopSpin index:"+iIndex+" TargetPos:"+myTrans.localPosition);

		// EaseOutBack overshoots slightly before settling, over 0.4 seconds.
		HotweenAnimation.MoveTo(myTrans, vecTarget, 0.0f, 0.4f, EaseType.EaseOutBack);	

	}

	public void SetMarkInfo( int id ) {
		this.id = id;
		sprite.spriteName = id.ToString();
	}

	public void SetAnimation( string sAniName ){
		switch (sAniName) {
		case "Bell":
			sprite.pivot = UIWidget.Pivot.Top;
			break;
		case "TriSeven":
			// Returns before the SpriteName update if an animation is already attached, so
			// repeated calls never stack components.
			if(myTrans.GetComponent<UISpriteAnimation>() != null) return;
			UISpriteAnimation _spriteAni = myTrans.gameObject.AddComponent<UISpriteAnimation>();
			_spriteAni.framesPerSecond	= 8;
			_spriteAni.loop		= true;
			_spriteAni.namePrefix	= "tripleSeven_0";
			break;
		case "Scatter":
			if(myTrans.GetComponent<UISpriteAnimation>() != null) return;
			UISpriteAnimation _spriteAni3 = myTrans.gameObject.AddComponent<UISpriteAnimation>();
			_spriteAni3.framesPerSecond	= 8;
			_spriteAni3.loop		= true;
			_spriteAni3.namePrefix	= "scatter_0";	 
			break;
		case "Wild":
			if(myTrans.GetComponent<UISpriteAnimation>() != null) return;
			UISpriteAnimation _spriteAni2 = myTrans.gameObject.AddComponent<UISpriteAnimation>();
			_spriteAni2.framesPerSecond	= 8;
			_spriteAni2.loop		= true;
			_spriteAni2.namePrefix	= "wild_0";
			break;
		}
		SpriteName = sprite.spriteName;
	}

	IEnumerator PlayAnimation(string sAniName){

		yield return new WaitForSeconds(0.1f);
		switch (sAniName) {
		case "TriSeven":
			UISpriteAnimation _spriteAni = myTrans.gameObject.AddComponent<UISpriteAnimation>();

			_spriteAni.framesPerSecond	= 8;
			_spriteAni.loop		= true;
			_spriteAni.namePrefix	= "tripleSeven_0";
			break;
		case "Scatter":
			break;
		case "Wild":
			break;
		}
		StartCoroutine("PlayAnimation");
	}

	void LateUpdate(){
		if( isAnim == true ) return;
		if( bSpin == false ) return;
		// Once below -298 the symbol jumps to 149 above its prevCard, which keeps the chain
		// gap-free; this is skipped while animating or stopped.
		if(myTrans.localPosition.y <-298.0f)	myTrans.localPosition = prevCard.transform.localPosition+vcDistance;
	}

}
