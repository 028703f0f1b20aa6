/*
 * Drives one symbol cell on a reel line. The cell shows a sprite chosen by symbolId. On a win it
 * hides that sprite and shows a mark-animation object built by the owning reel line, optionally
 * scaled up or outlined by a box. The hide and scale-down methods stop pending coroutines, restore
 * the sprite and destroy whatever was spawned. Ids 14 to 17 share one offset animation per pair of
 * reel lines, stored on the even-indexed line so both lines see the same slot.
 * changeSymbolToUnVeiw rewrites a neighbouring cell at the edge rows so the paired ids stay
 * adjacent as the reel moves.
 */
using UnityEngine;
using System;
using System.Collections;

public class AliceSlotSymbol : MonoBehaviour {

	public GameObject spr;
	/// <summary>
	/// Cached in Awake; changeSymbolToUnVeiw falls back to transform when this is still null.
	/// </summary>
	private Transform myTransform;
	/// <summary>
	/// Indexes symbolSprNames directly, so valid ids are 0 to 17; changeSpr draws ids 0 to 4 from
	/// collection 0 and the rest from collection 1.
	/// </summary>
	public int symbolId;

	public GameObject wildMark;
	public GameObject wildInBoxAni;

	/// <summary>
	/// changeSymbolToUnVeiw only acts when this is 0 or 3.
	/// </summary>
	public int viewLineIndex;

	Transform aniObj;
	public Transform boxLinePre;
	public Transform fireBoxLinePre;
	Transform boxLineObj;
	Transform aniWildNumObj;

	/// <summary>
	/// Depth scaled by 1.2 by showMarkPro and showJackpot, then used for the mark's z offset.
	/// </summary>
	public float tDepth;
	public int depth;

	public AliceSlotRillLine rillLine;

	public Transform scatterPaticlePre;

	bool isWildChangeSndPlayed;
	/// <summary>
	/// Position in this array is the symbol id, so the two must stay in step.
	/// </summary>
	public static string[] symbolSprNames = new string[18]{
		"low_144x124_1",
		"low_144x124_2",
		"low_144x124_3",
		"low_144x124_4",
		"low_144x124_5",
		"Alice_mid_6",
		"Alice_mid_7",
		"Alice_high_8",
		"Alice_high_9",
		"Alice_special_10",
		"Alice_special_11",
		"Alice_special_12",
		"Alice_special_13",
		"Alice_special_14",
		"Alice_high_15",
		"Alice_high_16",
		"Alice_high_17",
		"Alice_high_18"
	};

	float scaleValue = 1.3f;
	/// <summary>
	/// Extra distance along -z added to every mark and box so they sit apart from the sprite at z
	/// 0.
	/// </summary>
	float markAniAddDepth = 40.0f;

	/// <summary>
	/// getSymbolCenType maps 15 and 17 to TOP, 14 and 16 to BOTTOM, everything else to NONE.
	/// </summary>
	public enum AliceSymbolType:int{
		TOP = 0,
		BOTTOM = 1,
		NONE = 2,
	};

	// Use this for initialization
	void Awake(){
		myTransform = transform;
	}

