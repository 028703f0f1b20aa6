/*
 * Runs the horse-race bonus round from ticket choice to payout. initBonusGame fills the rate and
 * reward texts from the check packet and the object manager's paytable. If no choice is stored yet
 * it waits for OnClickBox, otherwise resumeBonusGame makes the choice itself. Either way a bonus
 * info request is queued, showAllBox lays out the tickets, and its callback starts PlayDerbyGame,
 * which turns on the frame counter in Update. After 250 frames EndDerbyGame places the horses by
 * horseRanking, so setResult must have been called before then. VictoryStand and closeGameInterval
 * then show the podium, report the gains to slotManager and disable this object.
 */
using UnityEngine;
using System.Collections;

public class DerbyBonusGame : MonoBehaviour {

	private DerbySlotObjManager objManager;
	private DerbySlotManager slotManager;

	private Vector3 originHorseGroupPos;
	private Vector3[] originHorsePos;
	private Vector3[] originTicketPos;

	/// <summary>
	/// Indexed by ticket position, so ticketCol and arrows must be ordered freespin, respin,
	/// bigchip to get matching animation names.
	/// </summary>
	private string[] ticketAnim = { "freespin", "respin", "bigchip" }; 

	/// <summary>
	/// Frames between horse reshuffles; the first reshuffle waits 45 frames, then RandomRunHorse
	/// picks 55 to 119 each time, since integer Random.Range excludes the upper bound.
	/// </summary>
	private int maxTimer = 45;
	private Vector3 ticketSetPos = new Vector3(0f, -66f, -2f);

	public GameObject bgBlock;

	private Vector3 choiceTxtSetPos = new Vector3(-5.58f,255.08f,0f);

	public tk2dTextMesh[] freespinRewards;
	public tk2dTextMesh[] respinRewards;
	public tk2dTextMesh[] bigchipRewards;

	private bool horseRunCheck = false;
	private int totalGameTimer;
	private int runTimer= 0;
	public tk2dTextMesh[] rateTxt;
	public GameObject[] ticketCol;
	public GameObject[] resultAnim;

	private MPSC_SL85_BONUS_CHECK checkPck;
	private Vector3 ticketOriPos;
	public GameObject tikcetGroup;

	private Vector3 choiceTxtOriPos;
	public GameObject choiceTxt;

	private int remainOpenableBoxCount;

	private string ticketName;
	/// <summary>
	/// These defaults are overwritten in OnEnable according to the screen's aspect ratio.
	/// </summary>
	private float nonSelectYdis = -850f;
	private float selectYdis = 259f;
	private float selectXdis = 521f;

	private bool sent;
	
	private float bonusGaugeYDis = 300.3f;
	public GameObject gauge;

	public GameObject horseGroup;
	public GameObject[] horse;
	public GameObject startEff;
	public GameObject[] arrows;
	/// <summary>
	/// horseXPos, horseMoveTimer and horseSpeed share the random index 0..3, so one roll picks a
	/// target, duration and gait together; horseYPos is per horse lane.
	/// </summary>
	private float[] horseXPos = {-128f, -78f, 87.2f, 134f};

	private float[] horseYPos = {-54f, -141f, -220f};
	private float[] horseMoveTimer = {2.8f, 2.4f, 2.5f, 2.3f};
	private float[] horseSpeed = {1.1f, 1.3f, 1.4f, 1.6f};
	/// <summary>
	/// Indexed by finishing rank minus one, so rank 1 ends furthest right at x 97.
	/// </summary>
	private float[] horseLastXPos = {97f, 0f, -83f};

	private int[] horseRanking;

	private MPSC_SL85_BONUS_RESULT resultPck;

	public GameObject resultObject;
	public GameObject[] standPos;
	public GameObject endEff;
	private string[] rankImg = {"derby_ranking_freespin", "derby_ranking_respin", "derby_ranking_bigchip"};
	public GameObject rewardPanel;

	public tk2dTextMesh[] rewardTxts;
	private string[] rewardImgName = {"derby_bonus_text_freespin", "derby_bonus_text_respin"};

	/// <summary>
	/// Guards the check-and-set of sent in downTicketAni.
	/// </summary>
	private object oncloselock = new object();

	/// <summary>
	/// Holds the selected ticket's move and scale tweens so the next showAllBox can destroy them
	/// before starting new ones.
	/// </summary>
	private Holoville.HOTween.Tweener[] tweeners =  new Holoville.HOTween.Tweener[2];

