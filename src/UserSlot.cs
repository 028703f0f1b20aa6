/*
 * Manages the on-screen seats of a 6- or 9-seat table, with one User view and one SitButton per
 * seat, created or reused by InitUserSlot, which must run before the other methods. The lists
 * lUser, lSit and lPanelUser are indexed by server seat. A seat counts as occupied while its
 * UIPanel is enabled: EvtUser and EvtUser_SetUserState enable it, and EvtUser_OutUser disables it.
 * EvtUser_ResetPos rotates the seats so the local player sits on the center slot, and
 * CheckSitButton refreshes the sit buttons from occupancy. Most other methods pass a server event
 * on to one User; dealing and the all-in check add timing and a showdown animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class UserSlot : MonoBehaviour {
	private Transform myTrans;
	
	public 	GameObject _objGameScene;
	public 	GameObject _obj6;
	public 	GameObject _obj9;
	public 	GameObject _User;
    public 	GameObject _SitButton;

    public Transform tDeal;
    public GameObject _objShowDown;
    public GameObject _goSitEff;
    
	private List<Transform> 		_listPos = new List<Transform>();
	private List<SitButton> 		lSit = new List<SitButton>();	
	private	List<User> 				lUser = new List<User>();
	 /// <summary>
	 /// The enabled flag of each User's UIPanel marks whether that seat is occupied.
	 /// </summary>
	 List<UIPanel> 				lPanelUser = new List<UIPanel>();

    byte _bDealer;
    byte _bMaxUser;
    /// <summary>
    /// Set once an all-in showdown has been triggered in the current stage, and cleared by
    /// EvtUser_StageClear.
    /// </summary>
    bool isAllinBattle;

    GameScene holdemGame;

    /// <summary>
    /// Write-only. CUserCard_Distribute reads the stored value to start dealing at the seat after
    /// the dealer.
    /// </summary>
    public byte bDealer
    {
        set { _bDealer = value; }
    }

	void Awake()
  {
    myTrans = transform; 
  }

	// Use this for initialization
	void Start () {
    }
    void ResetUserPos()
    {
        Debug.Log("UserSlot::ResetUserPos");
    }
    
    IEnumerator TestCode()
    {
        InitUserSlot(9);
        yield return new WaitForSeconds(4);
        EvtUser_Chat(0, "difjkejdij");
        yield return new WaitForSeconds(4);
        EvtUser_Chat(1, "dsdfdffjkejdij");
        yield return new WaitForSeconds(4);
        EvtUser_Chat(2, "123454567ij");
        yield return new WaitForSeconds(4);
        EvtUser_Chat(3, "뭐냐..");
    }

	/// <summary>
	/// Objects made by an earlier call are reused by index, and only missing seats are
	/// instantiated. Going from 9 seats to 6 keeps all nine objects, and the final loop disables
	/// seats 6 to 8.
	/// </summary>
	public void InitUserSlot( byte bMaxPlayer )
	{
        _listPos.Clear();

        _bMaxUser = bMaxPlayer;
        GameManager.Instance.bMaxUser = bMaxPlayer;
		
		var obj = _bMaxUser == 6 ? _obj6 : _obj9;
		var iUser = lUser.Count;
        for(byte i = 0; i< _bMaxUser; i++) 
		{
			Transform tr = obj.transform.FindChild(i.ToString());
            _listPos.Add(tr);

			GameObject objUser = null;
			UIPanel panelUser = null;
			User comUser = null;
			GameObject objSit = null;
			SitButton comSit = null;
			
			if(i >= iUser)
			{
	            objUser = Instantiate(_User, tr.position, Quaternion.identity) as GameObject;
				comUser = objUser.GetComponent<User>();
				lUser.Add(comUser);

				panelUser = objUser.GetComponent<UIPanel>();
				lPanelUser.Add(panelUser);

	            objSit = Instantiate(_SitButton, tr.position, Quaternion.identity) as GameObject;
	            comSit = objSit.GetComponent<SitButton>();
				comSit.userSeatTran = objUser.transform;
				lSit.Add(comSit);

			}
			else
			{
				comUser = lUser[i];
				objUser = comUser.gameObject;
				
				panelUser = lPanelUser[i];

				comSit = lSit[i];
				objSit = comSit.gameObject;
			}
		
			objUser.transform.localPosition = tr.position;
            objUser.transform.parent = myTrans;
            objUser.transform.localScale = AssignManager.Instance.vcNormal;
            // Every seat starts empty until EvtUser or EvtUser_SetUserState enables its panel.
            panelUser.enabled = false;
			comUser.bServerSeatNum = i;
			// Server and client seat numbers start out equal until EvtUser_ResetPos rotates the
			// layout.
			comUser.bClientSeatNum = i;

            // Sit buttons are shown only in the normal game type.
            if(GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_NORMAL )
            {
                objSit.SetActive(true);
            }
            else
            {
                objSit.SetActive(false);
            }

            objSit.transform.parent = myTrans;
			objSit.transform.localScale = AssignManager.Instance.vcNormal;
            comSit.cSeat = i;

		}

		for(int i = _bMaxUser; i < lUser.Count; i++)
		{
			lPanelUser[i].enabled = false;
			lSit[i].gameObject.SetActive(false);
		}
	}

	
    /// <summary>
    /// Hides the button of every occupied seat. Empty seats get Show(true) when the local player is
    /// not seated (negative bMySeat) and Show(false) when seated. Other game types are left
    /// untouched.
    /// </summary>
    public void CheckSitButton(sbyte bMySeat)
    {
		if(GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_NORMAL)
		{
			bool bSyviTia = bMySeat >= 0 ? true : false ;
	       
	        for (byte i = 0; i < _bMaxUser; i++)
	        {
	            if (lPanelUser[i].enabled)
	            {
	                lSit[i].Hide();
	            }
	            else
	            {                    
	                lSit[i].Show(!bSyviTia);
	            }
	        }
		}
    }

	public void EvtUser( byte bSeat, MS_SEAT_INFO sData )
	{
		if(lUser[bSeat] == null) 
			return;

        lPanelUser[bSeat].enabled = true;
        lSit[bSeat].Hide();
        
		lUser[bSeat].EvtUser( sData );
        lUser[bSeat].EvtUserCard_StartPos(tDeal.position);

        // Enables the seat's click collider; EvtUser_OutUser disables it again.
        lUser[bSeat].trUserBoxObj.GetComponent<Collider>().enabled = true;

        if (lUser[bSeat].isMe)
        {
            // The scene is looked up once and cached for later calls.
            if(holdemGame == null)
                holdemGame = FindObjectOfType<GameScene>();
            holdemGame.hideRebuyBt(9999999.0f);

            // The sit effect plays on the local player's seat and is destroyed after two seconds.
            GameObject SitEffObj = NGUITools.AddChild(lUser[bSeat].gameObject, _goSitEff);
            SitEffObj.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
            Destroy(SitEffObj, 2.0f);
        }
	}
	
	public void EvtUser_SeatDown( byte cSeat )
	{
        if (GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_NORMAL)
        {
            lSit[cSeat].ShowReservation();
        }
	}
	
	/// <summary>
	/// Bit i of lFlag marks server seat i as playing. For example, lFlag 5 (binary 101) sets seats
	/// 0 and 2 and clears the other occupied seats. Empty seats are skipped.
	/// </summary>
	public void EvtUser_SetPlayUser(long lFlag)
	{
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lPanelUser[i].enabled)
            {
                if ((lFlag & (1L << i)) > 0)
                {
                    lUser[i].AddUserState((uint)HP_SEAT_STATE.E_HOLDEM_SS_PLAYING);
                }
                else
                {
                    lUser[i].DelUserState((uint)HP_SEAT_STATE.E_HOLDEM_SS_PLAYING);
                }
            }
        }
	}

    public void EvtUser_ResultUserInfo(MPCS_HO_RESULT_USERSINFO pck)
    {
        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lPanelUser[i].enabled == false)
                continue;

            // Levels only rise: a packet level lower than or equal to the current one changes
            // nothing.
            if (pck.bChangedLevel[i] > lUser[i].bUserLevel)
            {
                lUser[i].bUserLevel = pck.bChangedLevel[i];
                lUser[i].EvtUser_LevelUp();

                // MyLevel
                if (i == GlobalData.g_bMySeat)
                {
                    // The global level follows only the local player's seat.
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
	
	public void EvtUser_StageClear()
	{
        // Clearing this flag lets EvtUser_CheckShowDown fire again in the next stage.
        isAllinBattle = false;

        for (byte i = 0; i < _bMaxUser; i++)
		{
			lUser[i].Clear();
		}
	}

	/// <summary>
	/// Uses the same rotation as the chip layout. With 9 seats and my seat 2, iTmp = 9 + (4 - 2) =
	/// 11, so server seat 2 lands on slot 4 and seat 0 lands on slot 2.
	/// </summary>
	public void EvtUser_ResetPos( int iMySeatNum )
	{
		var iCenter = _bMaxUser == 9 ? 4 : 3;
		int iTmp = _bMaxUser+(iCenter-iMySeatNum);
        int MaxUser = _listPos.Count;
		Debug.Log("UserSlot::EvtUser_ResetPos iMySeatNum : " + iMySeatNum + " MaxUser:" + _bMaxUser + " iCenter:" + iCenter + " iMaxUser:" + MaxUser + " iTmp:" + iTmp);
        
          
		for(int i = 0; i < _bMaxUser; i++) {
			
		    int randomSort = (iTmp+i) % _bMaxUser;
            // A slot outside _listPos logs an error and ends the method. Seats already handled
            // stay moved, and the sit-button refresh is skipped.
            if (randomSort >= MaxUser)
            {
                Debug.LogError("UserSlot::EvtUser_ResetPos() _bMaxUser:" + _bMaxUser + " iClientSeat:" + randomSort + " iServerSeat:" + i);
                return;
            }
			lUser[i].bClientSeatNum = (byte)randomSort;
			lUser[i].SetServerSeat(_listPos[randomSort].localPosition);
			lSit[i].SetServerSeat(_listPos[randomSort].localPosition	);
		}

		CheckSitButton(GlobalData.g_bMySeat);
    }

	public void EvtUser_SetUserState(sbyte bSeat , uint state)
	{
		// Marks the seat occupied as EvtUser does, but only updates its state.
		lPanelUser[bSeat].enabled = true;
		lUser[bSeat].SetUserState(state);
		
		lSit[bSeat].Hide();
	}

	public void EvtUser_UpdateOptionShowRank(bool isShow)
	{
		for(int i = 0; i < _bMaxUser; i++)
		{
			lUser[i]._labelJokbo.enabled = isShow;
			lUser[i]._labelJokbo.gameObject.SetActive(isShow);
		}
	}
	
	public void EvtUserCard_PCardInfo(byte bSeat , byte[] bCard)
	{
		lUser[bSeat].EvtUserCard_Open( bCard[0] ,true);
		lUser[bSeat].EvtUserCard_Open( bCard[1] );
	}

	public void EvtUserCard_Setting(byte bSeat , byte[] bCard)
	{
		Debug.Log("EvtUserCard_Setting Seat:" + bSeat + " Card:" + bCard[0] + "," + bCard[1]);
		lUser[bSeat].EvtUserCard_Setting( bCard );
	}

	public void EvtUserCard_SetCard(MPSC_HO_DEALTCARD_INFO pck)
	{
        // Started by name, so the packet travels as an object argument that the coroutine casts
        // back.
        StartCoroutine("CUserCard_Distribute", pck);
	}

	public void EvtUserCard_SetDark(byte bSeat)
	{
		lUser[bSeat].SetUserDarkBox(true);
		lUser[bSeat].EvtUserCard_Fold();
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
    /// Ends by sending OnPacketUnLock to the game scene, so that message arrives only after every
    /// card has been dealt.
    /// </summary>
    IEnumerator CUserCard_Distribute(object obj)
    {
        var pck = (MPSC_HO_DEALTCARD_INFO)obj;
        {
            // Every seat gets its card values before any deal animation starts.
            for (int i = 0; i < _bMaxUser; i++)
            {
                Debug.Log("CUserCard_Distribute num:" + i + " pck.rPCard[i].bCard[0]" + pck.rPCard[i].bCard[0] + " pck.rPCard[i].bCard[1]" + pck.rPCard[i].bCard[1]);
                lUser[i].EvtUserCard_SetNumber(pck.rPCard[i].bCard);
            }
        }

        // Dealing starts at the seat after the dealer and wraps around. With dealer 8 of 9, it
        // starts at seat 0 and ends at seat 8.
        int iStartSeat = (_bDealer + 1) % _bMaxUser;
		int iServerSeat = iStartSeat;
        for (int i = 0; i < _bMaxUser; i++)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;
            // A zero first card means the seat received no cards, so it is skipped.
            if (pck.rPCard[iServerSeat].bCard[0] == 0)
                continue;

            // The local player's seat uses the own-card animation. The bool argument is true on
            // this first pass and false on the second.
            if (GlobalData.g_bMySeat == iServerSeat)
            {
                lUser[iServerSeat].EvtUserCard_MyAddCard(tDeal, true);
            }
            else
            {
                lUser[iServerSeat].EvtUserCard_AddCard(tDeal, true);
            }

            // Each card waits 0.05 seconds, so a full 9-seat pass takes about 0.45 seconds.
            yield return new WaitForSeconds(0.1f / 2f);
        }

        // The second pass deals the other card in the same seat order.
        iServerSeat = iStartSeat;
        for (int i = 0; i < _bMaxUser; i++)
        {
            iServerSeat = (iStartSeat + i) % _bMaxUser;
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

            yield return new WaitForSeconds(0.1f / 2f);
        }

        _objGameScene.SendMessage("OnPacketUnLock");
    }	
	
	public void EvtUser_SetTurn(sbyte bSeat ,float fTurnTime)
	{		
		// A turn is shown only on an occupied seat.
		if(lPanelUser[bSeat].enabled)
			lUser[bSeat].SetTurn(fTurnTime);
		else
			Debug.Log("유저없다고 이자슥아.");

	}

	public void EvtUser_SetBet(sbyte bSeat , uint uiBetType)
	{
		lUser[bSeat].SetBet(uiBetType);
	}

	public void EvtUser_SetActionID(sbyte bSeat , uint uiTableActionID)
	{
		lUser[bSeat].SetActionID(uiTableActionID);
	}

    public void EvtUser_SetPanMoney(sbyte bSeat , long l64Money)
    {
        // A negative seat is ignored.
        if(bSeat >= 0)
            lUser[bSeat].SetPanMoney(l64Money);
	}

    public void EvtUser_AddPanMoney(sbyte bSeat, long l64Money)
    {
        // Adds the amount to the money the User currently holds and shows the sum.
        lUser[bSeat].SetPanMoney(l64Money + lUser[bSeat].lUserMoney);
    }

    public void EvtUser_SetReCharge(sbyte bSeat)
    {
        lUser[bSeat].SetReCharge();
    }

	public void EvtUser_SetMVP(string strNickName)
	{
		foreach(var user in lUser)
		{
			// Empty names never match, so every user whose name differs, including empty ones, has
			// the MVP mark cleared.
			if(user._labelName.text.Length > 0 && strNickName.Equals(user._labelName.text))
			{
				user.SetMVP(true);
			}
			else
			{
				user.SetMVP(false);
			}

		}
	}

	public void EvtUser_Bankrup(int iSeat)
	{
		lUser[iSeat].OnBankrup();
	}

	public void EvtUser_SetHotPlayer(string strNickName)
	{
		foreach(var user in lUser)
		{
			// Each user's hot mark is set on a name match and cleared otherwise.
			if(strNickName.Equals(user._labelName.text))
			{
				user.SetHotPlayer(true);
			}
			else
			{
				user.SetHotPlayer(false);
			}
		}
	}

	public void EvtUser_OutUser( sbyte bSeat )
	{
		lPanelUser[bSeat].enabled = false;
        lUser[bSeat].trUserBoxObj.GetComponent<Collider>().enabled = false;

		// 자리 비우기
		sbyte bMySeat = GlobalData.g_bMySeat;
		// If the local player left, the seats are laid out as for a spectator, with the center
		// slot as the local seat, and the sit buttons are refreshed as if unseated.
		if( bSeat == GlobalData.g_bMySeat)
		{			
			var iMySeat = _bMaxUser == 9 ? 4 : 3;
			EvtUser_ResetPos(iMySeat);
			bMySeat = -1;
		}
		CheckSitButton(bMySeat);
		lUser[bSeat].EvtUserCard_Erase();
	}

    public void EvtUser_TableState()
    {
        for (byte i = 0; i < _bMaxUser; i++)
        {
            lUser[i].StateClear();
        }
    }

	public bool EvtUser_CheckShowDown()
	{
		// Runs at most once per stage, because isAllinBattle stays true until EvtUser_StageClear.
		if(isAllinBattle == false)
		{			
			int iFold = 0;
			int iPlayer = 0;
			for (int i = 0; i < _bMaxUser; i++)
			{
				int iState = lUser[i].GetUserState();
				// Only states 1 and 0 are counted; any other state counts toward neither.
				if (iState == 1/*USER_SHOWDOWN*/) 
				{
					iFold++;
				}
				else if (iState == 0/*USER_NORMAL*/) 
				{
					iPlayer++;
				}
			}
			// Triggers when at least one user is in state 0 and fewer than two are in state 1. For
			// example, three in state 0 and one in state 1 trigger it.
			if(iPlayer >= 1 && iFold <2)
			{
				isAllinBattle = true;

				Debug.Log("SendMessage OnAllinBattle");
				// SendMessage reaches OnAllinBattle on the components of this same GameObject,
				// which includes this class.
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
        Debug.Log("User::SetJokbo Seat:" + bSeat + " dwPHHandHi:" + dwPKHandHi );
        lUser[bSeat].SetJokbo(dwPKHandHi);
	}

    public void EvtUser_Chat( byte bSeat, string msg )
    {
        lUser[bSeat].EvtUser_ChatMsg(msg);
    }

    /// <summary>
    /// Replays the showdown animation from its start. Removing the handler before adding it keeps a
    /// single subscription across repeated calls.
    /// </summary>
    public void OnFinal()
    {
        _objShowDown.SetActive(true);
        var ske = _objShowDown.GetComponent<SkeletonAnimation>();
        ske.Reset();
        ske.state.End -= OnAnimationEnd;
        ske.state.End += OnAnimationEnd;
    }

    void OnAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        Debug.Log("Robin Showdown Test : " + state.ToString() + "trackIndex : " + trackIndex);

        // Hides the showdown object once its animation ends.
        _objShowDown.SetActive(false);
    }

    public void OnAllinBattle()
    {
        _objShowDown.SetActive(true);
        var ske = _objShowDown.GetComponent<SkeletonAnimation>();
        ske.Reset();
        ske.state.End -= OnAnimationEnd;
        ske.state.End += OnAnimationEnd;
        // Unlike OnFinal, the all-in version also sets render sorting order 2, plays a sound and
        // runs the all-in effect on users that report one.
        ske.GetComponent<Renderer>().sortingOrder = 2;
        ske = null;

		AudioManager.Instance.SetSound(0x15);

        for (int i = 0; i < _bMaxUser; i++)
        {
            if (lUser[i].IsAllinBattleEffect())
            {
                Debug.Log("AllinBattle User ServerSeat:" + i);
                lUser[i].EvtUser_AllinBattle();
            }
        }
    }

    public void OnUserBoxClick(GameObject obj)
    {
        Debug.Log("OnUserBoxClick name:" + UIEventTrigger.current.name);
        
		// The clicked object is passed to every User on the table.
		for(int i = 0; i < _bMaxUser; i++)
        {
            lUser[i].EvtUser_InfoClick(obj);
        }        
    }	
}
