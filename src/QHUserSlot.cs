/*
 * Lays out the seats of a 6- or 9-seat table and passes server events for each seat to its QHUser
 * view and QHSitButton. InitUserSlot must run first. It builds the anchor list for the chosen
 * layout and creates or reuses one user object and one sit button per seat, kept in two parallel
 * lists indexed by server seat. EvtUser_ResetPos rotates the seats so the local player sits on the
 * centre anchor, and sit-button visibility is recomputed after seats change. Card dealing runs as
 * a coroutine that messages the game scene when done, and an all-in check plays the showdown
 * animation once per stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QHUserSlot : MonoBehaviour
{
    public GameObject _objGameScene;

    public GameObject _obj6;

    public GameObject _obj9;

    public GameObject _User;

    public GameObject _SitButton;

    public GameObject waitForHandTxtObj;

    public GameObject _objShowDown;

    public GameObject _goSitEff;

    public Transform tDeal;

    private Transform myTrans;

    /// <summary>
    /// Seat anchors of the current layout, indexed by client seat; InitUserSlot clears and refills
    /// it.
    /// </summary>
    private List<Transform> _listPos = new List<Transform>();

    /// <summary>
    /// Sit buttons, parallel to lUser and indexed by server seat. The list can be longer than
    /// _bMaxUser after switching to fewer seats.
    /// </summary>
    private List<QHSitButton> lSit = new List<QHSitButton>();

    /// <summary>
    /// User views by server seat, always the same length as lSit.
    /// </summary>
    private List<QHUser> lUser = new List<QHUser>();

    private byte _bMaxUser;

    /// <summary>
    /// dealer number.
    /// </summary>
    private byte _bDealer;

    /// <summary>
    /// Write-only; CUserCard_Distribute starts dealing at the seat after this one.
    /// </summary>
    public byte bDealer
    {
        set { _bDealer = value; }
    }

    /// <summary>
    /// Set once EvtUser_CheckShowDown fires, so the all-in animation is requested at most once
    /// until EvtUser_StageClear resets it.
    /// </summary>
    private bool isAllinBattle;

    /// <summary>
    /// Found in Awake with FindObjectOfType; used for the rebuy button and the away-return object.
    /// </summary>
    private QHGameScene holdemGame;

    private void Awake()
    {
        myTrans = transform;
        holdemGame = FindObjectOfType<QHGameScene>();
        // Needs a child named "txt" carrying SysFontText under waitForHandTxtObj.
        waitForHandTxtObj.transform.Find("txt").GetComponent<SysFontText>().Text = StringPack.STRING_HOLDEM_WAITHAND;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void ResetUserPos()
    {
        Debug.Log("UserSlot::ResetUserPos");
    }

    IEnumerator TestCode()
    {
        InitUserSlot(9);

        yield return new WaitForSeconds(4.0f);


        EvtUser_Chat(0, "difjkejdij");

        yield return new WaitForSeconds(4.0f);


        EvtUser_Chat(1, "dsdfdffjkejdij");

        yield return new WaitForSeconds(4.0f);


        EvtUser_Chat(2, "123454567ij");

        yield return new WaitForSeconds(4.0f);

        EvtUser_Chat(3, "뭐냐..");

        yield break;
    }
    /// <summary>
    /// Disables the user-box collider on every created user, including seats beyond the current
    /// count.
    /// </summary>
    public void userBoxCollDisable()
    {
        foreach (QHUser us in lUser)
        {
            us.transform.Find("trUserBox").GetComponent<tk2dUIItem>().GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Can be called again. Existing user and sit objects are reused, and only seats beyond the
    /// current count are instantiated. Switching from 9 seats to 6 keeps the extra objects in the
    /// lists, emptied and with their sit buttons hidden.
    /// </summary>
    public void InitUserSlot(byte bMaxPlayer)
    {
        _listPos.Clear();
        _bMaxUser = bMaxPlayer;
        GameManager.Instance.bMaxUser = bMaxPlayer;

        GameObject goRes = _bMaxUser == 6 ? _obj6 : _obj9;

        int iListCount = lUser.Count;

        for (byte i = 0; i < _bMaxUser; i++)
        {
            Transform tPos = goRes.transform.FindChild(i.ToString());
            _listPos.Add(tPos);
            GameObject goUser = null;
            QHUser objUser = null;
            GameObject goSit = null;
            QHSitButton objSit = null;
            // Only indexes past the existing list get new objects, and each new sit button is
            // linked to its user's transform.
            if (i >= iListCount)
            {
                goUser = Instantiate(_User, tPos.position, Quaternion.identity) as GameObject;
                objUser = goUser.GetComponent<QHUser>();
                lUser.Add(objUser);
                goSit = Instantiate(_SitButton, tPos.position, Quaternion.identity) as GameObject;
                objSit = goSit.GetComponent<QHSitButton>();
                objSit.userSeatTran = goUser.transform;
                lSit.Add(objSit);
            }
            else
            {
                objUser = lUser[i];
                goUser = objUser.gameObject;
                objSit = lSit[i];
                goSit = objSit.gameObject;
            }
            goUser.transform.localPosition = tPos.position;
            goUser.transform.parent = myTrans;
            goUser.transform.localScale = AssignManager.Instance.vcNormal;
            objUser.bUse = false;
            objUser.bServerSeatNum = i;
            objUser.bClientSeatNum = i;
            // Sit buttons are active only in the normal game type.
            if (GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_NORMAL)
                goSit.SetActive(true);
            else goSit.SetActive(false);
            goSit.transform.parent = myTrans;
            goSit.transform.localScale = AssignManager.Instance.vcNormal;
            objSit.cSeat = i;
        }

        // Seats left over from a larger layout are marked unused and their sit buttons hidden.
        for (int i = _bMaxUser; i < lUser.Count; i++)
        {
            lUser[i].bUse = false;
            lSit[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only in the normal game type. Occupied seats hide their button. Free seats call Show
    /// with false when the given seat is zero or more (local player seated), and with true
    /// otherwise.
    /// </summary>
    public void CheckSitButton(sbyte bMySeat)
    {
        if (GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_NORMAL)
        {
            bool isMySit = bMySeat >= 0 ? true : false;

            for (byte i = 0; i < _bMaxUser; i++)
            {
                if (lUser[i].bUse)
                {
                    lSit[i].Hide();
                }
                else
                {
                    lSit[i].Show(!isMySit);
                }
            }
        }
    }

    /// <summary>
    /// A null entry leaves the seat untouched. Otherwise the seat is marked used, its button
    /// hidden, its cards set to start from the deal point and its box made clickable. For the local
    /// player the rebuy button is hidden and the sit effect plays, except in quick hold'em once it
    /// has already played; the effect is destroyed after two seconds.
    /// </summary>
    public void EvtUser(byte bSeat, MS_SEAT_INFO sData)
    {
        if (lUser[bSeat] == null)
            return;

        lUser[bSeat].bUse = true;
        lSit[bSeat].Hide();

        lUser[bSeat].EvtUser(sData);

        lUser[bSeat].EvtUserCard_StartPos(tDeal.position);
        lUser[bSeat].trUserBoxObj.GetComponent<Collider>().enabled = true;
        if (lUser[bSeat].isMe)
        {
            holdemGame.hideRebuyBt(9999999f);
            if (!QHGameScene.isQuickHoldemSitAniPlayed || !QHGameScene.isQuickHoldem)
            {
                QHGameScene.isQuickHoldemSitAniPlayed = true;
                GameObject eff = NGUITools.AddChild(lUser[bSeat].gameObject, _goSitEff);
                eff.transform.localScale = new Vector3(100, 100, 100);
                Destroy(eff, 2);
            }
        }
    }

    public void EvtUser_SeatDown(byte cSeat)
    {
    }

    /// <summary>
    /// lFlag has one bit per server seat: with lFlag 5 (binary 101), seats 0 and 2 get the playing
    /// state and the other used seats lose it. Empty seats are skipped. The waiting text shows for
    /// a seated local player unless the away-return object is active, and hides once the local
    /// player's bit is set.
    /// </summary>
    public void EvtUser_SetPlayUser(long lFlag)
    {
        if (GlobalData.g_bMySeat >= 0)
        {
            waitForHandTxtObj.SetActive(!holdemGame._goBetEventController._objImBack.activeSelf);
        }
        else
        {
            waitForHandTxtObj.SetActive(false);
        }
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lUser[i].bUse)
            {
                if ((lFlag & (1 << i)) > 0)
                {
                    if (i == GlobalData.g_bMySeat) {
                        waitForHandTxtObj.SetActive(false);
                    }
                    lUser[i].AddUserState((uint)HP_SEAT_STATE.E_HOLDEM_SS_PLAYING);
                }
                else
                {
                    lUser[i].DelUserState((uint)HP_SEAT_STATE.E_HOLDEM_SS_PLAYING);
                }
            }
        }
    }


    /// <summary>
    /// Only a rise in level counts; an equal or lower value in the packet changes nothing. A new
    /// level for the local player is also copied into GlobalData.
    /// </summary>
    public void EvtUser_ResultUserInfo(MPCS_HO_RESULT_USERSINFO pck)
    {
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lUser[i].bUse == false)
                continue;

            if (pck.bChangedLevel[i] > lUser[i].bUserLevel)
            {
                lUser[i].bUserLevel = pck.bChangedLevel[i];

                lUser[i].EvtUser_LevelUp();

                if (i == GlobalData.g_bMySeat)
                {
                    GlobalData.g_bLevel = pck.bChangedLevel[i];
                }
            }
        }
    }

    public void EvtUser_ReturnMoney(byte bSeat, long lReturnMoney)
    {
        lUser[bSeat].ReturnMoney(lReturnMoney);
    }

    public void EvtUser_Winner(byte bSeat)
    {
        lUser[bSeat].SetUserDarkBox(false);
    }


    /// <summary>
    /// Clears the all-in latch so the next stage can trigger it again.
    /// </summary>
    public void EvtUser_StageClear()
    {
        isAllinBattle = false;
        for (byte i = 0; i < _bMaxUser; i++)
        {
            lUser[i].Clear();
        }
    }

    /// <summary>
    /// Each user keeps its server index and moves to the anchor of its rotated seat, using the same
    /// formula as QHUserChip. Example with 9 seats and my seat 0: iTmp = 9 + 4 = 13, so server seat
    /// 0 goes to (13 + 0) % 9 = 4. If a rotated seat falls past the anchor list, the method logs
    /// and returns. Seats already moved stay moved, and the sit-button check is skipped.
    /// </summary>
    public void EvtUser_ResetPos(int iMySeatNum, MPSC_HO_TABLE_INFO p_pck = null)
    {
        int iCenter = _bMaxUser == 9 ? 4 : 3;
        int iTmp = _bMaxUser + (iCenter - iMySeatNum);
        int iListPos = _listPos.Count;
        Debug.Log("UserSlot::EvtUser_ResetPos iMySeatNum : " + iMySeatNum + " MaxUser:" + _bMaxUser + " iCenter:" + iCenter + " iMaxUser:" + iListPos + " iTmp:" + iTmp);
        for (int i = 0; i < _bMaxUser; i++)
        {
            int iSeat = (iTmp + (i)) % _bMaxUser;
            if (iSeat >= iListPos)
            {
                Debug.LogError("UserSlot::EvtUser_ResetPos() _bMaxUser:" + _bMaxUser + " iClientSeat:" + iSeat + " iServerSeat:" + i);
                return;
            }

            lUser[i].bClientSeatNum = (byte)iSeat;

            lUser[i].SetServerSeat(_listPos[iSeat].localPosition);
            // With a table packet, a seat gets true only if it is playing and holds at least one
            // card. Without a packet, every seat gets false.
            if (p_pck != null && (p_pck.rSeatData[i].dwSeatState & (uint)e_SeatState.E_SS_PLAYING) > 0 && p_pck.rPCard[i].bCount > 0)
            {
                lUser[i].SetServerCard(tDeal, true);
            }
            else
            {
                lUser[i].SetServerCard(tDeal, false);
            }
            lSit[i].SetServerSeat(_listPos[iSeat].localPosition);
        }

        CheckSitButton(GlobalData.g_bMySeat);
    }

    /// <summary>
    /// A state update also marks the seat used and hides its button.
    /// </summary>
    public void EvtUser_SetUserState(sbyte bSeat, uint state)
    {
        lUser[bSeat].bUse = true;
        lUser[bSeat].SetUserState(state);
        lSit[bSeat].Hide();
    }
    public void EvtUser_UpdateOptionShowRank(bool isShow)
    {
        for (int i = 0; i < _bMaxUser; i++)
        {
            lUser[i]._labelJokbo.enabled = isShow;
            lUser[i]._labelJokbo.gameObject.SetActive(isShow);
        }
    }

    public void EvtUserCard_HideCard(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_Erase();
    }

    public void EvtUserCard_ShowCard(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_ShowCard();
    }

    /// <summary>
    /// The flag is true for the first card and false for the second, matching the dealing rounds in
    /// CUserCard_Distribute.
    /// </summary>
    public void EvtUserCard_PCardInfo(byte bSeat, byte[] bCard)
    {
        lUser[bSeat].EvtUserCard_Open(bCard[0], true);
        lUser[bSeat].EvtUserCard_Open(bCard[1], false);
    }

    public void EvtUserCard_Setting(byte bSeat, byte[] bCard)
    {
        Debug.Log("EvtUserCard_Setting Seat:" + bSeat + " Card:" + bCard[0] + "," + bCard[1]);
        lUser[bSeat].EvtUserCard_Setting(bCard);
    }

    public void EvtUserCard_SetCard(MPSC_HO_DEALTCARD_INFO pck)
    {
        // Started by name with the packet as its one argument, which is why the coroutine takes an
        // object and casts it back.
        StartCoroutine("CUserCard_Distribute", pck);
    }

    /// <summary>
    /// The local player's cards are darkened, while other seats show the fold.
    /// </summary>
    public void EvtUser_SetFold(byte bSeat)
    {
        lUser[bSeat].SetFold();
        if (bSeat == GlobalData.g_bMySeat)
        {
            lUser[bSeat].EvtUserCard_Dark();
        }
        else
        {
            lUser[bSeat].EvtUserCard_Fold();
        }
    }

    public void EvtUser_SetAway(byte bSeat)
    {
        lUser[bSeat].SetSitout(true);
    }
    public void EvtUser_SetReady(byte bSeat)
    {
        lUser[bSeat].SetUserDarkBox(true);
        lUser[bSeat].SetReady(true);
    }

    public void EvtUserCard_SetDark(byte bSeat)
    {
        lUser[bSeat].SetUserDarkBox(true);
        lUser[bSeat].EvtUserCard_Dark();
    }

    public void EvtUserCard_ResetEdge(byte bSeat)
    {
        lUser[bSeat].EvtUserCard_ResetEdge();
    }

    public void EvtUserCard_SetEdge(byte bSeat, byte bCardNum)
    {
        lUser[bSeat].EvtUserCard_SetEdge(bCardNum);
    }


    /// <summary>
    /// First hands every seat its card numbers. It then deals in two rounds starting at the seat
    /// after the dealer: all first cards, then all second cards, 0.05 seconds apart. A card value
    /// of 0 skips that seat for that round, and the local player's seat uses the MyAddCard variant.
    /// Example with 6 seats and dealer 2: the order is 3, 4, 5, 0, 1, 2. OnPacketUnLock goes to the
    /// game scene only after both rounds finish.
    /// </summary>
    IEnumerator CUserCard_Distribute(object obj)
    {
        MPSC_HO_DEALTCARD_INFO pck = obj as MPSC_HO_DEALTCARD_INFO;

        for (int i = 0; i < _bMaxUser; i++)
        {
            Debug.Log("CUserCard_Distribute num:" + i
                + " pck.rPCard[i].bCard[0]" + pck.rPCard[i].bCard[0]
                + " pck.rPCard[i].bCard[1]" + pck.rPCard[i].bCard[1]);
            lUser[i].EvtUserCard_SetNumber(pck.rPCard[i].bCard);
        }

        int iStartSeat = (_bDealer + 1) % _bMaxUser;
        int iServerSeat = iStartSeat;
        for (int i = 0; i < _bMaxUser; i++)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;
            Debug.Log("pck.rPCard[iServerSeat].bCard[0] " + pck.rPCard[iServerSeat].bCard[0] + " seat:" + iServerSeat);
            if (pck.rPCard[iServerSeat].bCard[0] == 0)
                continue;
            if (GlobalData.g_bMySeat == iServerSeat)
            {
                lUser[iServerSeat].EvtUserCard_MyAddCard(tDeal, true);
            }
            else
            {
                lUser[iServerSeat].EvtUserCard_AddCard(tDeal, true);
            }

            yield return new WaitForSeconds(0.05f);
        }

        iServerSeat = iStartSeat;
        for (int i = 0; i < _bMaxUser; i++)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;
            Debug.Log("pck.rPCard[iServerSeat].bCard[1] " + pck.rPCard[iServerSeat].bCard[1] + " seat:" + iServerSeat);
            if (pck.rPCard[iServerSeat].bCard[1] == 0)
                continue;
            if (GlobalData.g_bMySeat == iServerSeat)
            {
                lUser[iServerSeat].EvtUserCard_MyAddCard(tDeal, false);
            }
            else
            {
                lUser[iServerSeat].EvtUserCard_AddCard(tDeal, false);
            }

            yield return new WaitForSeconds(0.05f);
        }

        _objGameScene.SendMessage("OnPacketUnLock");
    }

    public void EvtUser_SetTurn(sbyte bSeat, float fTurnTime)
    {
        // Unused seats only log a message.
        if (lUser[bSeat].bUse)
        {
            lUser[bSeat].SetTurn(fTurnTime);
        }
        else
        {
            Debug.Log("유저없다고 이자슥아.");
        }
    }

    public void EvtUser_SetBet(sbyte bSeat, uint uiBetType)
    {
        lUser[bSeat].SetBet(uiBetType);
    }

    public void EvtUser_SetActionID(sbyte bSeat, uint uiTableActionID)
    {
        lUser[bSeat].SetActionID(uiTableActionID);
    }

    public void EvtUser_SetPanMoney(sbyte bSeat, long l64Money)
    {
        // A negative seat is ignored.
        if (bSeat >= 0)
        {
            lUser[bSeat].SetPanMoney(l64Money);
        }
    }

    public void EvtUser_AddPanMoney(sbyte bSeat, long l64Money)
    {
        // Shows the seat's current lUserMoney plus the given amount.
        lUser[bSeat].SetPanMoney(l64Money + lUser[bSeat].lUserMoney);
    }

    /// <summary>
    /// Returns null when no seat within the current count belongs to the local player.
    /// </summary>
    public QHUser getMyQHUser()
    {
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lUser[i].isMe)
            {
                return lUser[i];
            }
        }
        return null;
    }

    public void EvtUser_SetReCharge(sbyte bSeat)
    {
        lUser[bSeat].SetReCharge();
    }

    /// <summary>
    /// Empty name labels never match, and every non-matching user has MVP cleared. The loop covers
    /// all created users, including seats beyond the current count.
    /// </summary>
    public void EvtUser_SetMVP(string strNickName)
    {
        foreach (QHUser us in lUser)
        {
            if (us._labelName.Text.Length > 0 && strNickName.Equals(us._labelName.Text))
            {
                us.SetMVP(true);
            }
            else
            {
                us.SetMVP(false);
            }
        }
    }

    public void EvtUser_Bankrup(int iSeat)
    {
        lUser[iSeat].OnBankrup();
    }

    /// <summary>
    /// Matches by shown name like EvtUser_SetMVP, but without the empty-label check.
    /// </summary>
    public void EvtUser_SetHotPlayer(string strNickName)
    {
        foreach (QHUser us in lUser)
        {
            if (strNickName.Equals(us._labelName.Text))
            {
                us.SetHotPlayer(true);
            }
            else
            {
                us.SetHotPlayer(false);
            }
        }
    }

    /// <summary>
    /// The seat is freed and made unclickable. If it is the local player's seat, the layout returns
    /// to server order and sit buttons are recomputed with seat -1, as if unseated. Otherwise they
    /// are recomputed only outside quick hold'em. The seat's cards are erased in every case.
    /// </summary>
    public void EvtUser_OutUser(sbyte bSeat)
    {
        lUser[bSeat].bUse = false;
        lUser[bSeat].trUserBoxObj.GetComponent<Collider>().enabled = false;
        sbyte bMySeat = GlobalData.g_bMySeat;
        if (bSeat == GlobalData.g_bMySeat)
        {
            int iCenter = _bMaxUser == 9 ? 4 : 3;
            EvtUser_ResetPos(iCenter);
            bMySeat = -1;
            CheckSitButton(bMySeat);
        }
        else if (!QHGameScene.isQuickHoldem)
        {
            CheckSitButton(bMySeat);
        }

        lUser[bSeat].EvtUserCard_Erase();
    }

    public void EvtUser_TableState()
    {
        for (byte i = 0; i < _bMaxUser; i++)
        {
            lUser[i].StateClear();
        }
    }

    /// <summary>
    /// Counts seat states: GetUserState 1 goes into iAllin, 0 into iNotAllin, and other values are
    /// ignored. With at least one 0 and fewer than two 1s, it sets the latch, sends OnAllinBattle
    /// to this GameObject and returns true. Example: states 0, 1, 2 give one of each and fire. Once
    /// latched, it returns false until EvtUser_StageClear.
    /// </summary>
    public bool EvtUser_CheckShowDown()
    {
        if (!isAllinBattle)
        {
            int iAllin = 0;
            int iNotAllin = 0;
            for (int i = 0; i < _bMaxUser; i++)
            {
                int iUsing = lUser[i].GetUserState();
                if (iUsing == 1)
                {
                    iAllin++;
                }
                else if (iUsing == 0)
                {
                    iNotAllin++;
                }
            }

            if (iNotAllin >= 1 && iAllin < 2)
            {
                isAllinBattle = true;
                Debug.Log("SendMessage OnAllinBattle");
                SendMessage("OnAllinBattle");
                return true;
            }
        }

        return false;
    }

    public void EvtUser_SetWinner(byte bSeat)
    {
        lUser[bSeat].SetUserDarkBox(false);
        lUser[bSeat].SetWinner();
    }

    public void EvtUser_Jokbo(byte bSeat, uint dwPKHandHi)
    {
        Debug.Log("User::SetJokbo Seat:" + bSeat + " dwPHHandHi:" + dwPKHandHi);
        lUser[bSeat].SetJokbo(dwPKHandHi);
    }


    public void EvtUser_Chat(byte bSeat, string msg)
    {
        QHUser tprofile = lUser[bSeat];

        if (tprofile != null)
        {
            tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(msg));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }
    }

    /// <summary>
    /// Removing then adding the handler keeps a single subscription across repeated calls.
    /// OnAnimationEnd hides the object when a track ends.
    /// </summary>
    public void OnFinal()
    {
        _objShowDown.SetActive(true);
        var skelAni = _objShowDown.GetComponent<Spine.Unity.SkeletonAnimation>();
        skelAni.Reset();
        skelAni.state.End -= OnAnimationEnd;
        skelAni.state.End += OnAnimationEnd;
    }
    private void OnAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        Debug.Log("Robin Showdown Test : " + state.ToString() + "trackIndex : " + trackIndex);
        _objShowDown.SetActive(false);
    }

    /// <summary>
    /// Same setup as OnFinal, plus sorting order 2 and a sound. Then every seat whose
    /// IsAllinBattleEffect is true plays its all-in effect.
    /// </summary>
    public void OnAllinBattle()
    {
        _objShowDown.SetActive(true);
        var skelAni = _objShowDown.GetComponent<Spine.Unity.SkeletonAnimation>();
        skelAni.Reset();
        skelAni.state.End -= OnAnimationEnd;
        skelAni.state.End += OnAnimationEnd;
        skelAni.GetComponent<Renderer>().sortingOrder = 2;
        skelAni = null;
        AudioManager.Instance.SetSound(21);
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lUser[i].IsAllinBattleEffect())
            {
                Debug.Log("AllinBattle User ServerSeat:" + i);
                lUser[i].EvtUser_AllinBattle();
            }
        }
    }

    /// <summary>
    /// Every seat within the count receives the clicked object.
    /// </summary>
    public void OnUserBoxClick(GameObject obj)
    {
        Debug.Log("OnUserBoxClick name:" + UIEventTrigger.current.name);
        for (int i = 0; i < _bMaxUser; i++)
        {
            lUser[i].EvtUser_InfoClick(obj);
        }
    }



    public void showUserDisconnect(sbyte p_seat, bool p_isShow)
    {
        lUser[p_seat].showDisconnect(p_isShow);
    }
}