	public delegate void BGameCallBackVoid();

	/// <summary>
	/// Captures the layout on every enable so VictoryStand can restore it; the arrays hold three
	/// entries, so horse and ticketCol longer than three would throw here.
	/// </summary>
	void OnEnable(){

		originHorsePos = new Vector3[3];
		originTicketPos = new Vector3[3];
		objManager = FindObjectOfType<DerbySlotObjManager>();
		slotManager = FindObjectOfType<DerbySlotManager>();

		ticketOriPos = tikcetGroup.transform.localPosition;
		choiceTxtOriPos = choiceTxt.transform.localPosition;
		originHorseGroupPos = horseGroup.transform.localPosition;

		// Reset per enable, so the ticket reveal can run once per round.
		sent = false;

		for(int k = 0; k < horse.Length; k++){
			originHorsePos[k] = horse[k].transform.localPosition;
		}

		for(int j = 0; j < ticketCol.Length; j++){
			originTicketPos[j] = ticketCol[j].transform.localPosition;
			ticketCol[j].transform.localScale = Vector3.one;
		}

		// On 4:3 screens the selected ticket and the gauge sit higher (373 and 423.3 instead of
		// 259 and 300.3).
		if(N_Utils.is4x3Resolution()){
			nonSelectYdis = -850f;
			selectYdis = 373f;
			selectXdis = 521f;

			bonusGaugeYDis = 423.3f;
		} else {
			nonSelectYdis = -850f;
			selectYdis = 259f;
			selectXdis = 521f;

			bonusGaugeYDis = 300.3f;
		}
	}

	void OnDisable(){
		// Cleared on disable; OnEnable finds the manager again before the next round.
		objManager = null;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Counting is per frame, not per second, so race length depends on frame rate: 250 frames
		// at 60 fps is about 4.2 seconds.
		if(horseRunCheck){
			totalGameTimer++;
			runTimer++;

			if(runTimer >= maxTimer){
				runTimer = 0;
				RandomRunHorse();
			}

			if(totalGameTimer >= 250){
				totalGameTimer = 0;
				// Cleared before starting the coroutine so EndDerbyGame starts only once.
				horseRunCheck = false;

				StartCoroutine(EndDerbyGame());
			}
		}
	}

	/// <summary>
	/// Needs OnEnable to have run first, because it reads objManager.paytableInfo.
	/// </summary>
	public void initBonusGame(MPSC_SL85_BONUS_CHECK pck){
		checkPck = pck;
		Debug.Log("MPSC_SL85_BONUS_CHECK      selectType : " + checkPck.bonusInfo.bSelectType);

		bgBlock.SetActive(true);
		
		DerbySlotManager.sndPlayer.playSound(15);

		totalGameTimer = 0;
		runTimer = 0;

		for(int i = 0; i < rateTxt.Length; i++){
			// Reversed order: i 0 reads nRatio[2], i 1 reads nRatio[1], i 2 reads nRatio[0].
			rateTxt[i].text = checkPck.bonusInfo.nRatio[(i * -1) + 2].ToString();
		}

		// The loop is bounded by freespinRewards, so respinRewards and bigchipRewards must be at
		// least as long; rows 2, 1 and 0 feed freespin, respin and bigchip, and bigchip is scaled
		// by the bet.
		for(int i = 0; i < freespinRewards.Length; i++){
			freespinRewards[i].text = objManager.paytableInfo.dwTicketTalbe[2, i].ToString();
			respinRewards[i].text = objManager.paytableInfo.dwTicketTalbe[1, i].ToString();
			bigchipRewards[i].text = GameManager.Instance.ToStringMoney(objManager.paytableInfo.dwTicketTalbe[0, i] * checkPck.bonusInfo.n64BetMoney, GameManager.eMoneyPrintType.MONEY_TYPE_BONUS);
		}

		for(int j = 0; j < standPos.Length; j++){
			standPos[j].transform.localScale = new Vector3(1f, 1f, 1f);
		}

		for(int k = 0; k < resultAnim.Length; k ++){
			resultAnim[k].GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "off";
		}

		for(int i = 0; i < ticketCol.Length; i ++){
			ticketCol[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, ticketAnim[i] + "_idle", true);
		}

		// Zero means no ticket has been chosen yet, so the player picks; any other value replays
		// the stored choice without a click.
		if(checkPck.bonusInfo.bSelectType == 0){
			startBonusGame();
		} else {
			StartCoroutine("resumeBonusGame", checkPck.bonusInfo.bSelectType);
		}
	}

