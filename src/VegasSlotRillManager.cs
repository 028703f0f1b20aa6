/*
 * Drives a five-reel, three-row slot board. startRoll spins the reels with a staggered start, and
 * setResult takes a server result and, after a short wait, gives each reel its symbols and win
 * marks. checkRollEnd then waits for every reel to stop before it moves to win display or ends the
 * spin. Win display goes from showPayLineInterval to spinEndInterval, which draws paylines, counts
 * up winnings, plays bonus or scatter effects and finally calls VegasSlotManager.onSpinEnd. The
 * spin mode on the shared VegasSlotManager decides which reels take part, and the scatter and
 * bonus counts gathered in setResultInterval steer the later display steps.
 */
using UnityEngine;
using System.Collections;

public class VegasSlotRillManager : MonoBehaviour {

	//========================
	public Transform[] symbolPre;
	public Transform[] symbolMarkPre;
	public Transform paylineTran;
	public Transform paylinePre;

	public VegasSlotRillLine[] rillLines;
	/// <summary>
	/// Static counters, shared by every instance and reset to zero each time a result arrives.
	/// </summary>
	public static int vsScatterCnt = 0;
	public static int vsBonusCnt = 0;
	public VegasSlotManager vsManager;
	private VegasSlotObjManager objManager;
	private long gainMoney;

	private byte[] payLineResult;

	private MPSC_SL63_RESULT_INFO resultInfoPck;

	/// <summary>
	/// Win mask for one result, indexed [reel, row]; a 1 marks a cell that lies on a winning
	/// payline. setResultInterval builds it.
	/// </summary>
	private byte[,] bSelectedMarks;
	/// <summary>
	/// Static, and reset to zero each time a result arrives.
	/// </summary>
	public static byte moneyWheelRillStopCnt;
	/// <summary>
	/// scatterCnt and bonusCnt count the raw result values 13 and 11 in setResultInterval. They
	/// choose which effects spinEndInterval and showScatterInterval play.
	/// </summary>
	public int scatterCnt;
	public int bonusCnt;

	//========================
	public byte[,] g_bPayLine = new byte[,] {
		{1,1,1,1,1},
		{2,2,2,2,2},
		{0,0,0,0,0},
		{2,1,0,1,2},
		{0,1,2,1,0},
		{1,2,2,2,1},
		{1,0,0,0,1},
		{2,2,1,0,0},
		{0,0,1,2,2},
		{1,0,1,2,1},
		{1,2,1,0,1},
		{2,1,1,1,2},
		{0,1,1,1,0},
		{2,1,2,1,2},
		{0,1,0,1,0},
		{1,1,2,1,1},
		{1,1,0,1,1},
		{2,2,0,2,2},
		{0,0,2,0,0},
		{2,0,0,0,2},
		{0,2,2,2,0},
		{1,0,2,0,1},
		{1,2,0,2,1},
		{2,0,2,0,2},
		{0,2,0,2,0}};

	//========================
	// Use this for initialization
	void Start () {
		// vsManager and objManager are looked up only here. isCanSpin and the result and end steps
		// dereference them, so none of those may run before Start.
		initRillLine();
		vsManager = FindObjectOfType(typeof(VegasSlotManager)) as VegasSlotManager;
		objManager = FindObjectOfType(typeof(VegasSlotObjManager)) as VegasSlotObjManager;
	}
	
	// Update is called once per frame
	void Update () {

	}

