/*
 * Drives one seat of a baccarat table. SetUserInfo fills the seat from server seat data, shows it
 * and starts an avatar download; SitUp clears everything and hides it again. The money, name,
 * level, hot-player and MVP properties push each new value straight into their labels or marks.
 * The seat keeps five betting totals with five matching chip lists, which ResetPlayerSetting,
 * ClearEntireChips and SitUp empty. Other methods show the countdown timer, the win-streak gauge,
 * emoticons and floating earn and lose amounts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class BC5Player : MonoBehaviour {
	public eBCSitStatus sitStatus;
  /// <summary>
  /// For the local user the userMoney getter ignores this field and reads the shared global total.
  /// </summary>
  private long _userMoney = 0;             //▶ 유저 머니
  private int _userLv = 0;                 //▶ 유저 레벨
  /// <summary>
  /// Last value given to the setter, so the global total and top menu are updated only when the
  /// amount really changes.
  /// </summary>
  private long 	beforeUserMoney = 0;     //▶ 전회 머니
	public int			userPos;		           //▶ 유저의 서버 상 좌석 번호
	public int			userNo;			           //▶ 유저의 서버 상의 유니크 넘버
  public long userBettingBanker = 0;       //▶ 유저의 현재 뱅커 배팅 금액
  public long 		userBettingPlayer = 0;   //▶ 유저의 현재 플레이어 배팅 금액
  public long 		userBettingTie = 0;      //▶ 유저의 현재 타이 배팅 금액
  public long 		userBettingPlayerPair = 0; //▶ 유저의 현재 플레이어 페어 배팅 금액
  public long 		userBettingBankerPair = 0; //▶ 유저의 현재 뱅커 페어 배팅 금액
  public GameObject  userObjects;          //▶ 유저 관련 GameObject들을 담는 부모

  public MS_SeatData sData = null;    	   //▶ 서버 정보 and 유저 인포
  public bool			isMe = false;		       //▶ 자신의 BC5Player 클래스인 경우, 체크
  public bool 		isMoving = false;	       //▶ 유저 좌석의 칩들 이동 여부
	public bool 		isDealt = false;		     //▶ 자신의 베팅이 완료된 상태에서 체크
	public bool 		hasFirstBet = false;	   //▶ 테이블에 최초 1회로 베팅을 한 경우 체크

  public sbyte 	userSeatNo = -1;         //▶ 자신이 앉은 테이블 서버 상의 Position
  /// <summary>
  /// Chips on the table for each betting area; DeleteChipLists destroys their GameObjects and
  /// empties all five lists.
  /// </summary>
  public List<BC5TableChip> tblChips_Player = new List<BC5TableChip>();     //▶ 플레이어 쏠 모든 칩들
  public List<BC5TableChip> tblChips_Banker = new List<BC5TableChip>();      //▶ 뱅커 쏠 모든 칩들
  public List<BC5TableChip> tblChips_Tie = new List<BC5TableChip>();         //▶ 타이 쏠 모든 칩들
  public List<BC5TableChip> tblChips_PlayerPair = new List<BC5TableChip>();  //▶ 플레이어 페어 쏠 모든 칩들
  public List<BC5TableChip> tblChips_BankerPair = new List<BC5TableChip>();  //▶ 뱅커 페어 쏠 모든 칩들

  private int _iHotPlayer = 0;     //▶ 핫 플레이어 체크
  private int _iMVP = 0;			      //▶ MVP 유저 체크

	private string _userName = string.Empty;//▶ 유저 닉네임
	public UITexture portrait;              //▶ UITexture(profile 용)
	public UITexture nationFlag;            //▶ UITexture(nation 용)
	public N_SysFontText lbl_userName;      //▶ 유저 닉네임 라벨
	public UILabel lbl_userLv;              //▶ 유저 레벨 라벨
	public UILabel lbl_userMoney;           //▶ 유저 금액 라벨
	public UILabel lbl_earnMoney;           //▶ 유저가 얻은 금액 라벨
	public UILabel lbl_loseMoney;           //▶ 유저가 잃은 금액 라벨
	Vector3				 vOriEarnMoney = Vector3.zero;        //▶ 유저 금액 텍스트 원래 위치
	public GameObject 	go_timer;        //▶ 타이머(Parent)
	/// <summary>
	/// Values 0 to 9 use this single digit sprite; 10 and up use the two sprites below.
	/// </summary>
	public UISprite		spr_timer_upto9;   // 0~9  : UISprite
	public UISprite		spr_timer_upto15_1;//10~15: UISprite#1
	public UISprite		spr_timer_upto15_2;//10~15: UISprite#2
	public UISprite		spr_emoticon;    //▶ 유저 표정
	public UISprite		spr_timerBackground;//▶ 타이머 지름이 큰 부분
	public UISprite		spr_loading;     //▶ 이미지 로딩 스프라이트

  /// <summary>
  /// Filled in Start from the children bar0 to bar9 of "gage", so the size 10 must match that child
  /// count.
  /// </summary>
  public GameObject[] winGage = new GameObject[10]; // winGage들 저장
	public GameObject goHotPlayer;					  //▶ hot player 마크
	public GameObject goMVP;						  //▶ mvp player 마크
	public GameObject goReady;						  //▶ ready 마크
	[SerializeField] protected GameObject goMyAvatarAni;   //▶내 애니메이션

  Transform myTrans;
  public GameObject goEmoticon;

	Spine.Unity.SkeletonAnimation fireAni;			  //▶ fireAni

  /// <summary>
  /// The setter always refreshes the label but writes the global total only for the local user and
  /// only on a change. Setting 500 twice updates the top menu once.
  /// </summary>
  public long userMoney {         // ▶ userMoney Getter Setter
    get {
      if (userNo == GlobalData.g_iMyUserNo) {
        return GlobalData.userTotalPlayingAccount;
      }
      return _userMoney;
    }
    set {
      _userMoney = value;
			lbl_userMoney.text = N_Utils.makeMoneyString(_userMoney, 5, 1);
      if (beforeUserMoney != _userMoney) {
        if (userNo == GlobalData.g_iMyUserNo) {
          GlobalData.userTotalPlayingAccount = _userMoney;
          GlobalData.updateTopMenuMoney();
        }
      }
      beforeUserMoney = _userMoney;
    }
  }

  public string userName {        // ▶ userName Getter Setter
    get {
      return _userName;
    }
    set {
      _userName = value;
			lbl_userName.Text = _userName;
    }
  }

  public int userLv {             // ▶ userLv Getter Setter
    get {
      return _userLv;
    }
    set {
      _userLv = value;
			lbl_userLv.text = _userLv.ToString();
    }
  }

	public int iHotPlayer {			// ▶ hotPlayer Getter Setter
		get {
			return _iHotPlayer;
		}
		set {
			_iHotPlayer = value;
			goHotPlayer.SetActive(_iHotPlayer == 1);
		}
	}
	
	public int iMVP {				// ▶ MVP Getter Setter
		get {
			return _iMVP;
		}
		set {
			_iMVP = value;
			goMVP.SetActive(_iMVP == 1);
		}
	} 
	
	/// <summary>
	/// True as soon as any one of the five area totals is above zero.
	/// </summary>
	public bool isBetting {
		get {
			if (userBettingBanker > 0 || userBettingPlayer > 0 || userBettingTie > 0 || userBettingPlayerPair > 0 || userBettingBankerPair > 0)
				return true;
			return false;
		} 
	}
	
	/// <summary>
	/// Hides the ready mark in Awake, so it starts hidden whatever its saved state.
	/// </summary>
	void Awake() {
		myTrans = transform;
		goReady.SetActive(false);
	}
	
	void Start() {
		// Needs a child "gage" holding bar0 to bar9 and "fireAni", or Find returns null and this
		// throws. It also saves the earn label's start position, then deactivates the seat so it
		// stays hidden until SetUserInfo turns it on.
		Transform winGageTrans = myTrans.Find("gage");
		for (int i = 0 ; i < 10 ; i++) {
			winGage[i] = winGageTrans.Find("bar"+i).gameObject;
			winGage[i].SetActive(false);
		}
		fireAni = winGageTrans.Find("fireAni").GetComponent<Spine.Unity.SkeletonAnimation>();
		fireAni.gameObject.SetActive(false);
		vOriEarnMoney = lbl_earnMoney.transform.localPosition;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Keeps only one emoticon at a time: the old instance is destroyed, then a new one from the
	/// prefab array at index sprName is placed at this seat's local position under the popup
	/// camera. It is removed after 3 seconds.
	/// </summary>
	public void SetEmoticon(int sprName) {
      Debug.Log("Robin Baccarat Emoticon Test : " + sprName);
      if(goEmoticon != null) {
        Destroy(goEmoticon);
      }
      goEmoticon = NGUITools.AddChild(PopupManager.Instance._objCamera, AssignManager.Instance.goEmoticon[sprName]);        
      goEmoticon.transform.localPosition = myTrans.localPosition;
      goEmoticon.transform.localScale = new Vector3(100, 100, 100);
      Destroy(goEmoticon, 3f);
	}
	
	void OnCompleteEmoticon() {
		spr_emoticon.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Once this seat has finished betting, any call just hides the timer.
	/// </summary>
	public void SetTime(int timer) {
		if (isDealt) {
			EndTimer();
			return;
		}
		if (!go_timer.activeSelf) {
			go_timer.SetActive(true);
		}
		string commonName = "room_num";
		// Two-digit values show a fixed "1" plus timer - 10. For example, 13 gives room_num1 and
		// room_num3.
		if (timer > 9) {
			spr_timer_upto9.gameObject.SetActive(false);
			spr_timer_upto15_1.gameObject.SetActive(true);
			spr_timer_upto15_2.gameObject.SetActive(true);
			int timer0 = 1;
			int timer1 = timer - 10;
			spr_timer_upto15_1.spriteName = commonName + timer0.ToString();
			spr_timer_upto15_2.spriteName = commonName + timer1.ToString();
			spr_timer_upto15_1.MakePixelPerfect();
			spr_timer_upto15_2.MakePixelPerfect();
			if (isMe) {
				spr_timerBackground.color = new Color(1, 1, 0, 0.5f);
			} else {
				spr_timerBackground.color = new Color(1, 1, 1, 0.5f);
			}
		} else {
			spr_timer_upto9.gameObject.SetActive(true);
			spr_timer_upto15_1.gameObject.SetActive(false);
			spr_timer_upto15_2.gameObject.SetActive(false);
			int timer0 = timer;
			spr_timer_upto9.spriteName = commonName + timer0.ToString();
			spr_timer_upto9.MakePixelPerfect();
			// For the local user the green channel drops with time. At 5 it is (1,1,0) yellow, at
			// 2 it is (1,0.4,0), and at 0 it is red.
			if (isMe && timer <= 5) {
				spr_timerBackground.color = new Color(1, timer / 5f, 0, 0.5f);
			} else if (isMe && timer > 5) {
				spr_timerBackground.color = new Color(1, 1, 0, 0.5f);
			} else if (!isMe) {
				spr_timerBackground.color = new Color(1, 1, 1, 0.5f);
			}
		}
	}
	public void EndTimer() {
		go_timer.SetActive(false);
	}
	
	/// <summary>
	/// Waits half a second, then shows "+amount" at the saved position. The label moves 50 units up
	/// while fading to transparent and is hidden 2 seconds later.
	/// </summary>
	public IEnumerator EarnMoney(long money) {
        yield return new WaitForSeconds(0.5f);
        lbl_earnMoney.gameObject.SetActive(true);
        lbl_earnMoney.text = "+" + GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        lbl_earnMoney.transform.localPosition = vOriEarnMoney;
        lbl_earnMoney.alpha = 1f;
        HotweenAnimation.MoveTo(lbl_earnMoney.transform, new Vector3(vOriEarnMoney.x, vOriEarnMoney.y+50, vOriEarnMoney.z), 0.2f, 1f, EaseType.Linear);
        HotweenAnimation.AlphaTo(lbl_earnMoney, 0f, 0.2f, 1.7f, EaseType.Linear);
        yield return new WaitForSeconds(2);
        lbl_earnMoney.gameObject.SetActive(false);
	}
	
	public IEnumerator LoseMoney(long money) {
        yield return new WaitForSeconds(0.5f);
        lbl_loseMoney.gameObject.SetActive(true);
        // The amount is negated before formatting, so it expects a negative value: -300 shows as
        // "-" followed by 300.
        lbl_loseMoney.text = "-" + GameManager.Instance.ToStringMoney(-money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        // Unlike EarnMoney, this always starts at the local origin and moves 50 units down.
        lbl_loseMoney.transform.localPosition = new Vector3(0, 0, 0);
        lbl_loseMoney.alpha = 1f;
        HotweenAnimation.MoveTo(lbl_loseMoney.transform, new Vector3(0, -50, 0), 0.2f, 1f, EaseType.Linear);
        HotweenAnimation.AlphaTo(lbl_loseMoney, 0f, 0.2f, 1.7f, EaseType.Linear);
        yield return new WaitForSeconds(2);
        lbl_loseMoney.gameObject.SetActive(false);
	}

	/// <summary>
	/// Zeroes the totals and destroys the chips but leaves isDealt, isMoving and the lists
	/// themselves as they are.
	/// </summary>
	public void ClearEntireChips() {
	    userBettingPlayer = 0;
	    userBettingBanker = 0;
	    userBettingTie = 0;
	    userBettingPlayerPair = 0;
	    userBettingBankerPair = 0;

      DeleteChipLists();
	}

	/// <summary>
	/// A user number of 0 marks an empty seat. The call returns before anything changes, so the
	/// seat stays hidden.
	/// </summary>
	public void SetUserInfo(sbyte seatNo, MS_SeatData _sData) {
		if (_sData.nUserNo == 0)
			return;
		
		gameObject.SetActive(true);
		// Placeholder portrait until LoadPortrait swaps it for the downloaded avatar.
		portrait.mainTexture = Resources.Load("room_userbox_me_image") as Texture;
		sData = _sData;
		userSeatNo = seatNo;
		userNo = sData.nUserNo;
		userLv = sData.bUserLevel;
      	userName = sData.osNickName;

		UpdateState(sData.dwSeatState);

    // Money is not set here, so this logs whatever userMoney already holds.
    Debug.Log("user : " + userName + " money : " + userMoney);
		sitStatus = eBCSitStatus.Sit;
		// isMe is only ever set to true here; SitUp is what resets it.
		if (DataHelper.Instance().Find<UserNo>().userNo == userNo)
			isMe = true;
      	StartCoroutine(LoadPortrait(userNo, 69f));
	}
	
	public void UpdateState(uint dwState) {
	}
	
	/// <summary>
	/// Shows the loading texture and asks for the avatar through a callback. The coroutine yields
	/// once and ends without waiting for that callback. On success, the longer side is scaled to
	/// baseScale and the aspect ratio is kept. Square or zero-size textures keep the current widget
	/// size.
	/// </summary>
	public IEnumerator LoadPortrait(int userNo, float baseScale=90) {
		portrait.mainTexture = AssignManager.Instance.textureLoad;
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userNo.ToString()), (result, aText, aTexture) =>
		{
			if (result == MGASClient.RESULT.SUCCESS && !TextureBogusExtensions.isBogus(aTexture))
			{
				portrait.mainTexture = aTexture;
				if (aTexture.width == 0 || aTexture.height == 0 || aTexture.width == aTexture.height)
				{}
				else
				{
					if (aTexture.height > aTexture.width)
					{
						// The multiply happens before the divide, so integer truncation happens
						// only once. For a 69x138 texture with baseScale 69, width = 69*69/138 =
						// 34.
						portrait.width = (int)baseScale * aTexture.width / aTexture.height;
						portrait.height = (int)baseScale;
					}
					else
					{
						portrait.height = aTexture.height * (int)baseScale / aTexture.width;
						portrait.width = (int)baseScale;
					}
				}
			}
			// The loading sprite is hidden whether or not the download worked.
			if (spr_loading)
				spr_loading.gameObject.SetActive(false);
		});
		yield return 0;
	}

	/// <summary>
	/// Clears the per-round betting state between hands and destroys the chips. It then swaps in
	/// fresh list objects, so any outside code still holding an old list no longer sees this seat's
	/// chips.
	/// </summary>
	public void ResetPlayerSetting() {
		userBettingBanker = 0;
		userBettingTie = 0;
		userBettingPlayer = 0;
    userBettingBankerPair = 0;
    userBettingPlayerPair = 0;
    isMoving = false;
    isDealt = false;
    DeleteChipLists();
    tblChips_Tie = new List<BC5TableChip>();
    tblChips_Player = new List<BC5TableChip>();
    tblChips_Banker = new List<BC5TableChip>();
    tblChips_PlayerPair = new List<BC5TableChip>();
    tblChips_BankerPair = new List<BC5TableChip>();
  }

  /// <summary>
  /// The null check skips chips whose GameObjects were already destroyed elsewhere. The lists are
  /// cleared after every destroy call, so no dead entries are left behind.
  /// </summary>
  public void DeleteChipLists() {
    foreach (BC5TableChip bc5 in tblChips_Player) {
      if (bc5 != null) {
        DestroyObject(bc5.gameObject);
      }
    }

    foreach (BC5TableChip bc5 in tblChips_Banker) {
      if (bc5 != null) {
        DestroyObject(bc5.gameObject);
      }
    }

    foreach (BC5TableChip bc5 in tblChips_Tie) {
      if (bc5 != null) {
        DestroyObject(bc5.gameObject);
      }
    }

    foreach (BC5TableChip bc5 in tblChips_PlayerPair) {
      if (bc5 != null) {
        DestroyObject(bc5.gameObject);
      }
    }

    foreach (BC5TableChip bc5 in tblChips_BankerPair) {
      if (bc5 != null) {
        DestroyObject(bc5.gameObject);
      }
    }

    tblChips_Tie.Clear();
    tblChips_Player.Clear();
    tblChips_Banker.Clear();
    tblChips_PlayerPair.Clear();
    tblChips_BankerPair.Clear();
  }

	/// <summary>
	/// userNo is set to 0 before userMoney, so the money setter no longer matches the local user.
	/// Zeroing it then leaves the shared global total alone.
	/// </summary>
	public void SitUp() {
		sitStatus = eBCSitStatus.None;
		sData = null;
		userSeatNo = -1;
		userNo = 0;
		userLv = 0;
      	userMoney = 0L;
      	userName = string.Empty;
		userBettingPlayer = 0;
		userBettingBanker = 0;
		userBettingTie = 0;
		userBettingPlayerPair = 0;
		userBettingBankerPair = 0;
		isMe = false;
		isMoving = false;
		isDealt = false;
		hasFirstBet = false;
		iMVP = 0;
		iHotPlayer = 0;
		if (spr_loading) {
			spr_loading.gameObject.SetActive(true);
		}
		portrait.mainTexture = AssignManager.Instance.textureLoad;
		// Puts the portrait back to the 69x69 size that SetUserInfo asks LoadPortrait to fit.
		portrait.height = 69;
		portrait.width = 69;
		DeleteChipLists();
		goMyAvatarAni.SetActive(false);
		gameObject.SetActive(false);
		setWinGage(0);

	}
	
	public void ShowAvatar(bool bShow) {
		if (bShow)
			goMyAvatarAni.SetActive(true);
		else
			goMyAvatarAni.SetActive(false);
	}
  //▶ winCount에 맞는 winGage 표시
  public void setWinGage(byte winCount)
  {
    // Bars with an index below winCount are lit, so 3 lights bar0 to bar2 and 0 lights none. The
    // fire animation is "1" for 5 to 6 wins, "2" for 7 to 8, "3" for 9 or more, and hidden below
    // 5.
    Debug.Log("setWinGage ##### " + winCount);
    for(int i = 0 ; i < winGage.Length ; i++)
    {
      if(i <= (winCount-1)) winGage[i].SetActive(true);
      else winGage[i].SetActive(false);
    }
	if (winCount >= 5 && winCount <= 6) {
		fireAni.gameObject.SetActive(true);
		fireAni.AnimationName = "1";
		fireAni.Reset();
	}
	else if (winCount >= 7 && winCount <= 8) {
		fireAni.gameObject.SetActive(true);
		fireAni.AnimationName = "2";
		fireAni.Reset();
	}
	else if (winCount >= 9) {
		fireAni.gameObject.SetActive(true);
		fireAni.AnimationName = "3";
		fireAni.Reset();
	} else {
		fireAni.gameObject.SetActive(false);
	}
  }
}
