/*
 * Shows each seat's bet chips, the dealer button, the three pot chips and the total-pot label for
 * a table with 6 or 9 seats. InitChips must run first: it fills per-seat lists of bet, dealer and
 * user-box anchors and creates one Chip per seat, all indexed by server seat. Screen placement
 * rotates the seats so the local player's seat lands on the center slot (4 of 9, or 3 of 6), and
 * GetClientSeat, the reset method and the dealer methods all use that same offset. Bets build up
 * in _lTotMoney and in the per-seat _listMoney.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserChip : MonoBehaviour {
	private Transform myTrans;
	public GameObject _objChip;
  public GameObject _objDeal;
	public GameObject _objDealerPos6;
	public GameObject _objDealerPos9;

	public GameObject _objBetPos6;
	public GameObject _objBetPos9;
	public GameObject _objUserPos6;
	public GameObject _objUserPos9;

  public Transform _trBetMeet;
	public Chip []_chipPots;
	public UILabel _lblTotMoney;
	
  /// <summary>
  /// These lists are filled by InitChips in server-seat order. InitChips appends without clearing,
  /// so they hold exactly one entry per seat only after a single call.
  /// </summary>
  private List<Transform>	_listDealerPos = new List<Transform>();
	private List<Transform> _listBetChipPos = new List<Transform>();
	private List<Transform> _listUserPos = new List<Transform>();
	private List<Chip> _listChip = new List<Chip>();
  private List<long> _listMoney = new List<long>();

	/// <summary>
	/// Holds the sum of all bets shown on _lblTotMoney. EvtPotMoney_Clear sets it back to zero.
	/// </summary>
	private long _lTotMoney;
	public float _fDealerMoveTime = 1.0f;

  public BetChipAni _BetChipAni;

  byte _bMaxUser;
  /// <summary>
  /// Stores the dealer's server seat, set by the dealer methods, so that EvtChip_ResetPos can move
  /// the button when the layout rotates.
  /// </summary>
  int _iDealerSeat;
  
	void Awake()
  {
    myTrans = transform; 
  }

	// Use this for initialization
	void Start () {

	}

    IEnumerator TestCode()
    {
        yield return new WaitForSeconds(2.0f);
        InitChips(6);
        yield return new WaitForSeconds(5);

        EvtChip_ResetPos(0);
    }

	public void InitChips( byte bMaxPlayer )
	{
		_bMaxUser = bMaxPlayer;
		
		// Any seat count other than 6 uses the 9-seat anchor sets.
		var objBetPos = _bMaxUser == 6 ? _objBetPos6 : _objBetPos9;
		var objDealerPos = _bMaxUser == 6 ? _objDealerPos6 : _objDealerPos9;
		var objUserPos = _bMaxUser == 6 ? _objUserPos6 : _objUserPos9;
		
		for(byte i = 0; i < _bMaxUser; i++) 
		{
			// Anchors are children named "0", "1", ... by seat number. Each new chip starts at its
			// seat's bet anchor with no money.
			Transform trBetPos = objBetPos.transform.FindChild(i.ToString());
			_listBetChipPos.Add(trBetPos);

			Transform trDealerPos = objDealerPos.transform.FindChild(i.ToString());
			_listDealerPos.Add(trDealerPos);

			Transform trUserPos = objUserPos.transform.FindChild(i.ToString());
			_listUserPos.Add(trUserPos);

			var objChip = Instantiate(_objChip, trBetPos.position, Quaternion.identity) as GameObject;
			objChip.transform.parent = myTrans;
			objChip.transform.localScale = AssignManager.Instance.vcNormal;
		
			var comChip = objChip.GetComponent<Chip>();
			comChip.SetDefaultPos(trBetPos.localPosition);
			comChip.SetMoney(0);
			comChip.bServerSeatNum = i;			
			_listChip.Add(comChip);
			_listMoney.Add(0);
		}
	}

	/// <summary>
	/// Maps a server seat to a screen slot by rotating the local seat onto the center slot. Example
	/// with 9 seats and my seat 7: iTmp = 9 + (4 - 7) = 6, so server seat 7 goes to slot 4 and seat
	/// 0 goes to slot 6. A negative my-seat (spectating) falls back to the center, which makes the
	/// mapping identity. Adding _bMaxUser keeps iTmp non-negative before the modulo.
	/// </summary>
	int GetClientSeat(byte bServerSeat)
	{
		int iMySeat = GlobalData.g_bMySeat;
		if(iMySeat < 0) iMySeat = _bMaxUser == 9 ? 4 : 3;
		
		var iCenter = _bMaxUser == 9 ? 4 : 3;
		int iTmp = _bMaxUser+(iCenter-iMySeat);

		var iClientSeat = (iTmp + bServerSeat) % _bMaxUser;

		return iClientSeat;
	}

	/// <summary>
	/// Uses the seat passed in rather than GlobalData. Chip i (server seat i) takes the bet anchor
	/// of slot (iTmp + i) % _bMaxUser.
	/// </summary>
	public void EvtChip_ResetPos( int iMySeatNum )
	{
		var iCenter = _bMaxUser == 9 ? 4 : 3;
		int iTmp = _bMaxUser+(iCenter-iMySeatNum);
		
		for(int i = 0; i < _bMaxUser; i++) {
			int randomSort = (iTmp+i) % _bMaxUser;

			_listChip[i].SetDefaultPos(_listBetChipPos[randomSort].localPosition);
			_listChip[i].SetServerSeat(_listBetChipPos[randomSort].localPosition);
		}
		
		// Moves the dealer button with the same rotation so it follows the new layout.
		var iDealerSlot = (iTmp + _iDealerSeat) % _bMaxUser;
		// A new tween component is added on each call and removed half a second after its duration
		// ends.
		TweenPosition tween = _objDeal.AddComponent<TweenPosition>();
		tween.from = _objDeal.transform.localPosition;
		tween.duration = _fDealerMoveTime;
		tween.to = _listDealerPos[iDealerSlot].localPosition;
		Destroy(tween, _fDealerMoveTime + 0.5f);
	}


	/// <summary>
	/// Records the dealer seat and places the button on its rotated slot. Here from and to are the
	/// same point, so the button appears there at once instead of sliding as it does in
	/// EvtDealerChip_Move.
	/// </summary>
	public void EvtDealerChip_SetPos( int iDealerIdx )
	{		
		_iDealerSeat = iDealerIdx;
		
		int iMySeat = GlobalData.g_bMySeat;
		if(iMySeat < 0) iMySeat = _bMaxUser == 9 ? 4 : 3;	// 핸드폰 15, 14프로에서 관전하면 보이지 않는 현상을 막기 위해
		
		var iCenter = _bMaxUser == 9 ? 4 : 3;
		int iTmp = _bMaxUser+(iCenter-iMySeat);
        Debug.Log("EvtDealerChip_SetPos iTmp:" + iTmp + " iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser);
		var iSeverSeat = (iTmp + iDealerIdx) % _bMaxUser;

		TweenPosition tween = _objDeal.AddComponent<TweenPosition>();
		tween.from = _listDealerPos[iSeverSeat].localPosition;
        tween.duration = _fDealerMoveTime;
        tween.to = _listDealerPos[iSeverSeat].localPosition;
        Destroy(tween, _fDealerMoveTime + 0.5f);

        Debug.Log("EvtDealerChip_SetPos iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser + " iSeverSeat:" + iSeverSeat); 
    }

	public void EvtDealerChip_Move( int iDealerIdx )
	{		
		_iDealerSeat = iDealerIdx;
		
		int iMySeat = GlobalData.g_bMySeat;
		if(iMySeat < 0) iMySeat = _bMaxUser == 9 ? 4 : 3;	// 핸드폰 15, 14프로에서 관전하면 보이지 않는 현상을 막기 위해
		
		var iCenter = _bMaxUser == 9 ? 4 : 3;
		int iTmp = _bMaxUser+(iCenter-iMySeat);
		var iSeverSeat = (iTmp + iDealerIdx) % _bMaxUser;

		TweenPosition tween = _objDeal.AddComponent<TweenPosition>();
		// Starting from the button's current position makes it slide to the new dealer's slot.
		tween.from = _objDeal.transform.localPosition;
		tween.duration = _fDealerMoveTime;
		tween.to = _listDealerPos[iSeverSeat].localPosition;
		Destroy(tween, _fDealerMoveTime + 0.5f);

		Debug.Log("EvtDealerChip_Move iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser + " iSeverSeat:" + iSeverSeat); 
	}

	/// <summary>
	/// bSeat is a server seat index, and both the total and that seat's chip grow by lBetMoney. For
	/// example, bets of 100 and 50 from seat 2 leave that chip showing 150.
	/// </summary>
	public void EvtBetChip_AddBetting(byte bSeat,long lBetMoney)
	{		
		_lTotMoney += lBetMoney;
		_listMoney[bSeat]+= lBetMoney;

		EvtTotMoney_SetMoney(_lTotMoney);
		_listChip[bSeat].SetMoney(_listMoney[bSeat]);
	}

  public void EvtChipAni(byte bSeat, long n64Bet)
	{
		if(n64Bet <= 0)
			return;
          
        // The endpoints use rotated screen slots. This method only animates and leaves _listMoney
        // unchanged.
        _BetChipAni.EvtBetChipAni_Play(_listUserPos[GetClientSeat(bSeat)].localPosition, _listBetChipPos[GetClientSeat(bSeat)].localPosition, n64Bet);
    }

  	/// <summary>
  	/// Zeroes the per-seat amounts but leaves _lTotMoney and the pots as they are.
  	/// </summary>
  	public void EvtBetChip_Delete()
	{		
		for(byte i = 0; i < _bMaxUser; i++) {			
			_listMoney[i]= 0;
			_listChip[i].SetMoney(0);
		}
	}

	/// <summary>
	/// When the local player leaves, the layout is reset with the center slot as the local seat.
	/// iTmp then equals _bMaxUser, so every server seat maps to the slot with the same number.
	/// </summary>
	public void EvtBetChip_OutUser( sbyte cSeat )
	{	
		if(GlobalData.g_bMySeat == cSeat)
		{
			var iMySeat = _bMaxUser == 9 ? 4 : 3;
			EvtChip_ResetPos(iMySeat);
		}
	}

	public void EvtBetChip_SubBetting(byte bSeat,long lMoney)
	{
		// No lower bound is applied, so the chip shows whatever amount remains.
		_listMoney[bSeat]-= lMoney;
		
		_listChip[bSeat].SetMoney(_listMoney[bSeat]);
	}
	
	public void EvtBetChip_MovePot()
	{		
		for(int i = 0; i < _bMaxUser; i++) {
			_listChip[i].MovePot(_trBetMeet.localPosition);
		}
	}
	
	public void EvtReturnMoney( byte bSeat, long lMoney )
	{	

	}
		
	public void EvtPotMoney( byte bPotIndex , long lPotMoney )
	{			

		// Counts pots holding a positive amount, using the incoming lPotMoney for bPotIndex in
		// place of its current value. Only the first three pots are checked.
		int iEmptyCnt = 0;
		for(int i = 0; i <3; i++)
		{
			if((i == bPotIndex ? lPotMoney : _chipPots[i].lMoney) > 0)
				iEmptyCnt++;
		}
		// With one or no funded pot, the main pot is centered at x = 0. With two or more, it moves
		// to x = -117.
		if(iEmptyCnt < 2)
		{
			_chipPots[0].Move(_chipPots[0].transform.localPosition, new Vector3(0.0f,0.0f,0.0f),0.3f);
			_chipPots[0].SetDefaultPos(new Vector3(0.0f,0.0f,0.0f));
		}
		else
		{
			_chipPots[0].Move(_chipPots[0].transform.localPosition, new Vector3(-117.0f,0.0f,0.0f),0.3f);
			_chipPots[0].SetDefaultPos(new Vector3(-117.0f,0.0f,0.0f));
		}
		_chipPots[bPotIndex].SetMoney(lPotMoney);
		

	}

	public void EvtPotMoney_Clear()
	{		
		_chipPots[0].SetMoney(0);
		_chipPots[1].SetMoney(0);
		_chipPots[2].SetMoney(0);
		
		_lTotMoney = 0;
		
		EvtTotMoney_SetMoney(_lTotMoney);
	}
	
	public void EvtPotMoney_MoveToWinner( MPSC_HO_POT_INFO pck )
	{
        // Sums what goes back to the winners so the remainder can be put on a pot.
        long lReturnHi = 0;
		for(byte i = 0; i < _bMaxUser; i++) {

			if(pck.n64ReturnHi[i] > 0)
			{
                lReturnHi += pck.n64ReturnHi[i];
				_listChip[i].SetMoney(pck.n64ReturnHi[i]);
				// Each winning seat's chip shows its share and travels from the meeting point to
				// that player's screen slot.
				_listChip[i].MoveWinner(_trBetMeet.localPosition, _listUserPos[ GetClientSeat(i)].localPosition);
			}
		}

        Debug.Log("EvtPotMoney_MoveToWinner PotMoney:" + pck.n64PotMoney + " TotReturnMoney:" + lReturnHi);
        // Example: a pot of 1000 with returns of 600 and 300 leaves 100.
        lReturnHi = pck.n64PotMoney - lReturnHi; // 남은 칩을 Side로 보내 준다.
        // Pot indexes above 2 are clamped to the last pot.
        byte bPotIndex = pck.bPotIndex < 2 ? pck.bPotIndex : (byte)2;
        _chipPots[bPotIndex].SetMoney(lReturnHi);

    }

	public void EvtTotMoney_SetMoney(long lMoney)
	{
		_lTotMoney = lMoney;
        _lblTotMoney.text = string.Format(StringPack.STRING_POT, GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));

		// The label is hidden while the total is zero.
		if(_lTotMoney == 0)
			_lblTotMoney.enabled = false;
		else
			_lblTotMoney.enabled = true;
	}

	public void SetWinningHand_SetJokbo(uint uiPKHands)
	{
		var jokbo = GameManager.Instance.GetStringJokbo(uiPKHands);

		// The label is replaced only when a hand name exists; an empty string leaves the pot text
		// in place.
		if(jokbo.Length > 0)
		{
			var str = string.Format(StringPack.STRING_GAME_WINNER, jokbo);

            _lblTotMoney.text = str;
        }
    }
}
