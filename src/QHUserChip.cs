/*
 * Shows each seat's bet chips, the dealer marker and up to three pot stacks for a 6- or 9-seat
 * table. InitChips must run first: it fills the seat anchor lists and creates one QHChip per
 * server seat, and the other methods index those lists. Anchor lists are indexed by screen
 * (client) seat, while chips and per-seat money are indexed by server seat. The rotation in
 * GetClientSeat and the reset methods maps one onto the other, so the local player sits at the
 * centre anchor. Betting events update per-seat and total amounts, and pot events gather chips at
 * the meeting point and pay winners out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QHUserChip : MonoBehaviour
{
    public GameObject _objDeal;

    public GameObject _objDealerPos6;

    public GameObject _objDealerPos9;

    public GameObject _objBetPos6;

    public GameObject _objBetPos9;

    public GameObject _objUserPos6;

    public GameObject _objUserPos9;


    private Transform myTrans;

    /// <summary>
    /// Prefab instantiated once per seat in InitChips; it must carry a QHChip component.
    /// </summary>
    public GameObject _objChip;

    /// <summary>
    /// Gathering point: bet chips move here when sent to the pot, and winner payouts start from
    /// here.
    /// </summary>
    public Transform _trBetMeet;

    /// <summary>
    /// Dealer-marker anchors, indexed by client seat.
    /// </summary>
    private List<Transform> _listDealerPos = new List<Transform>();

    /// <summary>
    /// Bet-chip anchors, indexed by client seat; the chip for server seat i is placed at the anchor
    /// of its rotated seat.
    /// </summary>
    private List<Transform> _listBetChipPos = new List<Transform>();

    private List<Transform> _listUserPos = new List<Transform>();


    /// <summary>
    /// One chip per server seat, in seat order, created by InitChips.
    /// </summary>
    private List<QHChip> _listChip = new List<QHChip>();

    /// <summary>
    /// Running bet of each server seat. EvtBetChip_Delete clears it while keeping the total in
    /// _lTotMoney.
    /// </summary>
    private List<long> _listMoney = new List<long>();

    private byte _bMaxUser;


    /// <summary>
    /// Server seat of the dealer, kept so EvtChip_ResetPos can re-place the marker after the layout
    /// rotates.
    /// </summary>
    private int _iDealerSeat;

    public float _fDealerMoveTime = 1.0f;

    #region Pot
    /// <summary>
    /// Three pot stacks; EvtPotMoney checks indices 0 to 2, and pot 0 is the one moved aside.
    /// </summary>
    public QHChip[] _chipPots;

    public SysFontText _lblTotMoney;

    /// <summary>
    /// Sum of all bets added since the last EvtPotMoney_Clear, shown in _lblTotMoney.
    /// </summary>
    private long _lTotMoney;
    #endregion

    #region Animation
    public QHBetChipAni _BetChipAni;
    #endregion

    private void Awake()
    {
        myTrans = transform;
    }

    // Use this for initialization
    void Start()
    {
    }

    IEnumerator TestCode()
    {
        yield return new WaitForSeconds(2.0f);

        InitChips(6);

        yield return new WaitForSeconds(5.0f);

        EvtChip_ResetPos(0);

        yield break;
    }

    /// <summary>
    /// Any count other than 6 selects the 9-seat layouts. Each layout object needs children named
    /// "0" up to count minus one, because anchors are looked up by those names. A missing child
    /// yields null, and the position read below then throws.
    /// </summary>
    public void InitChips(byte bMaxPlayer)
    {
        _bMaxUser = bMaxPlayer;
        GameObject goBetPos = _bMaxUser == 6 ? _objBetPos6 : _objBetPos9;
        GameObject goDealPos = _bMaxUser == 6 ? _objDealerPos6 : _objDealerPos9;
        GameObject goUserPos = _bMaxUser == 6 ? _objUserPos6 : _objUserPos9;

        for (byte i = 0; i < _bMaxUser; i++)
        {
            Transform trBetPos = goBetPos.transform.FindChild(i.ToString());
            _listBetChipPos.Add(trBetPos);

            Transform trDealPos = goDealPos.transform.FindChild(i.ToString());
            _listDealerPos.Add(trDealPos);

            Transform trUserPos = goUserPos.transform.FindChild(i.ToString());
            _listUserPos.Add(trUserPos);

            GameObject objChip = Instantiate(_objChip, trBetPos.position, Quaternion.identity) as GameObject;
            objChip.transform.parent = myTrans;
            objChip.transform.localScale = AssignManager.Instance.vcNormal;
            QHChip chip = objChip.GetComponent<QHChip>();
            // Each chip starts at its own server seat's anchor with zero money; EvtChip_ResetPos
            // later moves it to its rotated seat.
            chip.SetDefaultPos(trBetPos.localPosition);
            chip.SetMoney(0);
            chip.bServerSeatNum = i;

            _listChip.Add(chip);
            _listMoney.Add(0);
        }
    }


    /// <summary>
    /// Maps a server seat to a client seat so the local player lands on the centre anchor: 4 of 9,
    /// or 3 of 6. Adding _bMaxUser before the modulo keeps the sum non-negative. Example with 6
    /// seats and my seat 5: iTmp = 6 + (3 - 5) = 4, so server seat 5 gives (4 + 5) % 6 = 3 and
    /// server seat 0 gives 4. When unseated (g_bMySeat negative), the centre is used, iTmp equals
    /// _bMaxUser and every seat maps to itself.
    /// </summary>
    int GetClientSeat(byte bServerSeat)
    {
        int iServerSeat = GlobalData.g_bMySeat;
        if (iServerSeat < 0)
        {
            iServerSeat = _bMaxUser == 9 ? 4 : 3;
        }

        int iCenter = _bMaxUser == 9 ? 4 : 3;
        int iTmp = _bMaxUser + (iCenter - iServerSeat);
        int iSeat = (iTmp + (bServerSeat)) % _bMaxUser;

        return iSeat;
    }

    /// <summary>
    /// Uses the same rotation as GetClientSeat, but for the seat passed in. Each chip keeps its
    /// server index and only its position changes. The dealer marker then tweens from where it is
    /// to the rotated dealer seat. The TweenPosition is removed half a second after its duration
    /// ends.
    /// </summary>
    public void EvtChip_ResetPos(int iMySeatNum)
    {
        int iCenter = _bMaxUser == 9 ? 4 : 3;
        int iTmp = _bMaxUser + (iCenter - iMySeatNum);
        for (int i = 0; i < _bMaxUser; i++)
        {
            int iSeat = (iTmp + (i)) % _bMaxUser;
            _listChip[i].SetDefaultPos(_listBetChipPos[iSeat].localPosition);
            _listChip[i].SetServerSeat(_listBetChipPos[iSeat].localPosition);
        }

        int iDealerSeat = (iTmp + (_iDealerSeat)) % _bMaxUser;
        TweenPosition Position = _objDeal.AddComponent<TweenPosition>();
        Position.from = _objDeal.transform.localPosition;
        Position.duration = _fDealerMoveTime;
        Position.to = _listDealerPos[iDealerSeat].localPosition;
        Destroy(Position, (_fDealerMoveTime) + 0.5f);
    }

    /// <summary>
    /// Records the dealer and places the marker on its rotated seat. From and to are both the
    /// target anchor, so the marker appears there without travelling.
    /// </summary>
    public void EvtDealerChip_SetPos(int iDealerIdx)
    {
        _iDealerSeat = iDealerIdx;

        int iServerSeat = GlobalData.g_bMySeat;
        if (iServerSeat < 0)
        {
            iServerSeat = _bMaxUser == 9 ? 4 : 3;
        }

        int iCenter = _bMaxUser == 9 ? 4 : 3;
        int iTmp = _bMaxUser + (iCenter - iServerSeat);
        Debug.Log("EvtDealerChip_SetPos iTmp:" + iTmp + " iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser);
        int iSeat = (iTmp + (iDealerIdx)) % _bMaxUser;
        TweenPosition Position = _objDeal.AddComponent<TweenPosition>();
        Position.from = _listDealerPos[iSeat].localPosition;
        Position.duration = _fDealerMoveTime;
        Position.to = _listDealerPos[iSeat].localPosition;
        Destroy(Position, (_fDealerMoveTime) + 0.5f);

        Debug.Log("EvtDealerChip_SetPos iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser + " iSeverSeat:" + iSeat);
    }

    public void EvtDealerChip_Move(int iDealerIdx)
    {
        _iDealerSeat = iDealerIdx;

        int iServerSeat = GlobalData.g_bMySeat;
        if (iServerSeat < 0)
        {
            iServerSeat = _bMaxUser == 9 ? 4 : 3;
        }

        int iCenter = _bMaxUser == 9 ? 4 : 3;
        int iTmp = _bMaxUser + (iCenter - iServerSeat);
        int iSeat = (iTmp + (iDealerIdx)) % _bMaxUser;
        TweenPosition Position = _objDeal.AddComponent<TweenPosition>();
        // Starting from the marker's current position makes it slide to the new dealer seat,
        // unlike EvtDealerChip_SetPos.
        Position.from = _objDeal.transform.localPosition;
        Position.duration = _fDealerMoveTime;
        Position.to = _listDealerPos[iSeat].localPosition;
        Destroy(Position, (_fDealerMoveTime) + 0.5f);

        Debug.Log("EvtDealerChip_Move iDealerIdx:" + iDealerIdx + " _bMaxUser:" + _bMaxUser + " iSeverSeat:" + iSeat);
    }

    /// <summary>
    /// bSeat is a server seat and indexes the per-seat lists directly; both the total label and the
    /// seat's chip amount are refreshed.
    /// </summary>
    public void EvtBetChip_AddBetting(byte bSeat, long lBetMoney)
    {
        _lTotMoney += lBetMoney;
        _listMoney[bSeat] += lBetMoney;

        EvtTotMoney_SetMoney(_lTotMoney);
        _listChip[bSeat].SetMoney(_listMoney[bSeat]);
    }

    /// <summary>
    /// Plays a flying-chip animation from the seat's user anchor to its bet anchor, both looked up
    /// by client seat. A bet of zero or less plays nothing.
    /// </summary>
    public void EvtChipAni(byte bSeat, long n64Bet)
    {
        if (n64Bet > 0)
        {
            _BetChipAni.EvtBetChipAni_Play(_listUserPos[GetClientSeat(bSeat)].localPosition, _listBetChipPos[GetClientSeat(bSeat)].localPosition, n64Bet);
        }
    }

    /// <summary>
    /// Only per-seat amounts are cleared; the total stays until EvtPotMoney_Clear.
    /// </summary>
    public void EvtBetChip_Delete()
    {
        for (byte i = 0; i < _bMaxUser; i++)
            _listMoney[i] = 0;

        for (byte i = 0; i < _bMaxUser; i++)
            _listChip[i].SetMoney(0);
    }

    /// <summary>
    /// When the local player leaves, passing the centre seat makes the rotation the identity, so
    /// chips return to server-seat order.
    /// </summary>
    public void EvtBetChip_OutUser(sbyte cSeat)
    {
        if (GlobalData.g_bMySeat == cSeat)
        {
            int iCenter = _bMaxUser == 9 ? 4 : 3;
            EvtChip_ResetPos(iCenter);
        }
    }

    /// <summary>
    /// Subtracts from the seat's bet without touching the total.
    /// </summary>
    public void EvtBetChip_SubBetting(byte bSeat, long lMoney)
    {
        _listMoney[bSeat] -= lMoney;
        _listChip[bSeat].SetMoney(_listMoney[bSeat]);
    }

    /// <summary>
    /// Every seat's chip is sent to the meeting point, whether or not it holds money.
    /// </summary>
    public void EvtBetChip_MovePot()
    {
        for (int i = 0; i < _bMaxUser; i++)
        {
            _listChip[i].MovePot(_trBetMeet.localPosition);
        }
    }

    public void EvtReturnMoney(byte bSeat, long lMoney)
    {
    }

    /// <summary>
    /// Counts pots that hold money, this update's amount included. With fewer than two, pot 0 sits
    /// centred. With two or more, it shifts 117 units left to make room.
    /// </summary>
    public void EvtPotMoney(byte bPotIndex, long lPotMoney)
    {
        int iVisible = 0;
        for (int i = 0; i < 3; i++)
        {
            // The pot being updated is counted by the incoming amount, because its QHChip is only
            // set at the end. Example: pot 0 holds money and pot 1 is updated with 500, so two
            // pots count and pot 0 moves to x = -117.
            if ((i == bPotIndex ? lPotMoney : _chipPots[i].lMoney) > 0)
                iVisible++;
        }

        if (iVisible < 2)
        {
            _chipPots[0].Move(_chipPots[0].transform.localPosition, new Vector3(0.0f, 0.0f, 0.0f), 0.3f);
            _chipPots[0].SetDefaultPos(new Vector3(0.0f, 0.0f, 0.0f));
        }
        else
        {
            _chipPots[0].Move(_chipPots[0].transform.localPosition, new Vector3(-117, 0.0f, 0.0f), 0.3f);
            _chipPots[0].SetDefaultPos(new Vector3(-117, 0.0f, 0.0f));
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

    /// <summary>
    /// For each server seat with a positive return, its chip shows that amount and flies from the
    /// meeting point to the seat's user anchor, looked up by client seat. Whatever is left of the
    /// pot after the returns goes to a pot stack. Example: a pot of 1000 with returns of 300 and
    /// 200 leaves 500. Pot indexes above 2 are clamped to pot 2.
    /// </summary>
    public void EvtPotMoney_MoveToWinner(MPSC_HO_POT_INFO pck)
    {
        long n64TotMoney = 0;
        for (byte i = 0; i < _bMaxUser; i++)
        {
            if (pck.n64ReturnHi[i] > 0)
            {
                n64TotMoney += pck.n64ReturnHi[i];
                _listChip[i].SetMoney(pck.n64ReturnHi[i]);
                _listChip[i].MoveWinner(_trBetMeet.localPosition, _listUserPos[GetClientSeat(i)].localPosition);
            }
        }


        Debug.Log("EvtPotMoney_MoveToWinner PotMoney:" + pck.n64PotMoney + " TotReturnMoney:" + n64TotMoney);

        n64TotMoney = pck.n64PotMoney - n64TotMoney;
        byte bPotIndex = (pck.bPotIndex < 2 ? pck.bPotIndex : (byte)2);
        _chipPots[bPotIndex].SetMoney(n64TotMoney);
    }

    /// <summary>
    /// The text is always rewritten; the label is hidden while the amount is zero and shown
    /// otherwise.
    /// </summary>
    public void EvtTotMoney_SetMoney(long lMoney)
    {
        _lTotMoney = lMoney;

        _lblTotMoney.Text = string.Format(StringPack.STRING_POT, GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));

        if (_lTotMoney == 0)
        {
            _lblTotMoney.enabled = false;
        }
        else
        {
            _lblTotMoney.enabled = true;
        }
    }

    /// <summary>
    /// Replaces the pot label with the winning-hand text. An empty hand string leaves the label as
    /// it was.
    /// </summary>
    public void SetWinningHand_SetJokbo(uint uiPKHands)
    {
        string strText = GameManager.Instance.GetStringJokbo(uiPKHands);
        if (strText.Length > 0)
        {
            string strJokbo = string.Format(StringPack.STRING_GAME_WINNER, strText);
            _lblTotMoney.Text = strJokbo;
        }
    }
}
