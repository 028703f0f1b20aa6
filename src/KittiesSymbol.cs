/*
 * Controls what one reel symbol shows: its plain sprite, the Spine win effects laid over it, and
 * the neighbouring cells that a tall symbol covers. The public show* methods hide the sprite,
 * clear any earlier effect objects and ask the owning reel (rillLine) for a new effect. That
 * effect is placed in front along z by the show depth times 1.2 plus a fixed offset. hideMark and
 * scaleDown undo this and bring the sprite back. Neighbours are reached by parsing this object's
 * name as an integer, adding an offset and passing the result through N_Utils.makeArrIndex with
 * rillLine.rillSize. changeSpr picks the sprite collection and edge frame from the symbol id, and
 * the tall-symbol paths call it on neighbours.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine.Unity;
using UnityEngine;

public class KittiesSymbol : MonoBehaviour
{
	/// <summary>
	/// Plain symbol sprite. The show paths hide it while an effect covers the cell, and hideMark
	/// and scaleDown show it again at zero position and unit scale.
	/// </summary>
	public GameObject spr;
	/// <summary>
	/// Cached in Awake. changeSymbolToUnVeiw fills it itself when it is still null.
	/// </summary>
	Transform myTransform;
	public int symbolId;
	public GameObject wildMark;
	public GameObject wildInBoxAni;
	private string[] wildAnim = { "01", "x2", "x3", "x5", "x8", "x10", "x15", "x30", "x50" };
	private string[] wildLoopAnim = { "loop", "x2_loop", "x3_loop", "x5_loop", "x8_loop", "x10_loop", "x15_loop", "x30_loop", "x50_loop" };
	/// <summary>
	/// Visible row of this cell. The tall-symbol methods branch on rows 0 and 2, and
	/// showBigScaleMarkPro uses it as the column inside the cat sprite table.
	/// </summary>
	public int viewLineIndex;
	/// <summary>
	/// Current win effect from rillLine.makeRillMarkEff. While it is set, tension calls to the show
	/// coroutines return without replacing it.
	/// </summary>
	Transform aniObj;
	/// <summary>
	/// Effect for a tall central symbol. While it is set, showCentralAni and makeCentralAni do
	/// nothing, until hideMark destroys it and clears it.
	/// </summary>
	Transform centralAniObj;
	public Transform boxLinePre;
	public Transform fireBoxLinePre;
	Transform boxLineObj;
	Transform aniWildNumObj;
	Transform symbolBoxObj;
	/// <summary>
	/// Last show depth times 1.2. Effects are placed at minus (tDepth plus an offset) on z, so a
	/// larger depth draws further in front.
	/// </summary>
	public float tDepth;
	public int depth;
	public KittiesRillLine rillLine;
	GameObject subAnimation;
	public Transform multiplePre;
	Transform multiple;
	bool isWildChangeSndPlayed = false;
	public GameObject LowEdge;
	Transform lowEdgeObj;
	/// <summary>
	/// When true, aniDestroy hides effects of ids 6 to 8 instead of replaying their closing
	/// animation. showTransMarkPro and VariableSymbolCheck set it.
	/// </summary>
	public bool checkVariable = false;
	Tweener[] tweeners = new Tweener[3];

	/// <summary>
	/// Indexed by symbol id. Ids 0 to 3 come from collection 0 and ids 4 to 12 from collection 1
	/// (see changeSpr), so ids 13 and up have no entry here.
	/// </summary>
	public static string[] symbolSprNames = {
		"low_144x124_2",
		"low_144x124_3",
		"low_144x124_4",
		"low_144x124_5",
		"kitties_mid_5",
		"kitties_mid_6",
		"kitties_high_7",
		"kitties_high_8",
		"kitties_high_9",
		"kitties_special_10",
		"kitties_special_11",
		"kitties_special_12",
		"kitties_special_13",
	};

	/// <summary>
	/// Four frames for each of ids 6, 7 and 8, at index (symbolId - 6) * 4 + row. Example: id 7 on
	/// row 2 gives 1 * 4 + 2 = 6, which is "kitties_high_8_2".
	/// </summary>
	public static string[] symbolCatSprNames = {
		"kitties_high_7_4",
		"kitties_high_7_3",
		"kitties_high_7_2",
		"kitties_high_7_1",
		"kitties_high_8_4",
		"kitties_high_8_3",
		"kitties_high_8_2",
		"kitties_high_8_1",
		"kitties_high_9_4",
		"kitties_high_9_3",
		"kitties_high_9_2",
		"kitties_high_9_1",
	};

	private float scaleValue = 1.3f;		// 스케일
	private float markAniAddDepth = 40f;		// wild 심볼의 ani depth 보정치
	private float markTransAniAddDepth = 130f;	// 변환 심볼의 ani depth 보정치

	void Awake()
	{
		myTransform = transform;
	}

	void Start()
	{

	}

	void Update()
	{

	}

	/// <summary>
	/// Which part of a tall symbol a cell holds. getSymbolCenType maps id 15 to TOP, 14 to MIDDLE1,
	/// 13 to BOTTOM and anything else to NONE.
	/// </summary>
	public enum KittiesCSymbolType
	{
		TOP,
		MIDDLE1,
		MIDDLE2,
		BOTTOM,
		NONE,
	}

	/// <summary>
	/// Write-only way for other code to set checkVariable.
	/// </summary>
	public bool VariableSymbolCheck
	{
		set
		{
			checkVariable = value;
		}
	}

	/// <summary>
	/// Runs showMarkPro as a coroutine on this component, so hideMark's StopAllCoroutines cancels
	/// its pending waits.
	/// </summary>
	public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}

	/// <summary>
	/// bVariable is one more than the id the symbol turns into: showTransMarkPro ends on id
	/// bVariable - 1.
	/// </summary>
	public void showTransVariableMark(int p_type, int p_depth, int bVariable, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		StartCoroutine(showTransMarkPro(false, p_depth, bVariable, p_isLoopAni, p_isTention, p_isBallChange));
	}

	/// <summary>
	/// Swaps the sprite to the cat frame for this id and row, with no effect object.
	/// </summary>
	public void showBigScaleMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		StartCoroutine(showBigScaleMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}

	/// <summary>
	/// Shows the effect for id 12 whatever this symbol's id is.
	/// </summary>
	public void showScaleMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		StartCoroutine(showScaleMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}

	// 애니메이션 오브젝트 삭제
	void aniDestroy(GameObject p_obj)
	{
		if (p_obj == null) {
			return;
		}

		OPObject opObj = p_obj.GetComponent<OPObject> ();
		if (opObj != null) {
			// For ids 6 to 8 outside a variable change, the effect replays "01" with its sub part
			// on "02" and relies on autoHideTime to hide itself: the sub part after 0.05s and the
			// main part after 0.2s.
			if (symbolId == 6 || symbolId == 7 || symbolId == 8) {
				if (!checkVariable) {
					p_obj.GetComponent<SkeletonAnimation> ().AnimationName = "01";

					p_obj.transform.FindChild ("sub").gameObject.SetActive (true);
					p_obj.transform.FindChild ("sub").gameObject.SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
					p_obj.transform.FindChild ("sub").gameObject.GetComponent<SkeletonAnimation> ().AnimationName = "02";
					p_obj.transform.FindChild ("sub").gameObject.GetComponent<OPObject> ().autoHideTime = 0.05f;

					p_obj.SendMessage ("Reset", SendMessageOptions.DontRequireReceiver);
					p_obj.GetComponent<OPObject> ().resetPos ();
					p_obj.GetComponent<OPObject> ().autoHideTime = 0.2f;
				} else {
					p_obj.GetComponent<OPObject> ().hide ();
				}
			} else {
				p_obj.GetComponent<OPObject> ().hide ();
			}
			aniObj = null;
		} else {
			Destroy (p_obj);
		}
	}

	/// <summary>
	/// The sprite is hidden and tDepth set before the tension check, so a tension call on a cell
	/// that already has an effect still hides the sprite but keeps the running effect.
	/// </summary>
	private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{

		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		if (p_isTention && aniObj != null)
		{
			yield break;
		}
		
		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

		if (symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}

		if (multiple)
		{
			Destroy(multiple.gameObject);
		}

		// Cancels a pending scaleDownDone so it cannot switch the box animation off after this
		// call. The box animation then mirrors whether wildMark is active.
		if (wildMark != null)
		{
			StopCoroutine("scaleDownDone");
			wildInBoxAni.SetActive(wildMark.activeSelf);
		}

		// The effect is parented to this cell after creation, so it moves and is removed together
		// with the symbol.
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		// Ids 0 to 3 use 0.8 scale, matching the sprite scale changeSpr gives those ids.
		if(symbolId < 4 ){
			aniObj.localScale = new Vector3(0.8f,0.8f,1f);
		}else {
			aniObj.localScale = Vector3.one;
		}

		SkeletonAnimation aniSkeleton;
		// These ids have a "sub" child. The intro "01" plays once and "loop" is queued straight
		// after. The sub part is switched off after 1.7s, 1.86s or 1.71s for ids 6, 7 and 8, and
		// stays on for id 11. Loop mode skips the intro and hides the sub part at once.
		if (symbolId == 6 || symbolId == 7 || symbolId == 8 || symbolId == 11)
		{
			subAnimation = aniObj.FindChild("sub").gameObject;
			aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
			if (!p_isLoopAni)
			{
				aniSkeleton.state.SetAnimation(0, "01", false);
				aniSkeleton.state.AddAnimation(0, "loop", true, 0f);
				subAnimation.SetActive(true);
				subAnimation.GetComponent<SkeletonAnimation>().Reset();

				if (symbolId == 6)
				{
					yield return new WaitForSeconds(1.7f);
					subAnimation.SetActive(false);
				}
				if (symbolId == 7)
				{
					yield return new WaitForSeconds(1.86f);
					subAnimation.SetActive(false);
				}
				if (symbolId == 8)
				{
					yield return new WaitForSeconds(1.71f);
					subAnimation.SetActive(false);
				}
			}
			else
			{
				aniSkeleton.state.SetAnimation(0, "loop", true);
				subAnimation.SetActive(false);
			}
		}

		// Same intro-then-loop sequence for ids 9 and 12, which have no sub part.
		if (symbolId == 9 || symbolId == 12)
		{
			aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
			if (!p_isLoopAni)
			{
				aniSkeleton.state.SetAnimation(0, "01", false);
				aniSkeleton.state.AddAnimation(0, "loop", true, 0f);
			}
			else
			{
				aniSkeleton.state.SetAnimation(0, "loop", true);
			}
		}

		yield return 0;
	}

	private IEnumerator showBigScaleMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{
		// Example: id 8 on row 1 gives (8 - 6) * 4 + 1 = 9, which is "kitties_high_9_3".
		changeCatSpr((symbolId - 6) * 4 + viewLineIndex);
		yield return 0;
	}

	/// <summary>
	/// Same clean-up as showMarkPro, but it always builds the id-12 effect and leaves the wild mark
	/// and the skeleton animation untouched.
	/// </summary>
	private IEnumerator showScaleMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{

		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		if (p_isTention && aniObj != null)
		{
			yield break;
		}

		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

		if (symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}

		if (multiple)
		{
			Destroy(multiple.gameObject);
		}

		aniObj = rillLine.makeRillMarkEff(12);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		if(symbolId < 4 ){
			aniObj.localScale = new Vector3(0.8f,0.8f,1f);
		}else {
			aniObj.localScale = Vector3.one;
		}

		yield return 0;
	}

	public void showScaleWild() {
		StartCoroutine ("WildScaleAnimation");
	}

	/// <summary>
	/// Puts wildMark 0.001 in front of the sprite so the mark draws over it. Example: depth 10 puts
	/// the sprite at z -(12 + 40 + 30) = -82 and the mark at -82.001. With p_isScale both grow to
	/// 1.3 over 0.5s.
	/// </summary>
	public void changeVariableMark(bool p_isScale)
	{
		wildMark.SetActive(true);
		wildInBoxAni.SetActive (true);
		wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));

		if (p_isScale)
		{
			spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30f);
			HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.EaseInStrong, null);
			HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.EaseInStrong, null);
		}
	}

	/// <summary>
	/// Only ids 13 to 15 go on. The effect is built on the cell holding the middle of the tall
	/// image: the one above for TOP, this cell for MIDDLE1, and the one below for MIDDLE2 and
	/// BOTTOM. pIndex is moved to that cell's row.
	/// </summary>
	public void showCentralAni(int p_depth, bool p_isThrill = false)
	{
		KittiesCSymbolType symbolCenType = KittiesCSymbolType.NONE;
		symbolCenType = getSymbolCenType();
		if(symbolCenType == KittiesCSymbolType.NONE){
			return;
		}
		int pIndex = viewLineIndex;
		KittiesSymbol tSymbolObj = null;
		
		if (centralAniObj != null)
		{
			return;
		}

		Debug.Log("showCentralAni " + symbolCenType);

		// 상
		if ((int)symbolCenType == (int)KittiesCSymbolType.TOP)
		{
			pIndex = pIndex -1;
			// Example: for a cell named "5", the neighbour index comes from 4 passed through
			// makeArrIndex with the reel size.
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
		}
		else if(symbolCenType == KittiesCSymbolType.MIDDLE1){
			makeCentralAni(symbolId,p_depth,pIndex,p_isThrill);
		}
		else if (symbolCenType == KittiesCSymbolType.MIDDLE2)
		{
			pIndex = pIndex +1;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
		}
		else if (symbolCenType == KittiesCSymbolType.BOTTOM)
		{
			pIndex = pIndex +1;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
		}

		if(tSymbolObj != null){
			tSymbolObj.makeCentralAni(symbolId,p_depth,pIndex,p_isThrill);
			Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
		}
	}

	/// <summary>
	/// Builds the effect from this cell's own symbolId, not from p_symbolId. It then hides the
	/// sprites of this cell and of the cells at name - 1, name - 2 and name + 1, so only the tall
	/// effect shows.
	/// </summary>
	public void makeCentralAni(int p_symbolId,int p_depth, int p_viewLineIndex,bool p_isThrill){
		tDepth = p_depth * 1.2f;

		if (centralAniObj != null)
		{
			return;
		}

		centralAniObj = rillLine.makeRillMarkEff(symbolId);
		centralAniObj.parent = myTransform;
		centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		centralAniObj.localScale = Vector3.one;
		spr.SetActive(false);

		KittiesSymbol neighbour = null;
		neighbour = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
		neighbour.spr.SetActive(false);
		
		neighbour = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<KittiesSymbol>();
		neighbour.spr.SetActive(false);
		
		neighbour = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
		neighbour.spr.SetActive(false);
	}

	/// <summary>
	/// Lifts the symbol out of its reel into the grandparent, brings it 100 forward, moves it to
	/// x,y 0 over 0.3s, then scales it to 1.5 over 0.5s. Each wait is 0.01s longer than its tween,
	/// so the tween ends first, before showMarkPro starts the effect.
	/// </summary>
	private IEnumerator showTOTHouseInterval()
	{
		myTransform.parent = myTransform.parent.parent;
		myTransform.localPosition += Vector3.back * 100f;

		HotweenAnimation.MoveTo(myTransform, new Vector3(0f, 0f, myTransform.localPosition.z), 0f, 0.3f, EaseType.Linear, null);

		yield return new WaitForSeconds(0.31f);

		HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0f, 0.5f, EaseType.EaseInStrong, null);

		yield return new WaitForSeconds(0.51f);

		StartCoroutine(showMarkPro(false, (int)tDepth));
	}

	/// <summary>
	/// Removes the box, the effect and the symbol box, but leaves the wild number, the multiplier
	/// and the sprite alone.
	/// </summary>
	void makeMarkAniTran() {
		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		if (symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}
	}
	
	/// <summary>
	/// Replaces any earlier box. The extra 0.001 puts it just in front of an effect placed at the
	/// same depth.
	/// </summary>
	public void showBox()
	{
		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
		boxLineObj.localScale = Vector3.one;
	}

	public void showWildFireBox(bool p_isLoop = false)
	{
		
	}

	/// <summary>
	/// True only for ids 6, 7 and 8, the ids with cat frames and sub effects.
	/// </summary>
	public bool isCentralSymbol(){
		if(symbolId >= 6 && symbolId <= 8)
			return true;
		return false;
	}

	public KittiesCSymbolType getSymbolCenType(){
		if(symbolId == 13){
			return KittiesCSymbolType.BOTTOM;
		}
		else if(symbolId == 14){
			return KittiesCSymbolType.MIDDLE1;
		}
		else if (symbolId == 15)
		{
			return KittiesCSymbolType.TOP;
		}

		return KittiesCSymbolType.NONE;
	}

	public void showFireBox(bool p_isLoop = false)
	{
		
	}

	/// <summary>
	/// Does anything only for id 9. It swaps in a new effect without the tension check or the wider
	/// clean-up of showMarkPro.
	/// </summary>
	public void showJackpot(bool p_isThrill, int p_depth = 0)
	{
		if (symbolId == 9)
		{
			tDepth = p_depth * 1.2f;
			if (aniObj)
			{
				aniDestroy(aniObj.gameObject);
			}
			
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			spr.SetActive(false);
		}
	}

	/// <summary>
	/// With the default -1 it always clears. Otherwise it clears only when p_symbol matches this
	/// symbol. Stopping all coroutines first keeps a pending showMarkPro or scaleDownDone from
	/// changing the cell after it has been reset.
	/// </summary>
	public void hideMark(int p_symbol = -1)
	{
		if (p_symbol != -1 && p_symbol != symbolId)
			return;

		StopAllCoroutines();

		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;

		if (wildMark != null)
		{
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive (false);
		}

		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
			// Needed because aniDestroy clears aniObj only for pooled effects.
			aniObj = null;
		}
		
		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

		if (centralAniObj)
		{
			// The central effect is destroyed outright, not returned through aniDestroy.
			Destroy(centralAniObj.gameObject);
		}
		centralAniObj = null;
	}

	public void hideWildBoxAniMark()
	{
		if (wildInBoxAni != null)
			wildInBoxAni.SetActive(false);
		// Undoes the forward z from changeVariableMark and keeps the x and y position.
		if (wildMark != null)
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
	}

	public void hideWildMark()
	{
		if (wildMark != null)
			wildMark.SetActive(false);
	}

	/// <summary>
	/// Shows the sprite and removes the box and effect. With p_isAni the sprite and wildMark tween
	/// between 1.3 and 1 over 0.2s, and the box animation is switched off 0.2s later. Without it,
	/// everything is reset at once.
	/// </summary>
	public void scaleDown(bool p_isAni)
	{
		spr.SetActive(true);

		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}
		
		spr.transform.localPosition = Vector3.zero;
		if (p_isAni)
		{
			HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);
			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);

			// Started and stopped by name, so a repeated call restarts the 0.2s wait instead of
			// stacking a second one.
			StopCoroutine("scaleDownDone");
			StartCoroutine("scaleDownDone");
		}
		else
		{
			spr.transform.localScale = Vector3.one;
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
	}

	private IEnumerator scaleDownDone()
	{
		yield return new WaitForSeconds(0.2f);
		wildInBoxAni.SetActive(false);
	}

	public void playSymbolSound(int p_symbolId) {
	}

	/// <summary>
	/// When a tall symbol's part sits on an edge row, the cells its image covers get a random
	/// normal id. Random.Range with ints excludes the top, so the ids are 0 to 6. TOP on row 0
	/// fills name - 1 and name - 2; MIDDLE1 fills name - 1 on row 0 or name + 1 on row 2; BOTTOM on
	/// row 2 fills name + 1 and name + 2.
	/// </summary>
	public void changeCentralSymbolToNomal(int p_viewLine)
	{
		viewLineIndex = p_viewLine;
		KittiesCSymbolType symbolCenType = KittiesCSymbolType.NONE;
		
		symbolCenType = getSymbolCenType();
		if ((int)symbolCenType == (int)KittiesCSymbolType.TOP)
		{
			if (viewLineIndex == 0)
			{
				KittiesSymbol tSymbolObj1 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
				tSymbolObj1.changeSpr(Random.Range(0, 7));
				
				KittiesSymbol tSymbolObj2 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<KittiesSymbol>();
				tSymbolObj2.changeSpr(Random.Range(0, 7));
			}
		}
		else if (symbolCenType == KittiesCSymbolType.MIDDLE1)
		{
			if (viewLineIndex == 0)
			{
				KittiesSymbol tSymbolObj1 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
				tSymbolObj1.changeSpr(Random.Range(0, 7));
			}
			else if (viewLineIndex == 2)
			{
				KittiesSymbol tSymbolObj3 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
				tSymbolObj3.changeSpr(Random.Range(0, 7));
			}
		}
		else if (symbolCenType == KittiesCSymbolType.BOTTOM)
		{
			if (viewLineIndex == 2)
			{
				KittiesSymbol tSymbolObj3 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
				tSymbolObj3.changeSpr(Random.Range(0, 7));
				KittiesSymbol tSymbolObj4 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<KittiesSymbol>();
				tSymbolObj4.changeSpr(Random.Range(0, 7));
			}
		}
	}

	/// <summary>
	/// Fills the cells a tall symbol covers with the ids of its other parts. Example: BOTTOM id 13
	/// on row 2 sets name + 1 to 14 and name + 2 to 15, and TOP id 15 on row 0 sets name - 1 to 14
	/// and name - 2 to 13. changeSpr records those ids without changing the sprite, since they are
	/// beyond symbolSprNames.
	/// </summary>
	public void changeSymbolToUnVeiw()
	{
		KittiesCSymbolType symbolCenType = KittiesCSymbolType.NONE;

		if (viewLineIndex == 2)
		{			
			if (myTransform == null)
				myTransform = transform;

			// Falls back to the parent's reel component when the reel reference is not set.
			if (rillLine == null)
				rillLine = myTransform.parent.GetComponent<KittiesRillLine>();

			symbolCenType = getSymbolCenType();
			if (symbolCenType == KittiesCSymbolType.MIDDLE1)
			{
				KittiesSymbol tSymbolObj1 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
				tSymbolObj1.changeSpr(symbolId + 1);
			}
			else if (symbolCenType == KittiesCSymbolType.BOTTOM)
			{
				KittiesSymbol tSymbolObj3 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<KittiesSymbol>();
				tSymbolObj3.changeSpr(symbolId + 1);
				KittiesSymbol tSymbolObj4 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<KittiesSymbol>();
				tSymbolObj4.changeSpr(symbolId + 2);
			}
		}
		else if(viewLineIndex == 0){
			if (myTransform == null)
				myTransform = transform;
			
			if (rillLine == null)
				rillLine = myTransform.parent.GetComponent<KittiesRillLine>();
			
			symbolCenType = getSymbolCenType();
			if ((int)symbolCenType == (int)KittiesCSymbolType.TOP)
			{
				KittiesSymbol tSymbolObj1 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
				tSymbolObj1.changeSpr(symbolId - 1);
				KittiesSymbol tSymbolObj2 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<KittiesSymbol>();
				tSymbolObj2.changeSpr(symbolId - 2);
			}
			else if(symbolCenType == KittiesCSymbolType.MIDDLE1){
				KittiesSymbol tSymbolObj1 = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<KittiesSymbol>();
				tSymbolObj1.changeSpr(symbolId - 1);
			}
		}
	}

	/// <summary>
	/// Each call destroys the previous edge object and makes a new copy of LowEdge. The edge is
	/// shown only for ids 0 to 3, silver for id 0 and gold for ids 1 to 3. For ids at or above
	/// symbolSprNames.Length, only symbolId and the edge change.
	/// </summary>
	public void changeSpr(int p_symbolId)
	{
		symbolId = p_symbolId;

		if (wildMark != null) {
			wildMark.SetActive (false);
		}

		tk2dSprite spr0 = spr.GetComponent<tk2dSprite>();

		if (lowEdgeObj != null) {
			Destroy(lowEdgeObj.gameObject);
		}

		Transform lowEdgeTrns = Instantiate(LowEdge.transform) as Transform;
		lowEdgeObj = lowEdgeTrns;
		lowEdgeTrns.gameObject.SetActive(false);
		lowEdgeTrns.parent = myTransform;
		lowEdgeTrns.localPosition = Vector3.back;
		lowEdgeTrns.localScale = Vector3.one;
		tk2dSprite spLowEdge = lowEdgeTrns.gameObject.GetComponent<tk2dSprite>();
		
		if(p_symbolId < 4 ){
			spr0.SetSprite(rillLine.symbolCollections[0],symbolSprNames[p_symbolId]);
			spr0.scale = new Vector3(0.8f,0.8f,1f);
			if (p_symbolId == 0) {
				spLowEdge.SetSprite(rillLine.lowSymbolEdge, "kitties_common_silver");
			} else {
				spLowEdge.SetSprite(rillLine.lowSymbolEdge, "kitties_common_gold");
			}
			lowEdgeTrns.gameObject.SetActive(true);
		}else if (p_symbolId < symbolSprNames.Length) {
			spr0.SetSprite(rillLine.symbolCollections[1],symbolSprNames[p_symbolId]);
			spr0.scale = new Vector3(1f,1f,1f);
			lowEdgeTrns.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Uses collection 2 and sets symbolId no differently from before, so the id keeps its normal
	/// value while the cat frame shows.
	/// </summary>
	public void changeCatSpr(int p_symbolId) {

		if (wildMark != null) {
			wildMark.SetActive (false);
		}

		tk2dSprite spr0 = spr.GetComponent<tk2dSprite>();
		
		spr0.SetSprite(rillLine.symbolCollections[2],symbolCatSprNames[p_symbolId]);
		spr0.scale = new Vector3(1f,1f,1f);
	}

	/// <summary>
	/// Resets the sprite's transform scale and sets the frame by name, within its current
	/// collection, to the name for the current id.
	/// </summary>
	public void setBlurSpr(bool p_isBlur)
	{
		tk2dSprite spr0 = spr.GetComponent<tk2dSprite>();
		spr0.transform.localScale = Vector3.one;
		spr0.SetSprite(symbolSprNames[symbolId]);
	}

	/// <summary>
	/// Unlike showMarkPro, it leaves the sprite visible under the effect and uses the larger 130
	/// depth offset. It sets checkVariable first, so aniDestroy hides this effect instead of
	/// replaying its closing animation.
	/// </summary>
	private IEnumerator showTransMarkPro(bool p_IsScale, int p_depth = 0, int p_variable = -1, bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{
		tDepth = p_depth * 1.2f;
		
		if (p_isTention && aniObj != null)
		{
			yield break;
		}
		
		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}
		
		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}
		
		if (symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}
		
		if (multiple)
		{
			Destroy(multiple.gameObject);
		}
		
		if (wildMark != null)
		{
			StopCoroutine("scaleDownDone");
			wildInBoxAni.SetActive(wildMark.activeSelf);
		}
		
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markTransAniAddDepth);
		aniObj.localScale = Vector3.one;
		
		SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
		checkVariable = true;

		aniSkeleton.state.SetAnimation(0, "01", false);
		aniSkeleton.Reset ();
		// Sound 12 plays with the effect. After 2.2s the sprite changes to the new id and sound 13
		// plays, followed by 0.8s more before the effect is removed.
		KittiesSlotManager.sndPlayer.playSound(12);
		yield return new WaitForSeconds (2.2f);

		changeSpr (p_variable -1);
		KittiesSlotManager.sndPlayer.playSound(13);
		yield return new WaitForSeconds (0.5f);

		yield return new WaitForSeconds(0.3f);
		
		if (aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		// changeSpr has already stored this id; it is set again after the effect is removed.
		symbolId = p_variable - 1;
		if (p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0f, 0.5f, EaseType.EaseInStrong, null);
		}
	}
}
