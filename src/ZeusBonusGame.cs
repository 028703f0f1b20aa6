/*
 * Runs the bonus screen where the player picks one of five element buttons for free spins.
 * SetEnable resets the buttons and waits until setBonusCheck stores the server's check packet; if
 * that packet already carries a chosen type the result sequence plays at once, otherwise touch
 * turns on. A click sends the 1-based button number through the slot manager's send queue, and
 * setResult plays the same result sequence on the server's answer. That sequence highlights the
 * pick, moves the won count onto the picked button, reveals the other counts, and endBonusGame
 * then clears the state and hands freespinCnt to the slot manager.
 */
using UnityEngine;
using System.Collections;

public class ZeusBonusGame : MonoBehaviour {

	ZeusSlotManager slotManager;
	ZeusSlotObjManager objManager;

	/// <summary>
	/// Five buttons expected: SetInit and SetFreeSpinParameter name animations only for indices 0
	/// to 4, and the label arrays are looped five times.
	/// </summary>
	public Spine.Unity.SkeletonAnimation[] bonusGameBtn;
	[SerializeField]private tk2dSprite[] arrTksprFreeSpin;
	[SerializeField]private tk2dTextMesh[] arrTktxtSpinCnt;
	
	bool checkColl = false;
	byte[] arrBFreeSpinAllCount = new byte[5];       // 0~4 [0]번이 선택보상수

	/// <summary>
	/// True once a packet with a chosen type has been read; SetEnable then plays the result instead
	/// of enabling touch.
	/// </summary>
	bool isInfoRecieved = false;
	bool isOnEnableProceed = false;               // for proceedSelect
	int selectBonusBtn = 0;                       // for proceedSelect
    tk2dUIItem tk2dSelectedItem;					// for proceedSelect

    int freespinCnt = 0;
	int freespinType = 0;                         // 아직 미사용
	int freespinRetry = 0;                        // 마이너스 값이면 타이틀 재게임.

    MPSC_SL86_BONUS_CHECK checkPck = null;
	Color32 OnColor = new Color32 (255, 255, 255, 255);
	/// <summary>
	/// Grey with alpha 155, dimming the labels of buttons not picked.
	/// </summary>
	Color32 OffColor = new Color32 (155, 155, 155, 155);

	string[] btnAnimNumbers = new string[] { "25", "20", "15", "10", "8", "5" };

	void Awake() {
		slotManager = FindObjectOfType<ZeusSlotManager> ();
		objManager = FindObjectOfType<ZeusSlotObjManager> ();
	}

	void Start () {
	}

	void Update () {
	}

	public IEnumerator SetEnable () {
		StartCoroutine ("SetBgm");
		slotManager.BonusUIHideAnim ();
		QuestManager.Instance.CheckCompleteQuest (513, 1);
		SetInit ();

		// Waits with no time limit; touch stays off from SetInit until setBonusCheck stores a
		// packet.
		while (true) {											// 서버에서 와야지만 Touch가능.
			if (checkPck != null) break;
			else yield return new WaitForSeconds (0.01f);
		}

		// A non-zero select type in the check packet means a pick already exists, so the result
		// plays without touch.
		if (isInfoRecieved) {
			StartCoroutine("SetFreeSpinParameter");
		} else {
			for (int i = 0; i < bonusGameBtn.Length; ++i) {
				bonusGameBtn [i].GetComponent<BoxCollider> ().enabled = true;
				bonusGameBtn [i].transform.localScale = Vector3.one;
			}
		}

	}

	IEnumerator SetBgm() {
		ZeusSlotManager.sndPlayer.playSound ((byte)SOUNDNUM.ZEUS_BONUSOPEN_SND);
		yield return new WaitForSeconds (0.2f);
		ZeusSlotManager.sndPlayer.playBGM ((byte)SOUNDNUM.BGM_ZEUSBONUS);
	}

	public void SetInit() {
		for (int i = 0; i < bonusGameBtn.Length; ++i) {
			if (i == 0) { bonusGameBtn [i].AnimationName = "stone_stand"; }
			else if (i == 1) { bonusGameBtn [i].AnimationName = "nature_stand"; } 
			else if (i == 2) { bonusGameBtn [i].AnimationName = "water_stand"; }
			else if (i == 3) { bonusGameBtn [i].AnimationName = "ice_stand"; }
			else if (i == 4) { bonusGameBtn [i].AnimationName = "fire_stand";  }
			bonusGameBtn [i].loop = true;
			bonusGameBtn [i].Reset ();
			bonusGameBtn [i].GetComponent <BoxCollider>().enabled = false;
		}

		for (int i = 0; i < 5; i++) {
			arrTksprFreeSpin [i].gameObject.SetActive (false);
			arrTktxtSpinCnt [i].text = " ";
			arrTktxtSpinCnt [i].gameObject.SetActive (false);
			arrTktxtSpinCnt [i].color = OffColor;
			arrTksprFreeSpin [i].color = OffColor;
		}

	}

