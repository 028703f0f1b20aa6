/*
 * Runs a 16-tile board bonus round. It lays out tiles from a table packet, places the character
 * and the stop-effect stamp at the current bet's saved position, and plays each dice roll from
 * button press to result. A roll goes from OnClickRoll, which spawns the dice, sends the
 * board-game request and locks the button, to ResultBoardInfo, which stores the result packet's
 * fields. From there the UpdateBoardInfo coroutine plays dice, particle and move animations on
 * fixed timers, then either sends the result request and closes, or re-arms the button for another
 * roll. Position is shared with JWManager through CurrentCharPos indexed by
 * objManager.getLastBetIndex(), and the code treats indexes 0, 8 and 13 apart from the rest. Awake
 * must run first, since it resolves the managers, the roll button, the popups and the stamp.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class JWBonusMode : MonoBehaviour
{

	JWObjManager objManager;
	JWManager jwManager;
	/// <summary>
	/// Roll button, cached in Awake and looked up again by getDiceRollBtn.
	/// </summary>
	Transform btnTr;

	/// <summary>
	/// Dice for the current roll: OnClickRoll creates it from dicePre and initRollButton destroys
	/// it, so initRollButton expects it to be set.
	/// </summary>
	public Transform diceObj;
	/// <summary>
	/// Stamp that mirrors the reward of the character's tile; a scale of zero hides it.
	/// </summary>
	public Transform tempEffObj;

	public GameObject particleObj;
	public GameObject bombObj;
	JWParticle jwParticle;
	public GameObject diceParticleObj;
	public GameObject diceBombObj;


	/// <summary>
	/// Tile type per board index, set in initBoardInfo to the packet's own array.
	/// initStampChangeBet reads it, so the board info must arrive before initPosInfo runs.
	/// </summary>
	public byte[] CurrentBoardTypes ;
	Transform charSpine;
	public byte charIdx = 0; //current character position
	public Transform dicePre;
	public Transform diceRollParent;

	/// <summary>
	/// resultType, curAround, CurrentResultTile and CurrentDice are filled by ResultBoardInfo from
	/// the latest roll and read by UpdateBoardInfo and the dice helpers.
	/// </summary>
	public byte resultType;
	public byte curAround;
	public int CurrentResultTile;
	public int CurrentDice;
	/// <summary>
	/// One less than the landing tile, so landing on tile 5 stores 4.
	/// </summary>
	public int endMoveIdx;

	public GameObject bigtitleTxt;
	public GameObject bigtitleTxtBg;
	public GameObject onetitleTxt;
	public GameObject onetitleTxtBg;

	void Start(){
	}

	void Awake(){

		// If any of these objects is absent, the lookup yields null and later calls through it
		// throw.
		objManager = FindObjectOfType<JWObjManager> ();
		jwManager = FindObjectOfType<JWManager> ();
		jwParticle = FindObjectOfType<JWParticle> ();

		btnTr = transform.FindChild ("parent/roll/rollBtn").transform;
		tempEffObj = transform.FindChild ("parent/board/cha/stopEff").gameObject.transform;


		bigtitleTxt = transform.FindChild ("parent/bigPopup/txt").gameObject;
		bigtitleTxtBg = transform.FindChild ("parent/bigPopup/txt_bg").gameObject;
		
		onetitleTxt = transform.FindChild ("parent/onemorePopup/txt").gameObject;
		onetitleTxtBg = transform.FindChild ("parent/onemorePopup/txt_bg").gameObject;
	}

	void Update () {
	}

	/// <summary>
	/// Finds the button again on every call instead of trusting the cached field.
	/// </summary>
	public Transform getDiceRollBtn(){
		btnTr = transform.FindChild ("parent/roll/rollBtn").transform;
		return btnTr;
	}


	/// <summary>
	/// Dresses each board child named by its index: type 1 shows "x" plus the value (value 3 gives
	/// "x3"), types 2 and 3 show the bare value, types 4 and 5 clear the label, and type 0 is left
	/// untouched. For types 1 to 3 it also fades the tile at charIdx, not tile i, to alpha 0. It
	/// then writes the same sprite and label onto the stamp, so each such tile overwrites the stamp
	/// again. bTileValue is read at the same indexes as bBoardTile.
	/// </summary>
	public void initBoardInfo(object packet){

		// The packet must be an MPSC_SL76_TABLE_INFO; any other type makes the cast null, and the
		// next line throws.
		MPSC_SL76_TABLE_INFO new_global = packet as MPSC_SL76_TABLE_INFO;
		MS_SL76_BOARD_TILE boardInfo = new_global.rBoardTable;

		CurrentBoardTypes = boardInfo.bBoardTile;

		for (int i = 0; i < boardInfo.bBoardTile.Length; i++) {
			switch (boardInfo.bBoardTile [i]) {
			case 0:
				break;
			case 1:
				transform.FindChild ("parent/board").FindChild (i + "/cnt").GetComponent<tk2dTextMesh> ().text = string.Format("x{0}",boardInfo.bTileValue[i]);
				transform.FindChild ("parent/board").FindChild (i + "").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_total");
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").GetComponent<tk2dSprite>(), 0.0f, 0.0f, 0.01f , 0);
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").FindChild("cnt").GetComponent<tk2dTextMesh>(), 0.0f, 0.0f, 0.01f , 0);
				initStampInfo(boardInfo.bBoardTile[i],string.Format("x{0}",boardInfo.bTileValue[i]));
				break;
			case 2:
				transform.FindChild ("parent/board").FindChild (i + "/cnt").GetComponent<tk2dTextMesh> ().text = string.Format("{0}",boardInfo.bTileValue[i]);
				transform.FindChild ("parent/board").FindChild (i + "").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_free");
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").GetComponent<tk2dSprite>(), 0.0f, 0.0f, 0.01f , 0);
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").FindChild("cnt").GetComponent<tk2dTextMesh>(), 0.0f, 0.0f, 0.01f , 0);
				initStampInfo(boardInfo.bBoardTile[i],string.Format("{0}",boardInfo.bTileValue[i]));
				break;
			case 3:
				transform.FindChild ("parent/board").FindChild (i + "/cnt").GetComponent<tk2dTextMesh> ().text = string.Format("{0}",boardInfo.bTileValue[i]);
				transform.FindChild ("parent/board").FindChild (i + "").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_re");
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").GetComponent<tk2dSprite>(), 0.0f, 0.0f, 0.01f , 0);
				HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").FindChild("cnt").GetComponent<tk2dTextMesh>(), 0.0f, 0.0f, 0.01f , 0);
				initStampInfo(boardInfo.bBoardTile[i],string.Format("{0}",boardInfo.bTileValue[i]));
				break;
			case 4:
				transform.FindChild ("parent/board").FindChild (i + "/cnt").GetComponent<tk2dTextMesh> ().text = "";
				break;
			case 5:
				transform.FindChild ("parent/board").FindChild (i + "/cnt").GetComponent<tk2dTextMesh> ().text = "";
				break;
			}
		}
	}

	/// <summary>
	/// Resets the button to a looping idle after a roll, removes the dice and rebuilds the stamp
	/// and back spines for the stored position.
	/// </summary>
	public void initRollButton(){
		btnTr.GetComponent<BoxCollider> ().enabled = true;
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().AnimationName = "idle";
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().loop = true;
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().Reset ();
		Destroy (diceObj.gameObject);

		Debug.Log("initRollButton : " + jwManager.CurrentCharPos[objManager.getLastBetIndex()]);

		// Tiles 9 to 12 get the same Y flip of the stamp that initPosDetail gives that range.
		if(jwManager.CurrentCharPos[objManager.getLastBetIndex()] > 8 && jwManager.CurrentCharPos[objManager.getLastBetIndex()] < 13){
			tempEffObj.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		}
		else{
			tempEffObj.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		// At positions 0, 8 and 13 the stamp shrinks to zero over 0.4; elsewhere it is set to full
		// size.
		if(jwManager.CurrentCharPos[objManager.getLastBetIndex()] == 0 || jwManager.CurrentCharPos[objManager.getLastBetIndex()] == 8 || jwManager.CurrentCharPos[objManager.getLastBetIndex()] == 13){
			HotweenAnimation.ScaleTo (tempEffObj,Vector3.zero,0.0f, 0.4f, 0, null);
		}
		else{
			tempEffObj.localScale = Vector3.one;
		}

		initStopEffPos ();
		// Then the stamp is hidden at once for every position, after initStopEffPos has placed it
		// for the current side.
		tempEffObj.localScale = Vector3.zero;

		initBackSpineAni ();
	}



	/// <summary>
	/// Lights the six back spines that follow the character and wraps past 15 to 0, so position 13
	/// lights 14, 15, 0, 1, 2 and 3.
	/// </summary>
	public void initBackSpineAni(){
		hideBackSpineAni ();

		byte curPosIdx = jwManager.CurrentCharPos [objManager.getLastBetIndex ()];
		int realIdx = curPosIdx + 1;
		for (int i = 0; i < 6; i ++) {
			if(realIdx > 15) realIdx = 0;
			GameObject curObj =transform.FindChild ("parent/backSpines/"+realIdx).gameObject;
			curObj.SetActive(true);
			SkeletonAnimation curSkeleton = curObj.GetComponent<SkeletonAnimation>();
			curSkeleton.Reset();
			realIdx ++ ;
		}
	}

	/// <summary>
	/// Expects children named 0 to 15 under parent/backSpines.
	/// </summary>
	private void hideBackSpineAni(){
		for (int i = 0; i < 16; i ++) {
			transform.FindChild ("parent/backSpines/"+i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Picks the stamp offset for each side of the board: 1 to 4, 5 to 8, 9 to 12, and 13 to 15
	/// together with 0. A value outside 0 to 15 leaves the position as it was.
	/// </summary>
	public void initStopEffPos(){
		int curIdx = jwManager.CurrentCharPos [objManager.getLastBetIndex ()];

		if (curIdx > 0 && curIdx < 5) {
			tempEffObj.localPosition = new Vector3 (12, 118, 0);
		} else if (curIdx > 4 && curIdx < 9) {
			tempEffObj.localPosition = new Vector3 (9, 73, 0);
		} else if (curIdx > 8 && curIdx < 13) {
			tempEffObj.localPosition = new Vector3 (20, 115, 0);
		} else if (curIdx > 12 && curIdx <= 15) {
			tempEffObj.localPosition = new Vector3 (0, 75, 0);
		} else if (curIdx == 0) {
			tempEffObj.localPosition = new Vector3 (0, 75, 0);
		}
	}

	/// <summary>
	/// Bet index last laid out by initPosInfo; the starting value of -1 makes the first call go
	/// through.
	/// </summary>
	int preBetIndex = -1;
	/// <summary>
	/// Does nothing while the bet index is unchanged. When it changes, it loads that bet's position
	/// into charIdx, moves the character there, refreshes the tile fades, copies that tile's reward
	/// onto the stamp and then hides the stamp.
	/// </summary>
	public void initPosInfo(){

		if (preBetIndex == objManager.getLastBetIndex ()) {
			return;
		}

		Debug.LogWarning ("initPosInfo -> preBetIndex : " + objManager.getLastBetIndex () );
		preBetIndex = objManager.getLastBetIndex ();

		charIdx = jwManager.CurrentCharPos [objManager.getLastBetIndex()];
		if (charSpine == null) {
			charSpine = transform.FindChild ("parent/board/cha").transform;
		}
		initPosDetail (charIdx);

		updateBackAlpha ();

		initStampChangeBet (charIdx);

		tempEffObj.localScale = Vector3.zero;
	
	}

	/// <summary>
	/// Fades every tile except 0, 8 and 13 back to alpha 1. After a wait equal to the 0.1 passed to
	/// those fades, it fades out the tile under the character, unless that tile is 0, 8 or 13.
	/// </summary>
	IEnumerator refreshBackAlpha(){
		for (int i = 0; i < 16; i ++) {
			if (i != 0 && i != 8 && i!= 13) {
				GameObject curObj = transform.FindChild ("parent/board").FindChild (i + "").gameObject;
				HotweenAnimation.AlphaTo (curObj.GetComponent<tk2dSprite>(), 1.0f, 0.0f, 0.1f , 0);
				GameObject curCntObj = curObj.transform.FindChild ("cnt").gameObject;
				HotweenAnimation.AlphaTo (curCntObj.GetComponent<tk2dTextMesh>(), 1.0f, 0.0f, 0.1f , 0);
			}
		}

		yield return new WaitForSeconds(0.1f);

		if (charIdx != 0 && charIdx != 8 && charIdx != 13) {
			HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").GetComponent<tk2dSprite>(), 0.0f, 0.0f, 0.01f , 0);
			HotweenAnimation.AlphaTo (transform.FindChild ("parent/board").FindChild (charIdx + "").FindChild("cnt").GetComponent<tk2dTextMesh>(), 0.0f, 0.0f, 0.01f , 0);
		}
	}

	void updateBackAlpha(){
		// Started by name, so it can only be stopped by name.
		StartCoroutine ("refreshBackAlpha");
	}

	/// <summary>
	/// Copies the whole local transform of the placeholder child named idx, then chooses the idle
	/// clip for that side: down for 0 and 13 to 15, side for 1 to 4 and 9 to 12, top for 5 to 8.
	/// Only 9 to 12 flip the stamp. The clip is set to play once.
	/// </summary>
	void initPosDetail(int idx){
		charSpine.localPosition = transform.FindChild ("parent/emptyPosInfo").FindChild (idx + "").localPosition;
		charSpine.localRotation = transform.FindChild ("parent/emptyPosInfo").FindChild (idx + "").localRotation;
		charSpine.localScale = transform.FindChild ("parent/emptyPosInfo").FindChild (idx + "").localScale;
		tempEffObj.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		if (idx == 0) {
			charSpine.GetComponent<SkeletonAnimation>().AnimationName = "down_idle";
		} else if (idx >= 1 && idx <= 4) {
			charSpine.GetComponent<SkeletonAnimation>().AnimationName = "side_idle";
		} else if (idx >= 5 && idx <= 8) {
			charSpine.GetComponent<SkeletonAnimation>().AnimationName = "top_idle";
		} else if (idx >= 9 && idx <= 12) {
			charSpine.GetComponent<SkeletonAnimation>().AnimationName = "side_idle";
			tempEffObj.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		} else if (idx >= 13 && idx <= 15) {
			charSpine.GetComponent<SkeletonAnimation>().AnimationName = "down_idle";
		}

		charSpine.GetComponent<SkeletonAnimation>().loop = false;
		charSpine.GetComponent<SkeletonAnimation>().Reset ();
	}


	/// <summary>
	/// Types 1, 2 and 3 set the stamp sprite and label and show it at full size; any other type
	/// shrinks it away over 0.4.
	/// </summary>
	public void initStampInfo(byte type , string text){
		if (type == 1) {
			tempEffObj.localScale = Vector3.one;
			tempEffObj.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_total");
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
		} else if (type == 3) {
			tempEffObj.localScale = Vector3.one;
			tempEffObj.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_re");
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
		} else if (type == 2) {
			tempEffObj.localScale = Vector3.one;
			tempEffObj.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite ("jw_bonusreward_free");
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
		} else {
			HotweenAnimation.ScaleTo (tempEffObj, Vector3.zero, 0f, 0.4f, 0, null);
		}
	}


	/// <summary>
	/// Instead of rebuilding the reward, it copies the sprite id and label text from board tile
	/// idx, so the stamp shows what initBoardInfo wrote there. idx must index CurrentBoardTypes.
	/// </summary>
	public void initStampChangeBet(int idx){
		if (CurrentBoardTypes [idx] == 1) {
			int startId = transform.FindChild ("parent/board").FindChild (idx + "").GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_total");
			string text = transform.FindChild ("parent/board").FindChild (idx + "").FindChild ("cnt").GetComponent<tk2dTextMesh>().text;
			tempEffObj.transform.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite (startId);
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
			tempEffObj.localScale = Vector3.one;
		} else if (CurrentBoardTypes [idx] == 3) {
			int startId = transform.FindChild ("parent/board").FindChild (idx + "").GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_re");
			string text = transform.FindChild ("parent/board").FindChild (idx + "").FindChild ("cnt").GetComponent<tk2dTextMesh>().text;
			tempEffObj.transform.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite (startId);
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
			tempEffObj.localScale = Vector3.one;
		} else if (CurrentBoardTypes [idx] == 2) {
			int startId = transform.FindChild ("parent/board").FindChild (idx + "").GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_free");
			string text = transform.FindChild ("parent/board").FindChild (idx + "").FindChild ("cnt").GetComponent<tk2dTextMesh>().text;
			tempEffObj.transform.FindChild ("content").GetComponent<tk2dSprite> ().SetSprite (startId);
			tempEffObj.FindChild ("content/cnt").GetComponent<tk2dTextMesh> ().text = text;
			tempEffObj.localScale = Vector3.one;
		} else {
			HotweenAnimation.ScaleTo (tempEffObj, Vector3.zero, 0f, 0.4f, 0, null);
		}
	}

	/// <summary>
	/// Starts a roll: it hides the back spines, plays sound 1, spawns the dice under
	/// diceRollParent, sends the board-game request, and disables the button so it cannot be
	/// pressed twice.
	/// </summary>
	public void OnClickRoll(){
		Debug.Log ("OnClickRoll!");
		hideBackSpineAni ();
		JWManager.sndPlayer.playSound (1);

		diceObj = Instantiate(dicePre);
		diceObj.parent = diceRollParent;
		diceObj.localPosition = Vector3.back;
		diceObj.GetComponent<SkeletonAnimation>().loop = false;
		diceObj.GetComponent<SkeletonAnimation>().AnimationName = "idle";

		NetworkManager.SendPacketToGame(new MPCS_EMPTY {HWord =FPPacketSL76.HPD_SL76, LWord  = FPPacketSL76.MPCS_SL76_BOARD_GAME_REQ_TAG});

		btnTr.GetComponent<BoxCollider> ().enabled = false;
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().AnimationName = "click";
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().loop = false;
		btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().Reset ();

		// When charIdx is on tiles 9 to 12 the dice is placed at z -6 instead of -2.
		if (charIdx > 8 && charIdx < 13) {
			diceObj.transform.localPosition = new Vector3 (diceObj.transform.localPosition.x,diceObj.transform.localPosition.y,-6f);
		} else {
			diceObj.transform.localPosition = new Vector3 (diceObj.transform.localPosition.x,diceObj.transform.localPosition.y,-2f);
		}
	}

	/// <summary>
	/// The packet must be an MPSC_SL76_BOARD_GAME. Its fields are stored before UpdateBoardInfo
	/// starts, because that coroutine and the dice helpers read them.
	/// </summary>
	public void ResultBoardInfo(object packet){
		MPSC_SL76_BOARD_GAME boardStatus = packet as MPSC_SL76_BOARD_GAME;
		// This local hides the field of the same name, which is why the field is assigned through
		// this.
		byte curAround = boardStatus.boardInfo.bAround;
		byte curDice = boardStatus.boardInfo.bDiceCnt;
		byte curTile = boardStatus.boardInfo.bTileNum;
		byte curType = boardStatus.boardInfo.bTileType;
		byte curValue = boardStatus.boardInfo.bTileValue;

		resultType = curType;
		this.curAround = curAround;
		CurrentResultTile = curTile;
		CurrentDice = curDice;
		StartCoroutine ("UpdateBoardInfo", curTile);
	}

	/// <summary>
	/// Picks the legacy clip from the start index alone, so starting at 3 plays "jw_move3".
	/// </summary>
	public void StartCharMove(int sIdx , int eIdx){
		string str = "jw_move";
		charSpine.GetComponent <Animation>().Play(str + sIdx);
	}

	public void StartDiceEvent(){
		string str = "a";
		// The clip name carries the dice count, so a roll of 4 plays "a_4".
		diceObj.GetComponent<SkeletonAnimation>().AnimationName = str + "_" + CurrentDice;
		diceObj.GetComponent<SkeletonAnimation>().loop = false;
		StartCoroutine ("diceSound");
	}

	private IEnumerator diceSound(){
		JWManager.sndPlayer.playSound(8 , 0.3f);
		yield return new WaitForSeconds (1.45f);
	}

	public void StartDiceParticle(){
		StartCoroutine ("diceParticleInterval");
	}

	/// <summary>
	/// Sends one particle per pip, 0.43 apart, to each tile ahead of the stored position. It wraps
	/// past 15, so from 14 with a roll of 3 it targets 15, 0 and 1.
	/// </summary>
	IEnumerator diceParticleInterval(){
		byte curIdx = jwManager.CurrentCharPos [objManager.getLastBetIndex()];
		for (int i = 0; i < CurrentDice; i ++) {
			int idx = curIdx + (i + 1);
			if(idx > 15){
				idx -= 16;
			}
			Transform magicObj = Instantiate(diceParticleObj.transform);
			magicObj.parent = transform.FindChild("parent/board").transform;
			magicObj.localPosition = new Vector3(-610,240,-200);
			JWParticle jp = magicObj.GetComponent <JWParticle>();
			jp.shotMagic(transform.FindChild("parent/board").FindChild(idx+"").gameObject,true);
			yield return new WaitForSeconds(0.43f);
		}
	}

	/// <summary>
	/// Timeline: dice clip, a 2s wait, then particles, a 3s wait, then the character move. After
	/// that it waits 0.7 per pip plus 2, so a roll of 4 waits 4.8s before the result is handled.
	/// </summary>
	IEnumerator UpdateBoardInfo(byte tileNum){

		StartDiceEvent ();
		yield return new WaitForSeconds (2.0f);
		StartDiceParticle ();
		yield return new WaitForSeconds (3.0f);

		endMoveIdx = tileNum - 1;
		int startIdx = jwManager.CurrentCharPos [objManager.getLastBetIndex()];

		StartCharMove (startIdx, tileNum);

		float time = 0.7f * CurrentDice;


		yield return new WaitForSeconds (time + 2.0f);

		bool isOneMore = false;
		// Types 1 to 3 add nothing here; type 4 shows the big popup for 2.3s first.
		if (resultType == 1) {

		}else if (resultType == 2) {

		}else if (resultType == 3) {

		}else if (resultType == 4) {

			JWManager.sndPlayer.playSound(17);


			bigtitleTxt.gameObject.SetActive(true);
			bigtitleTxtBg.gameObject.SetActive(true);
			// The text starts at four times its size and the background fully transparent, so the
			// two tweens below shrink the text to normal size and fade the background in.
			bigtitleTxt.transform.localScale = Vector3.one * 4;
			bigtitleTxtBg.GetComponent<tk2dSlicedSprite>().color = new Color(1,1,1,0);

			HotweenAnimation.AlphaTo (bigtitleTxtBg.GetComponent<tk2dSlicedSprite>(), 1.0f, 0.0f, 0.2f , 0);
			HotweenAnimation.ScaleTo (bigtitleTxt.transform, Vector3.one, 0f, 0.2f, 0, null);
			
			yield return new WaitForSeconds(2.3f);

			bigtitleTxt.gameObject.SetActive(false);
			bigtitleTxtBg.gameObject.SetActive(false);


		}else if (resultType == 5) {
			//한번 더
		}

		// Type 4 sends the result request and then locks the network. Type 5, or any curAround
		// above zero, shows the one-more popup and re-arms the button for another roll. Every
		// other result sends the result request and closes the board.
		lock (oncloselock) {
			if (resultType == 4) {

				NetworkManager.SendPacketToGame (new MPCS_EMPTY { HWord = FPPacketSL76.HPD_SL76, LWord = FPPacketSL76.MPCS_SL76_BOARD_RESULT_REQ_TAG });



				yield return new WaitForSeconds(2f);

				jwManager.SetNetworkLock();

			}
			else if(resultType == 5){
				// Here the popup plays before the result request and the network lock. The
				// curAround branch below does the lock and the request before its popup.
				isOneMore = true;
				JWManager.sndPlayer.playSound(18);
				onetitleTxt.gameObject.SetActive(true);
				onetitleTxtBg.gameObject.SetActive(true);
				onetitleTxt.transform.localScale = Vector3.one * 4;
				onetitleTxtBg.GetComponent<tk2dSlicedSprite>().color = new Color(1,1,1,0);
				
				HotweenAnimation.AlphaTo (onetitleTxtBg.GetComponent<tk2dSlicedSprite>(), 1.0f, 0.0f, 0.2f , 0);
				HotweenAnimation.ScaleTo (onetitleTxt.transform, Vector3.one, 0f, 0.2f, 0, null);
				
				yield return new WaitForSeconds(2.3f);
				
				onetitleTxt.gameObject.SetActive(false);
				onetitleTxtBg.gameObject.SetActive(false);

				NetworkManager.SendPacketToGame (new MPCS_EMPTY { HWord = FPPacketSL76.HPD_SL76, LWord = FPPacketSL76.MPCS_SL76_BOARD_RESULT_REQ_TAG });
				yield return new WaitForSeconds(0.3f);
				
				jwManager.SetNetworkLock();
				
				yield return new WaitForSeconds(1.0f);

				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().AnimationName = "idle";
				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().loop = true;
				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().Reset ();
				
				yield return new WaitForSeconds(1.0f);
				
				// The collider is re-enabled only after the idle clip has run for a second.
				btnTr.GetComponent<BoxCollider> ().enabled = true;



			}
			else if(curAround > 0){

				// curAround here is the field that ResultBoardInfo stored.
				jwManager.SetNetworkLock();

				isOneMore = true;
				NetworkManager.SendPacketToGame (new MPCS_EMPTY { HWord = FPPacketSL76.HPD_SL76, LWord = FPPacketSL76.MPCS_SL76_BOARD_RESULT_REQ_TAG });
				yield return new WaitForSeconds(0.3f);

				JWManager.sndPlayer.playSound(18);
				onetitleTxt.gameObject.SetActive(true);
				onetitleTxtBg.gameObject.SetActive(true);
				onetitleTxt.transform.localScale = Vector3.one * 4;
				onetitleTxtBg.GetComponent<tk2dSlicedSprite>().color = new Color(1,1,1,0);
				
				HotweenAnimation.AlphaTo (onetitleTxtBg.GetComponent<tk2dSlicedSprite>(), 1.0f, 0.0f, 0.2f , 0);
				HotweenAnimation.ScaleTo (onetitleTxt.transform, Vector3.one, 0f, 0.2f, 0, null);
				
				yield return new WaitForSeconds(2.3f);
				
				onetitleTxt.gameObject.SetActive(false);
				onetitleTxtBg.gameObject.SetActive(false);
				
				yield return new WaitForSeconds(1.0f);
				
				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().AnimationName = "idle";
				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().loop = true;
				btnTr.FindChild ("rollBtnSpine").GetComponent<SkeletonAnimation> ().Reset ();
				
				yield return new WaitForSeconds(1.0f);
				
				btnTr.GetComponent<BoxCollider> ().enabled = true;
			}
			else{
				// The 1.8s wait comes before OnCloseBoardGame disables the button and hands
				// control back.
				NetworkManager.SendPacketToGame (new MPCS_EMPTY { HWord = FPPacketSL76.HPD_SL76, LWord = FPPacketSL76.MPCS_SL76_BOARD_RESULT_REQ_TAG });
				yield return new WaitForSeconds(1.8f);
				OnCloseBoardGame();
			}
		}


		// The landing tile is saved as this bet's position only after every branch's waits, so all
		// the steps above read the old position.
		jwManager.CurrentCharPos [objManager.getLastBetIndex()] = tileNum;


		// Only rolls that allow another go relight the back spines, now counted from the new
		// position.
		if (isOneMore) {
			initBackSpineAni();
		}

	}

	/// <summary>
	/// Disables the roll button and re-enables the main bonus-game buttons only outside free spins.
	/// Then it advances the achievement queue.
	/// </summary>
	public void OnCloseBoardGame(){
		btnTr.GetComponent<BoxCollider> ().enabled = false;
		Debug.Log ("OnCloseBoardGame !!! ");
		if (!jwManager.isInFreeSpin) {
			objManager.EnableBtnsForBonusGame();
		}

		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Lock object taken around the result handling in UpdateBoardInfo.
	/// </summary>
	object oncloselock = new object ();
	/// <summary>
	/// Like OnCloseBoardGame, but it also clears jwManager.bonusCnt and leaves the roll button
	/// alone.
	/// </summary>
	public void OnCloseBigGame(){
		jwManager.bonusCnt = 0;
		Debug.Log ("OnCloseBigGame !!! ");
		if (!jwManager.isInFreeSpin) {
			objManager.EnableBtnsForBonusGame();
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Only shows a toast; it changes no board state and leaves the roll button as it is.
	/// </summary>
	public void OnReStartGame(){

		PopupManager.Instance.showToastMsg ("주사위를 한번더 굴리세요~ (지나친상태)", 1.0f, 1000);
	}
		
}
