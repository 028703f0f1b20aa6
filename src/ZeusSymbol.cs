/*
 * Drives one reel cell of a slot reel. It sets the cell's tk2d sprite from a symbol id. On a win
 * it swaps that sprite for a Spine effect obtained from the owning ZeusRillLine, and later tears
 * the effect down again. Ids 13 to 15 form a three-cell tall symbol; the cell type picks
 * neighbours, found by parsing this object's name as its index in the reel, whose sprites are
 * hidden or redrawn. Callers show marks through showMark, showScatterMark, showCentralAni or
 * showJackpot and clear them with hideMark, and z offsets built from a depth keep effects in front
 * of the sprite.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System;
using Holoville.HOTween;

public class ZeusSymbol : MonoBehaviour
{
	/// <summary>
	/// Symbol image
	/// </summary>
	public GameObject spr;

    /// <summary>
    /// Second sprite layered over spr for ids 9 and 11. It is hidden in Awake and by changeSpr for
    /// all other ids, and ChangeTabSprDepth moves it along z.
    /// </summary>
    public tk2dSprite gdSpr;

	/// <summary>
	/// Which of the three cells of a tall symbol this cell holds. getSymbolCenType maps id 15 to
	/// TOP, 14 to MIDDLE1, 13 to BOTTOM and every other id to NONE.
	/// </summary>
	public enum ZeusCSymbolType
	{
		TOP = 0,
		MIDDLE1 = 1,
		BOTTOM = 2,
		NONE = 3
	};
	
	private string[] wildAnim = new string[]{"01", "x2", "x3", "x5", "x8", "x10", "x15", "x30", "x50"};
	private string[] wildLoopAnim = new string[]{"loop", "x2_loop", "x3_loop", "x5_loop", "x8_loop", "x10_loop", "x15_loop", "x30_loop", "x50_loop"};
	private Tweener[] tweeners = new Tweener[3];
	/// <summary>
	/// Target scale of the bounce tweens, and the start scale of the yoyo tween in scaleDown.
	/// </summary>
	private float scaleValue = 1.3f;
	/// <summary>
	/// Extra z offset added to the caller's depth so effects sit in front of the sprite. For depth
	/// 2, tDepth is 2.4 and the effect goes to z -(2.4 + 40) = -42.4.
	/// </summary>
	private float markAniAddDepth = 40f;
	
	private Transform myTransform;
	
	/// <summary>
	/// Index into symbolSprNames and symbolBlurSprNames. changeSpr stores only ids below 13; a
	/// higher id marks the cell as dummy instead.
	/// </summary>
	public int symbolId = 0;
	
	/// <summary>
	/// Sprite names indexed by symbol id. Ids 0 to 3 are looked up in symbolCollections[0] and all
	/// higher ids in symbolCollections[1].
	/// </summary>
	public static string[] symbolSprNames = new string[]
	{
		"low_144x124_2",		//Symbol ID = 0
		"low_144x124_3",		//Symbol ID = 1
		"low_144x124_4",		//Symbol ID = 2
		"low_144x124_5",		//Symbol ID = 3
		"zeus_high_5",		//Symbol ID = 4
		"zeus_high_6",		//Symbol ID = 5
		"zeus_high_7",		//Symbol ID = 6
		"zeus_high_8",		//Symbol ID = 7
		"zeus_high_9",		//Symbol ID = 8
		"zeus_special_10",		//Symbol ID = 9
		"zeus_special_11",	//Symbol ID = 10
		"zeus_special_12",	//Symbol ID = 11
		"zeus_special_13",	//Symbol ID = 12
		"zeus_special_14",	//Symbol ID = 13
		"zeus_special_15",	//Symbol ID = 14
		"zeus_special_16",	//Symbol ID = 15
	};
	
	public static string[] symbolSprWildMultipleNames = 
	{
		"fsb_special_13_2",
		"fsb_special_13_3",
		"fsb_special_13_5",
		"fsb_special_13_8",
		"fsb_special_13_10",
		"fsb_special_13_15",
		"fsb_special_13_30",
		"fsb_special_13_50",
	};
	
	/// <summary>
	/// Blurred sprite names used by setBlurSpr while the reel spins, indexed by symbol id like
	/// symbolSprNames.
	/// </summary>
	private static string[] symbolBlurSprNames = new string[]
	{			
		"low_j_b",				//Symbol ID = 0
		"low_q_b",				//Symbol ID = 1
		"low_k_b",				//Symbol ID = 2
		"low_a_b",				//Symbol ID = 3
		"slugger_mid_5_b",		//Symbol ID = 4
		"slugger_mid_6_b",		//Symbol ID = 5
		"slugger_mid_7_b",  	//Symbol ID = 6
		"slugger_high_8_b", 	//Symbol ID = 7
		"slugger_high_9_b",		//Symbol ID = 8
		"slugger_special_10_b",	//Symbol ID = 9
		"slugger_special_11_b", //Symbol ID = 10
		"slugger_special_11_b",	//Symbol ID = 11
		"slugger_special_11_b",	//Symbol ID = 12
		"slugger_special_14_b", //Symbol ID = 13
		"slugger_special_15_b", //Symbol ID = 14
		"slugger_special_16_b", //Symbol ID = 15
	};
	
	/// <summary>
	/// Mask added on this sprite when stopping results in symbol marking.
	/// </summary>
	public GameObject symbolMask;
	
	/// <summary>
	/// WILD mark, disabled by default.
	/// </summary>
	public GameObject wildMark;
	
	public GameObject wildInBoxAni;
	
	public int viewLineIndex;									// The index of the line where the processed sweeping lines are active.
	
	/// <summary>
	/// Current win effect, made by rillLine.makeRillMarkEff. When it carries an OPObject it goes
	/// back through aniDestroy instead of being destroyed.
	/// </summary>
	public Transform aniObj;
	
	/// <summary>
	/// Effect of a tall symbol. While it is set, showCentralAni and makeCentralAni return early, so
	/// one effect serves all three cells until hideMark clears it.
	/// </summary>
	private Transform centralAniObj;
	
	public Transform boxLinePre;
	/// <summary>
	/// Box image of the actual symbol.
	/// </summary>
	public Transform fireBoxLinePre;
	
	/// <summary>
	/// Box made from boxLinePre by showBox. showBox destroys any earlier box before making a new
	/// one, and hideMark and scaleDown destroy it too.
	/// </summary>
	private Transform boxLineObj;
	/// <summary>
	/// z positions for gdSpr: v3FirstDepth while idle, v3AnimationDepth while an effect plays over
	/// it.
	/// </summary>
	private readonly Vector3 v3FirstDepth = new Vector3(0f , 0 ,-13f);
	private readonly Vector3 v3AnimationDepth = new Vector3(0f , 0 ,-60f);
	private Transform aniWildNumObj;
	private Transform symbolBoxObj;
	
	/// <summary>
	/// Child skeleton named 9_1 under the id 9 effect, played alongside the main skeleton.
	/// </summary>
	private SkeletonAnimation skaAniDeck;
	
	/// <summary>
	/// Caller depth times 1.2, stored by the show methods; showTOTHouseInterval reads it back.
	/// </summary>
	public float tDepth = 0.0f;
	
	public int depth = 0;
	
	public ZeusRillLine rillLine;
	
	public Transform multiplePre;
	private Transform multiple;
	
	private bool isWildChangeSndPlayed;
	/// <summary>
	/// Id to redraw once hideMark clears a dummy cell; ChangeOn reads it 0.8 seconds later.
	/// </summary>
	private int nMarkSymbolFakeId;
	/// <summary>
	/// Set when changeSpr gets an id of 13 or more. While it is set, showMark shows nothing and
	/// returns true, and hideMark clears it and schedules ChangeOn.
	/// </summary>
	public bool isDummyImg;
	
	/// <summary>
	/// Shake offsets along x used by ShakeSymbol, which reassigns them at the start of each run.
	/// </summary>
	private Vector3 v3FirstLeftPos = new Vector3(-3f,0,0);
	private Vector3 v3LeftShakePos = new Vector3(-6f,0,0);
	private Vector3 v3RightShakePos = new Vector3(6f,0,0);
	
	private void Awake()
	{
		// changeSymbolToUnVeiw fills this itself when it is still null.
		myTransform = transform;
		gdSpr.gameObject.SetActive(false);
	}
	
	void Start ()
	{
		symbolMask.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// DO IT WHEN GAME FINISHED
	/// </summary>
	private void OnDisable()
	{		
		// Only hides the current effect through its OPObject. aniObj keeps its reference, and an
		// effect without OPObject is left as it is.
		if(aniObj != null)
		{
			OPObject opObj = aniObj.GetComponent<OPObject>();
			
			if(opObj != null)
			{
				opObj.hide();
			}
		}
	}

	/*------------------------------------------------------------------*/
	/// <summary>
	/// ZeusSymbol - Update is called once per frame
	/// </summary>
	/*------------------------------------------------------------------*/
	void Update ()
	{
	}
	
	/// <summary>
	/// Disposes of an effect. An object with an OPObject gets a Reset message, has its position
	/// reset and is set to hide after 0.05 seconds, and aniObj is cleared. Any other object is
	/// destroyed outright, and null does nothing.
	/// </summary>
	public void aniDestroy(GameObject p_obj)
	{
		if (p_obj == null)
			return ;
		
		OPObject opObj = p_obj.GetComponent<OPObject>();
		
		if(opObj != null)
		{
			// DontRequireReceiver keeps SendMessage from raising an error when no component
			// handles Reset.
			p_obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			p_obj.GetComponent<OPObject>().resetPos();
			p_obj.GetComponent<OPObject>().autoHideTime = 0.05f;
			aniObj = null;
		}
		else
		{
			Destroy(p_obj);
		}
	}
		
	/// <summary>
	/// Reflexible sweeping along the reel
	/// </summary>
	public bool showMark(int p_type, int p_depth,  bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		// Starts showMarkPro without the bounce scale, passing p_isBallChange as its last
		// argument. Returns true, having done nothing, for a dummy cell, and false once the
		// coroutine is started.
		if (isDummyImg)
			return true ;
		
		symbolMask.SetActive(true);
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
		return false ;
	}
	
	public void showScatterMark(int p_type, int p_depth,  bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		// Unlike showMark there is no dummy check here and no return value, and showScatterMarkPro
		// always builds effect 12.
		symbolMask.SetActive(true);
		StartCoroutine(showScatterMarkPro( p_type, false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}

	private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0,  bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{				
		// Hides the sprite and clears every earlier effect. For ids below 13 it then builds the
		// effect and starts its Spine animations: the intro 01 followed by a looping loop, or only
		// loop when p_isLoopAni is set.
		spr.SetActive(false);
		symbolMask.SetActive(true);
		// Each depth step is 1.2 along z, so depth 3 gives tDepth 3.6.
		tDepth = p_depth * 1.2f;
		
		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		if(aniWildNumObj)
			Destroy(aniWildNumObj.gameObject);
		if(symbolBoxObj)
			Destroy(symbolBoxObj.gameObject);
		if(multiple)
			Destroy(multiple.gameObject);

		if(wildMark != null)
		{
			// Cancels a pending scaleDownDone, so it cannot hide wildInBoxAni after the next line
			// copies wildMark's visibility to it.
			StopCoroutine("scaleDownDone");
			wildInBoxAni.SetActive(  wildMark.activeSelf	);
		}

		// Ids 13 and up get no effect here; the sprite stays hidden and the coroutine stops.
		if (symbolId < 13)
		{
			aniObj = rillLine.makeRillMarkEff(symbolId);			
		}
		else
		{
			yield break ;
		}

		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		// Id 11 sits 40 further toward the camera. With tDepth 2.4 it lands at z -82.4, against
		// -42.4 for the other ids.
		if (symbolId == 11)
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth + 40);
		else
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;
		
		// Ids 10 and 11 use a single skeleton. AddAnimation with a delay of 0 queues loop to start
		// as soon as 01 ends.
		if (symbolId == 11 || symbolId == 10)
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
			
			if(p_isLoopAni == false)
			{
	            aniSkeleton.state.SetAnimation(0, "01", false);
	            aniSkeleton.state.AddAnimation(0, "loop", true, 0);
			}
			else
			{
				aniSkeleton.state.SetAnimation(0, "loop", true);
			}
        }
        else if (symbolId == 9)
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
            // The id 9 effect must have a child named 9_1 with a SkeletonAnimation; otherwise Find
            // returns null and GetComponent throws.
            skaAniDeck = aniObj.Find("9_1").GetComponent<SkeletonAnimation>();
            
			if(p_isLoopAni == false)
			{
				aniSkeleton.state.SetAnimation(0, "01", false);
	            aniSkeleton.state.AddAnimation(0, "loop", true, 0);
	
	            skaAniDeck.Reset();
	            skaAniDeck.state.SetAnimation(0, "01_2", false);
	            skaAniDeck.state.AddAnimation(0, "loop_2", true, 0);
			}
			else
			{
				aniSkeleton.state.SetAnimation(0, "loop", true);
				
				skaAniDeck.Reset();
	            skaAniDeck.state.SetAnimation(0, "loop_2", true);
			}
        }
		
		// Waits one frame before the optional scale tween and the overlay depth change.
		yield return 0;
			
		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutBounce);
		}
		
        // Moves the overlay to the animation depth; this does nothing while gdSpr is hidden.
        ChangeTabSprDepth(true);
	}
	
	private IEnumerator showScatterMarkPro( int _nType, bool p_IsScale, int p_depth = 0,  bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{
		
		// Always builds effect 12 whatever symbolId is, but starts its Spine animation only when
		// symbolId is 12. Unlike showMarkPro it leaves the wild and multiplier objects alone and
		// sets the overlay depth before it yields.
		spr.SetActive(false);
		symbolMask.SetActive(true);
		tDepth = p_depth * 1.2f;

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;			
		}
		
		aniObj = rillLine.makeRillMarkEff(12);		

		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;
				
		if (symbolId == 12)
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
			
			if(p_isLoopAni == false)
			{
	            aniSkeleton.state.SetAnimation(0, "01", false);
	            aniSkeleton.state.AddAnimation(0, "loop", true, 0);
			}
			else
			{
				aniSkeleton.state.SetAnimation(0, "loop", true);	
			}
        }
		
		ChangeTabSprDepth(true);
		
		yield return 0;
		
		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutBounce);
		}
		
		yield return 0;
	}

	public void showScaleWild()
	{
		// Starting the coroutine by its name lets StopCoroutine with the same string, or the
		// StopAllCoroutines in hideMark, stop it.
		StartCoroutine("WildScaleAnimation");
		
	}

	/// <summary>
	/// This is a process that enlarges the WILD symbol because it was equal to the 5th line (result).
	/// </summary>
	public void changeVariableMark(bool p_isScale)
	{
		// Shows the wild mark and its box effect and pushes the mark to z -(depth*1.2 + 70.001);
		// for depth 5 that is -76.001. With p_isScale the sprite goes to -(depth*1.2 + 70), 0.001
		// behind the mark, and both bounce up to scaleValue.
		wildMark.SetActive(true);
		wildInBoxAni.SetActive(true);
		wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x    ,          wildMark.transform.localPosition.y  ,         -(depth * 1.2f + markAniAddDepth + 30.001f));
		
		if(p_isScale)
		{
			spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30);
			HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutBounce);
			HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutBounce);
		}
	}
	
	
	//Central symbol
	public void showCentralAni(int p_depth, bool p_isThrill = false)
	{
		// Routes a tall symbol's single effect to its middle cell. A TOP cell hands it to the cell
		// one index lower, BOTTOM to the cell one index higher, and MIDDLE1 makes it itself.
		// Returns at once for other ids or when this cell already holds an effect.
		ZeusCSymbolType centralType = ZeusCSymbolType.NONE;
		
		centralType = getSymbolCenType();
		if(centralType == ZeusCSymbolType.NONE)
			return;
		
		int tViewline = viewLineIndex;
		ZeusSymbol tSymbolObj = null;
				
		if(centralAniObj != null)
		{
			
			return;
		}
		
		Debug.Log("showCentralAni " + centralType.ToString());
		if(centralType == ZeusCSymbolType.TOP)
		{
			tViewline -= 1;
			// Parses this object's name as its slot index in the reel; a name that is not a number
			// makes Convert.ToInt32 throw.
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
			
		}				
		else if(centralType == ZeusCSymbolType.MIDDLE1)
		{
			makeCentralAni(symbolId, p_depth, tViewline, p_isThrill);
		}
		else if(centralType == ZeusCSymbolType.BOTTOM)
		{
			tViewline += 1;
			tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
		}
		
		if(tSymbolObj != null)
		{
			// makeCentralAni builds the effect from the neighbour's own symbolId field.
			tSymbolObj.makeCentralAni(symbolId, p_depth, tViewline, p_isThrill);
			Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
		}
	}
		
	public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
	{
		// Creates one effect at z -(p_depth*1.2 + 40) and hides the sprite of this cell. When an
		// effect already exists, only tDepth is updated.
		tDepth = p_depth * 1.2f;
				
		if(centralAniObj != null)
		{
			return;
		}
		
		centralAniObj = rillLine.makeRillMarkEff(symbolId);
		
		centralAniObj.parent = myTransform;
		centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		centralAniObj.localScale = Vector3.one;
		
		spr.SetActive(false);
		
		// Hides the sprites at -1 and +1 so only the one effect shows across the cells beside
		// this one.
		ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
		tObj.spr.SetActive(false);
		tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
		tObj.spr.SetActive(false);
	}
		
	private IEnumerator showTOTHouseInterval()
	{
		// Lifts the cell out of its reel into the reel's parent, brings it 100 forward and slides
		// it to x,y 0 over 0.3 seconds. It then bounces it to 1.5 scale over 0.5 seconds and
		// finally plays the mark using the stored tDepth. Each wait is 0.01 seconds longer than
		// its tween, so each step starts after the one before has ended.
		myTransform.parent = myTransform.parent.parent;
		myTransform.localPosition += Vector3.back * 100;
		HotweenAnimation.MoveTo(myTransform,  new Vector3(0, 0, myTransform.localPosition.z), 0, 0.3f, EaseType.Linear);	
		yield return new WaitForSeconds(0.31f);
		HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0, 0.5f, EaseType.EaseOutBounce);
		
		yield return new WaitForSeconds(0.51f);
		StartCoroutine(showMarkPro(false, (int)tDepth));
	}

	
	public void showBox()
	{	
		// Replaces any earlier box with a new copy of boxLinePre at z -(depth*1.2 + 40.001); for
		// depth 2 that is -42.401.
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);
		boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
		boxLineObj.localScale = Vector3.one;
	}
	
	
	public void showWildFireBox(bool p_isLoop = false)
	{
	}
	
	public bool isCentralSymbol()
	{
		// True for ids 13 to 15, the same ids for which getSymbolCenType returns something other
		// than NONE.
		if(symbolId >= 13 && symbolId <= 15)
			return true;
			
		return false;
	}
	
	public ZeusCSymbolType getSymbolCenType()
	{
		if(symbolId == 13)
		{
			return ZeusCSymbolType.BOTTOM;
		}
		else if(symbolId == 14)
		{
			return ZeusCSymbolType.MIDDLE1;
		}
		else if(symbolId == 15)			
		{
			return ZeusCSymbolType.TOP;
		}
		
		return ZeusCSymbolType.NONE;
	}
	
	public void showFireBox(bool p_isLoop = false)
	{
	}
	
	public void showJackpot(bool p_isThrill, int p_depth = 0)
	{
		// Only id 9 reacts. It replaces any current effect with a fresh one at z -(p_depth*1.2 +
		// 40) and hides the sprite, without starting any Spine animation here.
		if(symbolId == 9)
		{							
			tDepth = p_depth * 1.2f;
		if(aniObj)
		{
			Debug.LogWarning("2");
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
            aniObj = rillLine.makeRillMarkEff(symbolId);

			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			
			
			spr.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides the mark.
	/// </summary>
	/// <returns><c>true</c>, if mark was hidden, <c>false</c> otherwise.</returns>
	/// <param name="p_symbol">P_symbol.</param>
	public bool hideMark(int p_symbol = -1)
	{
        // For a dummy cell, hideMark only hides the mask, clears the flag and redraws after 0.8
        // seconds, returning true. Otherwise, when p_symbol is -1 or equals symbolId, it resets
        // the sprite and destroys or recycles every effect object. A different p_symbol leaves
        // everything but the mask as it is and returns false.
        symbolMask.SetActive(false);
        if (isDummyImg)
        {
            isDummyImg = false;
            // symbolId still holds the last id below 13, because changeSpr did not store the dummy
            // id.
            nMarkSymbolFakeId = symbolId;
            Invoke("ChangeOn", 0.8f);

            return true;
        }

		if(p_symbol != -1 && p_symbol != symbolId)
			return false;

		// Also cancels a showMarkPro that has not yet reached its scale step, and any pending
		// scaleDownDone.
		StopAllCoroutines();

		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;
		
		if(multiple != null)
			Destroy(multiple.gameObject);
		
		if(wildMark != null)
		{			
			wildMark.transform.localScale = Vector3.one;		
			wildInBoxAni.SetActive(false);
		}
		
		
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		
		if(aniWildNumObj)
			Destroy(aniWildNumObj.gameObject);
		if(centralAniObj)
			Destroy(centralAniObj.gameObject);
		if(symbolBoxObj)
			Destroy(symbolBoxObj.gameObject);
		

		// Cleared so that the early returns in showCentralAni and makeCentralAni do not block a
		// new effect while the destroyed object still exists this frame.
		centralAniObj = null;
		return false ;
	}
	
	public void hideWildBoxAniMark()
	{
		// Hides the wild box effect and puts the wild mark back at z -0.001, just in front of the
		// sprite, undoing the depth set by changeVariableMark.
		if(wildInBoxAni != null)
		{
			wildInBoxAni.SetActive(false);
		}
		if(wildMark != null)
		{
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
		}
	}
	
	public void hideWildMark()
	{
		if(wildMark != null)
		{
			wildMark.SetActive(false);
		}
	}
	
	public void scaleDown(bool p_isAni)
	{		
		// Shows the sprite again and removes the box and the effect. With p_isAni, the sprite and
		// the wild mark tween from scaleValue to 1 over 0.2 seconds, and scaleDownDone hides the
		// box effect after the same 0.2 seconds. Restarting it by name resets that timer.
		spr.SetActive(true);		
		if(boxLineObj)
			Destroy(boxLineObj.gameObject);

		if(aniObj)
		{
			Debug.LogWarning("4");
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		
		spr.transform.localPosition = Vector3.zero;
		if(p_isAni)
		{			
			HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);	
			// wildMark must be assigned here, unlike in the methods that check it for null.
			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);	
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
	
	public void playSymbolSound(int p_symbolId)
	{	
		
	}

	/// <summary>
	/// Changes the center symbol to regular symbol.
	/// </summary>
	public void changeCentralSymbolToNomal(int p_viewLine)
	{
		viewLineIndex = p_viewLine;
		ZeusCSymbolType centralType = ZeusCSymbolType.NONE;
		centralType = getSymbolCenType();
		
		if(centralType == ZeusCSymbolType.TOP)
		{
			if(viewLineIndex == 0)
			{
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
				// Random.Range with int arguments excludes the upper bound, so only ids 0 to 6
				// come out, all plain sprites.
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));			
				tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 2 )).GetComponent<ZeusSymbol>();
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));
			}
		}
		else if(centralType == ZeusCSymbolType.MIDDLE1)
		{
			if(viewLineIndex == 0)
			{
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));
			}
			else if(viewLineIndex == 2)
			{
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));
			}
		}
		else if(centralType == ZeusCSymbolType.BOTTOM)
		{
			if(viewLineIndex == 2)
			{
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));
				tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 2 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(UnityEngine.Random.Range(0, 7));
			}
		}		
	}
	
	/// <summary>
	/// Changes the normal symbol to center symbol.
	/// </summary>
	public void changeSymbolToUnVeiw()
	{
		
		ZeusCSymbolType centralType = ZeusCSymbolType.NONE;
		
		if(viewLineIndex == 2)
		{
			if(myTransform == null)
			{
				myTransform = transform;
			}
			
			if(rillLine == null)
			{
				// When rillLine is unset, the parent transform has to carry a ZeusRillLine.
				rillLine = myTransform.parent.GetComponent<ZeusRillLine>();
			}
			centralType = getSymbolCenType();
			
			if(centralType == ZeusCSymbolType.MIDDLE1)
			{			
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId + 1);
			}
			else if(centralType == ZeusCSymbolType.BOTTOM)
			{							
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId + 1);
				tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) + 2 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId + 2);
			}
			
		}				
		
		if(viewLineIndex == 0)
		{
			if(myTransform == null)
			{
				myTransform = transform;
			}
			
			if(rillLine == null)
			{
				rillLine = myTransform.parent.GetComponent<ZeusRillLine>();
			}
			centralType = getSymbolCenType();
			
			if(centralType == ZeusCSymbolType.TOP)
			{	
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId - 1);
				tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 2 )).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId - 2);
			}
			else if(centralType == ZeusCSymbolType.MIDDLE1)
			{				
				ZeusSymbol tObj =  rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,System.Convert.ToInt32(myTransform.name) - 1 ) ).GetComponent<ZeusSymbol>();
				tObj.changeSpr(symbolId - 1);				
			}
		}		
	}
	
	public void changeSpr(int p_symbolId)
	{
        // p_symbolId must lie in 0 to 15, the range of symbolSprNames. Ids of 13 and up are drawn
        // but not stored; they set isDummyImg instead.
        if (p_symbolId < 13)
            symbolId = p_symbolId;
        else
            isDummyImg = true;

		if(wildMark != null)
		{
			wildMark.SetActive(false);
		}
		
		tk2dSprite spr = this.spr.GetComponent<tk2dSprite>();
        gdSpr.gameObject.SetActive(false);
        // Ids below 4 come from the first collection; all others come from the second.
        if (p_symbolId < 4)
        {
            spr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        }
        else
        {
            // Ids 9 and 11 have an extra overlay sprite in gdSpr; other ids leave gdSpr
            // hidden.
            if (p_symbolId == 9)
            {
                gdSpr.gameObject.SetActive(true);
                gdSpr.SetSprite(rillLine.symbolCollections[1], "zeus_special_10_2");
            }
            else if (p_symbolId == 11)
            {
                gdSpr.gameObject.SetActive(true);
                gdSpr.SetSprite(rillLine.symbolCollections[1], "zeus_special_12_2");
            }
            spr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
	}
	/// <summary>
    /// 애니메이션과 함께, 별도의 sprite 를 하나 더 갖고 있는 타입에서 해당 sprite의 z depth를 낮추거나 높일 때 사용. 
    /// gcoll 에서 offset속성이 들어가면 제대로 보이지 않음. 
	/// </summary>
	public void ChangeTabSprDepth(bool isAnimation)
	{
		// A hidden overlay keeps its position; only a visible one moves between the two depths.
		if(!gdSpr.gameObject.activeSelf)
			return ;
		
		if(!isAnimation)
		{
			gdSpr.transform.localPosition = v3FirstDepth;
		}
		else
		{
			gdSpr.transform.localPosition = v3AnimationDepth;
		}
	}

    private void ChangeOn()
    {
        // Runs 0.8 seconds after hideMark clears a dummy cell and redraws nMarkSymbolFakeId. For
        // ids 9 and 11 it shows gdSpr, and the last SetSprite call decides the final image of spr.
        if (wildMark != null)
        {
            wildMark.SetActive(false);
        }

        tk2dSprite spr = this.spr.GetComponent<tk2dSprite>();
        if (nMarkSymbolFakeId < 4)
        {
            spr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[nMarkSymbolFakeId]);
        }
        else
        {
            if (nMarkSymbolFakeId == 9)
            {
                gdSpr.gameObject.SetActive(true);
                spr.SetSprite(rillLine.symbolCollections[1], "zeus_special_10_2");
            }
            else if (nMarkSymbolFakeId == 11)
            {
                gdSpr.gameObject.SetActive(true);
                spr.SetSprite(rillLine.symbolCollections[1], "zeus_special_12_2");
            }
            spr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[nMarkSymbolFakeId]);
        }
    }

	public void setBlurSpr(bool p_isBlur)
	{
		// Both branches call SetSprite by name within the sprite's current collection. Blur
		// switches to the blurred name at 4x scale, and unblur restores scale 1, with ids above 12
		// showing the id 12 sprite.
		tk2dSprite spr = this.spr.GetComponent<tk2dSprite>();
		if(p_isBlur)
		{
			spr.transform.localScale = Vector3.one * 4;
			spr.SetSprite(symbolBlurSprNames[symbolId]);
		}
		else
		{
			if(symbolId <= 12)
			{
				spr.transform.localScale = Vector3.one;
				spr.SetSprite(symbolSprNames[symbolId]);
			}
			else
			{
				tk2dSprite wildSpr = multiple != null ? multiple.GetComponent<tk2dSprite>() : null;
				
				spr.transform.localScale = Vector3.one;
				spr.SetSprite(symbolSprNames[12]);
			}			
		}		
	}
	
	public IEnumerator ShakeSymbol()
	{
		// The caller has to start this coroutine. After 0.1 seconds it moves spr to x -3, then
		// alternates x +6 and -6, finishes on +6 and returns to 0. Each leg is given 0.013
		// seconds, so a run takes about 0.1 + 12 * 0.013 = 0.256 seconds.
		v3FirstLeftPos = new Vector3(-3f , 0, 0);
		v3LeftShakePos = new Vector3(-6f , 0, 0);
		v3RightShakePos = new Vector3(6f , 0, 0);
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(spr , 0.01f , v3FirstLeftPos , false);
		// The component that Begin puts on spr is fetched once and then retargeted through its to
		// field for each leg.
		TweenPosition twPos = spr.GetComponent<TweenPosition>();
		yield return new WaitForSeconds(0.013f);
		// Five right-left pairs plus the final right leg make eleven side-to-side moves.
		for(int i = 0; i < 5; i++)
		{
			twPos.to = v3RightShakePos;
			twPos.Play();
			yield return new WaitForSeconds(0.013f);
			twPos.to = v3LeftShakePos;
			twPos.Play();
			yield return new WaitForSeconds(0.013f);
		}
		twPos.to = v3RightShakePos;
		twPos.Play();
		yield return new WaitForSeconds(0.013f);
		TweenPosition.Begin(spr , 0.01f , Vector3.zero , false);
		twPos.Play();
	}
}
