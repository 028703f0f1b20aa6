/*
 * Drives the display of one poker table seat: name, chip count, portrait, rank badge, action
 * label, turn timer, hole cards, chat and emoticons. Table events come in through the public
 * methods: EvtUser for seat data, SetBet for actions, Add/Del/SetUserState for seat flags and the
 * EvtUserCard_ family for the two cards. Each of these updates the seat's visuals directly. The
 * seat state (_sData.dwSeatState) and the last action (_BetState) are bit masks. UpdateState,
 * SetReady, SetSitout and StateClear all read them to decide whether the action label and the dark
 * overlay stay shown. The turn countdown is split across SetTurn, the AniHurryup coroutine and
 * Update, and TurnClear stops all three.
 */
using JsonFx.Json;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using UnityEngine;



public class QHUser : MonoBehaviour
{
    /// <summary>
    /// Which side of the seat its cards sit on; ResetPosUserInfo mirrors the card anchors on the x
    /// axis depending on this value.
    /// </summary>
    public enum ePHOTOSTAND_POINT
    {
        ePHOTOSTANDPOINT_R = 0,
        ePHOTOSTANDPOINT_L = 1
    }

    private const float _fFixBetStateTime = 5f;

    public tk2dSprite _spriteState;

    private MeshRenderer _spriteStateRender;

    public SysFontText _labelName;

    public tk2dTextMesh _labelChip;

    public GameObject _objJokbo;

    public SysFontText _labelJokbo;

    public MeshRenderer _texImage;

    public SkeletonAnimation _saTurn;

    public tk2dSprite _spriteHurryup;

    public GameObject _objBankrup;

    public GameObject _objRebuy;

    public GameObject _objEmoticon;

    public GameObject _objMVP;

    public GameObject _objHotPlayer;

    public tk2dSprite _spriteFoldBox;

    public GameObject _objWinner;

    public GameObject _ChatBubble;

    public GameObject _objWinMoney;

    public GameObject _objCard;

    public Transform _trCenter;

    public Transform _trFoldCards;

    public Transform _trHiddenCards;

    public Transform _trOpenCards;

    public Transform _trCardFirst;

    public Transform _trCardSecond;

    public Transform _trOpenCardFirst;

    public Transform _trOpenCardSecond;

    public GameObject _objLevel;

    private Transform myTrans;

    public GameObject _objShowDown;

    private GameObject _goChatBubble;

    /// <summary>
    /// Seat number as the server numbers it; it is only logged here and has no getter.
    /// </summary>
    public byte _bServerSeatNum;

    /// <summary>
    /// Seat index on screen, used by the bClientSeatNum setter to pick the stand side; it must stay
    /// below the length of the selected side table.
    /// </summary>
    public byte _bClientSeatNum;

    protected uint _uiActionID;

    public bool _isTurn;

    private long _lUserMoney;

    private float _fFixedTurnTime;

    private float _fFlashTime;

    private float _fCurrentTurnTime;

    private bool _isAniHurryup;

    private float _fFixedAniTime;

    private float _fCurrentAniTime;

    private int _iAniNum;

    private float _fCurrentStateTime;

    /// <summary>
    /// Bit mask of the last action passed to SetBet, or 0 when the type was not recognised;
    /// StateClear reads bits 256, 512 and 1024 from it to keep the label shown.
    /// </summary>
    private uint _BetState;

    /// <summary>
    /// Seat data from the last EvtUser call; StateClear and SetServerCard do nothing while it is
    /// null, and dwSeatState is changed in place by the state methods.
    /// </summary>
    private MS_SEAT_INFO _sData;

    private bool _isMe;

    private bool _isSitout;

    /// <summary>
    /// Set by SetReady; SetServerCard only deals animated cards to other players while this is
    /// false, and StateClear leaves the ready label shown while it is true.
    /// </summary>
    private bool _isReady;

    private bool _isFold;

    public GameObject goChatEmoticon;

    private int _iMVP;

    private bool _bUse;

    public GameObject trUserBoxObj;

    private QHGameScene holdemGame;

    /// <summary>
    /// Static, so it is shared by every seat: EvtUser stores the local player's rank here, and
    /// setMyUserInfo later uses it for the badge.
    /// </summary>
    public static int dummyUserRank;

    /// <summary>
    /// The two hole cards, created in Start from _objCard; index 0 is the first card, and its
    /// bCardNum &gt; 0 is used throughout as the test that cards were dealt.
    /// </summary>
    private QHCard[] _Card = new QHCard[2];

    /// <summary>
    /// Separate pair of cards, assigned in the scene, used only for the fold animation that sends
    /// cards toward the dealer.
    /// </summary>
    public QHCard[] _FoldCard = new QHCard[2];

    public GameObject wifiObj;

    private ePHOTOSTAND_POINT _eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L;

    private CPopEmoticon popemo;

    protected bool _isAlphaTrun = true;

    /// <summary>
    /// Static and shared by every seat; setMyUserInfo records the last balance passed to it here.
    /// </summary>
    public static long dummyUserMoney = -1L;

    /// <summary>
    /// True when the two masks share at least one bit, e.g. BITCOMPARE(4, 0x0C) is true and
    /// BITCOMPARE(2, 0x0C) is false.
    /// </summary>
    private bool BITCOMPARE(uint _b, uint _f)
    {
        return (_b & _f) > 0u;
    }

    public bool isMe
    {
        get
        {
            return this._isMe;
        }
        set
        {
            this._isMe = value;
        }
    }

    public int iMVP
    {
        get
        {
            return this._iMVP;
        }
        set
        {
            this._iMVP = value;
        }
    }