	void Start () {
		if(rillLine.rillLineIndex == 5 && rillLine.rillManager.slotManager._espin !=AliceSlotManager.eSpin.FreeSpin){
			spr.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// p_type is not used; the mark is shown without the scale-up step.
	/// </summary>
	public void showMark(int p_type,int p_depth, bool p_isLoopAni=false, bool p_isTention=false, bool p_isBallChange=false){
		StartCoroutine(showMarkPro(false,p_depth,p_isLoopAni,p_isTention,p_isBallChange));
	}

	/// <summary>
	/// Uses the depth field, while showMark takes the depth as an argument.
	/// </summary>
	public void showMarkScale(int p_type){
		StartCoroutine(showMarkPro(true,depth));
	}
	
	/// <summary>
	/// The sprite is hidden first, so the cell shows only the mark until hideMark or
	/// hideMarkExceptWith turns it back on.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale,int p_depth=0,bool p_isLoopAni=false,bool p_isTention=false, bool p_isBallChange=false){
		
		spr.SetActive(false);
		// Example: p_depth 10 gives tDepth 12, and the mark is placed at z -(12 + 40) = -52.
		tDepth = p_depth*1.2f;
		
		
		// A tension call keeps a mark that is already showing rather than rebuilding it.
		if(p_isTention && aniObj != null){
			yield break;
		}

		if(aniObj){
			GameObject.Destroy(aniObj.gameObject);
		}
		
		if(aniWildNumObj){
			GameObject.Destroy(aniWildNumObj.gameObject);
		}

		// The reel line creates a fresh animation for this id, which is then parented under this
		// cell and reset to unit scale.
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth+markAniAddDepth);
		aniObj.localScale = Vector3.one;
		
		Transform boxTran = aniObj.Find("box");
		
		if(p_isTention){
			
			
		}

		// Looping follows p_isLoopAni when the animation carries this component; otherwise no loop
		// setting is applied.
		N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();
		if(aniContinue != null){
			if(!p_isLoopAni){
				aniContinue.isShowLoopAni = false;
			}else{
				aniContinue.isShowLoopAni = true;
			}
		}


		//////////////////// 스캐터 티켓이 번쩍인다.
		if(symbolId == 11 && !p_isTention){
			// Placed 300 units along -z from this cell, then reparented; assigning
			// Transform.parent keeps the world position, so the particle starts over this cell.
			Transform sPaticle = GameObject.Instantiate(scatterPaticlePre) as Transform;
			sPaticle.parent = myTransform;
			sPaticle.localPosition = Vector3.back * 300.0f;
			sPaticle.parent = rillLine.rillManager.objManager.potionPointTxt.transform;

			HotweenAnimation.MoveTo(sPaticle, Vector3.back * 200.0f, 0, 1, Holoville.HOTween.EaseType.Linear);
		}
		
		
		
		// The scale-up begins one frame after the mark is created, going from scale 1 to 1.3 over
		// 0.5 seconds.
		yield return 0;
		if(p_IsScale){
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, Holoville.HOTween.EaseType.EaseInStrong);
		}
		
		
	}

	/// <summary>
	/// Only ids 14 to 17 pass the type check below, and only the first call per reel-line pair
	/// creates the shared animation.
	/// </summary>
	public void showCentralAni(int p_depth, bool p_isThrill=false){
		AliceSymbolType symType = AliceSymbolType.NONE;
		symType = getSymbolCenType();

		if(symType == AliceSymbolType.NONE){
			return;
		}
		int vLineIndex = this.viewLineIndex;

		Transform tempTran = null;

		if(rillLine.rillLineIndex % 2 == 0){
			tempTran = rillLine.bigAliceAniObj;
		}else{
			tempTran = rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj;
		}

		// A destroyed Unity object compares equal to null after destruction completes, so a slot
		// freed by a hide method lets the next call through.
		if(tempTran != null){
			//이미 보여주는 중이면 실행하지 않는다.
			return;

		}
		tempTran = rillLine.makeRillMarkEff(symbolId);
		tempTran.parent = myTransform;
		tempTran.localScale = Vector3.one;


		// Each of the four ids gets its own corner offset, and p_depth is used without the 1.2
		// factor. Example: id 16 with p_depth 10 goes to (-88.5, 62.5, -50).
		if(symbolId == 14){
				tempTran.localPosition = new Vector3(88.5f, 62.5f, -(p_depth+markAniAddDepth));
		}else if(symbolId == 15){
				tempTran.localPosition = new Vector3(88.5f, -62.5f, -(p_depth+markAniAddDepth));
		}else if(symbolId == 16){
				tempTran.localPosition = new Vector3(-88.5f, 62.5f, -(p_depth+markAniAddDepth));
		}else if(symbolId == 17){
				tempTran.localPosition = new Vector3(-88.5f, -62.5f, -(p_depth+markAniAddDepth));
		}

		if(rillLine.rillLineIndex % 2 == 0){
			rillLine.bigAliceAniObj = tempTran;
		}else{
			rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj = tempTran;
		}
		// In thrill mode the box child is hidden and looping is switched on.
		if(p_isThrill){
			tempTran.Find("box").gameObject.SetActive(false);
		}
		N_SpinAniContinue aniContinue = tempTran.GetComponent<N_SpinAniContinue>();
		if(aniContinue != null){
			if(!p_isThrill){
				aniContinue.isShowLoopAni = false;
			}else{
				aniContinue.isShowLoopAni = true;
			}
		}

	}

	/// <summary>
	/// Destroys the box and the mark but leaves the sprite hidden and the shared slot untouched.
	/// </summary>
	void makeMarkAniTran(){
		if(boxLineObj){
			GameObject.Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			GameObject.Destroy(aniObj.gameObject);
		}
		
	}

	/// <summary>
	/// Replaces any existing outline. The extra 0.001 puts it just past a mark of the same depth.
	/// Example: depth 10 gives z -(12 + 40 + 0.001) = -52.001.
	/// </summary>
	public void showBox(){
		if(boxLineObj){
			GameObject.Destroy(boxLineObj.gameObject);
		}
		boxLineObj = GameObject.Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * (depth*1.2f+markAniAddDepth+0.001f);
		boxLineObj.localScale = Vector3.one;
	}

	public void showWildFireBox(bool p_isLoop = false){
	}

	/// <summary>
	/// Ids 14 to 17 inclusive; isCentralSymbolWithId applies the same range to any id.
	/// </summary>
	public bool isCentralSymbol(){
		if(symbolId >= 14 && symbolId <= 17){
			return true;
		}
		return false;
	}

	public static bool isCentralSymbolWithId(int p_symbolId){
		if(p_symbolId >= 14 && p_symbolId <= 17){
			return true;
		}
		return false;
	}
	
	public void showFireBox(bool p_isLoop = false){
	}

	public void showJackpot(bool p_isThrill, int p_depth = 0){
		// Only id 9 gets a jackpot mark; any other id leaves the cell as it is.
		if(symbolId == 9){
			tDepth = p_depth*1.2f;
			if(aniObj){
				GameObject.Destroy(aniObj.gameObject);
			}
			
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth+markAniAddDepth);
			aniObj.localScale = Vector3.one;
			
			spr.SetActive(false);
		}
	}
	
	// musicstate 나 뭐 등등등 초기화 할때 뭐 다른 마크 보여주고 있는 것이 켜져 있으면 꺼준다.
	public void hideMarkExceptWith(int p_symbol = -1){
		if(p_symbol == symbolId){//해결안됨 심볼의 마크는 건들지 않는다.
			return;
		}
		// Stops any pending showMarkPro scale step and scaleDownDone before the sprite is
		// restored.
		StopAllCoroutines();
		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;
		if(wildMark != null){
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
		if(boxLineObj){
			GameObject.Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			GameObject.Destroy(aniObj.gameObject);
		}
		
		if(aniWildNumObj){
			GameObject.Destroy(aniWildNumObj.gameObject);
		}

		// The shared slot is destroyed here but not set to null, unlike in hideMark.
		if(isCentralSymbol()){
			if(rillLine.rillLineIndex % 2 == 0){
				if(rillLine.bigAliceAniObj){
					GameObject.Destroy(rillLine.bigAliceAniObj.gameObject);
				}
			}else{
				if(rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj){
					GameObject.Destroy(rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// The default of -1 clears every cell; any other value clears only cells holding that id.
	/// </summary>
	public void hideMark(int p_symbol = -1){
		if(p_symbol != -1 && p_symbol != symbolId){
			return;
		}
		StopAllCoroutines();
		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;
		if(wildMark != null){
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
		if(boxLineObj){
			GameObject.Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			GameObject.Destroy(aniObj.gameObject);
		}
		
		if(aniWildNumObj){
			GameObject.Destroy(aniWildNumObj.gameObject);
		}
		if(isCentralSymbol()){
			if(rillLine.rillLineIndex % 2 == 0){
				if(rillLine.bigAliceAniObj){
					GameObject.Destroy(rillLine.bigAliceAniObj.gameObject);
				}
				// Clearing the slot lets showCentralAni build a new shared animation right away.
				rillLine.bigAliceAniObj = null;
			}else{
				if(rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj){
					GameObject.Destroy(rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj.gameObject);
				}
				rillLine.rillManager.rillLines[rillLine.rillLineIndex-1].bigAliceAniObj = null;
			}
		}
	}

	public void hideWildBoxAniMark(){
		if(wildInBoxAni != null){
			wildInBoxAni.SetActive(false);
		}

		if(wildMark != null){
			// Only the wild mark's z changes, to -0.001; x and y keep their values.
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x,wildMark.transform.localPosition.y,-0.001f);
		}
	}
	public void hideWildMark(){
		if(wildMark != null){
			wildMark.SetActive(false);
		}
	}

	/// <summary>
	/// With animation, the sprite and the wild mark scale from 1.3 back to 1 over 0.2 seconds.
	/// Without it, both snap to scale 1 at once.
	/// </summary>
	public void scaleDown(bool p_isAni){
		spr.SetActive(true);
		if(boxLineObj){
			GameObject.Destroy(boxLineObj.gameObject);
		}
		
		if(aniObj){
			GameObject.Destroy(aniObj.gameObject);
		}
		spr.transform.localPosition = Vector3.zero;
		if(p_isAni){ 
			HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.Linear, null,0,Holoville.HOTween.LoopType.Yoyo);
			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, Holoville.HOTween.EaseType.Linear, null,0,Holoville.HOTween.LoopType.Yoyo);
			// Stopping by name before restarting means a repeated call restarts the 0.2 second
			// timer instead of running two timers.
			StopCoroutine("scaleDownDone");
			StartCoroutine("scaleDownDone");
		}else{
			spr.transform.localScale = Vector3.one;
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
	}

	IEnumerator scaleDownDone(){
		// Matches the 0.2 second tween, so the in-box animation is switched off as the scale-down
		// ends.
		yield return new WaitForSeconds(0.2f);
		wildInBoxAni.SetActive(false);
	}

	public void playSymbolSound(int p_symbolId){
	}

	/// <summary>
	/// The wild mark is hidden on every sprite change.
	/// </summary>
	public void changeSpr(int p_symbolId){
		symbolId = p_symbolId;
		if(wildMark != null){
			wildMark.SetActive(false);
		}
		tk2dSprite symSpr = spr.GetComponent<tk2dSprite>();
		if(p_symbolId < 5){
			symSpr.SetSprite(rillLine.symbolCollections[0],symbolSprNames[p_symbolId]);
		}else{
			symSpr.SetSprite(rillLine.symbolCollections[1],symbolSprNames[p_symbolId]);
		}
	}
	
	public AliceSymbolType getSymbolCenType(){
		if(symbolId == 14 || symbolId == 16){
			return AliceSymbolType.BOTTOM;
		}else if(symbolId == 15 || symbolId == 17){
			return AliceSymbolType.TOP;
		}
		
		return AliceSymbolType.NONE;
	}


	/// <summary>
	/// At edge rows 0 and 3, depending on the reel direction, rewrites the neighbouring object so
	/// its id pairs with this one. The neighbour is found by parsing this object's name as an
	/// integer, so a non-numeric name makes Convert.ToInt32 throw. Example: a cell named "7" on row
	/// 3 holding id 14 (BOTTOM) with rillDirection &gt; 0 turns the object at
	/// makeArrIndex(rillSize, 8) into id 15.
	/// </summary>
	public void changeSymbolToUnVeiw(){
					
		AliceSymbolType symType = AliceSymbolType.NONE;
		if(viewLineIndex == 3){
			if(myTransform == null){
				myTransform = transform;
			}
			if(rillLine == null){
				rillLine = myTransform.parent.GetComponent<AliceSlotRillLine>();
			}

			symType = getSymbolCenType();

			if(symType == AliceSymbolType.BOTTOM && rillLine.rillDirection > 0){
				AliceSlotSymbol nTran = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,Convert.ToInt32(myTransform.name)+1)).GetComponent<AliceSlotSymbol>();
				
				nTran.changeSpr(symbolId +1);
			}
			if(symType == AliceSymbolType.TOP && rillLine.rillDirection < 0){
				AliceSlotSymbol nTran = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,Convert.ToInt32(myTransform.name)-1)).GetComponent<AliceSlotSymbol>();
				
				nTran.changeSpr(symbolId -1);
			}
			
		}else if(viewLineIndex == 0){
			
			if(myTransform == null){
				myTransform = transform;
			}
			if(rillLine == null){
				rillLine = myTransform.parent.GetComponent<AliceSlotRillLine>();
			}
			
			symType = getSymbolCenType();
			
			if(symType == AliceSymbolType.TOP && rillLine.rillDirection > 0){
				AliceSlotSymbol nTran = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,Convert.ToInt32(myTransform.name)-1)).GetComponent<AliceSlotSymbol>();
				
				nTran.changeSpr(symbolId -1);
			}
			if(symType == AliceSymbolType.BOTTOM && rillLine.rillDirection < 0){
				AliceSlotSymbol nTran = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,Convert.ToInt32(myTransform.name)+1)).GetComponent<AliceSlotSymbol>();
				
				nTran.changeSpr(symbolId +1);
			}
			
		}

	}
}
