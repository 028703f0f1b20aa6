/*
 * Drives the top menu panel of a casino client: it places and shows or hides the panel for the
 * current scene, sends top-button presses to popups, asks servers for profile, VIP level, jackpot,
 * money and tutorial data, and plays coin bursts sized by how much was won. Init reads
 * SceneManager's current scene at call time and picks the panel's position, layer and button set
 * from it. After that, TopUIShow and TopUIHide slide the panel between vecTopSlidePos[1] (shown)
 * and [0] (hidden), and pressing the sensor object hides it. Server replies write into GlobalData,
 * ClientInfo and the VIP sprite. profileCBObj and userMoneyCBObj hold the objects to notify when
 * those replies arrive.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
using Holoville.HOTween;
using static MGASClient;
using UnityEngine.SceneManagement;
using UnityEngine;


// Top Panel 에 관한 처리
public class PanelTopUIMenu : MonoBehaviour {

	/// <summary>
	/// Cached in Awake; every slide tween and alpha change in this class goes through it.
	/// </summary>
	Transform myTrans = null;

	/// <summary>
	/// Awake replaces its UIButton with a UIEventTrigger that calls OnClickSensor on press. Init
	/// always turns it off, and TopUIShow turns it on again only in table-game scenes.
	/// </summary>
	public GameObject		goSensorClick = null;
	/// <summary>
	/// Gets SendMessage("OnTopUIClose") once the panel has hidden. A null value skips the message.
	/// </summary>
	public GameObject		goEventObject = null;

	/// <summary>
	/// Needs at least two entries, because Init, TopUIShow and TopUIHide index [0] and [1]
	/// directly.
	/// </summary>
	public Vector3[]		vecTopSlidePos = null;		// 0.Hide 1.Show
	public Vector3[]		vecButtonPos = null;			// 0.Hide 1.Show

	public Transform		trChipTarget = null;

	// Jackpot
	public TGLabel		labelJackpot = null;

	public UISprite		sprGameLogo = null;

	public GameObject		goUserProfile = null;
	public GameObject		goTopButtons = null;
	public GameObject		goHidePanel = null;		// move right 0 -> 0 -140 hide

	/// <summary>
	/// Set true by TopUIShow and by Init's shown branches, false by TopUIHide and Init's hidden
	/// branches; IsShow returns it.
	/// </summary>
	public bool		isShow = false;					// Top 메뉴 홈, 퀘스트, 설정, 상점, 초대, 우편, 이벤트 버튼 비활성화 

	/// <summary>
	/// ChangeButton indexes slots 0 to 3, so the array needs at least four entries.
	/// </summary>
	public GameObject[]	goChangeBtn = null;

	public GameObject		objPanelCoin = null;
	public GameObject		prefResultCoin = null;

	/// <summary>
	/// Holds the slide tween started by TopUIHide, so that Init can destroy it on entering the
	/// lobby. TopUIShow's tween is not stored here.
	/// </summary>
	Tweener tweener = null;

	/// <summary>
	/// Badge objects. This class uses index 0 for quest, 1 for gift, 2 for event and 3 for store.
	/// </summary>
	public GameObject[]	goNewImage = null;

	// goNewImage indexes, as the quest popups show the quest button's badge (0)
	public class MENU_IDX
	{
		public const int MENU_QUEST = 0;
	}

	public class eTopEventBtn
	{
		/// <summary>
		/// Has the same value 0 as MENU_QUEST, so it names the quest badge slot.
		/// </summary>
		public const int PLANET = MENU_IDX.MENU_QUEST;
	}

	public GameObject	uiBlocker = null;

	//////////////////////////////////////////////////////////////////////////
	private bool	_isTopMenuHideState = false;
	public N_UILabelSetter	earnTxt;
	/// <summary>
	/// Set by getUserProfileInfo and cleared by ApiProfileInfoCallback, so a second request before
	/// the reply replaces the first target.
	/// </summary>
	private GameObject profileCBObj = null;
	/// <summary>
	/// Set by getUserMoneyInfo and never cleared. OnResponse notifies it only when the object is
	/// named "CasinoLobby".
	/// </summary>
	private GameObject userMoneyCBObj = null;
	public UISprite userVipSpr = null;
	public GameObject vipNewIcon = null;
	/// <summary>
	/// Indexed 0 to 3 by tutorial code, in the same order as N_GData.instance.TUTORIAL_COIN_DONE.
	/// </summary>
	public GameObject[] tutorialCoinObjs = null;
	public GameObject monthlyPaymentUserEffects = null;
	//////////////////////////////////////////////////////////////////////////

	string[]	jackpotGuideGames = {
		"Slot", "ClassicSlot", "SocialSlot", "PangSlot", "EQSlot", "PirateSlot", "WildWesternSlot", "galaxySlot", "CandyBreakSlot",
		"TrickOrTreatSlot", "BeautyAndBeastSlot", "TreasureOfMayaSlot", "Bingo", "DreamingFreezySlot", "WheelOfJackpotSlot",
		"GoldenDragonSlot", "JourneyToTheWestSlot", "SluggerSlot", "JackAndBeanstalkSlot", "SeaStorySlot", "WildAfricaSlot",
		"PandaSlot", "AliceSlot", "FengShenBangSlot", "CosmicSlot", "DerbySlot", "ZeusSlot", "KittiesSlot", "MadnessOfSolleviaSlot", "FortuneSlot"
	};


//------------------------------------------------------------------------------

	void Awake()
	{
		// Destroy is deferred to the end of the frame. The trigger's onPress fires when the press
		// starts, so the panel hides on touch-down rather than on release.
		Destroy(goSensorClick.GetComponent<UIButton>());
		UIEventTrigger uiEventTrigger = goSensorClick.AddComponent<UIEventTrigger>();
		uiEventTrigger.onPress.Add(new EventDelegate(this, "OnClickSensor"));
		myTrans = transform;

		// Height over width above 0.748 covers screens at 4:3 (2048x1536 gives 0.75) but not 16:9
		// (1920x1080 gives 0.5625). On those screens it changes the static drop position and
		// gravity that SLResultCoin uses.
		if(((float)Screen.height/(float)Screen.width) > 0.748f)
		{
			SLResultCoin.coinDownPos = -400;
			SLResultCoin.fGravity = -32.8f;
		}
	}

	/// <summary>
	/// Depth-first recursion, so the panel and every descendant end up on the same layer.
	/// </summary>
	void SetLayer(Transform trs, int layer)
	{
		trs.gameObject.layer = layer;
		foreach (Transform childTrans in trs)
		{
			SetLayer(childTrans, layer);
		}
	}

	/// <summary>
	/// Resets alpha to 1 and the hide flag to false, and removes a "blockCollider" child of the
	/// sensor if one exists. The scene switch then sets position, visibility, layer (15 for the
	/// lobby, 12 for games) and button set. The default branch leaves all of these untouched.
	/// </summary>
	public void Init(GameObject go = null) {
		goEventObject = go;
		Transform blockCollider = goSensorClick.transform.Find("blockCollider");
		this.myTrans.GetComponent<UIPanel>().alpha = 1f;
		if (blockCollider) {
			Destroy(blockCollider.gameObject);
		}

		this._isTopMenuHideState = false;

		switch(SceneManager.Instance._eSceneState) {
			case SceneManager.eScene.None:
				goSensorClick.SetActive(false);
				break;
			// Login only parks the panel hidden; it sets no layer and no button set.
			case SceneManager.eScene.Login:
				this.gameObject.transform.localPosition = vecTopSlidePos[0];
				isShow = false;
				this._isTopMenuHideState = true;
				goSensorClick.SetActive(false);
				break;
			case SceneManager.eScene.CasinoLobby:			// Lobby  Show
				isShow = true;
				goSensorClick.SetActive(false);
				SetLayer(this.transform, 15);
				ChangeButton(0);
				// Kills any unfinished hide slide so it cannot pull the panel away after it snaps
				// to the shown position.
				HotweenAnimation.DestoryAnimation(tweener);
				myTrans.localPosition = vecTopSlidePos[1];
				myTrans.GetComponent<UIPanel>().alpha = 1f;
				break;
			case SceneManager.eScene.BCGame:
			case SceneManager.eScene.Bingo:
				// On 4:3 screens the panel starts shown. Otherwise it starts hidden with alpha 0
				// and is marked hidden for isTopMenuHideState.
				if (N_Utils.is4x3Resolution()) {
					this.gameObject.transform.localPosition = vecTopSlidePos[1];
					isShow = true;
					this._isTopMenuHideState = false;
				} else {
					this.gameObject.transform.localPosition = vecTopSlidePos[0];
					isShow = false;
					this._isTopMenuHideState = true;
					this.myTrans.GetComponent<UIPanel>().alpha = 0f;
				}

				goSensorClick.SetActive(false);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			case SceneManager.eScene.HGame: 
				if (N_Utils.is4x3Resolution()) {
					this.gameObject.transform.localPosition = vecTopSlidePos[1];
					isShow = true;
					this._isTopMenuHideState = false;
				} else {
					this.gameObject.transform.localPosition = vecTopSlidePos[0];
					isShow = false;
					this._isTopMenuHideState = true;
					this.myTrans.GetComponent<UIPanel>().alpha = 0f;
				}

				goSensorClick.SetActive(false);
				labelJackpot.gameObject.SetActive(true);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			case SceneManager.eScene.SLGame:
				this.gameObject.transform.localPosition = vecTopSlidePos[1];
				isShow = true;
				this._isTopMenuHideState = false;
				goSensorClick.SetActive(false);
				labelJackpot.gameObject.SetActive(true);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			// Slot scenes are always shown. _isTopMenuHideState keeps the false value set above
			// the switch.
			case SceneManager.eScene.ClassicSlot:
			case SceneManager.eScene.SocialSlot:
			case SceneManager.eScene.pangSlot:
			case SceneManager.eScene.eqSlot:
			case SceneManager.eScene.pirateSlot:
			case SceneManager.eScene.wwSlot:
			case SceneManager.eScene.galaxySlot:
			case SceneManager.eScene.CandyBreakSlot:
			case SceneManager.eScene.TrickOrTreatSlot:
			case SceneManager.eScene.BeautyAndBeastSlot:
			case SceneManager.eScene.TreasureOfMayaSlot:
			case SceneManager.eScene.DreamingFreezySlot:
			case SceneManager.eScene.GoldenDragonSlot:
			case SceneManager.eScene.WheelOfJackpotSlot:
			case SceneManager.eScene.JourneyToTheWestSlot:
			case SceneManager.eScene.SluggerSlot:
			case SceneManager.eScene.JackAndBeanstalkSlot:
			case SceneManager.eScene.SeaStorySlot:
			case SceneManager.eScene.WildAfricaSlot:
			case SceneManager.eScene.PandaSlot:
			case SceneManager.eScene.AliceSlot:
			case SceneManager.eScene.FengShenBangSlot:
			case SceneManager.eScene.CosmicSlot:
			case SceneManager.eScene.DerbySlot:
			case SceneManager.eScene.ZeusSlot:
			case SceneManager.eScene.KittiesSlot:
			case SceneManager.eScene.BlazingSlot:
			case SceneManager.eScene.MadnessOfSolleviaSlot:
			case SceneManager.eScene.GodOfFortune:
				this.gameObject.transform.localPosition = vecTopSlidePos[1];
				isShow = true;
				goSensorClick.SetActive(false);
				labelJackpot.gameObject.SetActive(true);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			case SceneManager.eScene.Sicbo:
			case SceneManager.eScene.Roulette:
				if (N_Utils.is4x3Resolution()) {
					this.gameObject.transform.localPosition = vecTopSlidePos[1];
					isShow = true;
					this._isTopMenuHideState = false;
				} else {
					this.gameObject.transform.localPosition = vecTopSlidePos[0];
					isShow = false;
					this._isTopMenuHideState = true;
					this.myTrans.GetComponent<UIPanel>().alpha = 0f;
				}

				goSensorClick.SetActive(false);
				labelJackpot.gameObject.SetActive(true);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			case SceneManager.eScene.blackjack:
			case SceneManager.eScene.VieoPoker:
				if (N_Utils.is4x3Resolution()) {
					this.gameObject.transform.localPosition = vecTopSlidePos[1];
					isShow = true;
					this._isTopMenuHideState = false;
				} else {
					this.gameObject.transform.localPosition = vecTopSlidePos[0];
					isShow = false;
					this._isTopMenuHideState = true;
					this.myTrans.GetComponent<UIPanel>().alpha = 0f;
				}

				goSensorClick.SetActive(false);
				labelJackpot.gameObject.SetActive(true);
				SetLayer(this.transform, 12);
				ChangeButton(1);
				break;
			default:                                          
				break;
		}

		// jackpot popup 밑으로 안 가게
		uiBlocker.layer = 17;
	}

	public bool IsShow() {
		return isShow;
	}

	/// <summary>
	/// Both paths start the same 0.3 slide. With isAni, alpha and OnTopUIClose wait for
	/// topUIHideAniDone when the tween ends. Without it, the panel turns invisible and the close
	/// message goes out at once, while the slide is still running.
	/// </summary>
	public void TopUIHide(bool isAni = false) {
		isShow = false;

		goSensorClick.SetActive(false);

		if(isAni) {
			tweener = HotweenAnimation.MoveTo(myTrans, vecTopSlidePos[0], 0.0f, 0.3f, EaseType.Linear, topUIHideAniDone);
		} else {
			tweener = HotweenAnimation.MoveTo(myTrans, vecTopSlidePos[0], 0.0f, 0.3f, EaseType.Linear);
			myTrans.GetComponent<UIPanel>().alpha = 0f;
			if (goEventObject != null) {
				goEventObject.SendMessage("OnTopUIClose");
			}
		}
	}

	/// <summary>
	/// Completion callback for the animated path of TopUIHide.
	/// </summary>
	public void topUIHideAniDone() {
		myTrans.GetComponent<UIPanel>().alpha = 0f;

		if (goEventObject != null) {
			goEventObject.SendMessage("OnTopUIClose");
		}
	}

	public void showVipPop() {
		// Type 2 is applied only when showAccount returns an object that has an N_MyAccountPop.
		N_MyAccountPop myAccountPop = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		if (myAccountPop != null) myAccountPop.showType = 2;
	}

	/// <summary>
	/// Posts the tutorial code as a body parameter. When the user has no USN or no login token, the
	/// builder returns false without adding parameters.
	/// </summary>
	public void setTutorialIconInfo(int p_code, MGASClient.MGASCallback p_callBackFun = null) {
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			.SetController("/Tutorial")
			.SetParam(new MGASSetParam((MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
				el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("code_name", p_code.ToString());
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(setUserTutorialInfoResult))
			.SetCallback(p_callBackFun));
	}

	private void setUserTutorialInfoResult(MGASClient.RESULT result, string text) {
		JSONNode json = JSONNode.Parse(text);
		if (json == null) {
			return;
		}

		switch (json["Result"]["PROC_STAT"].Value) {
		case "00":
			// 코인지급 완료.
			break;
		}
	}
	
	public void showMyAccount() {
		AudioManager.Instance.SetSound(AudioDefine.GlobalSfx.Common_pop);
		PopupManager.Instance.showAccount();
	}

	/// <summary>
	/// setTutorialCoin1 to setTutorialCoin4 map one-to-one to slots 0 to 3 of setTutorialCoin.
	/// </summary>
	private void setTutorialCoin1(string p_data) {
		setTutorialCoin(0, p_data);
	}

	private void setTutorialCoin2(string p_data) {
		setTutorialCoin(1, p_data);
	}

	private void setTutorialCoin3(string p_data) {
		setTutorialCoin(2, p_data);
	}

	private void setTutorialCoin4(string p_data) {
		setTutorialCoin(3, p_data);
	}

	/// <summary>
	/// Reads a lowercase top-level "proc_stat" key, unlike the "Result"/"PROC_STAT" path the other
	/// replies use. Only "00" marks the slot done and hides its coin icon. p_code must be in 0 to
	/// 3.
	/// </summary>
	private void setTutorialCoin(int p_code, string p_data) {
		JSONNode json = JSONNode.Parse(p_data);
		if (json == null) {
			return;
		}

		switch (json["proc_stat"].Value) {
		case "00":
			// 코인지급 완료. 다시 호출하지 않기.
			N_GData.instance.TUTORIAL_COIN_DONE[p_code] = true;
			tutorialCoinObjs[p_code].SetActive(false);
			break;
		}
	}

	public bool isTopMenuHideState() {
		return this._isTopMenuHideState;
	}

	/// <summary>
	/// Top ui show.
	/// </summary>
	/// <param name="p_isSensorOn">If set to <c>true</c> p_is sensor on.</param>
	public void TopUIShow(bool p_isSensorOn = true) {
		// A panel whose parent is named AssignManager ignores the call entirely.
		if (this.transform.parent.name.Equals("AssignManager")) {
			return;
		}

		isShow = true;

		HotweenAnimation.MoveTo(myTrans, vecTopSlidePos[1], 0.0f, 0.3f, EaseType.Linear);
		myTrans.GetComponent<UIPanel>().alpha = 1f;

		// Only these table-game scenes turn the sensor on and move the blocker. Slot and lobby
		// scenes leave the sensor as it is.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame || 
			SceneManager.Instance._eSceneState == SceneManager.eScene.HGame ||
			SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo || 
			SceneManager.Instance._eSceneState == SceneManager.eScene.Roulette ||
			SceneManager.Instance._eSceneState == SceneManager.eScene.blackjack ||
			SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo ||
			SceneManager.Instance._eSceneState == SceneManager.eScene.VieoPoker) {
			goSensorClick.SetActive(p_isSensorOn);

			// jackpot popup 밑으로 안 가게
			uiBlocker.layer = 17;
		}
	}
		
	/// <summary>
	/// percent is the displayed value over the new one: a label at 900 with a new total of 1000
	/// gives 0.9. NaN arises only from 0/0. A rise from a positive value uses the 11 timing value,
	/// so the counter creeps up. A first value or a drop uses 0.7.
	/// </summary>
	public void OnJackpotRenew(long _jackpot) {
		float percent = (float)labelJackpot.longValue / (float)_jackpot;
		if (!float.IsNaN(percent)) {
			if (labelJackpot.originalValue <= _jackpot && labelJackpot.originalValue > 0) {
				labelJackpot.originalValue = _jackpot;
				labelJackpot.percent = percent;
				HotweenAnimation.TGLabelTo(labelJackpot, 1.0f, 0.0f, 11f, EaseType.Linear);
			} else {
				labelJackpot.originalValue = _jackpot;
				labelJackpot.percent = percent;
				HotweenAnimation.TGLabelTo(labelJackpot, 1.0f, 0.0f, 0.7f, EaseType.Linear);
			}
		}
	}

	/// <summary>
	/// Hides without animation, so OnTopUIClose is sent at once.
	/// </summary>
	public void OnClickSensor() {
		TopUIHide(false);
	}

	/// <summary>
	/// show event popup.
	/// </summary>
	public void showEventPop() {
		// The null test allows the badge slot to be left unassigned.
		if (goNewImage[2] && goNewImage[2].activeSelf) {
			HideNewImage(2);
		}

		// show popup._event
		GameObject eventPopup = GameObject.Find("PopupEvent");
		if (eventPopup == null) {
			GameObject popPrf = Resources.Load ("Atlas/Event/PopupEvent", typeof(GameObject)) as GameObject;
			if (popPrf) {
				GameObject popObj = (GameObject)GameObject.Instantiate(popPrf);
				if (popObj) {
					popObj.name = "PopupEvent";
					GameObject obj = GameObject.Find("CasinoLobby");
					if (obj) {
						// Copies the lobby root's scale; the popup is not parented to it.
						popObj.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
					}
					PopupEvent eventObj = popObj.GetComponent<PopupEvent>();
					if (eventObj) {
						// 언어 변경
						eventObj.SetLanguage();
					}
				}
			}
		}
	}

	/// <summary>
	/// Every press, even on a button with an empty case, plays the sound, disables the collider for
	/// one second through AutoEnableButton to block repeat taps, and pops the scale from 1.5 back
	/// to 1. The button must have a BoxCollider.
	/// </summary>
	public void OnButtonClick() {
		AudioManager.Instance.SetSound(AudioDefine.GlobalSfx.Common_pop);

		GameObject obj = UIButton.current.gameObject;

		obj.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("AutoEnableButton", obj);
		obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		HotweenAnimation.ScaleTo(obj.transform, Vector3.one, 0f, 0.5f, EaseType.EaseOutBack);

		Debug.Log(string.Format("OnButtonClick Name : {0}", UIButton.current.name));
		// Dispatch is by the GameObject name, so renaming a button in the scene breaks its case.
		// Btn_Mission, Btn_Recevie and Hide do nothing more.
		switch(UIButton.current.name) {
			case ("Btn_Event"):
                CPopupManager.Instance.showEventWebView();
				break;
			case ("Btn_Gift") :
				showGiftBox();
				break;
			case ("Btn_Home") :
				CPopupManager.Instance.OnRoomBack();
				break;
			case("Btn_Mission") : 
				
				break;

			case ("Btn_Store") :
				showStore();
				break;

			case ("Btn_Option") :
				PopupManager.Instance.ShowOption();
				break;

			case ("Btn_Quest") :
				if (goNewImage[0].activeSelf){
					HideNewImage(0);
				}
				PopupManager.Instance.ShowQuest();
				break;

			case ("Btn_Recevie") :

				break;

			case ("Hide") :
				break;

				
			case("Btn_Invite") :
				// Guests are sent to GeustPeristalsis instead of the invite popup.
				if (LobbyManager.Instance.bGuest) {
					ButtonManager.Instance.GeustPeristalsis();
				} else {
					CPopupManager.Instance.ShowInviteYourFriends();
					break;
				}
				break;

			case ("Btn_JackPotGuide") :
				setJackpotReGuide();
				break;
		}
	}

	private void setJackpotReGuide() {
		for (int i = 0; i < jackpotGuideGames.Length; i++) {
			// The guide opens at most once, for the first name that matches.
			if (CMiddleSceneLoader.nextSceneName == jackpotGuideGames[i]) {
				PopupManager.Instance.showJackpotReGuide();
				break;
			}
		}
	}

	/// <summary>
	/// Btn의 new이미지 지우고, SHOW > GiftBox 에서 DataSet
	/// </summary>
	public void showGiftBox()
	{
		if (goNewImage[1].activeSelf){
			HideNewImage(1);
		}
		CPopupManager.Instance.ShowGiftBox();
	}

	/// <summary>
	/// Shows the store. 상점
	/// </summary>
	public void showStore()
	{
		// Clears the store type before opening and hides badge 3 without checking it.
		GameManager.Instance._eStoreType = eStoreType.None;
		PopupManager.Instance.ShowStore();

		HideNewImage(3);
	}

	/// <summary>
	/// Started by name from OnButtonClick, one coroutine per pressed button.
	/// </summary>
	IEnumerator AutoEnableButton(GameObject obj)
	{
		yield return new WaitForSeconds(1f);
		Debug.Log("AutoEnableButton");
		obj.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Lobby, Game 에 따른 버튼이 달라진다.
	/// </summary>
	/// <param name="iNum">I number.</param>
	private void ChangeButton(int iNum)
	{
		// 0 shows the lobby set (slots 0 and 3); any other value shows the game set (slots 1 and
		// 3). Slot 2 is hidden in both.
		if(iNum == 0) {
			goChangeBtn[0].SetActive(true);
			goChangeBtn[2].SetActive(false);
			goChangeBtn[1].SetActive(false);
			goChangeBtn[3].SetActive(true);
		} else {
			goChangeBtn[0].SetActive(false);
			goChangeBtn[1].SetActive(true);
			goChangeBtn[2].SetActive(false);
			goChangeBtn[3].SetActive(true);
		}
	}

	public void CoinAnimation(PassCoin _coin, bool isTop = false) {
		StartCoroutine(CoinEffect2(_coin, isTop));
	}

	public void CoinAnimation(PassCoin _coin, Vector3 pos) {
		StartCoroutine(CoinEffect3(_coin, false, pos));
	}

	/// <summary>
	/// Started by name from CoinEffectWithMoneyUpdate. It passes through CoinEffect2 to CoinEffect3
	/// at the default spawn point (0, -75, 0).
	/// </summary>
	public IEnumerator CoinEffect(PassCoin _coin) {
		yield return StartCoroutine(CoinEffect2(_coin));
	}

	IEnumerator CoinEffect2(PassCoin _coin, bool isTop=false) {
		yield return StartCoroutine(CoinEffect3(_coin, isTop, new Vector3(0f, -75f, 0f)));
	}

	/// <summary>
	/// Spawns getChipCnt coins 0.05 s apart, each with x and y between -3 and 3. Twelve coins take
	/// about 0.6 s.
	/// </summary>
	IEnumerator CoinEffect3(PassCoin _coin, bool isTop, Vector3 pos) {
		Debug.Log("CoinEffect Called ");
		int iChipCnt = getChipCnt(_coin);

		for (int i = 0; i < iChipCnt; i++) {
			CPopupManager.Instance.ShowCoinRotation(pos, Vector3.one * 1.3f, new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0f));

			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Counts up from 0 to p_earn. Restarting earnHide by name makes the label stay 3 s after the
	/// latest call, not the first.
	/// </summary>
	public void showEarnTxt(long p_earn, int pType) {
		earnTxt.gameObject.SetActive(true);
		earnTxt.setLabelType(pType);
		earnTxt.setLabelLong(0);
		earnTxt.setLabelLongTextTween(p_earn, 0f, 0.7f);

		StopCoroutine("earnHide");
		StartCoroutine("earnHide");
	}

	IEnumerator earnHide() {
		yield return new WaitForSeconds(3f);
		earnTxt.gameObject.SetActive(false);
	}

	/// <summary>
	/// 베팅 금액의 백분율에 따라서 판돈의 수가 달라짐.
	/// </summary>
	/// <returns>The chip cnt.</returns>
	/// <param name="_coin">Coin.</param>
	public static int getChipCnt(PassCoin _coin) {
		long totalBet = _coin.lTotalBet;
		long earn = _coin.lEarn;

		int chipCnt = 0;
		if (totalBet == 0) {
			if (earn <= 10000) {
				chipCnt = 4;
			} else if (earn <= 100000) {
				chipCnt = 8;
			} else {
				chipCnt = 12;
			}
		} else if (N_GameBlindList.PlayedChannel == 1) {
			// The bet is scaled as a float, so earn is compared as a float too, and very large
			// amounts lose precision. A negative earn lands in the lowest step.
			if (earn <= totalBet * 0.5f) {
				chipCnt = 4;
			} else if (earn <= totalBet * 1.0f) {
				chipCnt = 6;
			} else if (earn <= totalBet * 2.0f) {
				chipCnt = 8;
			} else if (earn <= totalBet * 3.0f) {
				chipCnt = 10;
			} else if (earn <= totalBet * 5.0f) {
				chipCnt = 12;
			} else {
				chipCnt = 14;
			}
		} else if (N_GameBlindList.PlayedChannel == 2) {
			if (earn <= totalBet * 0.5f) {
				chipCnt = 6;
			} else if (earn <= totalBet * 1.0f) {
				chipCnt = 8;
			} else if (earn <= totalBet * 2.0f) {
				chipCnt = 10;
			} else if (earn <= totalBet * 3.0f) {
				chipCnt = 12;
			} else if (earn <= totalBet * 5.0f) {
				chipCnt = 14;
			} else {
				chipCnt = 16;
			}
		} else if (N_GameBlindList.PlayedChannel == 3) {
			if (earn <= totalBet * 0.5f) {
				chipCnt = 8;
			} else if (earn <= totalBet * 1.0f) {
				chipCnt = 10;
			} else if (earn <= totalBet * 2.0f) {
				chipCnt = 12;
			} else if (earn <= totalBet * 3.0f) {
				chipCnt = 14;
			} else if (earn <= totalBet * 5.0f) {
				chipCnt = 16;
			} else {
				chipCnt = 18;
			}
		} else {
			if (earn <= totalBet * 0.5f) {
				chipCnt = 10;
			} else if (earn <= totalBet * 1.0f) {
				chipCnt = 12;
			} else if (earn <= totalBet * 2.0f) {
				chipCnt = 14;
			} else if (earn <= totalBet * 3.0f) {
				chipCnt = 16;
			} else if (earn <= totalBet * 5.0f) {
				chipCnt = 18;
			} else {
				chipCnt = 20;
			}
		}

		return chipCnt;
	}

	/// <summary>
	/// Animates the shown balance toward g_lTotAccount plus the win but does not change GlobalData.
	/// The last value is chipCnt * 0.05 + 0.5: 12 chips give 1.1, the burst length plus 0.5.
	/// </summary>
	public void CoinEffectWithMoneyUpdate(PassCoin _coin) {
		// 판돈 움직임
		StartCoroutine("CoinEffect", _coin);

		// 계산
		int iChipCnt = getChipCnt(_coin);
		goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount + _coin.lEarn, 0.6f, iChipCnt * 0.05f + 0.5f);
	}

	/// <summary>
	/// No bounds check: index must be valid for goNewImage. The same holds for HideNewImage.
	/// </summary>
	public void ShowNewImage(int index) {
		goNewImage[index].SetActive(true);
	}

	public void HideNewImage(int index) {
		goNewImage[index].SetActive(false);
	}

	public void getUserProfileInfo(GameObject p_callBack = null) {
		profileCBObj = p_callBack;
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			.SetController("/ProfileInfo")
			.SetParam(new MGASSetParam((MGASElement el) => {
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
				// The path segments are v2, the USN, the token, "Profile" and the USN again.
				el.AddURiParam("v2").AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam("Profile").AddURiParam(GlobalData.g_iUSN);
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(ApiProfileInfoCallback))
			);
	}

	public void getUserProfileGameLvInfo(MGASClient.MGASCallback p_callBackFun = null) {
		Debug.Log("getUserProfileGameLvInfo ::: 1");
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			.SetController("/UserLevelInfoOptimized")
			.SetParam(new MGASSetParam((MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(ApiUserLevelInfoCallback))
			.SetCallback(p_callBackFun));
	}

	/// <summary>
	/// The server VIP level is 1-based and userVipLv is stored 0-based: a server value of 3 stores
	/// 2, uses sprite "popup_vip3" and looks up VIP table row 3. The start and target points come
	/// from the local table.
	/// </summary>
	private void ApiUserLevelInfoCallback(MGASClient.RESULT result, String text) {
		Debug.Log("ApiUserLevelInfoCallback :: 1" + result);
		if (result == MGASClient.RESULT.SUCCESS) {
			Debug.Log(text);

			JSONNode json = JSONNode.Parse(text);
			if (json == null) {
				return;
			}

			Debug.Log("### ApiUserLevelInfoCallback "+text);
			if (json["Result"]["PROC_STAT"].Value.Equals("00")) {
				GlobalData.isUserLvSetted = true;
				JSONNode child = json["List"]["USER_LEVEL_LIST"];
				GlobalData.userVipLv = child["USER_VIP_LEVEL"].AsInt - 1;
				userVipSpr.spriteName = "popup_vip" + child["USER_VIP_LEVEL"].Value;
				userVipSpr.MakePixelPerfect();
				GlobalData.g_lFPPoint = child["USER_LEVEL_POINT"].AsLong;
				VIP_DATA vipdata = AndroidManager.Instance.sqlitemanager.GetVipData(GlobalData.userVipLv + 1);
				ClientInfo.Instance.vipStartPoint = vipdata.start_point;
				ClientInfo.Instance.vipTargetPoint = vipdata.end_point;

				// 로비 닉네임 아래 limit 표시 있으면 ui refresh.
				if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
					GameObject.FindObjectOfType<N_LobbyManager>().refreshGameVipLimit();
				}
			}
		}
	}

	/// <summary>
	/// Sends the request to the lobby server. OnResponse takes the LMSC_M_USERACCOUNT_INFO_RES
	/// reply.
	/// </summary>
	public void getUserMoneyInfo(GameObject p_callBack = null) {
		userMoneyCBObj = p_callBack;
		LMCS_M_USERACCOUNT_INFO_REQ packet = new LMCS_M_USERACCOUNT_INFO_REQ();
		packet.HWord = FPPacket_LSMC.HPD_MOBILE;
		packet.LWord = FPPacket_LSMC.LMCS_M_USERACCOUNT_INFO_REQ_TAG;
		packet.dwReqIndex = 0;
		NetworkManager.SendPacketToLobby(packet);
	}

	/// <summary>
	/// Balances are applied only in the lobby. While an active LuckyChipBoxSelection is shown, it
	/// returns before updating money and also before notifying userMoneyCBObj.
	/// </summary>
	public void OnResponse(LMSC_M_USERACCOUNT_INFO_RES packet) {
		// 값을 넣고 게임중에는 업데이트를 안하도록.
		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
			// 로비 닉네임 아래 limit 표시 있으면 ui refresh.
			GameObject.FindObjectOfType<N_LobbyManager>().refreshGameVipLimit();

			N_LobbyManager lobbyManager = GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>();
			if (lobbyManager != null) {
				LuckyChipBoxSelection luckyChipBox = lobbyManager.GetComponent<LuckyChipBoxSelection>();
				if (luckyChipBox != null && luckyChipBox.gameObject.activeSelf) {
					return;
				}
			}
				
			GlobalData.SetUserAccount(packet.n64AccountReal, 0);
			GlobalData.SetUserGameMoney(packet.n64InplayMoney);
			goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

			// Records the balance as the first-money baseline once, for the first reply after
			// arriving from Login while every review counter is still zero.
			if (N_GData.instance.isReviewPopped == false && SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login && N_GData.instance.reviewConditionBoughtMoney == 0 && N_GData.instance.reviewConditionBonusMoney == 0 && N_GData.instance.reviewConditionFirstMoney == 0) {
				N_GData.instance.reviewConditionBoughtMoney = 0;
				N_GData.instance.reviewConditionBonusMoney = 0;
				N_GData.instance.reviewConditionFirstMoney = GlobalData.g_lTotAccount;
				Debug.Log("++++++ initialized first money : " + N_GData.instance.reviewConditionFirstMoney);
			}
		}

		if (userMoneyCBObj && userMoneyCBObj.name == "CasinoLobby") {
			userMoneyCBObj.SendMessage("setApiLoaded", 2);
		}
	}

	/// <summary>
	/// Fires only on arriving in the lobby from a game scene, when the tracked game-side and
	/// server-side totals differ by more than 50000. Example: server 1,100,000 and client 1,200,000
	/// gives 100,000 and the label "MINUS". Zeroing both afterwards stops the same gap from being
	/// reported again.
	/// </summary>
	public void checkGameLobbyMoney() {
		long diff = GlobalData.tGAccountMoney - GlobalData.tSTAccountMoney;
		// Mathf.Abs has no long overload, so diff is converted to float here.
		if (Mathf.Abs(diff) > 50000 && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.CasinoLobby && SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
			// Crash Report
			JSONClass reportData = new JSONClass();
			if (GlobalData.tSTAccountMoney - GlobalData.tGAccountMoney < 0) {
				reportData["MONEYNOTMATCH"] = "MINUS";
			} else {
				reportData["MONEYNOTMATCH"] = "PLUS";
			}
			reportData["SEVERMONEY"] = GlobalData.tSTAccountMoney.ToString();
			reportData["CLIENTMONEY"] = GlobalData.tGAccountMoney.ToString();
			reportData["LASTGAMETYPE"] = N_GData.instance.getLastGameId().ToString();
			reportData["LASTGAMETABLENO"] = N_GData.instance.getLastGameTableNo().ToString();
			AndroidManager.Instance.crashReport.Report(String.Empty, (int)GAME_ID.MAIN_LOBBY, (int)ERROR_TYPE.SYSTEM_HACKING, reportData.ToString());

			// The mismatch popup appears only in builds that are not MARKET.
			if (GlobalDefine._My_Developer != MY_DEVELOPER.MARKET) {
				PopupManager.Instance.CreatePopup_Ok("User Account Not Match! " + GlobalData.tGAccountMoney + " " + GlobalData.tSTAccountMoney, null, false);
			}

			GlobalData.tSTAccountMoney = 0;
			GlobalData.tGAccountMoney = 0;
		}
	}

	/// <summary>
	/// Takes the 0-based level, so the sprite number is p_lv + 1, matching the server callbacks.
	/// </summary>
	public void setUserVip(int p_lv) {
		GlobalData.userVipLv = p_lv ;
		userVipSpr.spriteName = "popup_vip" + (p_lv+1);
		userVipSpr.MakePixelPerfect();
	}

	/// <summary>
	/// Same 1-based VIP conversion as ApiUserLevelInfoCallback, but the start and target points
	/// come from the reply itself. profileCBObj is cleared at the end, so each request notifies at
	/// most once.
	/// </summary>
	private void ApiProfileInfoCallback(MGASClient.RESULT result, String text) {
		if (result == MGASClient.RESULT.SUCCESS) {
			Debug.Log(string.Format("accountInfoResult => {0}", text));

			JSONNode json = JSONNode.Parse(text);
			if (json == null) {
				return;
			}

			switch (json["Result"]["PROC_STAT"].Value) {
			case "00":
				JSONNode child = json["ProfileInfo"];
				GlobalData.userVipLv = child["VIP_LEVEL"].AsInt - 1;
				userVipSpr.spriteName = "popup_vip" + child["VIP_LEVEL"].Value;
				userVipSpr.MakePixelPerfect();
				GlobalData.g_lFPPoint = child["LEVEL_POINT"].AsLong;
				ClientInfo.Instance.vipStartPoint = child["VIP_START_POINT"].AsLong;
				ClientInfo.Instance.vipTargetPoint = child["VIP_TARGET_POINT"].AsLong;

				if (profileCBObj) {
					profileCBObj.SendMessage("onProfileInited");
				}

				break;
			default:
				break;
			}
		}
		profileCBObj = null;
	}

	public void setJackPotMoney() {
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			.SetController("/TotalJackpotMoney")
			.SetParam(new MGASSetParam((MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
				// The type and option segments are fixed. The reply passes the first list entry's
				// total to OnJackpotRenew.
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam("Type/0/Option/0");
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(ApiTotalJackpotMoneyCallback))
			);
	}

	private void ApiTotalJackpotMoneyCallback(MGASClient.RESULT result, String text) {
		if (result == MGASClient.RESULT.SUCCESS) {

			JSONNode json = JSONNode.Parse(text);
			if (json == null) {
				return;
			}

			OnJackpotRenew(json["List"][0]["TOT_JACKPOT_MONEY"].AsLong);
		}
	}

	public void getTutorialIconInfo(MGASClient.MGASCallback p_callBackFun = null) {
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create()
			.SetController("/Tutorial")
			.SetParam(new MGASSetParam((MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
				return true;
			}))
			.SetCallback(new MGASClient.MGASCallback(userTutorialInfoResult))
			.SetCallback(p_callBackFun));
	}

	/// <summary>
	/// Reads the flags TUTORIAL_CODE01 to TUTORIAL_CODE04 into slots 0 to 3. A positive value marks
	/// the slot done and hides its icon; any other value shows the icon but never clears a done
	/// flag already set.
	/// </summary>
	private void userTutorialInfoResult(MGASClient.RESULT result, string text) {
		if (result == MGASClient.RESULT.SUCCESS) {
			JSONNode json = JSONNode.Parse(text);
			if (json == null) {
				return;
			}

			switch (json["Result"]["PROC_STAT"].Value) {
			case "00":
				// 코인지급 완료 여부. 꿀팁, 게임로비, 초대, 상점, 마이숲, 주사위, 환전판 7개 중 4개.
				for (int i = 0; i < 4; i++) {
					if (json["List"]["TUTORIAL_CODE0" + (i + 1)].AsInt > 0) {
						N_GData.instance.TUTORIAL_COIN_DONE[i] = true;
						tutorialCoinObjs[i].SetActive(false);
					} else {
						tutorialCoinObjs[i].SetActive(true);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Stopping the pending turn-off first means each enable restarts the timer, and a disable
	/// cannot be undone by an older timer.
	/// </summary>
	public void SetMonthlyPaymentUserEffect(bool enable) {
		StopCoroutine("TurnOffMonthlyPaymentUserEffect");
		monthlyPaymentUserEffects.SetActive(enable);
		if (enable) {
			StartCoroutine("TurnOffMonthlyPaymentUserEffect");
		}
	}

	/// <summary>
	/// Waits until g_spanMonthlyPackageTimeOut, clamped at zero. A deadline 90 s ahead hides the
	/// effect after 90 s. With no order id, the wait is zero, so the effect hides almost at once.
	/// </summary>
	IEnumerator TurnOffMonthlyPaymentUserEffect() {
		float interval = 0.0f;
		if (!string.IsNullOrEmpty(GlobalData.g_strMonthlyPackageOrderId)) {
			interval = (float)(GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds;
			if (interval < 0) {
				interval = 0.0f;
			}
		}
		yield return new WaitForSeconds(interval);
		monthlyPaymentUserEffects.SetActive(false);
	}
}
