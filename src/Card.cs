/*
 * Shows one playing card, either a table card or a user card, and animates it with NGUI tweens.
 * SetFrontCard turns a card byte into a face sprite name but only stores it. The face is then
 * shown either at once by SetCard or through a flip started by TurnCard. A flip shrinks the card
 * horizontally to zero, OnChangeCardImg swaps the sprite and grows it back, and the finished
 * callback set in Start removes the tween. Move methods tween the position and can queue a flip
 * for when the move ends, while edge and fold sprites mark ranked or folded cards.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Card : MonoBehaviour {
	
	public enum CARD_TYPE {
		eCardType_None = 0,
		
		eCardType_User,
		eCardType_Table_0,
		eCardType_Table_1,
		eCardType_Table_2,
		eCardType_Table_3,
		eCardType_Table_4
	}
	
	public CARD_TYPE _eCardType;
	
	GameObject _goEventObject;
	string _strEventFuntion = "";
	
	public Vector3 _posStart;
	float _fTurnTime = 0.2f;
	string _strFrontFileName = "card_back";
	
	UIPanel _Panel;
	UISprite _sprCard;
	public UISprite _sprEdge;
	public UISprite _sprFold;
	
	/// <summary>
	/// Last card byte stored by SetFrontCard; InitCard resets it to 0.
	/// </summary>
	byte _bCardNum = 0;
	
	/// <summary>
	/// Maps a 1-based card code to a rank index 0 to 12; for example 14 gives 0 and 13 gives 12.
	/// </summary>
	public int CX_CARD_NUMBER( int x ) { return ( ( x - 1 ) % 13 ); }

    Transform myTrans;
	public Vector3 posStart { set { _posStart = value; } }
	public GameObject goEventObject { set { _goEventObject = value; } }

	public byte bCardNum { get {return _bCardNum;} }
	
	void Awake(){
		myTrans = this.transform;
		_Panel = GetComponent<UIPanel>();
		_sprCard = GetComponent<UISprite>();
	}
	
	/// <summary>
	/// The flip callback target is set here, so TurnCard relies on Start having run for the second
	/// half to end in OnCompleteTurn.
	/// </summary>
	void Start() {
		_sprEdge.enabled = false;
		InitCard();
		goEventObject = this.gameObject;
		_strEventFuntion = "OnCompleteTurn";  
	}
	
	IEnumerator TestCode() {
		yield return new WaitForSeconds(5f);
		TurnCard();
	}
	
	/// <summary>
	/// Returns the card face-down to its start position at full scale, with the edge and fold marks
	/// cleared.
	/// </summary>
	public void InitCard() {
		_sprCard.spriteName = "card_back";
		_sprFold.enabled = false;
		_bCardNum = 0;
		this.transform.localScale = new Vector3(1f, 1f, 1);
		myTrans.position = _posStart;
		SetEdgeReset();
	}

	public void SetFrontCard( byte bCard ) {
		// A zero byte leaves the stored face name and card number unchanged.
		if( bCard == 0) {
			return;
		}
		
		_bCardNum = bCard;
		int nCardNum = (int)bCard;
		
		Debug.Log( "Card::SetFrontCard nCardNum:"+nCardNum+" (bCardNum:"+bCard+")" );
		
		// 128 is handled as a face-down card.
		if( nCardNum == 128 ){
			_strFrontFileName = "card_back";
			return;
		}
		
		
		string strCardImgName = null;
		int iCardType = CardDefine.CX_CARD_SUIT( nCardNum );
		int iCardNum = CardDefine.CX_CARD_NUMBER( nCardNum );  //카드 Value
		
		// Suit 0 to 3 picks the prefix c, h, d or s. Rank 0 becomes a, ranks 10 to 12 become j, q
		// and k, and any other rank prints as rank plus one, so suit 1 rank 4 gives "h5". An
		// unknown suit falls back to card_back.
		switch( iCardType){
		case 0: //클로버
			switch( iCardNum ){
			case 0: 
				strCardImgName = string.Format("ca");
				break;
			case 10: 
				strCardImgName = string.Format("cj");
				break;
			case 11: 
				strCardImgName = string.Format("cq");
				break;
			case 12: 
				strCardImgName = string.Format("ck");
				break;
			default: 
				strCardImgName = string.Format("c{0}",iCardNum+1);
                Debug.LogWarning("Error nCard:" + nCardNum);
				break;
			}
			break;
		case 1:	//하트
			switch( iCardNum ){
			case 0: 
				strCardImgName = string.Format("ha");
				break;
			case 10: 
				strCardImgName = string.Format("hj");
				break;
			case 11: 
				strCardImgName = string.Format("hq");
				break;
			case 12: 
				strCardImgName = string.Format("hk");
				break;
			default: 
				strCardImgName = string.Format("h{0}",iCardNum+1);
				break;
			}
			break;
		case 2: //다이아몬드
			switch( iCardNum ){
			case 0: 
				strCardImgName = string.Format("da");
				break;
			case 10: 
				strCardImgName = string.Format("dj");
				break;
			case 11: 
				strCardImgName = string.Format("dq");
				break;
			case 12: 
				strCardImgName = string.Format("dk");
				break;
			default: 
				strCardImgName = string.Format("d{0}",iCardNum+1);
				break;
			}
			break;
		case 3:	//스페이드
			switch( iCardNum ){
			case 0: 
				strCardImgName = string.Format("sa");
				break;
			case 10: 
				strCardImgName = string.Format("sj");
				break;
			case 11: 
				strCardImgName = string.Format("sq");
				break;
			case 12: 
				strCardImgName = string.Format("sk");
				break;
			default: 
				strCardImgName = string.Format("s{0}",iCardNum+1);
				break;
			}
			break;
		default: 
			strCardImgName = "card_back";
			break;
		}
		
		_strFrontFileName = strCardImgName;
	}
	
	public void SetCardType( CARD_TYPE type ) {
		_eCardType = type;
	}

	/// <summary>
	/// First half of the flip: scales x from 1 to 0 over half of _fTurnTime (0.1 s), then calls
	/// OnChangeCardImg.
	/// </summary>
	public void TurnCard() {
		TweenScale tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1f, 1f, 1f);
		tweenScale.to = new Vector3(0f, 1f, 1f);
		tweenScale.duration = _fTurnTime/2;
		tweenScale.eventReceiver = this.gameObject;
		tweenScale.callWhenFinished = "OnChangeCardImg";
		
		AudioManager.Instance.SetSound(AudioManager.eSoundIndex.S004);
	}
	
	/// <summary>
	/// Second half of the flip: the face changes while the card is edge-on, then x scales back to 1
	/// and the event set in Start runs.
	/// </summary>
	public void OnChangeCardImg() {
		Debug.Log("Card OnChangeCardImg");
		_sprFold.enabled = false;

		TweenScale tweenScale = this.gameObject.GetComponent<TweenScale>();
		// Removes the shrink tween before the grow tween is added, so tween components do not pile
		// up across flips.
		Destroy(tweenScale);
		
		_sprCard.spriteName = _strFrontFileName;
		
		tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(0f, 1f, 1f);
		tweenScale.to = new Vector3(1f, 1f, 1f);
		tweenScale.duration = _fTurnTime/2;
		tweenScale.eventReceiver = _goEventObject;
		tweenScale.callWhenFinished = _strEventFuntion;
	}
	
	public void OnCompleteTurn() {
		TweenScale tweenScale = this.gameObject.GetComponent<TweenScale>();
		Destroy(tweenScale);
	}
	
	/// <summary>
	/// Tweens from the current local position to the local origin; pStart is not read. The tween is
	/// destroyed half a second after it should finish.
	/// </summary>
	public void SetFrom( Vector3 pStart, float fMove ) {
		_Panel.enabled = true;
		TweenPosition tweenPosition = this.gameObject.AddComponent<TweenPosition>();
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.duration = fMove;
		tweenPosition.to = new Vector3(0.0f,0.0f,0.0f);
		Destroy(tweenPosition, fMove + 0.5f);
		AudioManager.Instance.SetSound(AudioManager.eSoundIndex.S010);
	}
	public void SetFromMove( Vector3 pStart, float fMove ) {
		SetFrom( pStart, fMove );
		
		// Waits fMove seconds, the length of the move, before flipping, so the flip starts as the
		// card arrives.
		StartCoroutine("OnReservationTurn", fMove);
	}
	public void SetMove( Vector3 pEnd, float fMove ) {
		_Panel.enabled = true;
		TweenPosition tweenPosition = this.gameObject.AddComponent<TweenPosition>();
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.duration = fMove;
		tweenPosition.to = pEnd;
		Destroy(tweenPosition, fMove + 0.5f);
		
		AudioManager.Instance.SetSound(AudioManager.eSoundIndex.S010);
	}
	
	/// <summary>
	/// Lifts the card 10 units over 0.5 s as a winner mark; the tween is removed after 1 s.
	/// </summary>
	public void SetWinner() {
		TweenPosition tweenPosition = this.gameObject.AddComponent<TweenPosition>();
		
		Vector3 vec = new Vector3( this.transform.localPosition.x, this.transform.localPosition.y+10f, this.transform.localPosition.z);
		
		tweenPosition.from = this.transform.localPosition;
		tweenPosition.duration = 0.5f;
		tweenPosition.to = vec;
		Destroy(tweenPosition, 1f);
	}
	
	public void SetMoveTurn( Vector3 pEnd, float fMove ) {
		SetMove( pEnd, fMove );
		
		StartCoroutine("OnReservationTurn", fMove);
	}
	
	/// <summary>
	/// Shrinks the card to 0.6 scale and slides it to the origin while fading it out, both over 0.5
	/// s.
	/// </summary>
	public void SetMoveToDealer(){
		_Panel.enabled = true;
		transform.localScale = new Vector3(0.6f,0.6f,1f);

		HotweenAnimation.MoveTo( this.gameObject.transform, Vector3.zero, 0.0f, 0.5f, EaseType.Linear);
		HotweenAnimation.AlphaTo( this.gameObject.GetComponent<UISprite>(), 0.0f, 0.0f, 0.5f, EaseType.Linear);
	}

	IEnumerator OnReservationTurn( float fMove ) {
		yield return new WaitForSeconds(fMove);

		TurnCard();
	}
	
	/// <summary>
	/// Places the card and shows its face at once with no flip; a zero byte hides the panel.
	/// </summary>
	public void SetCard( Vector3 pPos, byte nCard ) {
		Debug.Log("SetCard pPos:"+pPos+" nCard:"+nCard);
		
		if( nCard == 0 ) {
			_Panel.enabled = false;
		} else {
			_Panel.enabled = true;
		}
		
		SetFrontCard( nCard );
		Debug.Log("____"+_strFrontFileName);
		_sprCard.spriteName = _strFrontFileName;

		this.myTrans.localPosition = pPos;
	}
	
	public void SetEdge() {
		// The edge mark appears only when rank display is on and the card is face up; otherwise
		// only the fold shade is cleared.
		if( AssignManager.Instance.bShowRankOn ) {
			if( !_sprCard.spriteName.Equals("card_back") ) {
				_sprFold.enabled = false;
				_sprEdge.enabled = true;
			}			
		} else {
			_sprFold.enabled = false;
		}
	}
	
	public void SetEdgeReset() {
		_sprEdge.enabled = false;
	}
	
	public void SetFold() {
		_sprFold.enabled = true;
	}
	
	public void SetScale( float scale ) {
		
	}
	
	public void Hide () {
		_Panel.enabled = false;
	}
	
	public bool IsAnimation() {
		return true;
	}
}
