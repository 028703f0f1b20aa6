/*
 * Controls one symbol cell on a reel strip held by FSBRillLine. It swaps the cell's tk2d sprite by
 * symbol id and layers mark effects, a multiplier badge, box lines and wild marks in front of it,
 * at z offsets derived from a depth value. Effects come from rillLine.makeRillMarkEff and are torn
 * down through aniDestroy, whose branch depends on the current symbolId. Ids 13 to 15 form a
 * three-cell tall symbol, so several methods reach neighbor cells by parsing this GameObject's
 * name as an integer and asking rillLine for the cell at that index plus or minus one or two. A
 * show call is paired with hideMark, which stops coroutines, restores spr and clears the effect
 * references so later show calls are not skipped.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class FSBSymbol : MonoBehaviour {
	public GameObject spr;
	Transform myTransform;
	/// <summary>
	/// Selects the sprite and the effect. Ids 0 to 3 use symbolCollections[0], ids 4 to 12 use
	/// their own name in symbolCollections[1], and anything above 12 reuses symbolSprNames[12]. Ids
	/// 13 to 15 are also the pieces of the tall symbol.
	/// </summary>
	public int symbolId;

	public GameObject symbolMask;				// 3단계 심볼 전체 마스크 - 기대등급 분할 연출
	public GameObject wildMark;					// 3단계 와일드 마스크
	public GameObject wildInBoxAni;				// 와일드 박스 안 최종 도착시 발광
	/// <summary>
	/// Row of this cell in the visible window; the neighbor-adjusting methods below act only when
	/// it is 0 or 2.
	/// </summary>
	public int viewLineIndex = 0;
	string[] wildAnim = {"01", "x2", "x3", "x5", "x8", "x10", "x15", "x30", "x50"};		// 2016.02.19 배수 추가
	string[] wildLoopAnim = {"loop", "x2_loop", "x3_loop", "x5_loop", "x8_loop", "x10_loop", "x15_loop", "x30_loop", "x50_loop"};
	Transform aniObj;									// 3단계 2연출
	Transform centralAniObj;						// 3단계 중앙 라인 비주얼/ 순차 출현 라인
	public Transform boxLinePre;
	public Transform fireBoxLinePre;								// 이팩트 FireBox line
	Transform boxLineObj;								// 3단계 3연출
	Transform aniWildNumObj;							// 3단계 와일드 연출 숫자
	Transform symbolBoxObj;

	Tweener[] tweeners = new Tweener[3];		// 3단계 -> 0:와일드 연출 숫자 스케일링

	/// <summary>
	/// Depth used for the current mark effect, set to p_depth * 1.2 by each show call; the depth
	/// field below drives the box and wild mark offsets instead.
	/// </summary>
	public float tDepth;
	public int depth;
	/// <summary>
	/// Supplies effect instances, sprite collections, rillSize and neighbor cells;
	/// changeSymbolToUnVeiw fills it from the parent if it is still null.
	/// </summary>
	public FSBRillLine rillLine;

	/// <summary>
	/// Indexed directly by symbol id 0 to 12.
	/// </summary>
	public static string[] symbolSprNames = {
		"low_144x124_2", "low_144x124_3", "low_144x124_4", "low_144x124_5",
		"fsb_mid_5", "fsb_mid_6", "fsb_mid_7", "fsb_high_8", "fsb_high_9", "fsb_high_10",
		"fsb_special_11", "fsb_special_12", "fsb_special_13"};
	/// <summary>
	/// Indexed by symbolId - 13, so id 13 maps to the first entry.
	/// </summary>
	public static string[] symbolSprWildMultipleNames = {
		"fsb_special_13_2", "fsb_special_13_3", "fsb_special_13_5", "fsb_special_13_8", "fsb_special_13_10", 
		"fsb_special_13_15", "fsb_special_13_30", "fsb_special_13_50"};
	/// <summary>
	/// Indexed by symbolId; ids at or past its 16 entries fall back to entry 12.
	/// </summary>
	static string[] symbolBlurSprNames = {
		"low_j_b", "low_q_b", "low_k_b", "low_a_b", "slugger_mid_5_b", "slugger_mid_6_b", "slugger_mid_7_b", "slugger_high_8_b", "slugger_high_9_b", "slugger_special_10_b", "slugger_special_11_b", "slugger_special_11_b", "slugger_special_11_b", "slugger_special_14_b", "slugger_special_15_b", "slugger_special_16_b"};

	public Transform multiplePre;
	Transform multiple;

	bool isWildChangeSndPlayed;

	void Awake() {
		myTransform = transform;
	}

	// Use this for initialization
	void Start () {
		// The mask stays off until showMarkPro turns it on, and hideMark turns it off again.
		symbolMask.gameObject.SetActive(false);
	}

	void Update() {
	}

	/// <summary>
	/// Enlarged scale for marked symbols, and the start scale that scaleDown tweens back from.
	/// </summary>
	float scaleValue = 1.3f;
	/// <summary>
	/// Base z offset for effects: with p_depth 10, tDepth is 12 and the effect sits at z -52.
	/// </summary>
	float markAniAddDepth = 40.0f;

	// 심볼 마크 연출
	public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false) {
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}
	public void showScaleMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false) {
		StartCoroutine(showScaleMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}
	/// <summary>
	/// The branch is chosen by the current symbolId, not by the object. Ids below 4 destroy the
	/// effect; others call OPObject.hide(), which needs the effect to carry that component.
	/// Changing symbolId with changeSpr before hiding therefore changes which path runs.
	/// </summary>
	void aniDestroy(GameObject p_obj) {
		if(symbolId < 4) Destroy(p_obj);
		else p_obj.GetComponent<OPObject>().hide();
	}
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false) {
		// spr is hidden and tDepth updated before the early exit below, so even a skipped call
		// leaves the plain sprite hidden.
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		// 스캐터 Prepare 연출 중이고, 심볼 루프 연출을 부를 경우 무시
		if(p_isTention && aniObj != null) yield break;

		// 2연출 삭제
		if(aniObj) {
			aniDestroy(aniObj.gameObject);
		}

		// 와일드 숫자 연출 삭제
		if(aniWildNumObj) Destroy(aniWildNumObj.gameObject);

		// 3연출 삭제	
		if(symbolBoxObj) Destroy(symbolBoxObj.gameObject);

		// 와일드 배수 연출 삭제
		if(multiple) Destroy(multiple.gameObject);

		// Cancels a pending scaleDownDone, which can be stopped by name because it is started by
		// name, and makes the glow follow whether the wild mark is visible. wildInBoxAni must be
		// assigned whenever wildMark is.
		if(wildMark != null) {
			StopCoroutine("scaleDownDone");
			wildInBoxAni.SetActive(wildMark.activeSelf);
		}
		

		// Ids 12 and above all share effect 12.
		aniObj = rillLine.makeRillMarkEff(symbolId >= 12 ? 12 : symbolId);

		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		symbolMask.gameObject.SetActive(true);

		// 배수 표시
		if(symbolId >= 12 && !p_isTention) {
			int animId = symbolId - 12;
			if(animId > 0 && symbolId <= 21) {
				multiple = (Transform)Instantiate(multiplePre);

				// Parented to the effect so it moves with it, at a fixed offset below the effect
				// and 1 unit in front of it.
				multiple.parent = aniObj;
				multiple.localPosition = new Vector3(0.0f, -10.5f, -1.0f);
				multiple.localScale = Vector3.one;

				tk2dSprite multiSPr = multiple.GetComponent<tk2dSprite>();
				multiSPr.SetSprite(rillLine.symbolCollections[2], symbolSprWildMultipleNames[symbolId - 13]);
			}
		}

		// Waits one frame before the optional scale tween.
		yield return 0;

		
		if(p_IsScale) {
			HotweenAnimation.ScaleTo( aniObj, Vector3.one * scaleValue, 0.0f, 0.5f, EaseType.AnimationCurve );
		}
	}

	IEnumerator showScaleMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false) {
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		// 스캐터 Prepare 연출 중이고, 심볼 루프 연출을 부를 경우 무시
		if(p_isTention && aniObj != null) yield break;
		
		// 2연출 삭제
		if(aniObj) {
			aniDestroy(aniObj.gameObject);
		}
		
		// 와일드 숫자 연출 삭제
		if(aniWildNumObj) Destroy(aniWildNumObj.gameObject);
		
		// 3연출 삭제	
		if(symbolBoxObj) Destroy(symbolBoxObj.gameObject);
		
		// 와일드 배수 연출 삭제
		if(multiple) Destroy(multiple.gameObject);
		
		// Unlike showMarkPro, this always uses effect 12 whatever the id and does not turn on
		// symbolMask.
		aniObj = rillLine.makeRillMarkEff(12);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		// 배수 표시
		if(symbolId >= 12) {
			int animId = symbolId - 12;
			if(animId > 0) {
				// Clears earlier tweens first so that two tweens never drive the badge at once.
				for(int i=0; i<tweeners.Length; i++) {
					if(tweeners[i] != null) HotweenAnimation.DestoryAnimation(tweeners[i]);
					tweeners[i] = null;
				}

				multiple = (Transform)Instantiate(multiplePre);
				
				multiple.parent = aniObj;
				multiple.localPosition = new Vector3(0.0f, -10.5f, -1.0f);
				
				tk2dSprite multiSPr = multiple.GetComponent<tk2dSprite>();
				// Above 21 the prefab's own sprite is kept.
				if(symbolId <= 21)
					multiSPr.SetSprite(rillLine.symbolCollections[2], symbolSprWildMultipleNames[symbolId - 13]);

				// Grows the badge from zero height to full size; the tween is kept in slot 2 so
				// the next call can destroy it.
				tweeners[2] = HotweenAnimation.ScaleFromTo(multiple, new Vector3(1, 0, 1), Vector3.one, 0.0f, 0.15f, EaseType.Linear);
			}
		}
		
		yield return 0;
	}

	public void showScaleWild() {
		StartCoroutine("WildScaleAnimation");
	}

	// 켄디의 배수가 표기되는 와일드 심볼의 경우 위 형태로 출력
	public void changeVariableMark(bool p_isScale) {
		wildMark.SetActive(true);
		wildInBoxAni.SetActive(true);

		// Places the wild mark 0.001 further along negative z than spr is placed below. For
		// example, depth 5 gives spr z -76 and wildMark z -76.001, so the mark draws over the
		// enlarged sprite.
		wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));

		// Without scaling, the sprite keeps its position and scale, and only the mark and glow
		// turn on.
		if(p_isScale) {
			spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30.0f);

			HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0.0f, 0.5f, EaseType.AnimationCurve);
			HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0.0f, 0.5f, EaseType.AnimationCurve);
		}
	}

	// 중앙 부터 끝나는 심볼은 양옆에 심볼을 무브해서 이펙트 연출 && 켄디는 무조건 가운데만 체크
	public void showCentralAni(int p_depth, bool p_isThrill = false) {
		FSBCSymbolType symbolCenType = FSBCSymbolType.NONE;
		symbolCenType = getSymbolCenType();

		// Only ids 13 to 15 have a center type; all other ids return here.
		if(symbolCenType == FSBCSymbolType.NONE) return;

		int tViewLineIndex = viewLineIndex;
		FSBSymbol tSymbolObj = null;

		// An existing central effect blocks a second one until hideMark clears the reference.
		if(centralAniObj != null) return;

		Debug.Log("showCentralAni " + symbolCenType.ToString());

		// The effect goes on the middle cell of the three. A TOP piece (15) hands it to the cell
		// named one lower with a view line one less, a BOTTOM piece (13) hands it to the cell
		// named one higher, and MIDDLE1 (14) draws it itself. Cell names must parse as integers,
		// or Convert.ToInt32 throws.
		if(symbolCenType == FSBCSymbolType.TOP) {
			tViewLineIndex --;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
		} else if(symbolCenType == FSBCSymbolType.MIDDLE1) {
			makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);
		} else if(symbolCenType == FSBCSymbolType.BOTTOM) {
			tViewLineIndex ++;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
		}

		// Stays null for MIDDLE1, which has already drawn its effect.
		if(tSymbolObj != null) {
			tSymbolObj.makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);
			Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
		}
	}

	/// <summary>
	/// This returns early if the effect exists. Otherwise it hides the sprites of this cell and of
	/// cells name - 1 and name + 1, so only the tall effect shows.
	/// </summary>
	public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill) {
		tDepth = p_depth * 1.2f;

		if(centralAniObj != null) {
			return;
		}

		// The effect id comes from this cell's own symbolId field.
		centralAniObj = rillLine.makeRillMarkEff(symbolId);
		centralAniObj.parent = myTransform;
		centralAniObj.localPosition = Vector3.back * ( tDepth + markAniAddDepth );
		centralAniObj.localScale = Vector3.one;

		// The neighbor sprites stay hidden until those cells run their own hideMark or scaleDown,
		// which turn spr on again.
		spr.SetActive(false);

		FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
		tSymbol.spr.SetActive(false);

		tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
		tSymbol.spr.SetActive(false);
	}

	IEnumerator showTOTHouseInterval() {
		// Reparents the cell to its grandparent and pushes it 100 units further along negative z
		// before moving it to x and y zero of the new parent.
		myTransform.parent = myTransform.parent.parent;
		myTransform.localPosition += Vector3.back * 100.0f;
		HotweenAnimation.MoveTo(myTransform, new Vector3(0.0f, 0.0f, myTransform.localPosition.z), 0.0f, 0.3f, EaseType.Linear);
		// The waits are slightly longer than the 0.3 and 0.5 values passed to the tweens, so each
		// step starts after the previous one.
		yield return new WaitForSeconds(0.31f);

		HotweenAnimation.ScaleTo( myTransform, Vector3.one * 1.5f, 0.0f, 0.5f, EaseType.AnimationCurve );
		yield return new WaitForSeconds(0.51f);

		// tDepth is already scaled by 1.2, and showMarkPro scales it again: a tDepth of 12 is
		// passed as p_depth 12 and becomes 14.4.
		StartCoroutine(showMarkPro(false, (int)tDepth));
		
	}

	/// <summary>
	/// Clears the box line, mark effect and symbol box without restoring spr; hideMark does the
	/// full reset.
	/// </summary>
	void makeMarkAniTran() {
		// 3연출 삭제	
		if(boxLineObj) Destroy(boxLineObj.gameObject);

		// 2연출 삭제
		if(aniObj) {
			aniDestroy(aniObj.gameObject);
		}

		if(symbolBoxObj) Destroy(symbolBoxObj.gameObject);
	}

	public void showBox() {
		if(boxLineObj) Destroy(boxLineObj.gameObject);

		boxLineObj = (Transform)Instantiate(boxLinePre);
		
		boxLineObj.parent = myTransform;
		// Uses the depth field, not tDepth. Depth 5 gives z -46.001, just in front of an effect
		// built from p_depth 5 at z -46.
		boxLineObj.localPosition = Vector3.back * ( depth * 1.2f + markAniAddDepth + 0.001f );
		boxLineObj.localScale = Vector3.one;
	}

	public void showWildFireBox(bool p_isLoop = false) {
		return;
	}

	/// <summary>
	/// True exactly for the ids that getSymbolCenType maps to a value other than NONE.
	/// </summary>
	public bool isCentralSymbol() {
		if(symbolId >= 13 && symbolId <= 15) return true;

		return false;
	}

	/// <summary>
	/// Maps the three tall-symbol pieces: 13 is the bottom, 14 the middle and 15 the top.
	/// changeSymbolToUnVeiw lays them on cells with consecutive names in that order.
	/// </summary>
	public FSBCSymbolType getSymbolCenType() {
		if(symbolId == 13) {
			return FSBCSymbolType.BOTTOM;
		} else if(symbolId == 14) {
			return FSBCSymbolType.MIDDLE1;
		} else if(symbolId == 15) {
			return FSBCSymbolType.TOP;
		} else
			return FSBCSymbolType.NONE;
	}

	public void showFireBox(bool p_isLoop = false) {
		return;
	}

	public void showJackpot(bool p_isThrill, int p_depth = 0) {
		// Only symbol 9 has this effect; all other ids are ignored.
		if(symbolId != 9) return;

		tDepth = p_depth * 1.2f;

		if(aniObj) {
			aniDestroy(aniObj.gameObject);
		}

		// Replaces aniObj without touching symbolMask or any multiplier badge.
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		spr.SetActive(false);
	}

	public void hideMark(int p_symbol = -1) {
		// A value of -1 hides any symbol; any other value hides only when it equals symbolId.
		if(p_symbol != -1 && p_symbol != symbolId) return;

		// Stops a pending second half of showMarkPro or showScaleMarkPro and any pending
		// scaleDownDone, so none of them acts on the objects cleared below.
		StopAllCoroutines();

		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;

		if(multiple != null) Destroy(multiple.gameObject);

		if(wildMark != null) {
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}

		if(boxLineObj) Destroy(boxLineObj.gameObject);

		// aniDestroy must run before aniObj is nulled and before any symbolId change, because its
		// branch reads symbolId.
		if(aniObj) {
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}

		if(aniWildNumObj) Destroy(aniWildNumObj.gameObject);
		if(centralAniObj) Destroy(centralAniObj.gameObject);
		if(symbolBoxObj) Destroy(symbolBoxObj.gameObject);

		// Clearing the reference lets showCentralAni and makeCentralAni run again.
		centralAniObj = null;
		symbolMask.gameObject.SetActive(false);
	}

	public void hideWildBoxAniMark() {
		if(wildInBoxAni != null) wildInBoxAni.SetActive(false);
		if(wildMark != null) {
			// Puts the mark's z back just in front of the base, undoing the depth offset set by
			// changeVariableMark.
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
		}
	}

	public void hideWildMark() {
		if(wildMark != null) {
			wildMark.SetActive(false);
		}
	}

	/// <summary>
	/// Assumes wildMark and wildInBoxAni are assigned, unlike hideMark, which checks.
	/// </summary>
	public void scaleDown(bool p_isAni) {
		spr.SetActive(true);

		if(boxLineObj) Destroy(boxLineObj.gameObject);
		
		if(aniObj) {
			aniDestroy(aniObj.gameObject);
		}

		spr.transform.localPosition = Vector3.zero;

		if(p_isAni) {
			// Tweens spr and the wild mark from 1.3 back to 1, with 0.2 as the time argument;
			// scaleDownDone then hides the glow after 0.2 seconds.
			HotweenAnimation.ScaleFromTo( spr.transform, Vector3.one * scaleValue, Vector3.one, 0.0f, 0.2f, EaseType.Linear );
			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0.0f, 0.2f, EaseType.Linear);
			
			// Stopping first leaves at most one pending scaleDownDone.
			StopCoroutine("scaleDownDone");
			StartCoroutine("scaleDownDone");
		} else {
			spr.transform.localScale = Vector3.one;
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
	}

	IEnumerator scaleDownDone() {
		yield return new WaitForSeconds(0.2f);
		
		wildInBoxAni.SetActive(false);
	}

	public void playSymbolSound(int p_symbolId) {
	}

	/// <summary>
	/// Updates the row, then gives the neighbors of a tall-symbol piece random ids 0 to 6, since
	/// integer Random.Range excludes 7. A TOP on row 0 changes cells name-1 and name-2. A MIDDLE1
	/// changes name-1 on row 0 and name+1 on row 2. A BOTTOM on row 2 changes name+1 and name+2.
	/// </summary>
	public void changeCentralSymbolToNomal(int p_viewLine) {
		viewLineIndex = p_viewLine;

		FSBCSymbolType symbolCenType = FSBCSymbolType.NONE;
		symbolCenType = getSymbolCenType();

		if(symbolCenType == FSBCSymbolType.TOP) {
			if(viewLineIndex == 0) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));

				tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));
			}
		} else if(symbolCenType == FSBCSymbolType.MIDDLE1) {
			if(viewLineIndex == 0) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));
			} else if(viewLineIndex == 2) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));
			}
		} else if(symbolCenType == FSBCSymbolType.BOTTOM) {
			if(viewLineIndex == 2) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));

				tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(Random.Range(0, 7));
			}
		}
	}

	/// <summary>
	/// Completes the tall symbol from the visible piece. On row 2, a 14 sets cell name+1 to 15, and
	/// a 13 sets name+1 to 14 and name+2 to 15. On row 0, a 15 sets name-1 to 14 and name-2 to 13,
	/// and a 14 sets name-1 to 13. Other rows and ids change nothing.
	/// </summary>
	public void changeSymbolToUnVeiw() {
		FSBCSymbolType symbolCenType = FSBCSymbolType.NONE;;

		if(viewLineIndex == 2) {
			// Fills caches that are still null; rillLine is taken from the direct parent.
			if(myTransform == null) myTransform = transform;
			if(rillLine == null) rillLine = myTransform.parent.GetComponent<FSBRillLine>();
	
			symbolCenType = getSymbolCenType();
			if(symbolCenType == FSBCSymbolType.MIDDLE1) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId + 1);
			} else if(symbolCenType == FSBCSymbolType.BOTTOM) {				
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId + 1);

				tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId + 2);
			}
		} else if(viewLineIndex == 0) {
			if(myTransform == null) myTransform = transform;
			if(rillLine == null) rillLine = myTransform.parent.GetComponent<FSBRillLine>();

			symbolCenType = getSymbolCenType();
			if(symbolCenType == FSBCSymbolType.TOP) {
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId - 1);
				tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId - 2);
			} else if(symbolCenType == FSBCSymbolType.MIDDLE1) {				
				FSBSymbol tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<FSBSymbol>();
				tSymbol.changeSpr(symbolId - 1);
			}
		}
	}

	public enum FSBCSymbolType {
		TOP, MIDDLE1, BOTTOM, NONE
	}

	// ------------------------------
	public void changeSpr(int p_symbolId) {
		symbolId = p_symbolId;
		// Any sprite change hides the wild mark; changeVariableMark shows it again.
		if(wildMark != null) wildMark.SetActive(false);

		tk2dSprite symbolSpr = spr.GetComponent<tk2dSprite>();
		// Ids below 4 live in collection 0, and a negative id throws on the array index. For
		// example, id 14 shows symbolSprNames[12] from collection 1.
		if(p_symbolId < 4) {
			symbolSpr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
		} else if(p_symbolId > 12) {
			symbolSpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[12]);
		} else {
			symbolSpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
		}
	}

	public void setBlurSpr(bool p_isBlur) {
		tk2dSprite symbolSpr = spr.GetComponent<tk2dSprite>();
		if(p_isBlur) {
			// The blur sprite is drawn at four times scale; the other branches set the scale back
			// to 1.
			symbolSpr.transform.localScale = Vector3.one * 4.0f;
			// SetSprite by name alone looks in the sprite's current collection, which changeSpr
			// set earlier.
			symbolSpr.SetSprite(symbolBlurSprNames[symbolId < symbolBlurSprNames.Length ? symbolId : 12]);
		} else if(symbolId > 12) {
			tk2dSprite multiSPr = multiple != null ? multiple.GetComponent<tk2dSprite>() : null;

			symbolSpr.transform.localScale = Vector3.one;
			symbolSpr.SetSprite(symbolSprNames[12]);
		} else {
			symbolSpr.transform.localScale = Vector3.one;
			symbolSpr.SetSprite(symbolSprNames[symbolId]);
		}
	}
}
