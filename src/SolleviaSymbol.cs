/*
 * Drives a single reel cell: it swaps the cell's sprite between symbol ids and shows or clears win
 * effects that rillLine creates for the cell. The show methods hide spr and place an effect under
 * this transform, at a depth derived from the caller's depth. hideMark undoes that by removing the
 * effect, stopping coroutines and restoring spr. Central symbols (ids 13 to 15) span three cells
 * and reach their neighbour cells through rillLine, using this GameObject's name parsed as an
 * integer reel index, so cells must be named with their index. aniObj is the shared effect slot,
 * and each show path removes the previous effect before making a new one.
 */
using System;
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SolleviaSymbol : MonoBehaviour {
	/// <summary>
	/// Position of a cell inside a three-cell central symbol, as returned by getSymbolCenType; NONE
	/// for any other symbol.
	/// </summary>
	public enum SolleviaCSymbolType {
		TOP = 0,
		MIDDLE1,
		BOTTOM,
		NONE
	};

	public GameObject spr;

	private Transform myTransform;
	public	int symbolId;
	public GameObject symbolMask;
	public GameObject wildMark;
	public GameObject wildInBoxAni;
	/// <summary>
	/// Visible row of this cell; changeCentralSymbolToNomal treats 0 as the top row and 2 as the
	/// bottom row.
	/// </summary>
	public int viewLineIndex;
	private Transform aniObj;
	private Transform centralAniObj;
	public Transform boxLinePre;
	public Transform fireBoxLinePre;
	private Transform boxLineObj;
	private Transform aniWildNumObj;

	private Transform symbolBoxObj;

	/// <summary>
	/// Last depth passed to a show method, multiplied by 1.2; effects are placed this far plus
	/// markAniAddDepth along -z.
	/// </summary>
	public float tDepth;
	public int depth;
	public SolleviaRillLine rillLine;

	public Transform multiplePre;
	private Transform multiple;
	
	/// <summary>
	/// Indexed by symbol id, so valid ids run from 0 to 22; changeSpr reads ids below 4 from
	/// symbolCollections[0] and the rest from symbolCollections[1].
	/// </summary>
	public static string[] symbolSprNames = {
		"low_144x124_2" , "low_144x124_3" , "low_144x124_4" , "low_144x124_5" , 
		"sollevia_mid_5" , "sollevia_mid_6" ,
		"sollevia_high_7" , "sollevia_high_8" , "sollevia_high_9" ,
		"sollevia_special_10" , "sollevia_special_11" , "sollevia_special_12" , "sollevia_special_13" ,"sollevia_special_14" , "sollevia_special_15" , "sollevia_special_16" , "sollevia_special_17" , "sollevia_special_18" , "sollevia_special_19" , "sollevia_special_20" ,"sollevia_special_21" , "sollevia_special_22" , "sollevia_special_23"
	};

	private bool isWildChangeSndPlayed;

	// for tweener
	private Tweener[] tweeners = new Tweener[3];
	private float scaleValue = 1.3f;
	/// <summary>
	/// Extra offset along -z added on top of tDepth for every effect and box line.
	/// </summary>
	private float markAniAddDepth = 40.0f;
	
	void Awake() {
		myTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		// The mask is turned on only by showMarkPro and off again by hideMark.
		symbolMask.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Starts showMarkPro with scaling off, so the effect stays at scale 1.
	/// </summary>
	public void showMark(int p_type , int p_depth , bool p_isLoopAni = false , bool p_isTention = false ,bool p_isBallChange = false) {
		StartCoroutine(showMarkPro(false , p_depth , p_isLoopAni , p_isTention , p_isBallChange));
	}
	
	public void showScaleMark(int p_type , int p_depth , bool p_isLoopAni = false , bool p_isTention = false ,bool p_isBallChange = false) {
		StartCoroutine(showScaleMarkPro(false , p_depth , p_isLoopAni , p_isTention , p_isBallChange));
	}
	
	/// <summary>
	/// Effects for ids below 4 are destroyed; for other ids the OPObject component's hide is called
	/// instead, so those effect objects must carry OPObject.
	/// </summary>
	private void aniDestroy(GameObject p_obj) {
		if (symbolId < 4) {
			Destroy(p_obj);
		} else {
			p_obj.GetComponent<OPObject>().hide();
		}
	}
	
	IEnumerator showMarkPro(bool p_IsScale , int p_depth = 0 , bool p_isLoopAni = false , bool p_isTention = false , bool p_isSymbolPayline = false) {
		spr.SetActive(false);
		// Example: p_depth 5 gives tDepth 6, so the effect sits at z -46 (6 plus markAniAddDepth
		// 40).
		tDepth			= p_depth * 1.2f;

		// get anim-cache
		if (aniObj) {
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}

		// Ids 11 and above stop here after the old effect is removed, so spr stays hidden and no
		// new effect is made.
		if (symbolId >= 11 && symbolId <= 13) {
		    yield break;
		} else if (symbolId > 13) {
		   yield break;
		}
		
		aniObj = rillLine.makeRillMarkEff(symbolId);

		// Ids 9 and 10 play the "01" clip once, then the "loop" clip queued behind it repeats.
		if(symbolId == 10 || symbolId == 9)
		{
			var aniSkeleton = aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
			aniSkeleton.loop = false;
			aniSkeleton.state.SetAnimation(0, "01", false);
			aniSkeleton.state.AddAnimation(0, "loop", true, 0.01f);
		}
		
		aniObj.gameObject.SetActive(true);
		aniObj.parent			= myTransform;
		aniObj.localPosition	= Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale		= Vector3.one;

		symbolMask.gameObject.SetActive(true);
		// The optional scale tween to 1.3 over 0.5 s starts one frame after the effect is placed.
		yield return 0;
		if(p_IsScale) {
			HotweenAnimation.ScaleTo(aniObj , Vector3.one * scaleValue , 0f , 0.5f , EaseType.AnimationCurve);
		}
	}
	
	IEnumerator showScaleMarkPro(bool p_IsScale , int p_depth = 0 , bool p_isLoopAni = false , bool p_isTention = false , bool p_isSymbolPayline = false) {
		if (symbolId >= 11) { // wild는 스킵
			yield break;
		}
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;

		// When a tension call finds an effect already showing, that effect is kept and nothing
		// else is cleared.
		if(p_isTention && aniObj != null) {
			yield break;
		}
		
		if (aniObj) {
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		// Besides aniObj, the wild-number, symbol-box and multiple objects are destroyed, so a
		// scale mark replaces every overlay on the cell.
		if (aniWildNumObj) {
			Destroy(aniWildNumObj.gameObject);
		}
		if (symbolBoxObj) {
			Destroy(symbolBoxObj.gameObject);
		}
		
		if (multiple) {
			Destroy(multiple.gameObject);
		}
			
		// get anim-cache
		aniObj = rillLine.makeRillMarkEff(12);

		// The effect was made for id 12 whatever this cell's own id is, and is then placed the
		// same way as in showMarkPro.
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;
		
		yield return 0;
	}
	
	public void showScaleWild() {
		StartCoroutine("WildScaleAnimation");
	}
	
	/// <summary>
	/// Picks which cell of a central symbol hosts its animation: TOP hands it to the cell above
	/// (name - 1), BOTTOM to the cell below (name + 1), and MIDDLE1 keeps it; makeCentralAni on the
	/// host then hides the host's and both its neighbours' sprites.
	/// </summary>
	public void showCentralAni(int p_depth , bool p_isThrill = false) {
		SolleviaCSymbolType tSymbolType = SolleviaCSymbolType.NONE;
		/// get central cnt
		tSymbolType = getSymbolCenType();

		if(tSymbolType == SolleviaCSymbolType.NONE)
			return; 
		
		int tViewLineIndex		= viewLineIndex;
		SolleviaSymbol tSymbolObj = null;
		// Returns if this cell already shows a central animation; the check is on this cell, not
		// on the host chosen below.
		if (centralAniObj != null) {
			return;
		}

		Debug.Log("showCentralAni " + tSymbolType.ToString());
		
		if (tSymbolType == SolleviaCSymbolType.TOP) {
			// tViewLineIndex follows the host, e.g. a TOP piece on row 1 gives row 0 to the cell
			// above.
			tViewLineIndex--;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<SolleviaSymbol>();
		} else if (tSymbolType == SolleviaCSymbolType.MIDDLE1) {
			makeCentralAni(symbolId , p_depth , tViewLineIndex , p_isThrill);
		} else if (tSymbolType == SolleviaCSymbolType.BOTTOM) {
			tViewLineIndex++;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<SolleviaSymbol>();
		}

		if(tSymbolObj != null) {
			tSymbolObj.makeCentralAni(symbolId , p_depth , tViewLineIndex , p_isThrill);
			Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
		}
	}

	/// <summary>
	/// Places the central animation on this cell and hides the sprites of the cells above (-1)
	/// and below (+1), so only the animation shows across the span.
	/// </summary>
	public void makeCentralAni(int p_symbolId , int p_depth , int p_viewLineIndex , bool p_isThrill) {
		// tDepth is updated even when an animation already exists and the method returns.
		tDepth = p_depth * 1.2f;

		if (centralAniObj != null) {
			return;
		}

		centralAniObj = rillLine.makeRillMarkEff(symbolId);
		
		centralAniObj.parent = myTransform;
		centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		centralAniObj.localScale = Vector3.one;

		spr.SetActive(false);

		SolleviaSymbol tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) - 1)).GetComponent<SolleviaSymbol>();
		tSymbolObj.spr.SetActive(false);

		tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) + 1)).GetComponent<SolleviaSymbol>();
		tSymbolObj.spr.SetActive(false);
	}

	/// <summary>
	/// Moves the cell from its parent to its grandparent, pulls it 100 units along -z, slides it to
	/// x,y 0 in 0.3 s, then scales it to 1.5 in 0.5 s. Each wait is 0.01 s longer than its tween so
	/// the next step begins after the tween ends. showMarkPro then receives tDepth truncated to int
	/// and multiplies it by 1.2 again, e.g. a tDepth of 6 becomes 7.2.
	/// </summary>
	IEnumerator showTOTHouseInterval() {
		myTransform.parent	= myTransform.parent.parent;
		
		myTransform.localPosition += Vector3.back * 100;
		
		HotweenAnimation.MoveTo(myTransform , new Vector3(0.00f , 0.00f , myTransform.localPosition.z) , 0f , 0.3f , EaseType.Linear);

		yield return new WaitForSeconds(0.31f);

		HotweenAnimation.ScaleTo(myTransform , Vector3.one * 1.5f , 0f , 0.5f , EaseType.AnimationCurve);
		
		yield return new WaitForSeconds(0.51f);

		StartCoroutine (showMarkPro(false , (int)tDepth , false , false));
	}

	/// <summary>
	/// Removes the box line, the effect and the symbol box, and leaves spr as it is.
	/// </summary>
	private void makeMarkAniTran() {
		if (boxLineObj) {
			Destroy(boxLineObj.gameObject);
		}
		
		if (aniObj) {
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		
		if (symbolBoxObj) {
			Destroy(symbolBoxObj.gameObject);
		}
	}
	
	public void showBox() {
		if (boxLineObj) {
			Destroy(boxLineObj.gameObject);
		}
		
		boxLineObj = UnityEngine.Object.Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		// Uses the depth field, not tDepth; the extra 0.001 sets the box apart from an effect at
		// the same depth, e.g. depth 5 puts it at z -46.001 against -46 for an effect with tDepth
		// 6.
		boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
		boxLineObj.localScale = Vector3.one;
	}

	/// <summary>
	/// Maps ids 13, 14 and 15 to BOTTOM, MIDDLE1 and TOP; every other id gives NONE.
	/// </summary>
	public SolleviaCSymbolType getSymbolCenType() {
		if(symbolId == 13) {
			return SolleviaCSymbolType.BOTTOM;
		} else if(symbolId == 14) {
			return SolleviaCSymbolType.MIDDLE1;
		} else if(symbolId == 15) {
			return SolleviaCSymbolType.TOP;
		}
		return SolleviaCSymbolType.NONE;
	}
	
	public void showJackpot(bool p_isThrill , int p_depth = 0) {
		// Only id 9 reacts; the effect is placed as in showMarkPro, but symbolMask is left as it
		// is.
		if(symbolId == 9){
			tDepth			= p_depth * 1.2f;
			
			// get anim-cache
			if (aniObj) {
				aniDestroy(aniObj.gameObject);
				aniObj = null;
			}
			
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			
			spr.SetActive (false);
		}
	}
	
	public void hideMark(int p_symbol = -1) {

		// For ids 12 and 18 outside a Normal spin the method returns before touching anything, so
		// the effect and the hidden sprite stay on screen; in a Normal spin the rill manager's
		// shared win animations for that id are hidden first.
		if (symbolId == 12) {
			SolleviaRillManager rillManager = GameObject.FindObjectOfType<SolleviaRillManager>();
			if(rillManager.slotManager._espin != SolleviaSlotManager.eSpin.Normal) return;
			
			rillManager.ska3WinAni.gameObject.SetActive(false);
			
			rillManager = null;

		}else if(symbolId == 18){
			
			SolleviaRillManager rillManager = GameObject.FindObjectOfType<SolleviaRillManager>();
			if(rillManager.slotManager._espin != SolleviaSlotManager.eSpin.Normal) return;
			rillManager.ska9BoxBoomAni.gameObject.SetActive(false);
			rillManager.ska9BoxBoomAni_2.gameObject.SetActive(false);
			
			rillManager = null;
			
		}
		
		if (aniObj) {
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		
		// A p_symbol other than -1 that differs from symbolId still loses the effect removed
		// above, but spr stays hidden and coroutines keep running.
		if (p_symbol != -1) {
			if (p_symbol != symbolId) {
				return;
			}
		}
		
		
		// Stopping coroutines cancels any pending showMarkPro or showTOTHouseInterval step that
		// would hide spr again.
		StopAllCoroutines();
		
		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;
			
		symbolMask.gameObject.SetActive (false);
	}
	
	public void playSymbolSound(int p_symbolId) {
	}
	
	/// <summary>
	/// Stores the view row, then refills the cells that a central symbol covers outside the view
	/// with random ids 0 to 6 (Range's upper bound is exclusive). TOP on row 0 refills name - 1 and
	/// name - 2; MIDDLE1 refills name - 1 on row 0 or name + 1 on row 2; BOTTOM on row 2 refills
	/// name + 1 and name + 2.
	/// </summary>
	public void changeCentralSymbolToNomal(int p_viewLine) {
		viewLineIndex = p_viewLine;
		SolleviaCSymbolType tSymbolType = SolleviaCSymbolType.NONE;
		tSymbolType = getSymbolCenType();
		if (tSymbolType == SolleviaCSymbolType.TOP) {
			if (viewLineIndex == 0) { // top inner file
				SolleviaSymbol tSymbolObj = rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) - 1)).GetComponent<SolleviaSymbol>();
				tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));
				
				tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) - 2)).GetComponent<SolleviaSymbol>();
				tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));
			}
		} else if (tSymbolType == SolleviaCSymbolType.MIDDLE1) {
			if (viewLineIndex == 0) { // inner top
				SolleviaSymbol tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) - 1)).GetComponent<SolleviaSymbol>();
				tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));
			} else if (viewLineIndex == 2) { // inner bottom
				SolleviaSymbol tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) + 1)).GetComponent<SolleviaSymbol>();
				tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));
			}
		} else if (tSymbolType == SolleviaCSymbolType.BOTTOM && viewLineIndex == 2) { // bottom inner file
			SolleviaSymbol tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) + 1)).GetComponent<SolleviaSymbol>();
			tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));

			tSymbolObj 	= rillLine.getRillObj (N_Utils.makeArrIndex(rillLine.rillSize , Convert.ToInt32(myTransform.name) + 2)).GetComponent<SolleviaSymbol>();
			tSymbolObj.changeSpr(UnityEngine.Random.Range (0 , 7));
		}
	}

	/// <summary>
	/// Sets symbolId and spr's sprite together; p_symbolId must be a valid index into
	/// symbolSprNames.
	/// </summary>
	public void changeSpr (int p_symbolId) {
		symbolId	= p_symbolId;
		
		if (wildMark != null) {
			wildMark.SetActive(false);
		} 
		tk2dSprite tSpr	= spr.GetComponent<tk2dSprite>();
		if (p_symbolId < 4) {
			tSpr.SetSprite(rillLine.symbolCollections[0] , symbolSprNames[p_symbolId]);
		} else {
			tSpr.SetSprite(rillLine.symbolCollections[1] , symbolSprNames[p_symbolId]);
		}
	}

	int nFakeSymbolId = -1;
	/// <summary>
	/// Saves the current id before showing p_symbolId so that ChangeBackAginSpr can restore it; a
	/// second call before the restore saves the fake id that is showing instead.
	/// </summary>
	public void changeFakeSpr (int p_symbolId) {
		nFakeSymbolId = symbolId;
		symbolId	= p_symbolId;		
		if (wildMark != null) {
			wildMark.SetActive(false);
		} 
		tk2dSprite tSpr	= spr.GetComponent<tk2dSprite>();
		if (p_symbolId < 4) {
			tSpr.SetSprite(rillLine.symbolCollections[0] , symbolSprNames[p_symbolId]);
		} else {
			tSpr.SetSprite(rillLine.symbolCollections[1] , symbolSprNames[p_symbolId]);
		}
	}

	// Jackpot and WildGa and BonusGa symbol value change to random value
	private void ChangeDeleteSymbol(bool _isNormalSpin)
	{
		// A normal spin replaces ids 11 and above, and any other spin replaces ids 9 and above,
		// each with a random id from 0 to 7.
		if(_isNormalSpin)
		{
			if(symbolId >= 11)
			{
				int tSymbolId = UnityEngine.Random.Range (0 , 8);
				changeSpr(tSymbolId);
			}
		}
		else
		{
			if(symbolId >= 9) {
				int tSymbolId = UnityEngine.Random.Range (0 , 8);
				changeSpr(tSymbolId);
			}
		}
	}

	private void ChangeBackAginSpr()
	{
		// -1 means no fake id is pending; resetting it afterwards keeps a second call from
		// restoring twice.
		if(nFakeSymbolId == -1) return;
		Debug.LogWarning("nFakeSymbolId - " + nFakeSymbolId);
		symbolId =nFakeSymbolId;
		nFakeSymbolId = -1;
		changeSpr(symbolId);
	}
}
