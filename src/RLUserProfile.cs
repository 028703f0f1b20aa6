/*
 * Runs one seat of the game room. Start caches the child objects under "profile" and hides them,
 * so it must run before any other method here. setUserProfile then either shows an occupant's
 * name, avatar, rank badge and chip label, or shows the sit button for an empty seat. Achievement,
 * bankruptcy and rebuy events are queued by addAchievement and played one at a time: Update pops
 * the queue only while isNetLocked is false, each clip that starts sets the lock, and aniComplete
 * pops the next item or clears the lock when the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using static MGASClient;
using UnityEngine;

//게임룸에서 사용자 하나의 버튼매니저, 앉을자리 관리함
public class RLUserProfile : MonoBehaviour
{
	/// <summary>
	/// Each value is mapped by playAnimation to the userAni clip of the same name.
	/// </summary>
	public enum UserAniType
	{
		rebuy,
		pasan,
		bigwin,
		levelup,
	}

	public Renderer userPic;
	private Shader photoShader;
	string picUrl = string.Empty;

	Transform myTransform;
	SysFontText userName;
	GameObject myPicAni;
	GameObject sitAni;
	tk2dTextMesh chipLabel;
	long _userAccount = 0;

	GameObject profileObj;
	RLUserManager userManager;
	Material defaultPic;
	tk2dSpriteAnimator userAni;
	GameObject hotPlayer;
	GameObject mvpPlayer;
	Spine.Unity.SkeletonAnimation fireAni;
	tk2dTextMesh rankTxt;
	GameObject readyObj;

	/// <summary>
	/// Start fills slots 0 to 9 with the children "bar0" to "bar9" under "gage", so this array
	/// needs at least ten entries; setWinGage walks its whole length.
	/// </summary>
	[SerializeField]
	public GameObject[] winGage = new GameObject[10];

	bool _isHotPlayer = false;
	bool _isMvpPlayer = false;

	// 연승 게이지
	public bool isHotPlayer
	{
		get { return _isHotPlayer; }

		// Toggles the hotPlayer object, so it can only be set after Start has cached that object.
		set
		{
			_isHotPlayer = value;
			hotPlayer.SetActive(_isHotPlayer);
		}
	}

	// MVP
	public bool isMvpPlayer
	{
		get
		{
			return _isMvpPlayer;
		}
		set
		{
			_isMvpPlayer = value;
			mvpPlayer.SetActive(_isMvpPlayer);
		}
	}

	// 잔액 표시
	public long userAccount
	{
		// Stores the balance and redraws the chip label; Commit applies the pending text change to
		// the tk2d mesh.
		set
		{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0); // 원본 출력 방식
			chipLabel.Commit();
		}
		get { return _userAccount; }
	}

	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		// Saved before any move so that moveFirstPos can return the seat here.
		firstPos = myTransform.localPosition;
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		userPic = myTransform.Find("profile").Find("pic").GetComponent<Renderer>();
		userName = myTransform.Find("profile").Find("name").GetComponent<SysFontText>();
		myPicAni = myTransform.Find("profile").Find("myPicAni").gameObject;
		myPicAni.SetActive(false);
		sitAni = myTransform.Find("profile").Find("sitAni").gameObject;
		sitAni.SetActive(false);
		chipLabel = myTransform.Find("profile").Find("chip").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		profileObj = myTransform.Find("profile").gameObject;
		profileObj.SetActive(false);
		// The seat number comes from the object name, e.g. "user3" gives 3; a name that is not
		// "user" followed by a number throws here.
		seatIndex = (sbyte)System.Convert.ToInt16(gameObject.name.Replace("user", string.Empty));
		userManager = myTransform.parent.GetComponent<RLUserManager>();
		defaultPic = userPic.material;
		userAni = myTransform.Find("profile").Find("userAni").GetComponent<tk2dSpriteAnimator>();
		// Every finished clip calls aniComplete, which advances the achievement queue.
		userAni.AnimationCompleted = aniComplete;

		userAni.gameObject.SetActive(false);

		hotPlayer = myTransform.Find("profile").Find("hotPlayer").gameObject;
		hotPlayer.SetActive(false);
		mvpPlayer = myTransform.Find("profile").Find("mvpPlayer").gameObject;
		mvpPlayer.SetActive(false);
		fireAni = myTransform.Find("profile").Find("fireAni").GetComponent<Spine.Unity.SkeletonAnimation>();
		// Keeps the fire effect's x and z and pins its height at -34.
		fireAni.transform.localPosition = new Vector3(fireAni.transform.localPosition.x, -34f, fireAni.transform.localPosition.z);
		fireAni.gameObject.SetActive(false);

		Transform winGageTr = myTransform.Find("profile").Find("gage");
		rankTxt = myTransform.Find("profile").Find("rank").GetComponent<tk2dTextMesh>();
		readyObj = myTransform.Find("profile").Find("ready").gameObject;
		readyObj.SetActive(false);

		for (int i = 0; i < 10; i++) // 연승 게이지 설정
		{
			winGage[i] = winGageTr.Find("bar" + i).gameObject;
			winGage[i].SetActive(false);
		}
	}

	void Update()
	{
		// While a clip is playing the lock holds, so queued events wait for aniComplete instead of
		// being popped each frame.
		if (isNetLocked == false)
		{
			popAchieveQueue();
		}
	}

	/// <summary>
	/// The capacity of 10 is only initial; the queue grows past it.
	/// </summary>
	Queue<object> achieveQueue = new Queue<object>(10);

	// 큐에서 다음 정보 받아서 표시해줌  aniComplete에서도 호출됨
	object popAchieveQueue()
	{
		// Returns the dequeued item, or null when the queue is empty; aniComplete uses that null
		// to release the lock.
		object pck = achieveQueue.Count > 0 ? achieveQueue.Dequeue() : null;

		if (pck != null)
		{
			Type pckType = pck.GetType();

			if (pckType == typeof(MPSC_ACHIEVEMENT_INFO))
			{
				showAchieveAni(pck as MPSC_ACHIEVEMENT_INFO);
			}
			else if (pckType == typeof(RL_BANKRUP))
			{
				showBankrup();
			}
			else if (pckType == typeof(RL_REBUY))
			{
				showRebuy();
			}
		}

		return pck;
	}

	void showRebuy()
	{
		playAnimation(UserAniType.rebuy);
		// Locks only for an occupied seat, matching playAnimation's early return for userNo 0;
		// otherwise no clip would ever finish to clear the lock.
		isNetLocked = userNo != 0;
	}

	void showBankrup()
	{
		playAnimation(UserAniType.pasan);
		isNetLocked = userNo != 0;
	}

	/// <summary>
	/// bShareType 4 plays bigwin and 1 plays levelup; any other value plays nothing.
	/// </summary>
	void showAchieveAni(MPSC_ACHIEVEMENT_INFO pck)
	{
		// 빅윈
		if (pck.bShareType == 4)
		{
			playAnimation(UserAniType.bigwin);
		}
		// 레벨업
		else if (pck.bShareType == 1)
		{
			playAnimation(UserAniType.levelup);
		}
		// Locks only when a clip starts, so the queue keeps draining otherwise.
		isNetLocked = userNo != 0 && (pck.bShareType == 4 || pck.bShareType == 1);
	}

	public int userNo
	{
		get { return getUserNo(); }
	}

	/// <summary>
	/// Returns 0 when there is no seat data; 0 is treated as an empty seat throughout.
	/// </summary>
	public int getUserNo()
	{
		if (userData != null)
		{
			return userData.nUserNo;
		}

		return 0;
	}


	public sbyte seatIndex; // 자리 번호
	bool isNetLocked = false;
	tk2dUIItem sitBt;
	MS_SeatData userData;
	N_SoundPlayer sndPlayer;

	CPopEmoticon popemo;

	GameObject timeCheckerObj;
	public Transform gainMoneyPre;

	Vector3 firstPos;

	// 초기 셋팅
	public void setUserProfile(MS_SeatData p_data, tk2dUIItem p_sitBt)
	{

		if (sndPlayer == null)
		{
			sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
		}

		Debug.Log("setUserProfile userId " + p_data.nUserNo + " seat no " + seatIndex);
		sitBt = p_sitBt;
		p_sitBt.sendMessageTarget = gameObject;

		// The seat counts as occupied when the user number is nonzero and any of the bits in mask
		// 0xe is set; e.g. a state of 0x2 or 0x8 qualifies, but 0x1 alone does not.
		if (p_data.nUserNo != 0 && (p_data.dwSeatState & 0xe) > 0)
		{
			if (p_data.nUserNo == GlobalData.g_iMyUserNo)
			{
				// Recording the local seat here is what makes sitButtonClick refuse further sit
				// requests.
				GlobalData.g_bMySeat = seatIndex;
				userManager.onMySeat();
				userManager.setSitAni();
			}

			userData = p_data;
			sitBt.gameObject.SetActive(false);
			readyObj.SetActive(false);
			profileObj.SetActive(true);
			userName.Text = p_data.osNickName;

			if (string.IsNullOrEmpty(picUrl) || (userData != null && userData.nUserNo != p_data.nUserNo))
			{
				StartCoroutine(loadImg(userPic)); // 사진 설정
			}

			if (GlobalData.g_iMyUserNo == p_data.nUserNo)
			{
				myPicAni.SetActive(true);
			}
		}
		else
		{
			userPic.material = defaultPic;
			profileObj.SetActive(false);
			sitBt.gameObject.SetActive(true);
			// Empty seats still keep their data, so userData is non-null and the rank badge below
			// is attached in both branches.
			userData = p_data;
		}

		if (userData != null)
		{
			// The badge is parented under the picture at a fixed offset and then scaled down to
			// 0.0144.
			Transform rank = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.016f, 0.461f, -0.0005f), userData.wUserRank);// 사진 밑에 레벨 나타내는 이미지
			if (rank != null)
			{
				rank.localScale = new Vector3(0.0144f, 0.0144f, 1f);
			}
		}
	}

	// 레디 설정
	public void setReady(bool p_isReady)
	{
		// Ready is shown only for an occupied seat (userNo > 0); hiding it is always allowed.
		if (p_isReady)
		{
			if (userNo > 0)
			{
				readyObj.SetActive(p_isReady);
			}
		}
		else
		{
			readyObj.SetActive(p_isReady);
		}
	}

	public void setRank(int p_rank)
	{
		rankTxt.text = p_rank.ToString();
	}

	// 자리 비움
	public void leaveSit()
	{
		// Clearing userData makes userNo 0, and assigning userAccount runs its setter so the chip
		// label is redrawn.
		userData = null;
		userAccount = 0;
		userPic.material = defaultPic;
		profileObj.SetActive(false);
		sitBt.gameObject.SetActive(true);
		readyObj.SetActive(false);
		picUrl = string.Empty;
	}

	// 사용안함 혹시 모르니 냅둠.
	public void resetAchieve()
	{
		// StopAllCoroutines also stops any pending loadImg or showGainMoneyInterval on this
		// component.
		StopAllCoroutines();
		isNetLocked = false;
		achieveQueue.Clear();
	}

	public void playSitAni()
	{
		sitAni.SetActive(true);

		Spine.Unity.SkeletonAnimation aniSprite = sitAni.GetComponent<Spine.Unity.SkeletonAnimation>();
		// Reset comes before the name is set so that the sit clip starts again from the beginning.
		aniSprite.Reset();
		aniSprite.AnimationName = "sit";
	}

	public void SetEmoticon(string sprName)
	{
		// Only one emoticon is kept; the previous one is destroyed before a new one is made.
		if (popemo != null)
		{
			popemo.DestroyNow();
		}

		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.back * 2f);

			// Clearing the field on close keeps the next call from destroying an emoticon that has
			// already closed.
			popemo.OnClose += (obj) =>
			{
				popemo = null;
			};

			popemo.Show();
		}
		catch (Exception)
		{
			// If creation throws, the seat is left with no emoticon.
			popemo = null;
		}

		return;
	}

	//캐릭터 이미지 로딩
	IEnumerator loadImg(Renderer p_Texture)
	{
		picUrl = string.Empty;

		// The avatar loads asynchronously. The callback gives the renderer a new material built on
		// the cached shader only when the load succeeds and the texture is not bogus; otherwise
		// the current material stays. The coroutine yields once and does not wait for the
		// callback.
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userData.nUserNo.ToString()), (result, aText, aTexture) =>
		{
			if (result == RESULT.SUCCESS && !aTexture.isBogus())
			{
				if (p_Texture != null)
				{
					p_Texture.material = new Material(photoShader);
					p_Texture.material.mainTexture = aTexture;
				}
			}
		});

		yield return 0;
	}

	public void sitButtonClick()
	{
		// 빌드 후 로비론 갔다 왔을 때 이곳을 한번 더 탄후 
		// 한번 더 패킷을 보낸다는 문제 때문에 추가함
		if (userManager.isSitPacketSended == true)
		{
			return;
		}
		
		Debug.Log("OnClickSit");

		// -1 means the local player has no seat; a seated player cannot request another.
		if (GlobalData.g_bMySeat != -1)
		{
			return;
		}

		AudioManager.Instance.SetSound(SOUND_INDEX.SND500);

		MPCS_SitDownReq kPck = new MPCS_SitDownReq();
		kPck.HWord = FPPacket_R.HPD_PLAY_R;
		kPck.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
		kPck.bType = 1;
		kPck.bAutoSitdownType = 0;
		kPck.cSeat = seatIndex;

		NetworkManager.SendPacketToGame(kPck);
		userManager.isSitPacketSended = true;

		if (timeCheckerObj)
		{
			GameObject.Destroy(timeCheckerObj);
		}

		// The timer object gets this object, 3 seconds and the name of sitPackSendInterval, which
		// is the only path here that clears the manager's flag.
		timeCheckerObj = new GameObject();
		timeCheckerObj.AddComponent<N_TimeChecker>().timeCheckStart(gameObject, 3f, "sitPackSendInterval");
	}

	void sitPackSendInterval()
	{
		userManager.isSitPacketSended = false;
	}

	//연승 게이지
	public void setWinGage(byte winCount)
	{
		// Quest checks run only for the local player's seat, at 2 or more wins and at 5 or more.
		if (userNo == GlobalData.g_iMyUserNo && winCount >= 2) { 
			QuestManager.Instance.CheckCompleteQuest(239, 1);
		}
		if (userNo == GlobalData.g_iMyUserNo && winCount >= 5) { 
			QuestManager.Instance.CheckCompleteQuest(240, 1);
		}

		for (int i = 0; i < winGage.Length; i++)
		{
			// Lights bars 0 to winCount-1, e.g. winCount 3 lights bar0 to bar2; the byte is
			// widened to int, so winCount 0 gives -1 and every bar is hidden.
			if (i <= winCount - 1)
			{
				winGage[i].SetActive(true);
			}
			else
			{
				winGage[i].SetActive(false);
			}
		}

		// The fire level follows the streak: 5 to 6 plays "1", 7 to 8 plays "2", 9 or more plays
		// "3", and below 5 the effect is hidden.
		if (winCount >= 5 && winCount <= 6)
		{
			fireAni.gameObject.SetActive(true);
			fireAni.AnimationName = "1";
			fireAni.Reset();
		}
		else if (winCount >= 7 && winCount <= 8)
		{
			fireAni.gameObject.SetActive(true);
			fireAni.AnimationName = "2";
			fireAni.Reset();
		}
		else if (winCount >= 9)
		{
			fireAni.gameObject.SetActive(true);
			fireAni.AnimationName = "3";
			fireAni.Reset();
		}
		else
		{
			fireAni.gameObject.SetActive(false);
		}
	}
	
    //각종 행운, 각종행운 관련 텍스트 표시
	public void addAchievement(object pck)
	{
		// Any object can be queued, but popAchieveQueue plays only MPSC_ACHIEVEMENT_INFO,
		// RL_BANKRUP and RL_REBUY.
		achieveQueue.Enqueue(pck);
	}

	void aniComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// The sprite is hidden before the next item is popped. If that item starts a clip, its
		// show method sets the lock again; an empty queue releases the lock.
		userAni.gameObject.SetActive(false);
		object pck = popAchieveQueue();

		if (pck == null)
		{
			isNetLocked = false;
		}
	}

    //각종 행운에 대한 애니 표시
	public void playAnimation(UserAniType aniType)
	{
		// Empty seats play nothing; the callers then leave isNetLocked cleared.
		if (userNo == 0)
		{
			return;
		}

		userAni.gameObject.SetActive(true);

		switch (aniType)
		{
			case UserAniType.rebuy:
				userAni.Play("rebuy");
				break;
			case UserAniType.bigwin:
				userAni.Play("bigwin");
				break;
			case UserAniType.levelup:
				userAni.Play("levelup");
				break;
			case UserAniType.pasan:
				userAni.Play("pasan");
				break;
		}
	}

	public void inviteButtonClick()                                                            
	{
		// Guests get the ButtonManager prompt instead of the invitation popup.
		if (LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}

		CPopupManager.Instance.ShowGameInvitation();
	}

	public void showAccountTxt(bool p_isShow)
	{
		chipLabel.gameObject.SetActive(p_isShow);
	}

	public void showGainMoney(long p_GainMoney)
	{
		// A zero gain shows nothing.
		if (p_GainMoney == 0)
		{
			return;
		}

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		// After a 0.5 s delay the amount is spawned at the seat, rises 50 units over 1.5 s and is
		// destroyed after 3.3 s.
		yield return new WaitForSeconds(0.5f);

		Transform gainMoneyObj = GameObject.Instantiate(gainMoneyPre) as Transform;

		gainMoneyObj.parent = myTransform;
		gainMoneyObj.transform.localPosition = Vector3.zero;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
		GameObject.Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f, 0, 1.5f, EaseType.EaseInStrong, null);
		yield return new WaitForSeconds(1.5f);
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}
	
	public void moveCenter()
	{
		Vector3 targetPos = Vector3.zero;
		// Seats 0 to 2 slide to x 15.57 and the other seats to x -12, all at y -13.9, keeping
		// their own z.
		if (seatIndex < 3) {
			targetPos = new Vector3(15.57f, -13.9f, myTransform.localPosition.z);
		} else {
			targetPos = new Vector3(-12f, -13.9f, myTransform.localPosition.z);
		}

		HotweenAnimation.MoveTo(myTransform, targetPos, 0, 0.5f, EaseType.Linear, null);

	}
	
	public void moveFirstPos()
	{
		HotweenAnimation.MoveTo(myTransform, firstPos, 0, 0.5f, EaseType.Linear, null);
	}
}

/// <summary>
/// RL_BANKRUP and RL_REBUY are empty marker classes; their type alone selects the clip in
/// popAchieveQueue.
/// </summary>
public class RL_BANKRUP
{
}

public class RL_REBUY
{
}
