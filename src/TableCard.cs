/*
 * Owns the five community cards: Start creates them from a prefab, and the event methods set their
 * faces and move them to their slots. The flop flips three cards in sequence and the turn and
 * river flip one each. The edge, fold and clear methods apply to all of the cards or to one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TableCard : MonoBehaviour {
	
	public const float _fCardMoveTime = 0.2f;
	public Vector3[] _posTargetList;
	
	public GameObject _objCard;	// Card Prefab
	public GameObject _objCardEventTarget;
	
	public Transform _trStart;
	List<Card> lTableCard = new List<Card>();
	
	void Start () {
		for( int i = 0; i < 5; i++){
			GameObject objCard = (GameObject)GameObject.Instantiate( _objCard );
			objCard.transform.parent = this.transform;
			objCard.transform.localScale = AssignManager.Instance.vcNormal;
			Card sprCard = objCard.GetComponent<Card>();
			// Enum arithmetic gives the cards the types Table_0 to Table_4 in order.
			sprCard.SetCardType( Card.CARD_TYPE.eCardType_Table_0 + i );
			sprCard.posStart = _trStart.position;
			lTableCard.Add(sprCard);
		}
	}
	
	IEnumerator TestCode() {
		yield return new WaitForSeconds(2f);
		byte[] bCard = new byte[] {2,4,8,32,14};
		EvtTableCard_Setting(5, bCard);
	}
	
	void EvtTableCard() {
		
	}
	
	/// <summary>
	/// Places the first bCnt cards at their slots face up with no animation; bCnt must not exceed
	/// five or the length of bCard.
	/// </summary>
	public void EvtTableCard_Setting( byte bCnt, byte[] bCard ) {
		Debug.Log("EvtTableCard_Setting");
		for( int i = 0; i < bCnt; i++ ) {
			lTableCard[i].SetCard(_posTargetList[i], bCard[i] );
		}
	}
	
	public void EvtTableCard_Flop( byte[] bCard ) {
		lTableCard[0].SetFrontCard( bCard[0] );
		lTableCard[1].SetFrontCard( bCard[1] );
		lTableCard[2].SetFrontCard( bCard[2] );
		
		StartCoroutine("OnCFlopCardAnimation");
	}	
	
	public void EvtTableCard_Turn( byte bCard ) {
		lTableCard[3].SetFrontCard( bCard );
		lTableCard[3].SetMoveTurn(_posTargetList[3], _fCardMoveTime );
	}
	
	public void EvtTableCard_River( byte bCard ) {
		lTableCard[4].SetFrontCard( bCard );
		lTableCard[4].SetMoveTurn(_posTargetList[4], _fCardMoveTime );
	}
	
	
	public void EvtTableCard_ResetEdge() {
		for( int i = 0; i < 5; i++ ) {
			lTableCard[i].SetEdgeReset();
		}
	}

	public void EvtTableCard_SetDarkAll(){
	for(int i=0; i<5; i++){
	lTableCard[i].SetFold();
	}
	}
	
	public void EvtTableCard_SetEdge( byte bCard ) {
		// Card codes are offset by two: 2 selects the first card and 6 the fifth.
		lTableCard[bCard - 2].SetEdge();
	}
	
	public void EvtTableCard_SetWinnerEdge( byte bCard ) {
		lTableCard[bCard - 2].SetWinner();
		EvtTableCard_SetEdge( bCard );
	}
	
	public void EvtTalbeCard_Clear() {
		for( int i = 0; i < 5; i++ ) {
			lTableCard[i].InitCard();
		}
	}
	
	/// <summary>
	/// Starts each flop card 0.1 s after the previous one, so the three moves and flips overlap.
	/// </summary>
	IEnumerator OnCFlopCardAnimation() {
		for( int i = 0; i < 3; i++ ){
			lTableCard[i].SetMoveTurn(_posTargetList[i], _fCardMoveTime );
			yield return new WaitForSeconds(0.1f);
		}
	}
}
