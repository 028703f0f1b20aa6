/*
 * Shows one reel symbol as a tk2d sprite on the "spr" child, or hides that sprite and shows an
 * animated mark in its place. The mark effect, a box line and a wild-number effect are each made
 * as a child and kept in a field. Any earlier one is destroyed before a new one is made, so each
 * field holds at most one object. Mark effects come from the parent's rill line, so the symbol
 * must be parented under it. Most show calls hide the sprite, and hideMark restores it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GalaxySymbol : MonoBehaviour
{
	GameObject spr;
	
	Transform myTransform;
	
	public int symbolId;
	public int viewLineIndex;
	
	
	Transform aniObj;
	/// <summary>
	/// Marks sit this far toward the camera plus tDepth. For example, a depth of 3 gives 3 × 1.2 +
	/// 30 = 33.6 units back.
	/// </summary>
	float markAniAddDepth = 30.0f;
	
	
	public Transform boxLinePre;
	Transform boxLineObj;
	
	Transform aniWildNumObj;
	
	/// <summary>
	/// symbolId indexes this array directly, so ids 0 to 10 are valid and any other id throws in
	/// changeSpr.
	/// </summary>
	public static string[] symbolSprNames = new string[]{
		"galaxy_oj_crystal_1",
        "galaxy_oj_emerald_2",
        "galaxy_oj_bigcrystal_3",
		"galaxy_oj_bigemerald_4",
		"galaxy_oj_human_5",
        "galaxy_oj_alien_6",
        "galaxy_oj_front_7",
        "galaxy_oj_middle_8",
        "galaxy_oj_behind_9",
        "galaxy_oj_gate_10",
		"galaxy_oj_wild_11"};
	
	float tDepth;
	
	/// <summary>
	/// True while the flip in changeSymbolEff has the transform squashed; hideMark uses it to undo
	/// the flip.
	/// </summary>
	bool isFlipping;
	
	void Awake()
	{
		myTransform = transform;
		spr = myTransform.Find("spr").gameObject;
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	
	public void showMark(int p_type, int p_depth, bool p_isLoopAni = false)
	{
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni));
	}
	
	public void showSpecialShipMark(int p_type, int p_depth, bool p_isLoopAni = false)
	{
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, true));
	}
	
	public void showMarkScale(int p_type)
	{
		StartCoroutine(showMarkPro(true, 0, false));
	}
	
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail = false)
	{
		// The sprite is hidden first and all old effects are removed, so only the new mark shows.
		spr.SetActive(false);
		tDepth = p_depth * 1.2f;
		
		
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj)
		{
			Destroy(aniObj.gameObject);
		}
		if(aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}
		
		
		GalaxyRillLine galaxyLine = myTransform.parent.GetComponent<GalaxyRillLine>();
		
		aniObj = galaxyLine.makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;
		
		// The loop flag is set before the one-frame wait, so the effect sees it when it starts.
		aniObj.GetComponent<N_SpinAniContinue>().isShowLoopAni = p_isLoopAni;
		
		if(p_isSpecail)
		{
			if(symbolId == GalaxySpaceKind.FIRST ||
				symbolId == GalaxySpaceKind.SECOND ||
				symbolId == GalaxySpaceKind.THIRD)
            {
                // The special ship variant changes the loop animation name only for the FIRST,
                // SECOND and THIRD kinds.
                aniObj.GetComponent<N_SpinAniContinue>().loopAniName = "Loof";
            }
		}
		
		yield return 0;
		
		
		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one*1.3f, 0.0f, 0.5f, EaseType.AnimationCurve);
			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one*1.3f, 0.0f, 0.5f, EaseType.AnimationCurve);
		}
	}
	
	
	
	void makeMarkAniTran()
	{
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj)
		{
			Destroy(aniObj.gameObject);
		}
	}
	
	public void showBox()
	{
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}
		
		boxLineObj = (Transform)Instantiate(boxLinePre);
		boxLineObj.parent = myTransform;
		// At 41 units back, the box sits in front of marks with depth up to 9 (9 × 1.2 + 30 =
		// 40.8).
		boxLineObj.localPosition = Vector3.back * 41.0f;
		boxLineObj.localScale = Vector3.one;
	}
	
	public void showGateBox()
	{
		if(symbolId != GalaxySpaceKind.GATE)
		{
			return;
		}
		showBox();
	}
	
	public void hideGateBox()
	{
		if(symbolId != GalaxySpaceKind.GATE)
		{
			return;
		}
		
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		};
	}
	
	public void showScatter(bool p_IsScale, int p_depth = 0)
	{
		if(symbolId == GalaxySpaceKind.SCATTER)
		{
			tDepth = p_depth * 1.2f;
			
			if(aniObj)
			{
				Destroy(aniObj.gameObject);
			}
			
			
			GalaxyRillLine galaxyLine = myTransform.parent.GetComponent<GalaxyRillLine>();
			
			aniObj = galaxyLine.makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			
			if(p_IsScale)
			{
				// Pops up to 1.3 over 0.2s, then returns to normal size after a 1.2s delay.
				HotweenAnimation.ScaleTo(aniObj, Vector3.one*1.3f, 0.0f, 0.2f, EaseType.AnimationCurve);
				HotweenAnimation.ScaleTo(aniObj, Vector3.one, 1.2f, 0.2f, EaseType.AnimationCurve);
			}
			
			spr.SetActive(false);
		}
	}
	

	public void showWildMark(int p_depth = 0)
	{
		if(symbolId == GalaxySpaceKind.WILD ||
	        symbolId == GalaxySpaceKind.WILD_2 ||
	        symbolId == GalaxySpaceKind.HotshotWild)
		{
			tDepth = p_depth * 1.2f;
			
			if(aniObj)
			{
				Destroy(aniObj.gameObject);
			}
			
			
			GalaxyRillLine galaxyLine = myTransform.parent.GetComponent<GalaxyRillLine>();
			
			aniObj = galaxyLine.makeRillMarkEff(symbolId);	
			
			
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;
			
			spr.SetActive(false);
		}
	}
	
	public void showWildNumMark(bool p_isShot = false)
    {
		if(aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}
		
		spr.SetActive(false);
	}
	
	Spine.Unity.SkeletonAnimation makeWildNumAni()
	{
		// Gets its effect from a HeroRillLine on the parent, not GalaxyRillLine.
		aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);
		aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniWildNumObj.localScale = Vector3.one;

		Spine.Unity.SkeletonAnimation aniCot = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
		return aniCot;
	}
	
	public void hideMark()
	{
		// Stops any pending mark or flip coroutine so it cannot bring back an effect after this
		// clears them.
		StopAllCoroutines();
		if(isFlipping)
		{
			// If a flip was cut off, its scale tween is killed and the scale restored; otherwise
			// the symbol would stay squashed.
			isFlipping = false;
			HOTween.Kill(myTransform);
			myTransform.localScale = Vector3.one;
		}
		spr.SetActive(true);
		
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}
		if(aniObj)
		{
			Destroy(aniObj.gameObject);	
		}
		if(aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);	
		}
	}
	
	public void hideMarkExceptGate()
	{
		if(symbolId != GalaxySpaceKind.GATE)
		{
			hideMark();
		}
	}
	
	public void showGateOpen(int p_depth = 0)
	{
		if(symbolId == GalaxySpaceKind.GATE)
		{
			tDepth = p_depth * 1.2f;
			
			GalaxyRillLine galaxyLine = myTransform.parent.GetComponent<GalaxyRillLine>();
			
			if(aniObj == null)
			{
				aniObj = galaxyLine.makeRillMarkEff(symbolId);
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
				aniObj.localScale = Vector3.one;	
			}
			
			
			// The gate effect is moved under the rill manager and pushed further back. After 0.5s
			// it slides to the manager's centre over 0.2s, then is destroyed at 0.7s. Its field
			// then compares equal to null, so later calls make a new one.
			aniObj.parent = galaxyLine.rillManager.transform;
			aniObj.localPosition += Vector3.back*30.0f;
			HotweenAnimation.MoveTo(aniObj, new Vector3(0.0f, 0.0f, aniObj.localPosition.z), 0.5f, 0.2f);
			Destroy(aniObj.gameObject, 0.7f);
			
			spr.SetActive(false);
		}
	}
    public void playSymbolSound(int p_symbolId)
    {
        if (symbolId == p_symbolId)
        {
            GalaxySlotManager.sndPlayer.playSound(5);
        }
    }
	
	public void showGateMark(int p_depth = 0)
	{
		if(symbolId == GalaxySpaceKind.GATE)
		{
			tDepth = p_depth * 1.2f;
			
			GalaxyRillLine galaxyLine = myTransform.parent.GetComponent<GalaxyRillLine>();
			
			if(aniObj == null)
			{
				aniObj = galaxyLine.makeRillMarkEff(symbolId);
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
				aniObj.localScale = Vector3.one;	
			}
			
			spr.SetActive(false);
		}
	}

	public void hideCenterSymbol()
	{
		hideMark();
		spr.SetActive(false);
	}
	
	public void changeSymbol(int p_symbolId, bool p_isHollChange = true, bool p_isAni = false)
	{
		// A partial change keeps gate symbols as they are.
		if(!p_isHollChange && symbolId == GalaxySpaceKind.GATE)
		{
			return;
		}
		
		// The sprite is shown only when no mark effect is covering it.
		if(aniObj == null)
		{
			spr.SetActive(true);	
		}
		
		
		if(p_isAni)
		{
			StartCoroutine(changeSymbolEff(p_symbolId));
		}
		else
		{
			changeSpr(p_symbolId);
		}
	}
	
	IEnumerator changeSymbolEff(int p_symbolId)
	{
		isFlipping = true;
		// Squashes x to zero over 0.2s and swaps the sprite while it is edge-on, then widens it
		// again, so it looks like a card flip.
		HotweenAnimation.ScaleTo(myTransform, new Vector3(0.0f, 1.0f, 1.0f), 0.0f, 0.2f);
		yield return new WaitForSeconds(0.21f);
		
		
		// Cleared before hideMark so hideMark does not kill the tween or reset the scale mid-flip.
		isFlipping = false;
		hideMark();
		changeSpr(p_symbolId);
		
		HotweenAnimation.ScaleTo(myTransform, Vector3.one, 0.0f, 0.2f);
	}
	
	public void gateOpen(int p_depth = 0)
	{
		if(symbolId == GalaxySpaceKind.GATE)
		{
			StartCoroutine(showMarkPro(false, p_depth, false));
		}
	}
	
	IEnumerator gateOpenInterval(int p_depth = 0)
	{
		// Delays the gate mark by 0.41s, just after a 0.4s wait elsewhere.
		yield return new WaitForSeconds(0.41f);
		if(symbolId == GalaxySpaceKind.GATE)
		{
			StartCoroutine(showMarkPro(false, p_depth, false));	
		}
	}
	
	void changeSpr(int p_symbolId)
	{
		// symbolId changes together with the sprite, so later checks by kind use the new symbol.
		symbolId = p_symbolId;
		
		tk2dSprite sprCom = spr.GetComponent<tk2dSprite>();
		sprCom.spriteId = sprCom.GetSpriteIdByName(symbolSprNames[symbolId]);
	}
}
