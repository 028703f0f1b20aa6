/*
 * Plays a short scatter of one chip: it jumps to a random offset, waits, drifts back to the origin
 * while fading out, then hides.
 */
using UnityEngine;
using System.Collections;

public class ChipUnit : MonoBehaviour {
	private UISprite _sprChip;
	private TweenPosition _tpPos;
	private TweenAlpha _taAlpha;
	private float _fXPos;
	private float _fYPos;
	private float _fMoveTime;
	public float _fRandRound = 20.0f;
	
	void Awake () {
		_sprChip = GetComponent<UISprite>();
		_tpPos = GetComponent<TweenPosition>();
		_taAlpha = GetComponent<TweenAlpha>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void Show( bool isShow ) {
		_sprChip.enabled = isShow;
	}
	
	public void OnFinishAnimation() {
		Debug.Log("Animation Finish");
	}
	
	/// <summary>
	/// Offsets are drawn independently for x and y within plus or minus fArea, so they fall in a
	/// square around the origin.
	/// </summary>
	public void EvtChipUnit_AniStart( string strChipName, float fArea, float fMoveTime ) {
		_fRandRound = fArea;
		
		_sprChip.spriteName = strChipName;
		_fMoveTime = fMoveTime;
		
		_fXPos = Random.Range ( -_fRandRound, _fRandRound );
		_fYPos = Random.Range ( -_fRandRound, _fRandRound );
		
		OnChipMove();
		StartCoroutine("OnMoveBack");
	}
	
	/// <summary>
	/// With fMoveTime 1, the outward move runs from 0 to 0.3 s and the return starts at 0.5 s and
	/// would run until 1.0 s. The sprite is disabled at 0.7 s.
	/// </summary>
	IEnumerator OnMoveBack() {		
		yield return new WaitForSeconds(_fMoveTime * 0.5f);
		OnChipMoveReverse();
		
		yield return new WaitForSeconds(_fMoveTime * 0.2f);
		Show( false );
	}
	
	void OnChipMoveReverse() {
		_tpPos.from = new Vector3(_fXPos, _fYPos, 0f);
		_tpPos.to = Vector3.zero;
		_tpPos.duration = _fMoveTime * 0.5f;
		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
		
		_taAlpha.from = 1f;
		_taAlpha.to = 0f;
		_taAlpha.enabled = true;
		_taAlpha.ResetToBeginning();
	}
	
	void OnChipMove() {
		_tpPos.from = Vector3.zero;
		_tpPos.to = new Vector3(_fXPos, _fYPos, 0f);
		_tpPos.duration = _fMoveTime * 0.3f;
		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
		
		_taAlpha.from = 1f;
		// Alpha 1 to 1 keeps the chip opaque and resets any earlier fade.
		_taAlpha.to = 1f;
		_taAlpha.enabled = true;
		_taAlpha.ResetToBeginning();
	}
}
