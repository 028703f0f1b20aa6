/*
 * Runs one seat's player box at the poker table. It shows the name, chip count, portrait, action
 * label, turn timer, hurry-up animation, hole cards and chat popups. EvtUser stores the server's
 * seat record, decides whether the seat is the local player, updates money and portrait, and then
 * applies the seat-state bit flags. SetBet actions and the seat-state updates all write to the
 * single _spriteState label, and the fold, all-in, sit-out and ready flags decide when StateClear
 * may hide it. SetTurn starts a turn that the AniHurryup coroutine and Update advance until
 * TurnClear stops it, and Clear puts cards and flags back to their starting state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class User : MonoBehaviour
{
	/// <summary>
	/// Which side of the box the card anchors sit on: ResetPosUserInfo puts them at negative x for
	/// R and at positive x otherwise.
	/// </summary>
	public enum ePHOTOSTAND_POINT
	{
		ePHOTOSTANDPOINT_R,
		ePHOTOSTANDPOINT_L
	}

	private const float _fFixBetStateTime = 5f;

	public UISprite _spriteState;

	public UILabel _labelName;

	public UILabel _labelChip;

	public UILabel _labelJokbo;

	public UITexture _texImage;

	public SkeletonAnimation _saTurn;

	public UISprite _spriteHurryup;

	public GameObject _objBankrup;

	public GameObject _objRebuy;

	public GameObject _objEmoticon;

	public GameObject _objMVP;

	public GameObject _objHotPlayer;

	public UISprite _spriteFoldBox;

	public GameObject _objWinner;

	public GameObject _ChatBubble;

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

	private TweenPosition _tpPos;

	public byte _bServerSeatNum;

	public byte _bClientSeatNum;

	protected uint _uiActionID;

	private GameObject _goChatBubble;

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

	private uint _BetState;

	private MS_SEAT_INFO _sData;

	/// <summary>
	/// The two hole cards, created in Start under _trCardFirst and _trCardSecond. Many methods read
	/// _Card[0].bCardNum &gt; 0 as "this seat currently holds cards".
	/// </summary>
	private Card[] _Card = new Card[2];

	/// <summary>
	/// Unlike _Card, these elements are not created by this class, so they must be filled in before
	/// Start runs, because Start calls Hide on both.
	/// </summary>
	public Card[] _FoldCard = new Card[2];

	private bool _isMe;

	private bool _isSitout;

	private bool _isReady;

	private bool _isFold;

	private ePHOTOSTAND_POINT _eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L;

	public GameObject goChatEmoticon;

	protected bool _isAlphaTrun = true;

	private int _iMVP;

	public GameObject trUserBoxObj;

	private GameScene holdemGame;

	/// <summary>
	/// True when any bit of _f is also set in _b, so argument order does not matter; for example
	/// BITCOMPARE(4, 12) is true because 4 &amp; 12 = 4.
	/// </summary>
	private bool BITCOMPARE(uint _b, uint _f)
	{
		if ((_b & _f) == 0)
		{
			return false;
		}
		return true;
	}

	public bool isMe
	{
		get
		{
			return _isMe;
		}
		set
		{
			_isMe = value;
		}
	}

	public int iMVP
	{
		get
		{
			return _iMVP;
		}
		set
		{
			_iMVP = value;
		}
	}

	public byte bServerSeatNum
	{
		set
		{
			_bServerSeatNum = value;
		}
	}

	public byte bClientSeatNum
	{
		get
		{
			return _bClientSeatNum;
		}
		set
		{
			_bClientSeatNum = value;
			// Maps the client seat index to a side, then repositions the card anchors. A 9-seat
			// table puts seats 0–3 on R and 4–8 on L. Any other table uses six entries, with 0 and
			// 3–5 on R and 1–2 on L, so seat 2 at a 6-seat table gets L and its anchors move to
			// positive x. The index must be below the table's array length.
			if (GameManager.Instance.bMaxUser == 9)
			{
				ePHOTOSTAND_POINT[] standPoints = new ePHOTOSTAND_POINT[9]
				{
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L
				};
				_eStandPoint = standPoints[_bClientSeatNum];
			}
			else
			{
				ePHOTOSTAND_POINT[] standPoints = new ePHOTOSTAND_POINT[6]
				{
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_L,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R,
					_eStandPoint = ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R
				};
				_eStandPoint = standPoints[_bClientSeatNum];
			}
			ResetPosUserInfo();
		}
	}

	public ePHOTOSTAND_POINT eStandPoint
	{
		get
		{
			return _eStandPoint;
		}
		set
		{
			_eStandPoint = value;
		}
	}

	/// <summary>
	/// For the local player this returns the global playing account instead of _lUserMoney;
	/// SetPanMoney keeps the two in step when the amount changes.
	/// </summary>
	public long lUserMoney
	{
		get
		{
			if (isMe)
			{
				return GlobalData.userTotalPlayingAccount;
			}
			return _lUserMoney;
		}
	}

	public byte bUserLevel
	{
		get
		{
			return _sData.bUserLevel;
		}
		set
		{
			_sData.bUserLevel = value;
		}
	}

	public MS_SEAT_INFO UserData
	{
		get
		{
			return _sData;
		}
	}

	private void Awake()
	{
		myTrans = base.transform;
		_tpPos = GetComponent<TweenPosition>();
	}

	/// <summary>
	/// Builds both hole cards from the shared card prefab and hides them together with the fold
	/// cards.
	/// </summary>
	private void Start()
	{
		_spriteHurryup.enabled = false;
		_spriteState.enabled = false;
		_saTurn.gameObject.SetActive(false);
		GameObject firstCardObj = NGUITools.AddChild(_trCardFirst.gameObject, AssignManager.Instance.goCard);
		GameObject secondCardObj = NGUITools.AddChild(_trCardSecond.gameObject, AssignManager.Instance.goCard);
		// If the prefab carries a UIPanel, the second card's depth is set to 6, which NGUI uses to
		// order panels when drawing.
		UIPanel panel = secondCardObj.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = 6;
		}
		_Card[0] = firstCardObj.GetComponent<Card>();
		_Card[1] = secondCardObj.GetComponent<Card>();
		_Card[0].SetCardType(Card.CARD_TYPE.eCardType_User);
		_Card[1].SetCardType(Card.CARD_TYPE.eCardType_User);
		_Card[0].Hide();
		_Card[1].Hide();
		_FoldCard[0].Hide();
		_FoldCard[1].Hide();
		// Fold cards are reparented to _trCenter in SetBet before they fly to the dealer, so it is
		// pinned to the world origin.
		_trCenter.position = Vector3.zero;
	}

	private IEnumerator TestCode()
	{
		yield return new WaitForSeconds(5f);
		SetReCharge();
	}

	private void SetName(string strName)
	{
		_labelName.text = strName;
	}

	public void SetReCharge()
	{
		Debug.Log("SetReCharge");
		// Spawns the rebuy effect over the portrait at 1.3 scale and removes it after 1.5 seconds.
		GameObject o = NGUITools.AddChild(_texImage.gameObject, _objRebuy);
		o.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		UnityEngine.Object.Destroy(o, 1.5f);
	}

	public void OnBankrup()
	{
		GameObject o = NGUITools.AddChild(_texImage.gameObject, _objBankrup);
		UnityEngine.Object.Destroy(o, 1.5f);
	}

	/// <summary>
	/// Only for the local player, and only when the amount changes, does this push the value into
	/// the global account, refresh the top menu and refresh the rebuy button. The GameScene is
	/// looked up once and cached. The chip label is updated on every call.
	/// </summary>
	public void SetPanMoney(long i64Money)
	{
		if (i64Money != _lUserMoney && _isMe)
		{
			GlobalData.userTotalPlayingAccount = i64Money;
			GlobalData.updateTopMenuMoney();
			if (holdemGame == null)
			{
				holdemGame = UnityEngine.Object.FindObjectOfType<GameScene>();
			}
			holdemGame.updateRebuyBt();
		}
		_lUserMoney = i64Money;
		_labelChip.text = GameManager.Instance.ToStringMoney(i64Money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	public bool IsFold()
	{
		return _isFold;
	}

	/// <summary>
	/// Returns -1 when the seat holds no cards or has folded, 1 when it holds cards and has money,
	/// and 0 when it holds cards with lUserMoney at 0. For example, an unfolded seat with cards and
	/// 0 chips returns 0.
	/// </summary>
	public int GetUserState()
	{
		if (_Card[0].bCardNum > 0)
		{
			if (IsFold())
			{
				return -1;
			}
			if (lUserMoney > 0)
			{
				return 1;
			}
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// True for any seat that holds cards and has not folded, whatever its money.
	/// </summary>
	public bool IsAllinBattleEffect()
	{
		if (_Card[0].bCardNum > 0 && !IsFold())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tweens from the current local position to pos over one second; ResetToBeginning restarts the
	/// tween even if it ran before.
	/// </summary>
	public void SetServerSeat(Vector3 pos)
	{
		_tpPos.from = myTrans.localPosition;
		_tpPos.duration = 1f;
		_tpPos.to = pos;
		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
	}

	/// <summary>
	/// Shows the loading texture first, then swaps in the avatar on success. A non-square texture
	/// shrinks one side of the 90-pixel box to keep its aspect ratio, using integer math: 120x180
	/// gives width 90*120/180 = 60, and 200x100 gives height 100*90/200 = 45. Errors inside the
	/// callback are logged and not rethrown.
	/// </summary>
	private IEnumerator LoadPortrait(int userNo)
	{
		yield return 0;
		_texImage.mainTexture = AssignManager.Instance.textureLoad;
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userNo.ToString()), delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
		{
			if (result == MGASClient.RESULT.SUCCESS)
			{
				try
				{
					if (aTexture.width != 0 && aTexture.height != 0 && aTexture.width != aTexture.height)
					{
						if (aTexture.height > aTexture.width)
						{
							_texImage.width = 90 * aTexture.width / aTexture.height;
						}
						else
						{
							_texImage.height = aTexture.height * 90 / aTexture.width;
						}
					}
					_texImage.mainTexture = aTexture;
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
				}
			}
		});
	}

	private IEnumerator DownLoadFacebookTexture(long facebookNo)
	{
		string _url = string.Format("https://graph.facebook.com/{0}/picture?type=large", WWW.EscapeURL(facebookNo.ToString()));
		using (WWW www = new WWW(_url))
		{
			yield return www;
			if (www.error != null)
			{
				yield break;
			}
		}
	}

	/// <summary>
	/// Order matters here. _sData and _isMe are set before SetPanMoney, so the global money update
	/// uses the right owner. SetUserState runs last because UpdateState reads _sData.
	/// </summary>
	public void EvtUser(MS_SEAT_INFO sData)
	{
		string nickName = sData.osNickName;
		SetName(nickName);
		_sData = sData;
		Debug.Log("NickName:" + _sData.osNickName);
		Debug.Log(string.Concat("EvtUser Seat:", _bServerSeatNum, " Money:", sData.n64InplayMoney));
		if (UserData.nUserNo == DataHelper.Instance().Find<UserNo>().userNo)
		{
			_isMe = true;
		}
		else
		{
			_isMe = false;
		}
		SetPanMoney(sData.n64InplayMoney);
		if (_sData.nUserNo != 0)
		{
			StopCoroutine("LoadPortrait");
			StartCoroutine(LoadPortrait(_sData.nUserNo));
		}
		SetUserState(_sData.dwSeatState);
	}

	/// <summary>
	/// _fFixedAniTime spreads 20 hurry-up frames over the second half of the turn. With a 20-second
	/// turn, AniHurryup waits 10 seconds and Update then advances a frame about every 0.5 seconds.
	/// The state label is hidden unless the seat is sitting out or ready.
	/// </summary>
	public void SetTurn(float fTurnTime)
	{
		_isAlphaTrun = false;
		_fFlashTime = 5f;
		_isTurn = true;
		_saTurn.gameObject.SetActive(true);
		_saTurn.Reset();
		_fFixedTurnTime = fTurnTime;
		_fCurrentTurnTime = 0f;
		_fFixedAniTime = fTurnTime / 2f / 20f;
		_fCurrentAniTime = 0f;
		_iAniNum = 0;
		if (!_isSitout && !_isReady)
		{
			Debug.Log("StateBar disAble");
			_spriteState.enabled = false;
		}
		StartCoroutine("AniHurryup");
	}

	/// <summary>
	/// Adds a temporary TweenColor fading from yellow-green to red over time, then removes the
	/// component after the same time.
	/// </summary>
	private void SetTurnColor(GameObject obj, float time)
	{
		TweenColor tweenColor = obj.AddComponent<TweenColor>();
		tweenColor.from = new Color(0.75f, 1f, 0f, 1f);
		tweenColor.to = new Color(1f, 0f, 0f, 1f);
		tweenColor.duration = time;
		UnityEngine.Object.Destroy(tweenColor, time);
	}

	public void SetActionID(uint dwTableActionID)
	{
		_uiActionID = dwTableActionID;
	}

	/// <summary>
	/// TurnClear ends any running turn timer first. Flags are tested from the lowest bit upward and
	/// the first match wins, so a value of 65 (1 | 64) shows small blind. Both 256 and 512 show
	/// all-in. Only 1024 folds the seat: it darkens the box, marks _isFold, turns the cards face
	/// down and sends the fold cards from _trCenter to the dealer.
	/// </summary>
	public void SetBet(uint dwBetType)
	{
		TurnClear();
		if (_isSitout && _isReady)
		{
			return;
		}
		_spriteState.enabled = true;
		// Restarts the five-second state timer that Update counts down.
		_fCurrentStateTime = 5f;
		_BetState = dwBetType;
		if (BITCOMPARE(1u, dwBetType))
		{
			_spriteState.spriteName = "room_action_smallblind";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(2u, dwBetType))
		{
			_spriteState.spriteName = "room_action_bigblind";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(4u, dwBetType))
		{
			_spriteState.spriteName = "room_action_postblind";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(16u, dwBetType))
		{
			_spriteState.spriteName = "room_action_check";
			AudioManager.Instance.SetSound(5);
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(32u, dwBetType))
		{
			_spriteState.spriteName = "room_action_bet";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(64u, dwBetType))
		{
			_spriteState.spriteName = "room_action_call";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(128u, dwBetType))
		{
			_spriteState.spriteName = "room_action_raise";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(256u, dwBetType))
		{
			_spriteState.spriteName = "room_action_allin";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(512u, dwBetType))
		{
			_spriteState.spriteName = "room_action_allin";
			SetUserDarkBox(false);
			return;
		}
		if (BITCOMPARE(1024u, dwBetType))
		{
			_spriteState.spriteName = "room_action_fold";
			SetUserFold();
			EvtUserCard_Fold();
			_FoldCard[0].transform.parent = _trCenter;
			_FoldCard[1].transform.parent = _trCenter;
			_FoldCard[0].SetMoveToDealer();
			_FoldCard[1].SetMoveToDealer();
			AudioManager.Instance.SetSound(3);
			return;
		}
		// No known flag matched: the state label is hidden and the stored action is reset.
		_spriteState.enabled = false;
		_BetState = 0u;
	}

	public void SetUserFold()
	{
		SetUserDarkBox(true);
		_isFold = true;
	}

	public void SetUserDarkBox(bool isDark)
	{
		_spriteFoldBox.enabled = isDark;
	}

	public void SetWinner()
	{
		_objWinner.SetActive(true);
		UISpriteAnimation winnerAni = _objWinner.GetComponent<UISpriteAnimation>();
		AudioManager.Instance.SetSound(14);
		winnerAni.Reset();
	}

	public void SetJokbo(uint dwPHHandHi)
	{
		if (AssignManager.Instance.bShowRankOn)
		{
			_labelJokbo.enabled = true;
			_labelJokbo.gameObject.SetActive(true);
		}
		else
		{
			_labelJokbo.enabled = false;
			_labelJokbo.gameObject.SetActive(false);
		}
		_labelJokbo.text = GameManager.Instance.GetStringJokbo(dwPHHandHi);
	}

	public void OutUser()
	{
	}

	/// <summary>
	/// Resets _BetState and _isFold before StateClear, so only the sit-out bit or the ready flag
	/// can keep the label visible. The cards go back to their original parents, with the fold cards
	/// at x = -25 and +25.
	/// </summary>
	public void Clear()
	{
		_BetState = 0u;
		_isFold = false;
		SetUserDarkBox(false);
		_labelJokbo.text = string.Empty;
		_labelJokbo.gameObject.SetActive(false);
		StateClear();
		_Card[0].transform.parent = _trCardFirst;
		_Card[1].transform.parent = _trCardSecond;
		_Card[0].InitCard();
		_Card[1].InitCard();
		_Card[0].Hide();
		_Card[1].Hide();
		_FoldCard[0].transform.parent = _trFoldCards;
		_FoldCard[1].transform.parent = _trFoldCards;
		_FoldCard[0].transform.localPosition = new Vector3(-25f, 0f, 0f);
		_FoldCard[1].transform.localPosition = new Vector3(25f, 0f, 0f);
		_FoldCard[0].Hide();
		_FoldCard[1].Hide();
		_trCenter.position = Vector3.zero;
	}

	public void SetMVP(bool bEnable)
	{
		if (bEnable)
		{
			iMVP = 1;
		}
		else
		{
			iMVP = 0;
		}
		_objMVP.SetActive(bEnable);
	}

	public void SetHotPlayer(bool bEnable)
	{
		_objHotPlayer.SetActive(bEnable);
	}

	/// <summary>
	/// Skipped when no seat record exists. The label stays for all-in (256 or 512), fold (1024), a
	/// seat state with bit 4 set, or a ready seat; otherwise it is hidden.
	/// </summary>
	public void StateClear()
	{
		if (_sData != null)
		{
			TurnClear();
			if (!BITCOMPARE(256u, _BetState) && !BITCOMPARE(512u, _BetState) && !BITCOMPARE(1024u, _BetState) && !BITCOMPARE(4u, _sData.dwSeatState) && !_isReady)
			{
				Debug.Log("StateBar disAble");
				_spriteState.enabled = false;
			}
			_objWinner.SetActive(false);
			_objShowDown.SetActive(false);
		}
	}

	public void TurnClear()
	{
		_isTurn = false;
		_isAniHurryup = false;
		_spriteHurryup.enabled = false;
		_saTurn.gameObject.SetActive(false);
		StopCoroutine("AniHurryup");
	}

	/// <summary>
	/// Add, Delete and Set all edit the seat-state bitmask and then re-derive the ready and sit-out
	/// displays through UpdateState.
	/// </summary>
	public void AddUserState(uint dwState)
	{
		_sData.dwSeatState |= dwState;
		UpdateState();
	}

	public void DelUserState(uint dwState)
	{
		_sData.dwSeatState &= ~dwState;
		UpdateState();
	}

	public void SetUserState(uint dwState)
	{
		_sData.dwSeatState = dwState;
		UpdateState();
	}

	/// <summary>
	/// A seat counts as ready when bit 8 is clear and it holds no cards. SetReady runs before
	/// SetSitout, and SetReady skips its label when bit 4 is set, so the away label wins over
	/// ready.
	/// </summary>
	public void UpdateState()
	{
		Debug.Log("StateBar disAble");
		if (BITCOMPARE(8u, _sData.dwSeatState))
		{
			SetReady(false);
		}
		else if (_Card[0].bCardNum > 0)
		{
			SetReady(false);
		}
		else
		{
			SetReady(true);
		}
		if (BITCOMPARE(4u, _sData.dwSeatState))
		{
			SetSitout(true);
		}
		else
		{
			SetSitout(false);
		}
	}

	public void SetDisconnectWait(uint dwLockTime)
	{
	}

	/// <summary>
	/// Entering sit-out shows the away label and darkens the box only when the seat holds no cards.
	/// Leaving it keeps the box dark only if the ready label is showing.
	/// </summary>
	public void SetSitout(bool bSitout)
	{
		_isSitout = bSitout;
		if (bSitout)
		{
			_spriteState.enabled = true;
			_spriteState.spriteName = "room_action_away";
			if (_Card[0].bCardNum > 0)
			{
				SetUserDarkBox(false);
			}
			else
			{
				SetUserDarkBox(true);
			}
		}
		else if (_spriteState.enabled && "room_action_ready".Equals(_spriteState.spriteName))
		{
			SetUserDarkBox(true);
		}
		else
		{
			SetUserDarkBox(false);
		}
	}

	/// <summary>
	/// Passing false only records the flag and does not hide an existing ready label; the
	/// non-short-circuit &amp; still evaluates both sides.
	/// </summary>
	public void SetReady(bool bReady)
	{
		_isReady = bReady;
		if (bReady & !BITCOMPARE(4u, _sData.dwSeatState))
		{
			_spriteState.enabled = true;
			_spriteState.spriteName = "room_action_ready";
			SetUserDarkBox(true);
		}
	}

	public void EvtUserCard_StartPos(Vector3 pStartPos)
	{
		_Card[0].posStart = pStartPos;
		_Card[1].posStart = pStartPos;
	}

	public void EvtUserCard_AddCard(Transform trStart, bool isFirstCard)
	{
		// Animates the chosen card in from trStart over 0.2 seconds.
		_Card[isFirstCard ? 0 : 1].SetFrom(trStart.position, 0.2f);
	}

	public void EvtUserCard_MyAddCard(Transform trStart, bool isFirstCard)
	{
		if (_isMe)
		{
			// The local player's card moves to its open-card anchor before animating in; other
			// seats' cards keep their parent.
			_Card[isFirstCard ? 0 : 1].gameObject.transform.parent = (isFirstCard ? _trOpenCardFirst : _trOpenCardSecond);
		}
		_Card[isFirstCard ? 0 : 1].SetFromMove(trStart.position, 0.2f);
	}

	public void EvtUserCard_SetNumber(byte[] bCard)
	{
		_Card[0].SetFrontCard(bCard[0]);
		_Card[1].SetFrontCard(bCard[1]);
	}

	/// <summary>
	/// When the first byte is not 128, both cards move to the open anchors at scale 1; otherwise
	/// they keep their parents. Both are then placed at the local origin with their card byte.
	/// </summary>
	public void EvtUserCard_Setting(byte[] bCard)
	{
		if (bCard[0] != 128)
		{
			_Card[0].gameObject.transform.parent = _trOpenCardFirst;
			_Card[1].gameObject.transform.parent = _trOpenCardSecond;
			_Card[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			_Card[1].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		_Card[0].SetCard(new Vector3(0f, 0f, 0f), bCard[0]);
		_Card[1].SetCard(new Vector3(0f, 0f, 0f), bCard[1]);
	}

	public void EvtUserCard_Erase()
	{
		_Card[0].Hide();
		_Card[1].Hide();
	}

	public void EvtUserCard_Fold()
	{
		_Card[0].SetFold();
		_Card[1].SetFold();
	}

	public void EvtUserCard_ResetEdge()
	{
		_Card[0].SetEdgeReset();
		_Card[1].SetEdgeReset();
	}

	public void EvtUserCard_SetEdge(byte bCardNum)
	{
		// bCardNum is used as the array index, so only 0 and 1 are valid.
		_Card[bCardNum].SetEdge();
	}

	/// <summary>
	/// With the default isFirstCard of false, this opens the second card.
	/// </summary>
	public void EvtUserCard_Open(byte bCard, bool isFirstCard = false)
	{
		_Card[isFirstCard ? 0 : 1].transform.parent = (isFirstCard ? _trOpenCardFirst : _trOpenCardSecond);
		_Card[isFirstCard ? 0 : 1].SetMove(new Vector3(0f, 0f, 0f), 0.1f);
		_Card[isFirstCard ? 0 : 1].SetFrontCard(bCard);
		_Card[isFirstCard ? 0 : 1].TurnCard();
	}

	public void EvtUser_AllinBattle()
	{
		_objShowDown.SetActive(true);
	}

	public void EvtUser_LevelUp()
	{
		_objLevel.SetActive(true);
		SkeletonAnimation levelAni = _objLevel.GetComponent<SkeletonAnimation>();
		levelAni.Reset();
		// Unsubscribing before subscribing leaves exactly one handler, however many level-ups
		// play.
		levelAni.state.End -= OnFinishAni;
		levelAni.state.End += OnFinishAni;
		levelAni.GetComponent<Renderer>().sortingOrder = 2;
	}

	private void OnFinishAni(Spine.AnimationState state, int trackIndex)
	{
		Debug.Log("Holdem Level Up AnimationState : " + state + ", trackIndex : " + trackIndex);
		_objLevel.SetActive(false);
	}

	public void EvtUser_ChatMsg(string msg)
	{
		// -1 means plain text. Only one bubble exists at a time: the previous one is destroyed,
		// and the new bubble sits higher for the local player (y = 58) than for others (y = 46).
		// Emoticons are spawned under the popup camera, offset from this box by (-640, 360),
		// scaled by 100 and destroyed after 3 seconds.
		int emoticonName = GameManager.Instance.GetEmoticonName(msg);
		if (emoticonName == -1)
		{
			UnityEngine.Object.Destroy(_goChatBubble);
			_goChatBubble = NGUITools.AddChild(base.gameObject, _ChatBubble);
			if (_isMe)
			{
				_goChatBubble.transform.localPosition = new Vector3(0f, 58f, 0f);
			}
			else
			{
				_goChatBubble.transform.localPosition = new Vector3(0f, 46f, 0f);
			}
			_goChatBubble.SendMessage("SetChat", msg);
		}
		else
		{
			Debug.Log("EvtUser_ChatMsg EmoticonName:" + emoticonName);
			if (goChatEmoticon != null)
			{
				UnityEngine.Object.Destroy(goChatEmoticon);
			}
			goChatEmoticon = NGUITools.AddChild(PopupManager.Instance._objCamera, AssignManager.Instance.goEmoticon[emoticonName]);
			goChatEmoticon.transform.localPosition = myTrans.localPosition + new Vector3(-640f, 360f, 0f);
			goChatEmoticon.transform.localScale = new Vector3(100f, 100f, 100f);
			UnityEngine.Object.Destroy(goChatEmoticon, 3f);
		}
	}

	public void ReturnMoney(long lMoney)
	{
		// Spawns the win-money popup 30 units below the box and hands it the amount.
		GameObject winMoneyObj = NGUITools.AddChild(base.gameObject, AssignManager.Instance.goWinMoney);
		winMoneyObj.transform.localPosition = new Vector3(0f, -30f, 0f);
		WinMoneyAni winMoneyAni = winMoneyObj.GetComponent<WinMoneyAni>();
		winMoneyAni.SetMoney(lMoney);
	}

	private IEnumerator CEmoticon()
	{
		// Shows the emoticon object with a restarted scale tween, then hides it after 3 seconds.
		_objEmoticon.SetActive(true);
		TweenScale ts = _objEmoticon.GetComponent<TweenScale>();
		ts.enabled = true;
		ts.ResetToBeginning();
		yield return new WaitForSeconds(3f);
		_objEmoticon.SetActive(false);
	}

	public void OnUserBoxClick()
	{
		Debug.Log("OnUserBoxClick");
	}

	public void EvtUser_InfoClick(GameObject obj)
	{
	}

	public void ResetPosUserInfo()
	{
		// Mirrors the fold, hidden and open card anchors across x = 0 to match the side from
		// bClientSeatNum.
		if (eStandPoint == ePHOTOSTAND_POINT.ePHOTOSTANDPOINT_R)
		{
			_trFoldCards.localPosition = new Vector3(-106f, -16f, 0f);
			_trHiddenCards.localPosition = new Vector3(-83f, -13f, 0f);
			_trOpenCards.localPosition = new Vector3(-110f, 0f, 0f);
		}
		else
		{
			_trFoldCards.localPosition = new Vector3(106f, -16f, 0f);
			_trHiddenCards.localPosition = new Vector3(83f, -13f, 0f);
			_trOpenCards.localPosition = new Vector3(110f, 0f, 0f);
		}
	}

	public void OnSendMessage()
	{
		Debug.Log("OnSendMessage");
		PopupManager.Instance.CreatePopup_SendMessage(_sData.osNickName, _sData.nUserNo, false);
	}

	/// <summary>
	/// Started by name in SetTurn so that TurnClear can stop it by name. After half the turn, it
	/// turns on the hurry-up frames only if the turn is still running.
	/// </summary>
	private IEnumerator AniHurryup()
	{
		yield return new WaitForSeconds(_fFixedTurnTime / 2f);
		if (_isTurn)
		{
			_isAniHurryup = true;
			Debug.Log(string.Concat("AniHurryup Start  _fFixedAniTime: ", _fFixedAniTime, " _fFixedTurnTime:", _fFixedTurnTime));
		}
	}

	private IEnumerator ClearState()
	{
		yield return new WaitForSeconds(5f);
		if (!(_fCurrentAniTime > 0f))
		{
			Debug.Log("StateBar disAble");
			_spriteState.enabled = false;
		}
	}

	/// <summary>
	/// The state timer counts down every frame; everything else runs only during a turn. Each time
	/// _fFixedAniTime passes, the frame number rises and is clamped to 1..20, giving ani_bettimer01
	/// to ani_bettimer20 and then holding at 20. The first frame of a turn also vibrates the local
	/// player's device when vibration is enabled, and sound 13 plays on every frame.
	/// </summary>
	private void Update()
	{
		float deltaTime = Time.deltaTime;
		_fCurrentStateTime -= deltaTime;
		if (!_isTurn)
		{
			return;
		}
		_fFlashTime += deltaTime;
		_fCurrentTurnTime += deltaTime;
		if (_isAniHurryup)
		{
			_fCurrentAniTime += deltaTime;
			if (_fFixedAniTime < _fCurrentAniTime)
			{
				_fCurrentAniTime = 0f;
				_iAniNum++;
				_iAniNum = Mathf.Clamp(_iAniNum, 1, 20);
				string spriteName = string.Format("ani_bettimer{0:00}", _iAniNum);
				if (!_spriteHurryup.enabled)
				{
					if (_isMe && AssignManager.Instance.bVibration)
					{
						Handheld.Vibrate();
					}
					_spriteHurryup.enabled = true;
				}
				_spriteHurryup.spriteName = spriteName;
				AudioManager.Instance.SetSound(13);
			}
		}
	}

	public void showAccount()
	{
		// Opens the account popup only when a seat record exists.
		if (!(UserData == null))
		{
			PopupManager.Instance.showUserAccount(UserData.nUserNo, null);
		}
	}
}