	public void onClickBonusBtn (tk2dUIItem item) {
		if (checkPck == null) {
			CPopupManager.Instance.ShowMessageOk( "Game not checked yet" , null, E_POPUP_SHOW_MODE.CHINESE_MESSAGE );          // 임시로 넣어보기.
			return;                         // 닫거나, 고급 서버 체크 시에는 여기에서 로비로 보내주기.
		}
		// Ignored when the check already reports a chosen type; otherwise all colliders go off so
		// no second pick can be sent.
		if (checkPck.bonusInfo.bSelectType != 0) return;    // 통신으로 보너스타입이 0이 아닐 때.
 
        for(int i = 0; i < bonusGameBtn.Length;i++) {
            bonusGameBtn[i].GetComponent<BoxCollider>().enabled = false;
        }
		selectBonusBtn = 0;
        string selected = item.gameObject.name;
        tk2dSelectedItem = item;
        proceedSelect();
	}

	void proceedSelect() {			// 조금 느려지는 문제가 있음. 선택한 버튼이 작은 값에서 커짐.
		int selectType = 0;
		// Finds the clicked item's 1-based position in bonusGameBtn; an item not in the array
		// gives 0.
		for (int i = 0; i < bonusGameBtn.Length; i++) {
			if (bonusGameBtn [i].gameObject != tk2dSelectedItem.gameObject)
				continue;
			selectType = i + 1;
			break;
		}
		onSelectBonusGame (selectType);
	}
 

    void onSelectBonusGame(int selectType) {
		isInfoRecieved = false;            // 서버에서 무한 1값 주는 경우 있음.(클라 판단이 잘못됨)
		Debug.LogWarning ("onSelectBonusGame      selectType : " + selectType + "         ///   " + (byte)selectType + " isInfoRecieved " + isInfoRecieved); // debug

		// The server's answer comes back through setResult.
		MPCS_SL86_BONUS_INFO_REQ packet = new MPCS_SL86_BONUS_INFO_REQ();
        packet.HWord = FPPacketSL86.HPD_SL86;
        packet.LWord = FPPacketSL86.MPCS_SL86_BONUS_INFO_REQ_TAG;
		packet.bSelectType = (byte)selectType;
		slotManager.selectBonus = selectType;														// 프리스핀 바뀔 때 미리 변경해주기.
		slotManager.addSendPackQueue (packet);

    }

	/// <summary>
	/// Index 0 of bFreeSpinCount is the won count, kept as freespinCnt for endBonusGame, and the
	/// server's select type replaces the one set when sending.
	/// </summary>
	public void setResult(MPSC_SL86_BONUS_INFO p_pck) {

		Debug.LogWarning ("1. " + p_pck.bonusInfo.bFreeSpinCount + "      ///  2. " + p_pck.bonusInfo.bSelectType);
		isInfoRecieved = true;
		arrBFreeSpinAllCount = p_pck.bonusInfo.bFreeSpinCount;
		freespinCnt = p_pck.bonusInfo.bFreeSpinCount[0];		// 프리스핀 개수
		freespinType = p_pck.bonusInfo.bSelectType;
		slotManager.selectBonus = p_pck.bonusInfo.bSelectType;
		StartCoroutine ("SetFreeSpinParameter");
	}

    public void setBonusCheck(MPSC_SL86_BONUS_CHECK p_checkPck) {
        
        // Storing the packet releases the wait loop in SetEnable; slotManager is looked up below
        // when still null, as when this runs before Awake.
        this.checkPck = p_checkPck;
		Debug.LogWarning ("MPSC_SL86_BONUS_CHECK      selectType : " + p_checkPck.bonusInfo.bSelectType);
		// 보너스 체크에서 넘어 왔는데(하나 선택된상태)

		if (p_checkPck.bonusInfo.bSelectType != 0) {		// 타입이 선택되있음.
			isInfoRecieved = true;
			arrBFreeSpinAllCount = p_checkPck.bonusInfo.bFreeSpinCount;
			freespinCnt = p_checkPck.bonusInfo.bFreeSpinCount[0];		// 프리스핀 개수
			freespinType = p_checkPck.bonusInfo.bSelectType;

			if (slotManager == null) {
				slotManager = FindObjectOfType<ZeusSlotManager> ();
			}
			slotManager.selectBonus = p_checkPck.bonusInfo.bSelectType;
		}

    }

    /// <summary>
    /// 일반게임선택 연출코루틴.
    /// </summary>
    /// <param name="selectBtnNum">Select button number.</param>

    private IEnumerator NormalChoiceAnim(int selectBtnNum) {
        yield return new WaitForSeconds(4f);
        StartCoroutine ("endBonusGame");
    }
    


    public void AONClose() {
        StartCoroutine("endBonusGame");
    }

    private IEnumerator endBonusGame() {
        
        // Clears checkPck and the flags so the next SetEnable waits for a fresh check packet;
        // after 0.5s the won count goes to bonusResultClose.
        checkPck = null;
		isInfoRecieved = false;
		isOnEnableProceed = false;
		yield return new WaitForSeconds (0.5f);
		slotManager.bonusResultClose (0, freespinCnt);
	}