    /// <summary>
    /// The setter also shows or hides the child named "trUserBox", so the object needs a direct
    /// child with that name.
    /// </summary>
    public bool bUse
    {
        get
        {
            return this._bUse;
        }
        set
        {
            this._bUse = value;
            base.transform.Find("trUserBox").gameObject.SetActive(this._bUse);
        }
    }

    public byte bServerSeatNum
    {
        set
        {
            this._bServerSeatNum = value;
        }
    }

    public byte bClientSeatNum
    {
        get
        {
            return this._bClientSeatNum;
        }
        set
        {
            this._bClientSeatNum = value;
            ePHOTOSTAND_POINT[] standPoints;
            // A 9-seat table uses the 9-entry side map and any other size uses the 6-entry map;
            // e.g. on a 6-seat table, client seat 1 maps to R and seat 4 to L.
            if (GameManager.Instance.bMaxUser == 9)
            {
                standPoints = new ePHOTOSTAND_POINT[]
                {
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L
                };
            }
            else
            {
                standPoints = new ePHOTOSTAND_POINT[]
                {
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
                    ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L
                };
            }
            // Indexes the map without a range check, so the seat number must fit the table size;
            // the card anchors are then repositioned for the new side.
            this._eStandPoint = standPoints[(int)this._bClientSeatNum];
            this.ResetPosUserInfo();
        }
    }

    public ePHOTOSTAND_POINT eStandPoint
    {
        get
        {
            return this._eStandPoint;
        }
        set
        {
            this._eStandPoint = value;
        }
    }

    public long lUserMoney
    {
        get
        {

            // For the local player the balance comes from the global playing account, which
            // SetPanMoney keeps in sync, rather than from _lUserMoney.
            if (isMe)
            {
                return GlobalData.userTotalPlayingAccount;
            }

            return this._lUserMoney;
        }
    }

    public byte bUserLevel
    {
        get
        {
            return this._sData.bUserLevel;
        }
        set
        {
            this._sData.bUserLevel = value;
        }
    }

    public MS_SEAT_INFO UserData
    {
        get
        {
            return this._sData;
        }
    }

    /// <summary>
    /// Caches references needed before Start runs; the scene lookup can come back null, which
    /// SetPanMoney handles by searching again.
    /// </summary>
    private void Awake()
    {
        this.myTrans = base.transform;
        this._spriteStateRender = this._spriteState.gameObject.GetComponent<MeshRenderer>();
        this.holdemGame = FindObjectOfType <QHGameScene>(); 
        this._objMVP.SetActive(false);
    }

    private void Start()
    {
        this._spriteHurryup.gameObject.SetActive(false);
        this._spriteStateRender.enabled = false;
        this._saTurn.gameObject.SetActive(false);
        // Creates the two hole-card objects under their anchors; every card method below assumes
        // Start has already filled _Card.
        GameObject firstCard = NGUITools.AddChild(this._trCardFirst.gameObject, this._objCard);
        GameObject secondCard = NGUITools.AddChild(this._trCardSecond.gameObject, this._objCard);
        this._Card[0] = firstCard.GetComponent<QHCard>();
        this._Card[1] = secondCard.GetComponent<QHCard>();
        this._Card[0].SetCardType(QHCard.CARD_TYPE.eCardType_User);
        this._Card[1].SetCardType(QHCard.CARD_TYPE.eCardType_User);
        this._Card[0].Hide();
        this._Card[1].Hide();
        this._FoldCard[0].Hide();
        this._FoldCard[1].Hide();
        // Puts the fold-animation pivot at the world origin, which is the same reset Clear and the
        // fold branch of SetBet perform.
        this._trCenter.position = Vector3.zero;
    }

    private IEnumerator TestCode()
    {
        yield return new WaitForSeconds(5f);

        SetReCharge();

        yield break;

    }


    private void SetName(string strName)
    {
        this._labelName.Text = strName;
    }

    /// <summary>
    /// Spawns a copy of the rebuy effect over the portrait at 1.3x scale and destroys it after 1.5
    /// seconds; OnBankrup does the same at normal scale.
    /// </summary>
    public void SetReCharge()
    {
        Debug.Log("SetReCharge");
        GameObject rebuy = UnityEngine.Object.Instantiate<GameObject>(this._objRebuy);
        Transform rebuyTransform = rebuy.transform;
        rebuyTransform.parent = this._texImage.transform.parent;
        rebuyTransform.localPosition = new Vector3(0f, 0f, -1f);
        rebuyTransform.localRotation = Quaternion.identity;
        rebuyTransform.localScale = new Vector3(1.3f, 1.3f, 1f);
        rebuy.layer = this._texImage.transform.parent.gameObject.layer;
        UnityEngine.Object.Destroy(rebuy, 1.5f);
    }

    public void OnBankrup()
    {
        GameObject rebuy = UnityEngine.Object.Instantiate<GameObject>(this._objRebuy);
        Transform rebuyTransform = rebuy.transform;
        rebuyTransform.parent = this._texImage.transform.parent;
        rebuyTransform.localPosition = new Vector3(0f, 0f, -1f);
        rebuyTransform.localRotation = Quaternion.identity;
        rebuyTransform.localScale = Vector3.one;
        rebuy.layer = this._texImage.transform.parent.gameObject.layer;
        UnityEngine.Object.Destroy(rebuy, 1.5f);
    }