	//========================
	public void startRoll(){

		VegasSlotManager.sndPlayer.playOneDumpSound(4);
		// Stops the per-line win cycle of the previous spin. It was started by name, and that is
		// what lets this call stop it.
		StopCoroutine("showPayLinePerInterval");
		hideAllPayline();

		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].hideMark();
		}

		// Only reels that isCanSpin allows get a place in the stagger: start delays go 0, 0.04,
		// 0.08 s and spin times 1, 1.1, 1.2 s. In Respin mode only reels 0 and 4 spin, with delays
		// 0 and 0.04 s and times 1 and 1.1 s.
		float tTime = 0f;
		float tStopTime = 1f;
		for(int i=0; i<rillLines.Length; i++){
				if(isCanSpin(i)){
					rillLines[i].spinDelayTime = tTime;
					tTime = tTime + 0.04f;
					rillLines[i].spinTime = tStopTime;
					tStopTime = tStopTime + 0.1f;
					rillLines[i].spinLine();
				}
		}

	}

	//========================
	IEnumerator setResultInterval(MPSC_SL63_RESULT_INFO pck){

		// Every counter below is reset after this wait, so the previous spin's values stay
		// readable until then.
		yield return new WaitForSeconds(0.21f);

		VegasSlotRillLine.scatterSndIndex = 7;
		VegasSlotRillLine.wildSndCnt = 0;
		VegasSlotRillLine.bonusSndCnt = 0;

		vsScatterCnt = 0;
		vsBonusCnt =0;
		scatterCnt = 0;
		bonusCnt = 0;

		resultInfoPck = pck;

		bSelectedMarks = new byte[5,3];
		gainMoney = pck.n64GainMoney;

		moneyWheelRillStopCnt = 0;

		for(int i=0; i<5; i++){
			for(int j=0; j<3;j++){
				Debug.Log(" symbol  " + i + " " + j + " " + pck.bSelectedMarks[i,j]);
			}
		}

		for(int i=0; i<25; i++) {
			Debug.Log(" bPayLine_Result  " + pck.bPayLine_Result[i]);
		}

		for(int i=0; i<25; i++) {

			if(pck.bPayLine_Result[i]>0){
				for(int j=0; j<pck.bPayLine_Result[i];j++){
					bSelectedMarks[j,g_bPayLine[i,j]] = 1;
				}
			}
		}

		float[] thrillTime = new float[5];
		float thrillOneTime = 0f;
		// scatterCnt holds only scatters from earlier reels, because the current reel is counted
		// after this check. With scatters on reels 0 and 1, reels 2, 3 and 4 get thrill times 1.7,
		// 3.4 and 5.1 s. The bonus branch gives the last reel 1.7 s only when the scatter branch
		// does not apply.
		for(int i=0; i<rillLines.Length; i++){
			
			byte[] resultData = new byte[3];
			byte[] markData = new byte[3];

			//thrill display setting
			if(scatterCnt > 1 && isCanSpin(i)){
				thrillOneTime += 1.7f;
				thrillTime[i] = thrillOneTime;
			}
			else if(bonusCnt > 0 && i == 4){
				thrillTime[4] = 1.7f;
			}

			for(int j=0; j<resultData.Length; j++){
				resultData[j] = pck.bSelectedMarks[i,j];
				// Stored values are one above the symbol ids, so 13 is tallied as scatter and 11
				// as bonus. Reels that do not spin are tallied too.
				if(resultData[j]-1 == 12){
					scatterCnt++;
				}
				if(resultData[j]-1 == 10)
					bonusCnt++;

				markData[j] = bSelectedMarks[i,j];
				Debug.Log("markData " + markData[j]);
			}

				// Reels held still by the current respin mode get no new result.
				if(isCanSpin(i)){
					rillLines[i].setResult(resultData, markData, thrillTime[i]);
				}
		}
		payLineResult = pck.bPayLine_Result;
		// Started by name so that skip can stop it.
		StartCoroutine("checkRollEnd");

		if(vsManager._espin == VegasSlotManager.eSpin.FreeSpin)
			vsManager.stopBt.SetActive(true);
		else
			objManager.setSpinBt(VegasSlotObjManager.VS_SPIN_BT_STATE.IS_STOP);
	}

	/// <summary>
	/// RespinCenter holds the middle reel (index 2) and Respin holds reels 1 to 3. Any other mode
	/// spins every reel.
	/// </summary>
	bool isCanSpin(int p_index){
		bool isSpin = true;
		if(vsManager._espin == VegasSlotManager.eSpin.RespinCenter){
			if(p_index == 2){
				return false;
			}
		}

		if(vsManager._espin == VegasSlotManager.eSpin.Respin){
			if(p_index == 1 || p_index == 2 || p_index == 3){
				return false;
			}
		}

		return isSpin;
	}

	public void showCenterRespin(){
		VegasSlotManager.sndPlayer.playSound(18);
		clearAllResultObjs();
		objManager.showRespinBoxEff("01");
		StartCoroutine(setRillLineWild(2));
	}

	/// <summary>
	/// Spins one reel, gives it three cells of value 12 after 0.21 s, all marked as winning, and
	/// stops it 0.21 s later.
	/// </summary>
	IEnumerator setRillLineWild(int p_index){
		rillLines[p_index].spinDelayTime = 0f;
		rillLines[p_index].spinTime = 1f;
		rillLines[p_index].spinLine();
		
		yield return new WaitForSeconds(0.21f);
		
		byte[] resultData = new byte[3];
		byte[] markData = new byte[3];
		for(int j=0; j<resultData.Length; j++){
			resultData[j] = 12;
			markData[j] = 1;
		}
		
		rillLines[p_index].setResult(resultData, markData, 0f);
		
		yield return new WaitForSeconds(0.21f);
		
		rillLines[p_index].stopRill();
	}

	public void showGroupRespin(){
		clearAllResultObjs();
		VegasSlotManager.sndPlayer.playSound(18);
		objManager.respinGroupAni.gameObject.SetActive(true);
		objManager.respinGroupAni.Reset();
		objManager.showRespinBoxEff("02");
		StartCoroutine("respinGroupSetInterval");
	}

	IEnumerator respinGroupSetInterval(){
		yield return new WaitForSeconds(1f);
		// After the 1 s wait, reels 1 to 3 are each turned by setRillLineWild in parallel.
		for(int i=1; i<4; i++){
			StartCoroutine(setRillLineWild(i));
		}
	}

	public void showAllScatterMarkToLine(int p_line){
		Debug.Log("showAllScatterMarkToLine " + p_line);
		for(int i=0; i<p_line; i++){
			rillLines[i].showAllScatterMark2();
		}
	}

	//========================
	public void setResult(MPSC_SL63_RESULT_INFO pck){
		StartCoroutine(setResultInterval(pck));
	}

	//========================
	void initRillLine(){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].initLine(symbolPre, 15);
			rillLines[i].rillMarkEffPre = symbolMarkPre;
		}
	}

	/// <summary>
	/// Polls once per frame until every reel reports isRollEnd, then waits 0.5 s and hides the
	/// respin effects. A paying result moves on to showPayLineInterval. Otherwise the spin ends
	/// here, first switching to FreeSpin when free spins remain, no respin is pending and fewer
	/// than three scatters landed.
	/// </summary>
	IEnumerator checkRollEnd(){

		while(true){
			bool isAllLineStop = true;

			foreach(VegasSlotRillLine slr in rillLines){
				if(!slr.isRollEnd){
					isAllLineStop = false;
					break;
				}
			}

			if(isAllLineStop){
				break;
			}
			yield return 0;
		}

		yield return new WaitForSeconds(0.5f);

		objManager.respinGroupAni.gameObject.SetActive(false);
		objManager.respinBoxEff.gameObject.SetActive(false);

		if(gainMoney > 0){
			StartCoroutine("showPayLineInterval");
			yield return new WaitForSeconds(2f);
		}
		else{
			if(scatterCnt < 3 && vsManager.bFreeSpin_Count>0 && vsManager.bReSpin_Count<=0)
			{
				vsManager._espin = VegasSlotManager.eSpin.FreeSpin;
			}
			vsManager.onSpinEnd();
		}
	}

	void showMarkInPayLine(int p_payLine){
		showPayLineNum(p_payLine);
	}

	/// <summary>
	/// Shows every win mark, adds scatter marks when three or more scatters landed, and shows boxes
	/// on all reels. After one frame it hands over to spinEndInterval without skip.
	/// </summary>
	IEnumerator showPayLineInterval(){

		hideAllMark();
		showAllMark();

		if(scatterCnt >= 3){
			showAllScatter(false);
		}

		showAllBox();

		yield return 0;
		StartCoroutine("spinEndInterval", false);
	}

	void showAllBox(){

		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].showBox();
		}
	}

	void hideAllBox(){
		Debug.Log("hideAllBox");
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].deleteBox();
		}
	}

	void showAllMark(){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].showMark();
		}
	}

	void showAllStickyWild(){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].showAllStickyMark();
		}
	}

	void showAllBonus(bool p_isScale){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].showAllBonusMark(p_isScale);
		}
	}

	void showAllScatter(bool p_isScale){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].showAllScatterMark(p_isScale);
		}
	}

	/// <summary>
	/// Draws one payline object for each winning line at once. payLineResult must already hold a
	/// result from setResultInterval.
	/// </summary>
	void showAllPayLine(){
		hideAllPayline();
		for(int i=0; i<25; i++){
			if(payLineResult[i]>0){
				GameObject go = makePayline(i);
				go.SendMessage("showArrAni");
			}
		}
	}

	/// <summary>
	/// Stops the waiting and display coroutines by name and jumps straight to spinEndInterval, so
	/// the win count-up and the end-of-spin callback still run.
	/// </summary>
	public void skip(){
		StopCoroutine("checkRollEnd");
		StopCoroutine("showPayLineInterval");
		StopCoroutine("spinEndInterval");
		StartCoroutine("spinEndInterval", true);
	}

	public void rillStop(){
		StartCoroutine(rillStopInterval());
	}

	/// <summary>
	/// Stops the reels left to right, 0.1 s apart.
	/// </summary>
	IEnumerator rillStopInterval(){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].stopRill();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void hideAllMark(){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].hideMark();
		}
	}

	public void hideMark(int p_symbolId){
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].hideSymbolMark(p_symbolId);
		}
	}

	IEnumerator spinEndInterval(bool p_isAniSkip){
		objManager.setSpinBt(VegasSlotObjManager.VS_SPIN_BT_STATE.SLOT_IDLE);

		vsManager.stopBt.SetActive(false);

		VegasSlotManager.sndPlayer.playSound(12);
		VegasSlotManager.sndPlayer.playSound(2);

		showAllPayLine();

		yield return new WaitForSeconds(1.5f);

		// When no big win is pending, the coin effect and the win label count up the gain,
		// followed by a 2 s wait. gainMoney is cleared on both paths.
		if(!N_AchieveManager.Instance.isHasBigWin()){
			vsManager.showCointEffect(gainMoney);
			vsManager.winchipUpdater.setLabelLongTextTween(gainMoney, 0f, 0.7f);
			gainMoney = 0;
			yield return new WaitForSeconds(2f);
		}

		gainMoney = 0;

		// The per-line cycle runs only when there is no feature. Two or more bonuses take
		// precedence over three or more scatters.
		if(scatterCnt < 3 && bonusCnt < 2){
			showPayLinePer();
		}

		if(bonusCnt >= 2){
			hideAllMark();
			hideAllPayline();
			showAllBonus(true);
			yield return new WaitForSeconds(1.25f);
		}
		else if(scatterCnt >= 3){
			hideAllMark();
			hideAllPayline();
			showAllScatter(true);
			yield return new WaitForSeconds(1.25f);
		}

		// Free-spin mode is entered when free spins remain and no respin is pending, before the
		// manager is told the spin ended.
		if(vsManager.remainFreeSpinCnt>0 && vsManager.bReSpin_Count<=0)
		{
			vsManager._espin = VegasSlotManager.eSpin.FreeSpin;
		}

		vsManager.onSpinEnd();
	}

	public void showScatter(){
		StartCoroutine(showScatterInterval());
	}

	IEnumerator showScatterInterval(){
		// Plays the scatter effect only when no free spins remain and the game is not already in
		// free-spin mode.
		if(vsManager.remainFreeSpinCnt == 0 && scatterCnt >=3 && vsManager._espin != VegasSlotManager.eSpin.FreeSpin){
			hideAllMark();
			hideAllPayline();
			showAllScatter(true);
			yield return new WaitForSeconds(1.25f);
		}

		if(vsManager.remainFreeSpinCnt > 0 && vsManager.bReSpin_Count<=0){
			vsManager._espin = VegasSlotManager.eSpin.FreeSpin;
		}

		vsManager.onSpinEnd();
	}

	/// <summary>
	/// Instantiates the payline prefab under paylineTran with zero offset and unit scale and tags
	/// it with the line index. Callers then send it showArrAni.
	/// </summary>
	GameObject makePayline(int p_lineId){
		GameObject go = (Instantiate(paylinePre) as Transform).gameObject;
		go.transform.parent = paylineTran;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.GetComponent<VegasSlotPayLine>().payLineId = p_lineId;

		return go;
	}

	public void showPayLinePer(){
		StopCoroutine("showPayLinePerInterval");
		StartCoroutine("showPayLinePerInterval");
	}

	IEnumerator showPayLinePerInterval(){

		// Loops forever, showing each winning line alone for 1.5 s. The yield after each pass
		// keeps the loop from locking the frame when no line wins. It ends only through
		// StopCoroutine by name.
		while(true){
			for(int i=0; i<25; i++){
				if(payLineResult[i]>0){
					showPayLineNum(i);
					yield return new WaitForSeconds(1.5f);
				}
			}

			yield return 0;
		}
	}

	public void hideAllPayline(){
		// Every payline on screen is a child of paylineTran, so removing its children clears them
		// all.
		N_Utils.removeAllChild(paylineTran);
	}

	public void showPayLineNum(int p_index){
		hideAllPayline();
		GameObject go = makePayline(p_index);
		go.SendMessage("showArrAni");
	}

	public void clearAllResultObjs(){
		StopCoroutine("showPayLinePerInterval");
		hideAllPayline();
		for(int i=0; i<rillLines.Length; i++){
			rillLines[i].hideMark();
		}
	}
}