	/// <summary>
	/// Sets free spin parameter.
	/// </summary>
	/// <returns>The free spin parameter.</returns>
	private IEnumerator SetFreeSpinParameter() {
		int nSelectNum = 0;
		// selectBonus is 1-based and has to be 1 to 5 here, since every array below is indexed
		// with selectBonus - 1.
		for (int i = 0; i < bonusGameBtn.Length; ++i) {
			if (i == (slotManager.selectBonus - 1)) {	//  보너스버튼 선택된 애니메이션 플레이
				if (i == 0) { bonusGameBtn [0].AnimationName = "stone_attack"; }
				else if (i == 1) { bonusGameBtn [1].AnimationName = "nature_attack"; } 
				else if (i == 2) { bonusGameBtn [2].AnimationName = "water_attack"; }
				else if (i == 3) { bonusGameBtn [3].AnimationName = "ice_attack"; }
				else if (i == 4) { bonusGameBtn [4].AnimationName = "fire_attack";  }
				arrTktxtSpinCnt [i].color = OnColor;
				arrTksprFreeSpin [i].color = OnColor;
				bonusGameBtn[i].loop = false;
				nSelectNum = i;														//  for국기 on/off
			}else {																	// 보너스버튼 선택 안된 애니메이션
				if (i == 0) { bonusGameBtn [0].AnimationName = "stone_noselect"; }
				else if (i == 1) { bonusGameBtn [1].AnimationName = "nature_noselect"; } 
				else if (i == 2) { bonusGameBtn [2].AnimationName = "water_noselect"; }
				else if (i == 3) { bonusGameBtn [3].AnimationName = "ice_noselect"; }
				else if (i == 4) { bonusGameBtn [4].AnimationName = "fire_noselect";  }
				bonusGameBtn [i].loop = true;
				arrTktxtSpinCnt [i].color = OffColor;
				arrTksprFreeSpin [i].color = OffColor;
			}
			bonusGameBtn[i].Reset();
			bonusGameBtn [i].GetComponent<BoxCollider> ().enabled = false;
		}
		yield return new WaitForSeconds (0.05f);
		ZeusSlotManager.sndPlayer.playSound ((byte)SOUNDNUM.ZEUS_BONUSSELECT_SND);

		// The server puts the won count at index 0; these three lines swap it with the picked
		// button's entry. Example: counts 10,5,8,15,20 with selectBonus 3 become 8,5,10,15,20, so
		// button 3 shows 10, equal to freespinCnt; with selectBonus 1 nothing changes.
		byte bSelectedFreeSpinCnt = arrBFreeSpinAllCount [slotManager.selectBonus - 1];				// 선택된 버튼이 가진 프리카운트
		arrBFreeSpinAllCount [slotManager.selectBonus - 1] = arrBFreeSpinAllCount [0];				// 첫번째 버튼의 프리카운트를 자기자신에게 저장.
		arrBFreeSpinAllCount [0] = bSelectedFreeSpinCnt;											// 선택된 버튼의 프리카운트가 첫번째 버튼에 저장.
		yield return new WaitForSeconds (0.05f);
		// nSelectNum is the picked index found in the loop above; that button grows to 1.3 scale.
		TweenScale.Begin (bonusGameBtn[nSelectNum].gameObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
		yield return new WaitForSeconds (0.15f);

		// The picked count shows first; the others appear 1.5s later and blink with a yoyo alpha
		// loop.
		arrTksprFreeSpin [slotManager.selectBonus - 1].gameObject.SetActive (true);
		arrTktxtSpinCnt [slotManager.selectBonus - 1].text = arrBFreeSpinAllCount [slotManager.selectBonus - 1].ToString ();
		arrTktxtSpinCnt [slotManager.selectBonus - 1].gameObject.SetActive (true);

		yield return new WaitForSeconds (1.5f);
		for(int i = 0;i < arrTksprFreeSpin.Length;i++) {
			if (i == slotManager.selectBonus - 1)
				continue;
			arrTksprFreeSpin [i].gameObject.SetActive (true);
			arrTktxtSpinCnt [i].gameObject.SetActive (true);

			arrTktxtSpinCnt [i].text = arrBFreeSpinAllCount [i].ToString ();
			HotweenAnimation.AlphaFromTo (arrTksprFreeSpin [i], 0, 1, 0, 1, Holoville.HOTween.EaseType.AnimationCurve, 0, Holoville.HOTween.LoopType.Yoyo);
			HotweenAnimation.AlphaFromTo (arrTktxtSpinCnt [i], 0, 1, 0, 1, Holoville.HOTween.EaseType.AnimationCurve, 0, Holoville.HOTween.LoopType.Yoyo);
		}

		yield return new WaitForSeconds (2.0f);
		StartCoroutine ("endBonusGame");
	}
}