    public void SetPanMoney(long i64Money)
    {
        // Only a change to the local player's balance updates the global account, the top menu and
        // the rebuy button; other seats just update their own label.
        if ((i64Money != this._lUserMoney) && this._isMe)
        {
            GlobalData.userTotalPlayingAccount = i64Money;
            GlobalData.updateTopMenuMoney();
            if (this.holdemGame == null)
            {
                this.holdemGame = FindObjectOfType <QHGameScene>();
            }
            this.holdemGame.updateRebuyBt();
        }
        // The stored value and the chip label are updated for every seat on every call, even when
        // the amount is unchanged.
        this._lUserMoney = i64Money;
        Debug.Log("SetPanMoney " + i64Money);
        this._labelChip.text = GameManager.Instance.ToStringMoney(i64Money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    public bool IsFold()
    {
        return this._isFold;
    }

    /// <summary>
    /// Returns -1 when no card was dealt or the seat folded, 1 when it holds cards and has chips,
    /// and 0 when it holds cards with a zero balance (all in); e.g. cards dealt, not folded,
    /// lUserMoney 0 gives 0.
    /// </summary>
    public int GetUserState()
    {
        if (this._Card[0].bCardNum > 0)
        {
            if (this.IsFold())
            {
                return -1;
            }
            if (this.lUserMoney > 0L)
            {
                return 1;
            }
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// True for any seat still holding dealt cards that has not folded.
    /// </summary>
    public bool IsAllinBattleEffect()
    {
        return this._Card[0].bCardNum > 0 && !this.IsFold();
    }

    public void SetServerSeat(Vector3 pos)
    {

        Debug.Log("SetServerSeat " + pos);

        // In quick mode the seat jumps straight to its place; otherwise it is moved there by a
        // linear tween.
        if (QHGameScene.isQuickHoldem)
        {
            this.myTrans.localPosition = pos;
        }
        else
        {
            HotweenAnimation.MoveTo(this.myTrans, pos, 0.0f, 1f, Holoville.HOTween.EaseType.Linear, null);
        }
    }

    public void SetServerCard(Transform startPos, bool p_isPlaying = false)
    {
        // Does nothing before Start has created the cards or before EvtUser has supplied seat
        // data.
        if (this._Card[0] == null || this._sData == null)
        {
            return;
        }
        // For the local seat, cards are animated only when the first card has a value other than 0
        // or 128; the ready flag is then cleared.
        if (this.isMe)
        {
            if (this._Card[0].bCardNum != 0)
            {
                if (this._Card[0].bCardNum != 128)
                {
                    this.EvtUserCard_MyAddCard(startPos, true);
                    this.EvtUserCard_MyAddCard(startPos, false);
                    this.SetReady(false);
                    Debug.Log("SetServerCard ME : " + this._Card[0].bCardNum + " " + this.IsFold() + " " + this._sData.dwSeatState + " " + this._sData.osNickName);
                }
                else
                {
                    Debug.Log("SetServerCard ME card not added : " + this._Card[0].bCardNum + " " + this.IsFold() + " " + this._sData.dwSeatState + " " + this._sData.osNickName);
                }
            }
            else
            {
                Debug.Log("SetServerCard ME card not added : " + this._Card[0].bCardNum + " " + this.IsFold() + " " + this._sData.dwSeatState + " " + this._sData.osNickName);
            }
        }
        else if (this._isReady == false)
        {
			// Other seats get the deal animation only when not ready, and in quick mode only when
			// the caller passes p_isPlaying.
			if(QHGameScene.isQuickHoldem == false || p_isPlaying == true)
			{	 
				this.EvtUserCard_AddCard(startPos,true);
				this.EvtUserCard_AddCard(startPos,false);
			}

            Debug.Log("SetServerCard NOT READY : " + this._Card[0].bCardNum + " " + this.IsFold() + " " + this._sData.dwSeatState + " " + this._sData.osNickName);
        }
        else
        {
            Debug.Log("SetServerCard READY : " + this._Card[0].bCardNum + " " + this.IsFold() + " " + this._sData.dwSeatState + " " + this._sData.osNickName);
        }
    }
    private IEnumerator LoadPortrait(int userNo, string p_userID)
    {
        // Shows the loading texture first; the downloaded avatar replaces it later in the
        // callback, and the coroutine itself only yields once.
        _texImage.material.mainTexture = AssignManager.Instance.textureLoad;

        AndroidManager.Instance.mgasclient.CasinoLoadAvatarWithUserId(WWW.EscapeURL(userNo.ToString()), p_userID, delegate (MGASClient.RESULT result, string aText, Texture2D aTexture)
        {
            if (result == MGASClient.RESULT.SUCCESS && aTexture.isBogus() == false)
            {
                try
                {
                    // The callback can arrive after this seat was destroyed; Unity's null check
                    // catches a destroyed renderer, and the try block logs any other failure
                    // instead of letting it escape the callback.
                    if (_texImage != null)
                    {
                        _texImage.material.mainTexture = aTexture;
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        });

        yield return 0;
    }

    private IEnumerator DownLoadFacebookTexture(long facebookNo)
    {
        string string_url = string.Format("http://graph.facebook.com/{0}/picture?type=large", WWW.EscapeURL(facebookNo.ToString()));

        using (WWW www = new WWW(string_url))
        {
            yield return www;
            if (www.error != null)
            {

                yield break;
            }

        }
    }

    public void setMyUserInfo(long p_userMoney, Texture aTexture = null)
    {
        // Records the balance in the shared static, and shows the rank badge from dummyUserRank,
        // which EvtUser must already have set for the local seat.
        dummyUserMoney = p_userMoney;

        Transform rankPre = CPopupManager.Instance.attachRankPre(_texImage.transform, new Vector3(-0.01f, 0.44f, -0.01f), dummyUserRank);
        if (rankPre != null)
        {
            rankPre.localScale = new Vector3(0.014f, 0.014f, 1f);
        }

        // A texture passed in is used directly; without one, the local player's avatar is loaded
        // from the avatar service.
        if (aTexture != null)
        {
            _texImage.material.mainTexture = aTexture;
        }
        else
        {
            StopCoroutine("LoadPortrait");
            StartCoroutine(LoadPortrait(GlobalData.g_iMyUserNo, GlobalData.g_UserID));
        }
        SetName(GlobalData.g_UserNick);
        SetPanMoney(p_userMoney);
    }

    //@ UserInfo
    public void EvtUser(MS_SEAT_INFO sData)
    {
        // Besides the existing note about ordering, any rank badge and portrait load below rely on
        // _sData having been replaced first.
        this.SetName(sData.osNickName);
        // _sData is assigned before SetPanMoney, which runs once _isMe is set for this seat so
        // that it sees the current occupant when deciding whether to update the global balance.
        this._sData = sData;
        Debug.Log("NickName:" + this._sData.osNickName.ToString());

        Debug.Log("EvtUser Seat:" + this._bServerSeatNum + " Money:" + sData.n64InplayMoney + "_sData.wUserRank " + _sData.wUserRank);

        // The seat counts as the local player when its user number matches the signed-in user
        // number; only then is the shared dummyUserRank updated.
        if (UserData.nUserNo == DataHelper.Instance().Find<UserNo>().userNo)
        {
            dummyUserRank = _sData.wUserRank;
            this._isMe = true;
        }
        else
        {
            this._isMe = false;
        }
        this.SetPanMoney(sData.n64InplayMoney);
        Transform rankPre = CPopupManager.Instance.attachRankPre(_texImage.transform, new Vector3(-0.01f, 0.44f, -0.01f), _sData.wUserRank);
        if (rankPre != null)
        {
            rankPre.localScale = new Vector3(0.014f, 0.014f, 1f);
        }
        Debug.Log("EvtUser SeatNum:" + this._bServerSeatNum + " NickName:" + this._sData.osNickName.ToString());

        // A user number of 0 skips the portrait download and leaves whatever texture is already on
        // the portrait.
        if (this._sData.nUserNo != 0)
        {
            StopCoroutine("LoadPortrait");
            StartCoroutine(LoadPortrait(this._sData.nUserNo, this._sData.szUserID));
        }
    }

    //@ User Turn
    public void SetTurn(float fTurnTime)
    {
        // The turn ring animation runs 20 frames over the turn, so its speed is 20 / turn time;
        // e.g. a 10 s turn gives timeScale 2.
        this._isAlphaTrun = false;
        this._fFlashTime = 5f;
        this._isTurn = true;
        this._saTurn.gameObject.SetActive(true);

        this._saTurn.timeScale = 20f / fTurnTime;

        this._saTurn.Reset();
        this._fFixedTurnTime = fTurnTime;
        this._fCurrentTurnTime = 0f;
        // The hurry-up timer plays 20 frames over the second half of the turn; e.g. fTurnTime 10
        // gives 10 / 2 / 20 = 0.25 s per frame, starting 5 s into the turn.
        this._fFixedAniTime = fTurnTime / 2f / 20f;
        this._fCurrentAniTime = 0f;
        this._iAniNum = 0;
        if (!this._isSitout)
        {
            if (!this._isReady)
            {
                Debug.Log("StateBar disAble");
                this._spriteStateRender.enabled = false;
            }
        }
        Debug.Log("water Info FixedAniTime : " + this._fFixedAniTime + " TurnTime : " + fTurnTime);
        // Started by name so that TurnClear can stop it with StopCoroutine("AniHurryup").
        base.StartCoroutine("AniHurryup");
    }

    //@ ActionID
    public void SetActionID(uint dwTableActionID)
    {
        // Stores the table action id; nothing else in this class reads it.
        this._uiActionID = dwTableActionID;
    }

    //@ User Bet
    public void SetBet(uint dwBetType)
    {
        // Any action ends the turn display, so the countdown and hurry-up sprite stop before the
        // label is shown.
        this.TurnClear();
        // The label is skipped only when the seat is both sitting out and ready.
        if (this._isSitout == false || this._isReady == false)
        {
            this._spriteStateRender.enabled = true;
            this._fCurrentStateTime = 5f;
            this._BetState = dwBetType;
            // The bits are tested in a fixed order and the first match wins; e.g. a mask of 64 |
            // 1024 shows call, and the fold handling never runs.
            if (this.BITCOMPARE(1u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_smallblind");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(2u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_bigblind");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(4u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_postblind");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(16u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_check");
                AudioManager.Instance.SetSound(eSound.eSOUND_CHECK);
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(32u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_bet");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(64u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_call");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(128u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_raise");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(256u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_allin");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(512u, dwBetType))
            {
                this._spriteState.SetSprite("room_action_allin");
                this.SetUserDarkBox(false);
            }
            else if (this.BITCOMPARE(1024u, dwBetType))
            {
                // Fold darkens the box and marks the seat folded; the local player's cards stay
                // visible but dimmed, while other players' cards are hidden.
                this._spriteStateRender.enabled = true;
                this._spriteState.SetSprite("room_action_fold");
                this.SetUserFold();
                if (isMe)
                    this.EvtUserCard_Dark();
                else
                    this.EvtUserCard_Fold();
                // Parks the fold cards at their anchor, 25 units either side of it, to set their
                // start position.
                this._FoldCard[0].transform.parent = this._trFoldCards;
                this._FoldCard[1].transform.parent = this._trFoldCards;
                this._FoldCard[0].transform.localPosition = new Vector3(-25f, 0f, 0f);
                this._FoldCard[1].transform.localPosition = new Vector3(25f, 0f, 0f);

                // The pivot is moved to the world origin before the cards are re-parented to it.
                _trCenter.position = Vector3.zero;

                // Reassigning parent keeps each card's world position, so the cards start from the
                // seat's fold anchor while belonging to the central pivot.
                this._FoldCard[0].transform.parent = this._trCenter;
                this._FoldCard[1].transform.parent = this._trCenter;
                // Forces full opacity, keeping the other color channels, so the fold cards are
                // fully visible when the move starts.
                this._FoldCard[0]._sprCard.color = new UnityEngine.Color(this._FoldCard[0]._sprCard.color.r, this._FoldCard[0]._sprCard.color.g, this._FoldCard[0]._sprCard.color.b, 1);
                this._FoldCard[1]._sprCard.color = new UnityEngine.Color(this._FoldCard[1]._sprCard.color.r, this._FoldCard[1]._sprCard.color.g, this._FoldCard[1]._sprCard.color.b, 1);
                this._FoldCard[0].SetMoveToDealer();
                this._FoldCard[1].SetMoveToDealer();
                AudioManager.Instance.SetSound(eSound.eSOUND_FOLD);
            }
            else
            {
                // This hides the state label by toggling its renderer, like the other paths.
                this._spriteStateRender.enabled = false;
                // Clearing the mask keeps StateClear from treating an unknown action as all in or
                // fold.
                this._BetState = 0u;
            }

        }


    }

    /// <summary>
    /// Like SetUserFold, but also shows the fold label.
    /// </summary>
    public void SetFold()
    {
        this.SetUserFold();
        this.SetUserDarkBox(true);
        this._spriteStateRender.enabled = true;
        this._spriteState.SetSprite("room_action_fold");
    }

    /// <summary>
    /// Darkens the box and marks the seat folded, without touching the label or the cards.
    /// </summary>
    public void SetUserFold()
    {
        this.SetUserDarkBox(true);
        this._isFold = true;
    }

    public void SetUserDarkBox(bool isDark)
    {
        this._spriteFoldBox.GetComponent<MeshRenderer>().enabled = isDark;
    }

    /// <summary>
    /// Shows the winner effect and plays its sprite animation together with the gain sound.
    /// </summary>
    public void SetWinner()
    {
        this._objWinner.SetActive(true);
        tk2dSpriteAnimator winGemTw = _objWinner.GetComponent<tk2dSpriteAnimator>();
        AudioManager.Instance.SetSound(eSound.eSOUND_GAIN);
        winGemTw.Play();
    }

    /// <summary>
    /// The hand-rank text is always updated, but the box is only shown when the user's show-rank
    /// option is on.
    /// </summary>
    public void SetJokbo(uint dwPHHandHi)
    {
        if (AssignManager.Instance.bShowRankOn)
        {
            this._objJokbo.SetActive(true);
        }
        else
        {
            this._objJokbo.SetActive(false);
        }
        this._labelJokbo.Text = GameManager.Instance.GetStringJokbo(dwPHHandHi);
    }

    public void OutUser()
    {
    }

    /// <summary>
    /// Resets per-hand state: action mask, fold flag, dark box, rank text, labels and both sets of
    /// cards.
    /// </summary>
    public void Clear()
    {
        this._BetState = 0u;
        this._isFold = false;
        this.SetUserDarkBox(false);
        this._labelJokbo.Text = string.Empty;
        this._objJokbo.SetActive(false);
        // StateClear runs after _BetState is zeroed, so the label is hidden unless the seat is
        // ready or the away bit is set.
        this.StateClear();
        // The hole cards go back to their deal anchors before InitCard, undoing any re-parenting
        // to the open-card anchors.
        this._Card[0].transform.parent = this._trCardFirst;
        this._Card[1].transform.parent = this._trCardSecond;
        this._Card[0].InitCard();
        this._Card[1].InitCard();
        this._Card[0].setInitCardNum();
        this._Card[1].setInitCardNum();
        this._Card[0].Hide();
        this._Card[1].Hide();
        // The fold cards go back to ±25 under their anchor and are hidden, ready for the next fold
        // animation.
        this._FoldCard[0].transform.parent = this._trFoldCards;
        this._FoldCard[1].transform.parent = this._trFoldCards;
        this._FoldCard[0].transform.localPosition = new Vector3(-25f, 0f, 0f);
        this._FoldCard[1].transform.localPosition = new Vector3(25f, 0f, 0f);
        this._FoldCard[0].Hide();
        this._FoldCard[1].Hide();
        this._trCenter.position = Vector3.zero;
    }

    /// <summary>
    /// Keeps iMVP at 1 or 0 in step with the badge's visibility.
    /// </summary>
    public void SetMVP(bool bEnable)
    {
        if (bEnable)
        {
            this.iMVP = 1;
        }
        else
        {
            this.iMVP = 0;
        }
        this._objMVP.SetActive(bEnable);
    }

    public void SetHotPlayer(bool bEnable)
    {
        this._objHotPlayer.SetActive(bEnable);
    }

    /// <summary>
    /// Does nothing until EvtUser has set seat data.
    /// </summary>
    public void StateClear()
    {
        if (!(this._sData == null))
        {
            this.TurnClear();
            // The label is kept for all in (256, 512), fold (1024) or seat bit 4, which SetSitout
            // shows as away; otherwise it is hidden unless the seat is ready.
            if (!this.BITCOMPARE(256u, this._BetState) && !this.BITCOMPARE(512u, this._BetState) && !this.BITCOMPARE(1024u, this._BetState) && !this.BITCOMPARE(4u, this._sData.dwSeatState))
            {
                if (!this._isReady)
                {

                    Debug.Log("StateBar disAble");
                    this._spriteStateRender.enabled = false;
                }
            }
            this._objWinner.SetActive(false);
            this._objShowDown.SetActive(false);
        }
    }

    //@ User Turn Clear
    public void TurnClear()
    {
        // Stops every part of the turn display: the ring, the hurry-up sprite, the hurry-up flag
        // and the coroutine started by name in SetTurn.
        this._isTurn = false;
        this._isAniHurryup = false;
        this._spriteHurryup.gameObject.SetActive(false);
        this._saTurn.gameObject.SetActive(false);
        base.StopCoroutine("AniHurryup");
    }

    /// <summary>
    /// Toggles the connection icon; showing it also ends any turn display for the seat.
    /// </summary>
    public void showDisconnect(bool p_isShow)
    {
        this.wifiObj.SetActive(p_isShow);
        if (p_isShow)
        {
            this.TurnClear();
        }
    }

    /// <summary>
    /// Adds bits to the seat state and refreshes the display; e.g. AddUserState(4) on state 8 gives
    /// 12, which marks the seat as sitting out.
    /// </summary>
    public void AddUserState(uint dwState)
    {
        this._sData.dwSeatState |= dwState;
        this.UpdateState();
    }

    /// <summary>
    /// Removes bits, then refreshes; e.g. DelUserState(4) on 12 gives 8, so UpdateState calls
    /// SetSitout(false).
    /// </summary>
    public void DelUserState(uint dwState)
    {
        this._sData.dwSeatState &= ~dwState;
        this.UpdateState();
    }

    /// <summary>
    /// Replaces the whole mask before refreshing.
    /// </summary>
    public void SetUserState(uint dwState)
    {
        this._sData.dwSeatState = dwState;
        this.UpdateState();
    }

    /// <summary>
    /// The seat is ready only when bit 8 is clear and no card has been dealt; e.g. state 0 with no
    /// cards gives SetReady(true).
    /// </summary>
    public void UpdateState()
    {
        Debug.Log("StateBar disAble");
        if (this.BITCOMPARE(8u, this._sData.dwSeatState))
        {
            this.SetReady(false);
        }
        else
        {
            if (_Card[0].bCardNum > 0)
            {
                SetReady(false);
            }
            else
            {
                Debug.Log("UpdateState SetReady : true");
                SetReady(true);
            }
        }
        // SetSitout runs after SetReady because, when not sitting out, it checks for the ready
        // label SetReady may have just shown.
        if (this.BITCOMPARE(4u, this._sData.dwSeatState))
        {
            this.SetSitout(true);
        }
        else
        {

            this.SetSitout(false);
        }
    }

    public void SetDisconnectWait(uint dwLockTime)
    {
    }

    public void SetSitout(bool bSitout)
    {
        this._isSitout = bSitout;
        if (bSitout)
        {
            this._spriteStateRender.enabled = true;
            this._spriteState.SetSprite("room_action_away");
            // A sitting-out seat still holding cards keeps a normal box; one without cards is
            // darkened.
            if (this._Card[0].bCardNum > 0)
            {
                this.SetUserDarkBox(false);
            }
            else
            {
                this.SetUserDarkBox(true);
            }
        }
        else
        {
            // When leaving sit-out, the box stays dark only while the ready label is showing.
            if (this._spriteStateRender.enabled && "room_action_ready".Equals(this._spriteState.CurrentSprite.name))
            {
                this.SetUserDarkBox(true);
            }
            else
            {
                this.SetUserDarkBox(false);
            }
        }
    }

    public void SetReady(bool bReady)
    {
        this._isReady = bReady;
        // Ready without the away bit shows the ready label (except in quick mode) and darkens the
        // box; ready with the away bit only records the flag, leaving the display to SetSitout.
        if (bReady && !this.BITCOMPARE(4u, this._sData.dwSeatState))
        {
            if (!QHGameScene.isQuickHoldem)
            {
                Debug.Log("SetReady : true");
                this._spriteStateRender.enabled = true;
                this._spriteState.SetSprite("room_action_ready");
            }
            this.SetUserDarkBox(true);
        }
        else if (!bReady)
        {
            // Not ready always hides the label and removes the dark box, even if a fold or all-in
            // label was showing.
            this._spriteStateRender.enabled = false;
            this.SetUserDarkBox(false);
        }
    }

    //@ User Card

    public void EvtUserCard_StartPos(Vector3 pStartPos)
    {
        // Sets the start position on both cards.
        this._Card[0].posStart = pStartPos;
        this._Card[1].posStart = pStartPos;
    }

    /// <summary>
    /// Plays the deal move from trStart's world position over 0.2 s, for the first or second card.
    /// </summary>
    public void EvtUserCard_AddCard(Transform trStart, bool isFirstCard)
    {
        this._Card[isFirstCard ? 0 : 1].SetFrom(trStart.position, 0.2f);
    }

    public void EvtUserCard_MyAddCard(Transform trStart, bool isFirstCard)
    {
        // For the local player the card is first re-parented to its open-card anchor, so the move
        // ends in the face-up spot.
        if (this._isMe)
        {
            this._Card[isFirstCard ? 0 : 1].gameObject.transform.parent = (isFirstCard ? this._trOpenCardFirst : this._trOpenCardSecond);
        }
        this._Card[isFirstCard ? 0 : 1].SetFromMove(trStart.position, 0.2f);
    }

    /// <summary>
    /// Expects at least two entries: index 0 for the first card and index 1 for the second.
    /// </summary>
    public void EvtUserCard_SetNumber(byte[] bCard)
    {
        this._Card[0].SetFrontCard(bCard[0]);
        this._Card[1].SetFrontCard(bCard[1]);
    }

    public void EvtUserCard_Setting(byte[] bCard)
    {
        // A first card value of 128 leaves both cards under their current parents and scale; any
        // other value moves them to the open anchors at scale 1 first.
        if (bCard[0] != 128)
        {
            this._Card[0].gameObject.transform.parent = this._trOpenCardFirst;
            this._Card[1].gameObject.transform.parent = this._trOpenCardSecond;
            this._Card[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            this._Card[1].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        this._Card[0].SetCard(new Vector3(0f, 0f, 0f), bCard[0]);
        this._Card[1].SetCard(new Vector3(0f, 0f, 0f), bCard[1]);
    }

    public void EvtUserCard_Erase()
    {
        this._Card[0].Hide();
        this._Card[1].Hide();
    }

    public void EvtUserCard_ShowCard()
    {
        this._Card[0].Show();
        this._Card[1].Show();
    }

    /// <summary>
    /// Marks the seat folded and hides both cards; EvtUserCard_Dark also marks the fold but keeps
    /// the cards visible with their fold look.
    /// </summary>
    public void EvtUserCard_Fold()
    {
        this._isFold = true;
        this._Card[0].Hide();
        this._Card[1].Hide();
    }

    public void EvtUserCard_Dark()
    {
        this._isFold = true;
        this._Card[0].SetFold();
        this._Card[1].SetFold();
    }

    public void EvtUserCard_ResetEdge()
    {
        this._Card[0].SetEdgeReset();
        this._Card[1].SetEdgeReset();
    }

    /// <summary>
    /// bCardNum is used as the card index here, so only 0 or 1 are valid.
    /// </summary>
    public void EvtUserCard_SetEdge(byte bCardNum)
    {
        this._Card[(int)bCardNum].SetEdge();
    }

    /// <summary>
    /// Re-parents the card to its open anchor, moves it to that anchor's local origin over 0.1 s,
    /// then sets its face value and flips it.
    /// </summary>
    public void EvtUserCard_Open(byte bCard, bool isFirstCard)
    {
        this._Card[isFirstCard ? 0 : 1].transform.parent = (isFirstCard ? this._trOpenCardFirst : this._trOpenCardSecond);
        this._Card[isFirstCard ? 0 : 1].SetMove(new Vector3(0f, 0f, 0f), 0.1f);
        this._Card[isFirstCard ? 0 : 1].SetFrontCard(bCard);
        this._Card[isFirstCard ? 0 : 1].TurnCard();
    }

    //@ User AllinAnimation
    public void EvtUser_AllinBattle()
    {
        // Shows the showdown effect; StateClear hides it again.
        this._objShowDown.SetActive(true);
    }

    //@ User LevelUp
    public void EvtUser_LevelUp()
    {
        // Restarts the level-up animation each time it is called.
        this._objLevel.SetActive(true);
        SkeletonAnimation sa = _objLevel.GetComponent<SkeletonAnimation>();
        sa.Reset();

        // Removing the handler before adding it keeps repeated level-ups from attaching it more
        // than once.
        sa.state.End -= OnFinishAni;
        sa.state.End += OnFinishAni;

        // Sorting order 2 draws the animation above renderers with a lower order.
        sa.GetComponent<Renderer>().sortingOrder = 2;
    }

    /// <summary>
    /// Hides the level-up object when its animation track ends.
    /// </summary>
    private void OnFinishAni(Spine.AnimationState state, int trackIndex)
    {
        Debug.Log("Holdem Level Up AnimationState : " + state+", trackIndex : "+ trackIndex);

        this._objLevel.SetActive(false);
    }

    //mark chat
    public void EvtUser_ChatMsg(string msg)
    {
        int nEmoticonName = GameManager.Instance.GetEmoticonName(msg);

        // -1 from GetEmoticonName means plain text: any previous bubble is replaced by a new one.
        if (nEmoticonName == -1)
        {
            Destroy(_goChatBubble);

            _goChatBubble = NGUITools.AddChild(this.gameObject, _ChatBubble);

            // The bubble sits higher over the local player's seat (58) than over other seats (46).
            if (_isMe)
            {
                _goChatBubble.transform.localPosition = new Vector3(0, 58, 0);
            }
            else
            {
                _goChatBubble.transform.localPosition = new Vector3(0, 46, 0);
            }

            // The text reaches the bubble through Unity's SendMessage, so the prefab needs a
            // component with a SetChat(string) method.
            _goChatBubble.SendMessage("SetChat", msg);
        }
        //이모티콘
        else
        {
            Debug.Log("EvtUser_ChatMsg EmoticonName:" + nEmoticonName);
            // Removes any emoticons still showing so only the newest one is displayed; a failure
            // on one child is ignored and the loop continues.
            for (int i = _objEmoticon.transform.childCount - 1; i >= 0; --i)
            {
                try
                {
                    Transform childTrans = _objEmoticon.transform.GetChild(i);
                    if (childTrans != null)
                    {
                        Destroy(childTrans.gameObject);
                    }
                }
                catch (System.Exception ex)
                {
                }
            }

            // The emoticon index returned above selects the prefab in goEmoticon, so it must be
            // within that array.
            GameObject emoticonObj = NGUITools.AddChild(_objEmoticon, AssignManager.Instance.goEmoticon[nEmoticonName]);
            emoticonObj.transform.parent = this._objEmoticon.transform;
            emoticonObj.transform.localPosition = Vector3.zero;
            // Scaled by 100 and put on the container's layer, then destroyed after 3 seconds.
            emoticonObj.transform.localScale = new Vector3(100, 100, 100);
            emoticonObj.layer = _objEmoticon.layer;
            Destroy(emoticonObj, 3);
        }
    }

    //@ User WinMoney
    public void ReturnMoney(long lMoney)
    {
        // Spawns a win-amount animation 30 units below the seat center for lMoney; each call adds
        // a new instance.
        GameObject obj = NGUITools.AddChild(base.gameObject, this._objWinMoney);
        obj.transform.localPosition = new Vector3(0f, -30f, -0.05f);
        QHWinMoneyAni winMoneyAni = obj.GetComponent<QHWinMoneyAni>();
        winMoneyAni.SetMoney(lMoney);
    }

    public void OnUserBoxClick()
    {
        Debug.Log("OnUserBoxClick");
    }

    public void EvtUser_InfoClick(GameObject obj)
    {
    }

    /// <summary>
    /// Mirrors the fold, hidden and open card anchors to the other side of the seat; e.g. the fold
    /// anchor is at x -106 on the R side and +106 on the L side.
    /// </summary>
    public void ResetPosUserInfo()
    {
        if (this.eStandPoint == ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R)
        {
            this._trFoldCards.localPosition = new Vector3(-106f, -16f, 0f);
            this._trHiddenCards.localPosition = new Vector3(-83f, -13f, 0f);
            this._trOpenCards.localPosition = new Vector3(-110f, 0f, 0f);
        }
        else
        {
            this._trFoldCards.localPosition = new Vector3(106f, -16f, 0f);
            this._trHiddenCards.localPosition = new Vector3(83f, -13f, 0f);
            this._trOpenCards.localPosition = new Vector3(110f, 0f, 0f);
        }
    }

    /// <summary>
    /// Opens the send-message popup for this seat, using the nickname and user number from _sData.
    /// </summary>
    public void OnSendMessage()
    {
        Debug.Log("OnSendMessage");
        PopupManager.Instance.CreatePopup_SendMessage(this._sData.osNickName, this._sData.nUserNo, false);
    }

    private IEnumerator AniHurryup()
    {
        // Waits half the turn; the flag is set only if the turn is still running, and Update then
        // starts stepping the timer frames.
        yield return new WaitForSeconds(this._fFixedTurnTime / 2f);
        if (this._isTurn)
        {
            this._isAniHurryup = true;
            Debug.Log("AniHurryup Start  _fFixedAniTime: " + this._fFixedAniTime + " _fFixedTurnTime:" + this._fFixedTurnTime);
        }
        yield break;
    }

    private IEnumerator ClearState()
    {
        yield return new WaitForSeconds(5f);
        if (this._fCurrentAniTime <= 0f)
        {
            Debug.Log("StateBar disAble");
            this._spriteStateRender.enabled = false;
        }
        yield break;
    }

    /// <summary>
    /// Advances the turn clock every frame; while the hurry-up flag is set, it moves to the next
    /// timer frame each time _fFixedAniTime elapses.
    /// </summary>
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        this._fCurrentStateTime -= deltaTime;
        if (this._isTurn)
        {
            this._fFlashTime += deltaTime;
            this._fCurrentTurnTime += deltaTime;
            if (this._isAniHurryup)
            {
                this._fCurrentAniTime += deltaTime;
                // With 0.25 s per frame, each 0.25 s of accumulated time resets the counter and
                // moves to the next sprite, from bettimmer1 up to bettimmer20.
                if (this._fFixedAniTime < this._fCurrentAniTime)
                {
                    this._fCurrentAniTime = 0f;
                    this._iAniNum++;
                    // The frame index is kept within 1 to 20, so once the last frame is reached
                    // the sprite stays on bettimmer20 until TurnClear.
                    this._iAniNum = Mathf.Clamp(this._iAniNum, 1, 20);
                    string sprite = string.Format("bettimmer{0}", this._iAniNum);
                    // The vibration happens only on the tick that first shows the hurry-up sprite,
                    // for the local player with vibration enabled; the tick sound plays on every
                    // frame for the local player.
                    if (!this._spriteHurryup.gameObject.activeSelf)
                    {
                        if (this._isMe && AssignManager.Instance.bVibration)
                        {
                            Handheld.Vibrate();
                        }
                        this._spriteHurryup.gameObject.SetActive(true);
                    }
                    this._spriteHurryup.SetSprite(sprite);
                    if (this._isMe)
                    {
                        AudioManager.Instance.SetSound(eSound.eSOUND_BETTIMMERTICK);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the account popup for this seat's user number; without seat data it does nothing.
    /// </summary>
    public void showAccount()
    {
        if (this.UserData == null)
        {
            return;
        }

        PopupManager.Instance.showUserAccount(this.UserData.nUserNo, null);
    }

    /// <summary>
    /// Null or empty names are ignored; any emoticon popup still open is closed before a new one is
    /// created.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        if (string.IsNullOrEmpty(sprName))
            return;

        if (popemo != null)
        {
            popemo.DestroyNow();
        }

        try
        {
            Debug.Log("SetEmoticon sprName " + sprName);
            this.popemo = CPopupManager.Instance.CreateEmoticon(sprName, this.transform, Vector3.zero);
            // The close handler clears the reference, so a closed popup is not destroyed a second
            // time by the next call.
            this.popemo.OnClose += (CPopupBase obj) =>
            {
                popemo = null;
            };
            this.popemo.Show();
        }
        catch (Exception e)
        {
            // If creating or showing the popup throws, the reference is cleared, so the next call
            // starts fresh.
            popemo = null;
        }
    }

}
