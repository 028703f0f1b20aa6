/*
 * Shows a bet, pot or total amount as a chip sprite with a money label, and moves it between seats
 * and the pot with NGUI tweens. SetMoney is the entry point. It stores the amount and then either
 * shows the chip at its default position, with a sprite chosen by the number of digits, or hides
 * it. The TotMoney kind has only a label, so every sprite access checks the kind first.
 */
using UnityEngine;

public class Chip : MonoBehaviour {
	
	const int iMaxChipCnt = 13;
	
	public enum eChipType {
		Normal,
		Pot,
		TotMoney
	}
	
	public eChipType _ChipType = eChipType.Normal;
	public UILabel _txtMoney;
	public GameObject _objLabel;
	public UISprite _background;
	
	private UISprite _sprChip;
	
	private long _lMoney;
	
	private string[] _strChip;
	
	private Vector3 _posDefault;
	public byte _bServerSeatNum;
	
	public byte bServerSeatNum { set {_bServerSeatNum = value;} }
	
	public long lMoney {
		get{return _lMoney;}
	}

    Transform myTrans;

	void Awake () {
        myTrans = this.transform;
		// TotMoney chips never look up a sprite, so _sprChip stays null for them.
		if( this._ChipType != eChipType.TotMoney ) {
			_sprChip = this.GetComponent<UISprite>();
		}
	}
	
	void Start () {
		// The name table is filled in Start, so GetChipFileName needs Start to have run.
		_strChip = new string[15];
		for( int i = 0; i < iMaxChipCnt; i++ ) {
			_strChip[i] = string.Format("chip_{0:0}", i);
		}
	}
	
	public void FadeOut( float fTime ) {
		TweenAlpha tweenAlpha = this.gameObject.AddComponent<TweenAlpha>();
		tweenAlpha.duration = fTime;
		tweenAlpha.from = 1f;
		tweenAlpha.to = 0f;
		Destroy( tweenAlpha, fTime + 0.5f );
	}
	
	public void SetInitPos() {
		myTrans.localPosition = _posDefault;
	}
	
	public void SetDefaultPos( Vector3 pos ) {
		_posDefault = pos;
	}
	
	public void SetServerSeat(Vector3 pos)
	{
		Move(myTrans.localPosition, pos, 1f);
	}
	
	public void Move( Vector3 pStart, Vector3 pEnd, float fTime ) {
		TweenPosition tweenPosition = this.gameObject.AddComponent<TweenPosition>();
		tweenPosition.from = pStart;
		tweenPosition.duration = fTime;
		tweenPosition.to = pEnd;
		Destroy(tweenPosition, fTime + 0.5f );
		
		// Only Normal chips read the sprite here; the type check comes first, so a null sprite is
		// never touched.
		if( _ChipType == eChipType.Normal && _sprChip.enabled ){
			AudioManager.Instance.SetSound(AudioManager.eSoundIndex.S009); //칩날림 사운드, 펄럭
		}
	}
	
	public void MoveWinner( Vector3 posPot, Vector3 posTarget ) {
		_objLabel.SetActive(false);
		FadeOut( 0.5f );
		Move( posPot, posTarget, 0.5f );
	}
	
	public void MovePot( Vector3 posPot ) {
		_objLabel.SetActive(false);
		FadeOut( 0.3f );
		// Always starts from the default position, not the current one.
		Move( _posDefault, posPot, 0.3f );
	}
	
	public void MoveFadeIn( Vector3 pStart, Vector3 pEnd, float fTime ) {
	
	}

	
	public void SetMoney( long lMoney ) {
		
		_lMoney = lMoney;
		
		// Zero and negative amounts hide the chip and its label.
		if( lMoney > 0 ) {
			Show();
			
			this.transform.localPosition = _posDefault;
			
			if( _ChipType != eChipType.TotMoney ) {
				_sprChip.alpha = 1f;
				_sprChip.spriteName = GetChipFileName( lMoney );
			}
			
			if( _ChipType == eChipType.TotMoney ) {
				_txtMoney.text = string.Format( StringPack.STRING_POT, GameManager.Instance.ToStringMoney( lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL ) );
			} else {
				_txtMoney.text = GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			}
			
			// Keeps the label background 10 units wider than the text.
			_background.width = _txtMoney.width + 10;
		} else {
			Hide();
		}
	}
	
	public void BetChipAni( Vector3 pStart, Vector3 pEnd, float fArea ) {

	}
	
	public bool IsAnimation() {
		
		
		return true;
	}
	
	public void MoveFadeOut( Vector3 pStart, Vector3 pEnd, float fTime ) {
		
	}
	
	// Display
	void Show() {
		_objLabel.SetActive(true);
		if( _ChipType != eChipType.TotMoney ) _sprChip.enabled = true;

	}
	
	// Hide
	void Hide() {
		_objLabel.SetActive(false);
		if( _ChipType != eChipType.TotMoney ) _sprChip.enabled = false;
	}
	
	/// <summary>
	/// Counts digits: the threshold starts at 10 and is multiplied by 10 until the amount is below
	/// it. For 350 the loop stops at index 2 and returns "chip_2". Amounts of 9 or less give
	/// "chip_0", and amounts too large for any threshold end at index 12.
	/// </summary>
	string GetChipFileName( long lMoney ) {
		
		long lCompareMoney = 10;
		int iCompareCnt = 0;
		
		for( int i = 0; i < iMaxChipCnt; i++ ) {
			iCompareCnt = i;
			if( lMoney < lCompareMoney ) {
				break;
			} else {
				lCompareMoney *= 10;
			}
		}
		
		return _strChip[iCompareCnt];
	}
}
