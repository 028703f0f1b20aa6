/*
 * Drives one reel cell of a slot: which sprite it shows, chosen by symbolId as an index into
 * symbolSprNames, and the effect objects spawned over it when it is marked, scattered, boxed or
 * turned wild. Effects come from the parent TOMRillLine (cached in Start), are parented under this
 * cell and pushed toward the camera along negative z by a depth derived from the caller's depth
 * value. hideMark tears them down and shows the base sprite again. Ids 11 to 14 form a symbol
 * stacked over several cells, whose neighbours are found by parsing this object's name as an
 * integer slot number.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;


public class TOMSymbol : MonoBehaviour 
{
	/// <summary>
	/// Which piece of a stacked symbol a cell holds; getSymbolCenType maps id 14 to TOP, 13 to
	/// MIDDLE, 12 to BOTTOM, 11 to LOWBOTTOM and every other id to NONE.
	/// </summary>
	public enum TOMCSymbolType {
        TOP = 0,
        MIDDLE = 1,
        BOTTOM = 2,
        LOWBOTTOM = 3,
        NONE,
    }

    /// <summary>
    /// Indexed by symbolId in changeSpr and changeToDanceWild, so the order must match the ids used
    /// across this class, such as 7 and 8 swapping with 15 and 16 in the wild conversion methods.
    /// </summary>
    public static string [] symbolSprNames = new string[]  
    {  
        "mayaslot_oj_j_1",  //0
        "mayaslot_oj_q_1", //1
        "mayaslot_oj_k_1", //2 
        "mayaslot_oj_a_1", //3
        "mayaslot_mid_5", //4
        "mayaslot_mid_6", //5
        "mayaslot_mid_7", //6
        "mayaslot_hign_8", // 인물 7
        "mayaslot_hign_9", // 인물 8
        "mayaslot_wild_10", //와일드 9
        "mayaslot_scatter_11", //10
        "mayaslot_oj_special_12", //바닥1 11
        "mayaslot_oj_special_13", //바닥2 12
        "mayaslot_oj_special_14", //중간 13
        "mayaslot_oj_special_15", //상단1 14
        "mayaslot_hignwild_16", //DOG is WILD 15
        "mayaslot_hignwild_17",  //Man is WILD 16
    }; //기본 심볼 스트링들, 


    /// <summary>
    /// Child named "spr" holding the tk2dSprite; it is hidden while an effect stands in for it and
    /// shown again by hideMark.
    /// </summary>
    GameObject spr;
	Transform myTransform;

    public int symbolId = 0; //기본 심볼 상수값, 
    public int viewLineIndex = 0; //현재 몇째줄에 존재하는지


    /// <summary>
    /// Main effect of the cell; showMarkPro, showScatter and showWildMark destroy any previous one
    /// before spawning its replacement.
    /// </summary>
    Transform aniObj;
    Transform boxAniObj;
    /// <summary>
    /// Effect for a stacked symbol; while it is non-null, showCentralAni and makeCentralAni make no
    /// new one, until hideMark destroys it and sets it to null.
    /// </summary>
    Transform centralAniObj;
    public Transform boxLinePre; // 박스라인, 
    public Transform fireBoxLinePre;
    /// <summary>
    /// Instance of boxLinePre made by showBox; it is removed by showBox, hideMark and
    /// makeMarkAniTran.
    /// </summary>
    Transform boxLineObj;
    Transform aniWildNumObj;

	/// <summary>
	/// Extra z offset added to tDepth for every effect; with a depth of 10, tDepth is 12 and the
	/// effect sits at local z -42.
	/// </summary>
	float markAniAddDepth = 30;

	/// <summary>
	/// Caller's depth times 1.2, kept so that showTOTHouseInterval can pass it on to showMarkPro.
	/// </summary>
	public float tDepth = 0;
	TOMRillLine rillLine;

    /// <summary>
    /// Parent and local position saved by showTOTHouse, so that resetLocale can put the cell back
    /// after it is lifted out of its reel.
    /// </summary>
    Transform firParent;
    Vector3 fireSymbolPos;
    bool isWildChangeSndPlayed = false;

	void Awake () 
	{
		// Transform.Find returns null when there is no child named "spr", and reading gameObject
		// from it then throws, so the prefab needs that child.
		myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
	}

	void Start () 
	{
		// The parent must carry a TOMRillLine; until Start has run, rillLine is null and every
		// effect method that uses it throws.
		rillLine = myTransform.parent.GetComponent<TOMRillLine>();
	}

	void Update () 
	{

	}

    public void showLeftSideEvent(int idx)
    {
        // Fetches the reel line from the parent on each call instead of using the cached rillLine,
        // so this call does not depend on Start having run.
        transform.parent.GetComponent<TOMRillLine>().rillManager.startLeftSideEvent(idx);
    }

	/// <summary>
	/// Starts showMarkPro with scaling off, passing on only the depth and the loop flag.
	/// </summary>
	public void showMark (int p_type, int p_depth, bool p_isLoopAni = false)
    {
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni));
    }

    /// <summary>
    /// Starts showMarkPro with scaling on, depth 0 and no loop.
    /// </summary>
    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true));
    }

	/// <summary>
	/// Hides the sprite, clears the old effects, spawns the mark effect, adds a box effect for ids
	/// 7, 8, 9, 15 and 16, plays sounds unless looping, waits one frame, then optionally scales up
	/// to 1.3 times.
	/// </summary>
	IEnumerator showMarkPro (bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail=false)
	{
		spr.SetActive (false);

        tDepth = p_depth * 1.2f;

		if (aniObj)
		{
			Destroy(aniObj.gameObject);
		}

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (boxAniObj)
        {
            Destroy(boxAniObj.gameObject);
        }

        // Also removes the box left by showWildBoxTiming, so that its box and the one made below
        // do not stack.
        if (boxThrill)
        {
            Destroy(boxThrill.gameObject);
        }

		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;

        if (symbolId == 7 || symbolId == 8 || symbolId == 9 || symbolId == 15 || symbolId == 16)
		{
			 // The box is parented to the cell, since aniObj's parent was just set to myTransform,
			 // and it ends at z -37.3, in front of the sprite and behind the mark effect; the
			 // first position assignment is overwritten at once.
			 boxAniObj = rillLine.makeBoxAniEff();
			 boxAniObj.parent = aniObj.parent;
			 boxAniObj.localPosition = Vector3.zero;
			 boxAniObj.localPosition = new Vector3(0, 0, -37.3f);
		}

        // Sound 24 for id 9 plays only outside free spins and only on a first, non-looping
        // showing; the free-spin state is read through the parent's reel manager on each call.
        if (!transform.parent.GetComponent<TOMRillLine>().rillManager.objManager.isFreeSpin && symbolId == 9 && !p_isLoopAni)
        {
            TOMSlotManager.sndPlayer.playSound(24);
        }

        // A loop replay passes p_isLoopAni true and so plays none of these sounds.
        if (!p_isLoopAni)
        {
            if (symbolId == 7 || symbolId == 15)
            {
                TOMSlotManager.sndPlayer.playSound(10);
            }

            if (symbolId == 8 || symbolId == 16)
            {
                TOMSlotManager.sndPlayer.playSound(9);
            }

            if (symbolId == 10)
            {
                TOMSlotManager.sndPlayer.playSound(24);
            }
        }

		// Set after parenting, so the offset is local to this cell.
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();

		// The flag is written while the effect is inactive and the object is re-enabled
		// afterwards, so any OnEnable logic on the effect sees the new value.
		if (aniContinue != null)
		{
			aniObj.gameObject.SetActive(false);
			aniContinue.isShowLoopAni = p_isLoopAni;
			aniObj.gameObject.SetActive(true);
		}


        // Waits one frame, so the scale tweens below start after the effect has been set up.
        yield return 0;
		
		if (p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0.0f, 0.5f, EaseType.AnimationCurve);
			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0.0f, 0.5f, EaseType.AnimationCurve);
		}
	}

    /// <summary>
    /// For a stacked symbol, picks the cell that holds the shared effect: a MIDDLE piece draws it
    /// on itself, and the other pieces hand it to a neighbour cell with the row adjusted. For
    /// example, a TOP piece in cell "5" at row 2 sends it to cell 4 with row 1.
    /// </summary>
    public void showCentralAni(int p_depth, bool p_isThrill = false, bool p_isLoop = false)
    {
        TOMCSymbolType centralSymbolType = TOMCSymbolType.NONE;
        centralSymbolType = getSymbolCenType();

        int bigMarkIndex = viewLineIndex;
        TOMSymbol relatedSymbol = null;

        // Checks only this cell's effect; the neighbour's own check happens in makeCentralAni.
        if (centralAniObj != null)
        {
            return;
        }

        if (centralSymbolType == TOMCSymbolType.TOP)
        {
            bigMarkIndex -= 1;

            // Convert.ToInt32 throws a FormatException unless the object's name is an integer; the
            // name minus 1 is turned into an index by N_Utils.makeArrIndex with rillSize.
            relatedSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();
        }
        else if (centralSymbolType == TOMCSymbolType.MIDDLE)
        {
            makeCentralAni(symbolId, p_depth, bigMarkIndex);
        }
        else if (centralSymbolType == TOMCSymbolType.BOTTOM)
        {
            bigMarkIndex += 1;

            relatedSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();
        }
        else if (centralSymbolType == TOMCSymbolType.LOWBOTTOM)
        {
            bigMarkIndex += 2;

            relatedSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<TOMSymbol>();
        }

        if (relatedSymbol != null)
        {
            relatedSymbol.makeCentralAni(symbolId, p_depth, bigMarkIndex, p_isLoop);
        }
    }

    /// <summary>
    /// Records tDepth even when it then returns early; the effect is built from this cell's
    /// symbolId.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isLoop = false)
    {
        tDepth = p_depth * 1.2f;

        if (centralAniObj != null)
        {
            return;
        }

        centralAniObj = rillLine.makeRillMarkEff(symbolId);
        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;

        // The "boxEff" child is switched on only for rows 1 and 2, and only while the reel line's
        // thrillBoxLine is inactive.
        if (p_viewLineIndex == 1 || p_viewLineIndex == 2)
        {
            if (!rillLine.thrillBoxLine.activeSelf)
            {
                centralAniObj.Find("boxEff").gameObject.SetActive(true); 
            }
        }

        if (p_isLoop)
        {
            // Throws if the effect has no N_SpinAniContinue component.
            centralAniObj.GetComponent<N_SpinAniContinue>().isShowLoopAni = true;
        }
    }

    /// <summary>
    /// Acts only for id 9: it clears the marks, saves the parent and position for resetLocale, then
    /// starts the lift animation.
    /// </summary>
    public void showTOTHouse()
    {
        if (symbolId == 9)
        {
            hideMark();
			fireSymbolPos = myTransform.localPosition;
            firParent = myTransform.parent;
            StartCoroutine(showTOTHouseInterval());
        }
    }

    IEnumerator showTOTHouseInterval()
    {
        // Reparenting to the grandparent keeps the world position; the cell then moves 100 units
        // toward the camera and tweens to x 0, y 0 of that parent, keeping its z.
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += Vector3.back * 100;
        HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0.0f, 0.3f, EaseType.Linear);

        // Each wait is slightly longer than the tween before it: 0.31 s after the 0.3 s move, and
        // 0.51 s after the 0.5 s scale to 1.5.
        yield return new WaitForSeconds(0.31f);
        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0.0f, 0.5f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(0.51f);
        // tDepth already holds depth times 1.2 and showMarkPro multiplies by 1.2 again, so a
        // tDepth of 12 becomes 14 after the int cast and then 16.8.
        StartCoroutine(showMarkPro(false, (int)tDepth));
    }

    /// <summary>
    /// Unlike hideMark, this leaves the sprite hidden and the coroutines running, and it does not
    /// touch the box, number or stacked effects.
    /// </summary>
    void makeMarkAniTran()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
    }

    /// <summary>
    /// Replaces any box line with a new one from boxLinePre at z -41, which puts it in front of the
    /// box effect at -37.3.
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        boxLineObj = (Transform)Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 41f;
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false) 
    {
    }

    /// <summary>
    /// Box effect for id 9, living from showWildBoxTiming until endWildBoxTiming or the next
    /// showMarkPro destroys it.
    /// </summary>
    Transform boxThrill;

    public void showWildBoxTiming()
    {
        if (this.symbolId == 9)
        {
            boxThrill = rillLine.makeBoxAniEff();
            boxThrill.parent = myTransform;
            boxThrill.localPosition = Vector3.zero;
            boxThrill.localPosition = new Vector3(0, 0, -37.3f);
        }
    }

    public void endWildBoxTiming()
    {
        if (boxThrill)
        {
            Destroy(boxThrill.gameObject);
        }
    }

    /// <summary>
    /// Same test as isCentralSymbol: true exactly for the stacked ids 11 to 14.
    /// </summary>
    public bool isBNBSymbol()
    {
        if (symbolId >= 11 && symbolId <= 14)
        {
            return true;
        }

        return false;
    }

    public bool isCentralSymbol()
    {
        if (symbolId >= 11 && symbolId <= 14)
        {
            return true;
        }

        return false;
    }

    public TOMCSymbolType getSymbolCenType()
    {
        if (symbolId == 11)
        {
            return TOMCSymbolType.LOWBOTTOM;
        }
        else if (symbolId == 12)
        {
            return TOMCSymbolType.BOTTOM;
        }
        else if (symbolId == 13)
        {
            return TOMCSymbolType.MIDDLE;
        }
        else if (symbolId == 14)
        {
            return TOMCSymbolType.TOP;
        }

        return TOMCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }

    /// <summary>
    /// Acts only for id 10; it replaces the main effect and hides the sprite, and skips sound 8
    /// when p_isThrill is set.
    /// </summary>
    public void showScatter(bool p_isThrill, int p_depth = 0)
    {
        if (symbolId == 10)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
            {
                Destroy(aniObj.gameObject);
            }

            if (!p_isThrill)
            {
                TOMSlotManager.sndPlayer.playOneSound(8, 0.0f);
            }

            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
            aniObj.localScale = Vector3.one;
            spr.SetActive(false);
        }
    }

    public void showBonus (bool p_isThrill, int p_depth = 0, bool p_isLoop = false)
    {
        if (symbolId == 11 || symbolId == 12 || symbolId == 13 || symbolId == 14)
        {
            if (symbolId == 13)
            {
                if (rillLine.rillLineIndex == 1 || rillLine.rillLineIndex == 3)
                {
                    if (viewLineIndex == 2)
                    {
                        tDepth = p_depth * 1.2f;

                        if (aniObj)
                        {
                            Destroy(aniObj.gameObject);
                        }

                        if (!p_isThrill)
                        {
                            aniObj = rillLine.makeRillMarkEff(symbolId);
                            aniObj.parent = myTransform;
                            aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
                            // Forces y to -45 while keeping the depth-based z and the x.
                            aniObj.localPosition = new Vector3(aniObj.localPosition.x, -45f, aniObj.localPosition.z); 
                            aniObj.localScale = Vector3.one;
                            TOMSlotManager.sndPlayer.playOneSound(7, 2.6f);
                            spr.SetActive(false);

                            // When looping, the effect goes straight to the looping "loop" track;
                            // otherwise it plays "01" once and queues "loop" after it, using the
                            // Spine AnimationState API.
                            if (p_isLoop)
                            {
                                aniObj.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "loop", true);
                            }
                            else 
                            {
                                aniObj.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "01", false);
                                aniObj.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0);
                            }
                        }
                    }
                }
            }

            if (symbolId == 11)
            {
                if (rillLine.rillLineIndex == 1 || rillLine.rillLineIndex == 3)
                {
                    if (viewLineIndex == 0)
                    {
                        if (!p_isThrill)
                        {
                            spr.SetActive(false);
                        }
                    }
                }
            }

            if (symbolId == 12)
            {
                if (rillLine.rillLineIndex == 1 || rillLine.rillLineIndex == 3)
                {
                    if (viewLineIndex == 1)
                    {
                        if (!p_isThrill)
                        {
                            spr.SetActive(false);
                        }
                    }
                }
            }

            if (symbolId == 14)
            {
                if (rillLine.rillLineIndex == 1 || rillLine.rillLineIndex == 3)
                {
                    if (viewLineIndex == 3)
                    {
                        if (!p_isThrill)
                        {
                            spr.SetActive(false);
                        }
                    }
                }
            }                    
        }
    }

	public void showFreeSpinWildMark()
	{
		if (this.symbolId == 10)
		{		   
		}
	}

	/// <summary>
	/// Acts for ids 9, 15 and 16: it replaces the main effect and hides the sprite.
	/// </summary>
	public void showWildMark(int p_depth = 0)
	{
		if (symbolId == 9 || symbolId == 15 || symbolId == 16)
		{
			tDepth = p_depth * 1.2f;
			
			if (aniObj)
			{
				Destroy(aniObj.gameObject);
			}
			
			aniObj = rillLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			spr.SetActive(false);
		}
	}

    /// <summary>
    /// Only removes any number effect and hides the sprite; it spawns nothing.
    /// </summary>
    public void showWildNumMark(bool p_isShot = false)
    {
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        spr.SetActive(false);
    }

    SkeletonAnimation makeWildNumAni()
    {
        // Reads a HeroRillLine from the parent, not the TOMRillLine; the returned animation is
        // null when the effect has no SkeletonAnimation.
        aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);
        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniWildNumObj.localScale = Vector3.one;

        SkeletonAnimation anim = aniWildNumObj.GetComponent<SkeletonAnimation>();

        return anim;
    }

    /// <summary>
    /// A p_symbol of -1 clears the cell whatever its id; any other value clears it only when it
    /// matches symbolId.
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        if (p_symbol != -1 && p_symbol != symbolId)
        {
            return;
        }

        // Stopping the coroutines prevents a pending showMarkPro or showTOTHouseInterval from
        // spawning effects again after the cleanup.
        StopAllCoroutines();
        spr.SetActive(true);

        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }

        if (boxAniObj)
        {
            Destroy(boxAniObj.gameObject);
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (centralAniObj)
        {
            Destroy(centralAniObj.gameObject);
        }
        // Destroy takes effect at the end of the frame, so the field is set to null now, letting
        // makeCentralAni create a new effect in this same frame.
        centralAniObj = null;
    }

    /// <summary>
    /// Restores the parent, position and scale saved by showTOTHouse; before showTOTHouse has run,
    /// firParent is null and the cell moves to the scene root.
    /// </summary>
    public void resetLocale()
    {
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;
    }

    public void playSymbolSound(int p_symbolId)
    {
    }



    /// <summary>
    /// Stores the row, then, when a stacked piece sits at an edge row, gives its stack neighbours
    /// random normal ids; this cell keeps its own id. For example, a TOP piece at row 0 rerolls
    /// cells name-1 and name-2, and a MIDDLE piece at row 3 rerolls cell name+1.
    /// </summary>
    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        viewLineIndex = p_viewLine;

		TOMCSymbolType centralSymbolType = TOMCSymbolType.NONE;
        centralSymbolType = getSymbolCenType();

        if (centralSymbolType == TOMCSymbolType.TOP)
        {
            if (viewLineIndex == 0)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();

                // The int overload of Random.Range excludes its upper bound, so the new id is 0 to
                // 6.
                symbol.changeSpr(UnityEngine.Random.Range(0, 7));

                symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (centralSymbolType == TOMCSymbolType.MIDDLE)
        {
            if (viewLineIndex == 0)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 3)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (centralSymbolType == TOMCSymbolType.BOTTOM)
        {
            if (viewLineIndex == 3)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));

                symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (centralSymbolType == TOMCSymbolType.LOWBOTTOM)
        {
            if (viewLineIndex == 3)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));

                symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<TOMSymbol>();

                symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
    }

    public void TOMSymbolWildToNormal() // 그냥 Spr만 바꿈, 즉 해당 심볼을 바꾼다, 
    {    
        if (symbolId == 15) // 15 == DOGWILd 
        {
            changeSpr(7);      
        }

        if (symbolId == 16) // 16 == ManWild 
        {
            changeSpr(8);             
        }
    }

    /// <summary>
    /// Turns id 7 into its wild form 15 through changeSpr; any other id is left alone.
    /// </summary>
    public void TOMSymbolDogNormalToWild()
    {
        if (symbolId == 7) // 7 == dog
        {
            changeSpr(15);
        }
    }

    public void TOMSymbolManNormalToWild()
    {
        if (symbolId == 8) // 8 == man
        {
            changeSpr(16);
        }
    }

    /// <summary>
    /// Does nothing unless the cell already holds 15, so TOMSymbolDogNormalToWild must run first.
    /// </summary>
    public void ShowDogWildMark(int p_Depth)
    {
        if (symbolId == 15)
            showMark(0, p_Depth , false );
    }

    public void ShowManWildMark(int p_Depth)
    {
        if (symbolId == 16)
            showMark(0, p_Depth, false);
    }

    /// <summary>
    /// At an edge row, fills the stack neighbours with the matching stacked ids: 13 at row 3 sets
    /// cell name+1 to 14; 12 at row 3 sets name+1 to 13 and name+2 to 14; 14 at row 0 sets name-1
    /// to 13 and name-2 to 12; 13 at row 0 sets name-1 to 12.
    /// </summary>
    public void changeSymbolToUnVeiw()
    {
        TOMCSymbolType centralSymbolType = TOMCSymbolType.NONE;

        if (viewLineIndex == 3)
        {
            // Fills myTransform and rillLine if Awake or Start have not set them yet.
            if (myTransform == null)
            {
                myTransform = transform;
            }

            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<TOMRillLine>();
            }

            centralSymbolType = getSymbolCenType();

            if (centralSymbolType == TOMCSymbolType.MIDDLE)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();
                symbol.changeSpr(this.symbolId + 1);
            }
            else if (centralSymbolType == TOMCSymbolType.BOTTOM)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();
                symbol.changeSpr(this.symbolId + 1);

                symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<TOMSymbol>();
                symbol.changeSpr(this.symbolId + 2);
            }
        }
        else if (viewLineIndex == 0)
        {
            if (myTransform == null)
            {
                myTransform = transform;
            }

            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<TOMRillLine>();
            }

            centralSymbolType = getSymbolCenType();

            if (centralSymbolType == TOMCSymbolType.TOP)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();
                symbol.changeSpr(symbolId - 1);

                symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<TOMSymbol>();
                symbol.changeSpr(symbolId - 2);
            }
            else if (centralSymbolType == TOMCSymbolType.MIDDLE)
            {
                TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();
                symbol.changeSpr(symbolId - 1);
            }
        }
    }

    /// <summary>
    /// Writes symbolId before the lookup; an id outside 0 to 16 throws IndexOutOfRangeException on
    /// symbolSprNames.
    /// </summary>
    void changeSpr(int p_symbolId)
    {
        symbolId = p_symbolId;
        tk2dSprite tk2dSprite = spr.GetComponent<tk2dSprite>();
        tk2dSprite.spriteId = tk2dSprite.GetSpriteIdByName(symbolSprNames[symbolId]);
    }

    #region goddess wild -> dance wild change

    /// <summary>
    /// Remaps 7 to 21, 10 to 13, 8 to 22, 11 to 14, 9 to 23 and 12 to 15, updates the sprite, then
    /// spreads the change to the neighbouring cells by calling this method on them.
    /// </summary>
    public void changeToDanceWild()
    {
        // Already converted ids return here; this is what stops the calls between neighbours from
        // recursing forever.
        if ((symbolId >= 13 && symbolId <= 15) || (symbolId >= 21 && symbolId <= 23))
        {
            return;
        }
        else
        {
            if (symbolId == 7) symbolId = 21;
            else if (symbolId == 10) symbolId = 13;
            else if (symbolId == 8) symbolId = 22;
            else if (symbolId == 11) symbolId = 14;
            else if (symbolId == 9) symbolId = 23;
            else if (symbolId == 12) symbolId = 15;
        }

        // After the remap above an id in 13-15 or 21-23 is a dancing wild; any other id was not
        // remapped and has nothing to change. The block below then finds no id left to remap.
        if (!((symbolId >= 13 && symbolId <= 15) || (symbolId >= 21 && symbolId <= 23)))
        {
            return;
        }
        else
        {
            if (symbolId == 7) symbolId = 21;
            else if (symbolId == 10) symbolId = 13;
            else if (symbolId == 8) symbolId = 22;
            else if (symbolId == 11) symbolId = 14;
            else if (symbolId == 9) symbolId = 23;
            else if (symbolId == 12) symbolId = 15;
        }

        tk2dSprite tk2dSprite = spr.GetComponent<tk2dSprite>();
        // Ids 21 to 23 are past the 17 names, so those cells keep their current sprite.
        if (symbolId < symbolSprNames.Length)
            tk2dSprite.spriteId = tk2dSprite.GetSpriteIdByName(symbolSprNames[symbolId]);

        // Each converted cell plays sound 23 and converts two neighbours. For example, cell 5 with
        // id 10 becomes 13 and calls cells 6 and 7; if cell 6 holds 11, it becomes 14 and calls
        // cells 5 and 7, and cell 5 returns at once.
        if (symbolId == 13 || symbolId == 21)
        {
            TOMSlotManager.sndPlayer.playOneSound(23, 0.0f);
            TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();

            symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();
        }
        else if (symbolId == 14 || symbolId == 22)
        {
            TOMSlotManager.sndPlayer.playOneSound(23, 0.0f);
            TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();

            symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();
        }
        else if (symbolId == 15 || symbolId == 23)
        {
            TOMSlotManager.sndPlayer.playOneSound(23, 0.0f);
            TOMSymbol symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();

            symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<TOMSymbol>();
            symbol.changeToDanceWild();
        }
    }
    #endregion
}