	private void startBonusGame(){
		StartCoroutine(SettingBonusGame());
	}

	/// <summary>
	/// selectType 3, 2 and 1 pick fsTicket, rsTicket and bcTicket under the ticketGroup child; for
	/// any other value uiItem stays null and reading its name throws.
	/// </summary>
	IEnumerator resumeBonusGame(byte selectType){
		HotweenAnimation.MoveTo(tikcetGroup.transform, ticketSetPos, 0f, 1f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(choiceTxt.transform, choiceTxtSetPos, 0f, 1f, Holoville.HOTween.EaseType.Linear, null);

		DerbySlotManager.sndPlayer.playSound(16);

		// Lets the one-second slide-in finish before the reveal starts.
		yield return new WaitForSeconds(1.1f);

		sendBonusGameInfoReq(selectType);
		// Must be 1 before downTicketAni, which does nothing otherwise.
		remainOpenableBoxCount = 1;

		tk2dUIItem uiItem = null;
		if(selectType == 3){
			uiItem = transform.FindChild("ticketGroup").FindChild("fsTicket").transform.GetComponent<tk2dUIItem>();
		} else if(selectType == 2){
			uiItem = transform.FindChild("ticketGroup").FindChild("rsTicket").transform.GetComponent<tk2dUIItem>();
		} else if(selectType == 1){
			uiItem = transform.FindChild("ticketGroup").FindChild("bcTicket").transform.GetComponent<tk2dUIItem>();
		}

		ticketName = uiItem.name;
		StartCoroutine(downTicketAni(uiItem));
	}

	/// <summary>
	/// Colliders are enabled only after the 1-second slide, so no ticket can be clicked mid-move;
	/// the loop bound is rateTxt.Length but it indexes ticketCol.
	/// </summary>
	IEnumerator SettingBonusGame(){
		HotweenAnimation.MoveTo(tikcetGroup.transform, ticketSetPos, 0f, 1f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(choiceTxt.transform, choiceTxtSetPos, 0f, 1f, Holoville.HOTween.EaseType.Linear, null);

		yield return new WaitForSeconds(1.3f);

		for(int i = 0; i < rateTxt.Length; i++){
			ticketCol[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// All colliders are disabled first so a second click cannot queue a second request; the
	/// name-to-type mapping is the inverse of resumeBonusGame, and an unknown name sends 0.
	/// </summary>
	void OnClickBox(tk2dUIItem item){
		DerbySlotManager.sndPlayer.playSound(17);

		for(int i = 0; i < ticketCol.Length; i++){
			ticketCol[i].GetComponent<BoxCollider>().enabled = false;
		}
		ticketName = item.name;
		Debug.Log("ticketName : " + ticketName);

		byte selectType = 0;
		if(ticketName == "fsTicket"){
			selectType = 3;
		} else if(ticketName == "rsTicket"){
			selectType = 2;
		} else if(ticketName == "bcTicket"){
			selectType = 1;
		}
		sendBonusGameInfoReq(selectType);

		remainOpenableBoxCount = 1;
		StartCoroutine(downTicketAni(item));
	}

	/// <summary>
	/// The packet is only queued on slotManager; nothing here waits for a reply.
	/// </summary>
	public void sendBonusGameInfoReq(byte bSelectType){
		Debug.Log("send MPCS_SL85_BONUS_INFO_REQ_TAG ");
		MPCS_SL85_BONUS_INFO_REQ pck = new MPCS_SL85_BONUS_INFO_REQ();

		pck.HWord = FPPacketSL85.HPD_SL85;
		pck.LWord = FPPacketSL85.MPCS_SL85_BONUS_INFO_REQ_TAG;
		pck.bSelectType = bSelectType;

		slotManager.addSendPackQueue(pck);
	}

	/// <summary>
	/// The sent flag makes the reveal start at most once per enable, even if this runs twice.
	/// </summary>
	IEnumerator downTicketAni(tk2dUIItem item){
		Debug.Log("remainOpenableBoxCount - AniInterval : " + remainOpenableBoxCount);

		lock(oncloselock)
		{
			if(!sent && remainOpenableBoxCount == 1) {
				sent = true;

				StartCoroutine(showAllBox(item, ticketCol, onRewardAllShowed));
			}
		}

		yield return 0;
	}

	/// <summary>
	/// Tickets are matched to the choice by name: others drop to nonSelectYdis with a noselect
	/// animation, and the chosen one moves to (selectXdis, selectYdis) and shrinks to 0.8.
	/// </summary>
	IEnumerator showAllBox(tk2dUIItem item, GameObject[] ticket, BGameCallBackVoid p_callBack = null){

		for(int i = 0; i < tweeners.Length; i++){
			if(tweeners[i] != null){
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}

		bgBlock.SetActive(false);

		// This short wait comes after bgBlock is turned off and before any ticket moves.
		yield return new WaitForSeconds(0.1f);

		for(int i = 0; i < ticket.Length; i++){
			if(ticket[i].name != ticketName){
				ticket[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, ticketAnim[i] + "_noselect", true);
				HotweenAnimation.MoveTo(ticket[i].transform, 
					new Vector3(ticket[i].transform.localPosition.x, nonSelectYdis, ticket[i].transform.localPosition.z),
					0f, 1f, Holoville.HOTween.EaseType.Linear, null);

				arrows[i].SetActive(false);
			} else {
				ticket[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, ticketAnim[i] + "_select", true);
				arrows[i].SetActive(true);
				tweeners[0] = HotweenAnimation.MoveTo(ticket[i].transform, 
					new Vector3(selectXdis, selectYdis, ticket[i].transform.localPosition.z),
					0f, 1f, Holoville.HOTween.EaseType.Linear, null);

				tweeners[1] = HotweenAnimation.ScaleTo(ticket[i].transform, new Vector3(0.8f, 0.8f, 1f),
					0f, 1f, Holoville.HOTween.EaseType.Linear, null);
			}
		}
		HotweenAnimation.MoveTo(choiceTxt.transform, choiceTxtOriPos, 0f, 1f, Holoville.HOTween.EaseType.Linear, null);

		// Waits past the 1-second tweens before the gauge appears and the callback runs.
		yield return new WaitForSeconds(1.6f);
		
		gauge.SetActive(true);
		gauge.transform.localPosition = new Vector3(-29.3f, bonusGaugeYDis, 4100f);

		if(p_callBack != null) p_callBack();
	}

	public void onRewardAllShowed(){
		StartCoroutine(PlayDerbyGame());
	}

	/// <summary>
	/// About 1.6 seconds of start effects pass before the horses appear, then another 2.8 seconds
	/// before Update starts counting.
	/// </summary>
	IEnumerator PlayDerbyGame(){
		objManager.GameTextAnimation(DerbySlotObjManager.GAME_TEXT_TYPE.START_ANIMATION);

		DerbySlotManager.sndPlayer.playSound(18);

		yield return new WaitForSeconds(0.5f);

		objManager.bgAnim.state.SetAnimation(0, "start", false);
		
		startEff.SetActive(true);
		startEff.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "start_eff", false);

		yield return new WaitForSeconds(0.4f);
		
		DerbySlotManager.sndPlayer.playSound(18);

		yield return new WaitForSeconds(0.7f);

		objManager.GameTextClose();
		DerbySlotManager.sndPlayer.playSound(19);
		objManager.bgAnim.state.AddAnimation(0, "loop", true, 0f);
		DerbySlotManager.sndPlayer.playBGM(DerbySlotSound.BGM.DERBYSLOT_BGM_2);
		horseGroup.SetActive(true);

		gauge.GetComponent<DerbySlotTimer>().ViewBonusGauge(13f);

		HotweenAnimation.MoveTo(horseGroup.transform, Vector3.zero, 0f, 2f, Holoville.HOTween.EaseType.Linear, null);

		for(int i = 0; i < horse.Length; i++){
			horse[i].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "move", true);
		}

		yield return new WaitForSeconds(1.5f);
		// Only horses 1 and 2 are slid to x 0 on their lanes, -141 and -220, which match
		// horseYPos[1] and [2].
		HotweenAnimation.MoveTo(horse[1].transform, new Vector3(0f, -141f, -0.2f), 0f, 1.2f, Holoville.HOTween.EaseType.Linear, null);
		HotweenAnimation.MoveTo(horse[2].transform, new Vector3(0f, -220f, -0.3f), 0f, 1.5f, Holoville.HOTween.EaseType.Linear, null);

		yield return new WaitForSeconds(1.3f);
		horseRunCheck = true;
	}

	/// <summary>
	/// Each horse gets its own roll. For example randX 2 and randM 5 send it to x 92.2 over 2.5
	/// seconds with timeScale 1.4, and the z of -0.1 per index keeps the lanes layered.
	/// </summary>
	private void RandomRunHorse(){
		maxTimer = Random.Range(55, 120);

		for(int i = 0; i < horse.Length; i++){
			int randX = Random.Range(0,4);
			int randM = Random.Range(0,20);
			HotweenAnimation.MoveTo(horse[i].transform, new Vector3(horseXPos[randX] + randM ,horseYPos[i] ,-0.1f * i), 
				0f, horseMoveTimer[randX], Holoville.HOTween.EaseType.Linear, null);

			horse[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = horseSpeed[randX];
			Debug.Log("RandomRunHorseRandomRunHorseRandomRunHorse : " + randX);
		}
	}

	/// <summary>
	/// Stores 1-based ranks in reverse order: bRanking {3,1,2} becomes horseRanking {2,1,3}. The
	/// index 2 - i needs exactly three entries, and more than three overflow horseRanking.
	/// </summary>
	public void setResult(MPSC_SL85_BONUS_RESULT pck){
		horseRanking = new int[3];
		resultPck = pck;
		
		for(int i = 0; i < pck.bonusInfo.bRanking.Length; i ++){
			Debug.Log("MPSC_SL85_BONUS_CHECK      pck.bonusInfo.bRanking : " + pck.bonusInfo.bRanking[i]);
			int index = (i * -1) + 2;
			horseRanking[i] = pck.bonusInfo.bRanking[index];
		}
	}

	/// <summary>
	/// Each horse runs to horseLastXPos[rank-1] plus 0..19, so the winner stops between 97 and 116
	/// and third place between -83 and -64; the horses then speed up and the group leaves to x 1360
	/// in 0.3 seconds.
	/// </summary>
	IEnumerator EndDerbyGame(){
		
		yield return new WaitForSeconds(0.8f);

		objManager.bgAnim.state.TimeScale = 0.5f;

		for(int i = 0; i < horse.Length; i++){
			int addLastXPos = Random.Range(0,20);
			int rankArrNum = horseRanking[i] - 1;
			HotweenAnimation.MoveTo(horse[i].transform, 
				new Vector3(horseLastXPos[rankArrNum] + addLastXPos, horseYPos[i], -0.1f * i), 
				0f, 2.2f, Holoville.HOTween.EaseType.Linear, null);
			horse[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 0.5f;
		}

		yield return new WaitForSeconds(1.9f);

		objManager.bgAnim.state.SetAnimation(0, "end",false);

		yield return new WaitForSeconds(1f);

		for(int i = 0; i < horse.Length; i ++){
			horse[i].GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 2.8f;
		}
		
		objManager.bgAnim.state.TimeScale = 1.6f;

		
		HotweenAnimation.MoveTo(horseGroup.transform, Vector3.right * 1360f, 0f, 0.3f, Holoville.HOTween.EaseType.Linear, null);

		yield return new WaitForSeconds(1f);

		DerbySlotManager.sndPlayer.playSound(23);
		objManager.GameTextAnimation(DerbySlotObjManager.GAME_TEXT_TYPE.FINISH_ANIMATION);	

		DerbySlotManager.sndPlayer.stopBGM();

		yield return new WaitForSeconds(1.5f);
		objManager.GameTextClose();
		gauge.SetActive(false);

		VictoryStand();
	}

	/// <summary>
	/// standPos and resultAnim are indexed by rank minus one, so each stand shows the image of the
	/// horse that finished at that rank. fsTicket, rsTicket and bcTicket follow horses 0, 1 and 2,
	/// which gets that horse's stand enlarged and its "on" animation.
	/// </summary>
	private void VictoryStand(){
		bgBlock.SetActive(true);
		resultObject.SetActive(true);		

		for(int i = 0; i < horseRanking.Length; i ++){
			standPos[horseRanking[i] - 1].GetComponent<tk2dSprite>().SetSprite(standPos[horseRanking[i] - 1].GetComponent<tk2dSprite>().GetSpriteIdByName(rankImg[i]));
		}
		if(ticketName == "fsTicket"){
			standPos[horseRanking[0] - 1].transform.localScale = new Vector3(1.25f, 1.25f ,1f);
			resultAnim[horseRanking[0] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "on", true);
			resultAnim[horseRanking[1] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			resultAnim[horseRanking[2] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			rewardPanel.GetComponent<tk2dSprite>().SetSprite(rewardPanel.GetComponent<tk2dSprite>().GetSpriteIdByName(rewardImgName[0]));
			rewardPanel.SetActive(true);

			// Freespin and respin rewards show the raw count; bigchip hides the panel and shows
			// bReward times the bet in rewardTxts[1].
			rewardTxts[0].text = resultPck.bonusInfo.bReward.ToString();
			if(horseRanking[0] == 1){
				QuestManager.Instance.CheckCompleteQuest(505, 1);
			}
		}
		else if(ticketName == "rsTicket"){
			standPos[horseRanking[1] - 1].transform.localScale = new Vector3(1.25f, 1.25f ,1f);
			resultAnim[horseRanking[1] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "on", true);
			resultAnim[horseRanking[0] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			resultAnim[horseRanking[2] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			rewardPanel.GetComponent<tk2dSprite>().SetSprite(rewardPanel.GetComponent<tk2dSprite>().GetSpriteIdByName(rewardImgName[1]));
			rewardPanel.SetActive(true);
			
			rewardTxts[0].text = resultPck.bonusInfo.bReward.ToString();
			if(horseRanking[1] == 1){
				QuestManager.Instance.CheckCompleteQuest(505, 1);
			}
		}

		else if(ticketName == "bcTicket"){
			standPos[horseRanking[2] - 1].transform.localScale = new Vector3(1.25f, 1.25f ,1f);
			resultAnim[horseRanking[2] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "on", true);
			resultAnim[horseRanking[1] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			resultAnim[horseRanking[0] - 1].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "off", true);
			rewardPanel.SetActive(false);
			
			rewardTxts[1].text = GameManager.Instance.ToStringMoney(resultPck.bonusInfo.bReward * resultPck.bonusInfo.n64BetMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			if(horseRanking[2] == 1){
				QuestManager.Instance.CheckCompleteQuest(505, 1);
			}
		}

		objManager.bgAnim.state.TimeScale = 1f;
		slotManager.RankPanelImg(horseRanking);
		slotManager.startRank = horseRanking;
		DerbySlotManager.sndPlayer.playSound(20);
		endEff.SetActive(true);
		endEff.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0,"01", true);

		horseGroup.SetActive(false);
		
		// Restores the positions captured in OnEnable so the next round starts from the same
		// layout.
		tikcetGroup.transform.localPosition = ticketOriPos;
		choiceTxt.transform.localPosition = choiceTxtOriPos;
		horseGroup.transform.localPosition = originHorseGroupPos;
		for(int i = 0; i < horse.Length; i++){
			horse[i].transform.localPosition = originHorsePos[i];
		}
		for(int i = 0; i < ticketCol.Length; i++){
			ticketCol[i].transform.localPosition = originTicketPos[i];
		}

		StartCoroutine(closeGameInterval());
	}

	/// <summary>
	/// Only the gain matching ticketName is nonzero. For example, bcTicket with bReward 5 and a bet
	/// of 1000 reports gainMoney 5000 and no spins.
	/// </summary>
	IEnumerator closeGameInterval(){
		yield return new WaitForSeconds(4.4f);
		endEff.SetActive(false);
		
		int gainFreespin = 0;
		int gainRespin = 0;
		long gainMoney = 0;

		if(ticketName == "fsTicket"){
			gainFreespin += resultPck.bonusInfo.bReward;
		}
		else if(ticketName == "rsTicket"){
			gainRespin += resultPck.bonusInfo.bReward;
		}

		else if(ticketName == "bcTicket"){
			gainMoney += resultPck.bonusInfo.bReward * resultPck.bonusInfo.n64BetMoney;
		}

		objManager.setFreeSpinGage(0);
		objManager.initHorseCount();

		DerbySlotManager.sndPlayer.playSound(14);

		slotManager.bonusResultClose(gainMoney, gainFreespin, gainRespin);
		resultObject.SetActive(false);
		// Disabling self triggers OnDisable, which clears objManager until the next enable.
		this.gameObject.SetActive(false);
		bgBlock.SetActive(false);
	}

}
