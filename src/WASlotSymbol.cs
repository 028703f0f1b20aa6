/*
 * Drives one reel symbol's visuals. changeSpr sets symbolId and its sprite. The show methods hide
 * that sprite and place effects made by rillLine under the symbol at a Z offset derived from
 * depth, while hideMark and scaleDown restore it. aniObj, symbolBoxObj and boxLineObj hold the
 * current effects between calls, and aniDestroy picks, by symbolId, whether an effect is destroyed
 * or hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine.Unity;

public class WASlotSymbol : MonoBehaviour {

	/// <summary>
	/// Indexed by symbolId, so changeSpr accepts ids 0 to 12; ids below 5 come from
	/// symbolCollections[0], the rest from symbolCollections[1].
	/// </summary>
	public static string[] symbolSprNames = new string[13] {	"low_144x124_1",		//0
		"low_144x124_2",		    //1
		"low_144x124_3",		    //2
		"low_144x124_4",		    //3
		"low_144x124_5", 		    //4
		"wa_mid_6",		            //5
		"wa_mid_7",		            //6
		"wa_high_8",	    		//7
		"wa_high_9",		    	//8
		"wa_special_10",		    //9
		"wa_special_11",		   //10
		"wa_special_12",		   //11
		"wa_special_13",		   //12
	};

	public GameObject spr;
	Transform myTransform;
	public int symbolId;
	public GameObject wildMark;
	public GameObject wildInBoxAni;
	public int viewLineIndex;

	/// <summary>
	/// WildLionAnimation stores its scale tweens in slots 0 and 1 and kills any left from a
	/// previous run before starting.
	/// </summary>
	Tweener[] tweeners = new Tweener[3];

	Transform aniObj;
	Transform symbolBoxObj;
	public Transform boxLinePre;
	public Transform fireBoxLinePre;
	Transform boxLineObj;
	Transform aniWildNumObj;

	public float tDepth;
	public int depth;
	public WASlotRillLine rillLine;

	Transform wildObj;
	float scaleValue = 1.8f;
	float markAniAddDepth = 40;

	bool isWildChangeSndPlayed=false;

	void Awake()
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false,bool p_isBallChange = false)
	{
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}

	public void showMarkScale(int p_type)
	{
		StartCoroutine(showMarkPro(true, depth));
	}

	/// <summary>
	/// Ids 0 to 4 get their effect destroyed; any other id only hides it through its OPObject
	/// component, after the WildLion child is deactivated for id 12.
	/// </summary>
	void aniDestroy(GameObject p_obj)
	{
		if(symbolId<5)
		{
			Destroy(p_obj);
		}
		else
		{
			if(symbolId==12)
			{
				aniObj.FindChild("WildLion").gameObject.SetActive(false);
			}
			p_obj.GetComponent<OPObject>().hide();
		}
	}

	/// <summary>
	/// All work comes before the only yield, and StartCoroutine runs a coroutine up to its first
	/// yield at once, so the effects exist when showMark returns. p_depth 5 gives tDepth 6 and an
	/// offset of 46 along Vector3.back.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		spr.SetActive(false);

		tDepth = (p_depth) * 1.2f;

		// With p_isTention set and an effect already present, the old effect stays; only the
		// sprite is hidden and tDepth updated.
		if(p_isTention && aniObj != null)
		{
			yield break;
		}

		// Earlier effects are removed first so repeated calls don't stack copies under the symbol.
		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		if(aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

		if(symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}
		
		aniObj = rillLine.makeRillMarkEff(symbolId);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();

		// Parented to the effect, so it follows it and sits 50 more units back in the effect's
		// local space.
		symbolBoxObj = rillLine.makeSymbolMarkEff();
		symbolBoxObj.gameObject.SetActive(true);
		symbolBoxObj.parent = aniObj;
		symbolBoxObj.localPosition = Vector3.back * 50f;
		symbolBoxObj.localScale = Vector3.one;

		if(aniContinue != null)
		{
			if(p_isLoopAni == false)
			{
				aniContinue.isShowLoopAni = false;
			}
			else
			{
				aniContinue.isShowLoopAni = true;
			}
		}

		// For id 12 the Spine skeleton either plays "01" once and queues "loop" on track 0, or
		// starts straight on "loop" when looping was requested.
		if(symbolId == 12)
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

		yield return 0;
	}

	/// <summary>
	/// Needs aniObj to have a WildLion child. Scales 1 to 1.5 over 0.15s, plays sound 8 at 0.16s,
	/// starts the shrink tween at 2.0s and ends near 2.16s.
	/// </summary>
	IEnumerator WildLionAnimation()
	{
		for (int i = 0; i < tweeners.Length; i++)
		{
			if (tweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(tweeners[i]);
			}
			tweeners[i] = null;
		}

		wildObj = aniObj.FindChild("WildLion");
		wildObj.gameObject.SetActive(true);
		wildObj.localScale = Vector3.one;
		SkeletonAnimation aniSkeleton = wildObj.GetComponent<SkeletonAnimation>();
		aniSkeleton.Reset();

		tweeners[0] = HotweenAnimation.ScaleFromTo(wildObj, Vector3.one, Vector3.one  * 1.5f, 0, 0.15f, EaseType.Linear, null, 0, LoopType.Yoyo);
		yield return new WaitForSeconds(0.16f);

        WASlotManager.sndPlayer.playSound(8);
		yield return new WaitForSeconds(1.84f);

		tweeners[1] = HotweenAnimation.ScaleFromTo(wildObj, Vector3.one * 1.5f, Vector3.one, 0, 0.15f, EaseType.Linear, null , 0, LoopType.Yoyo);
		yield return new WaitForSeconds(0.16f);
	}
	public void showFirstWildLion()
	{
		StartCoroutine("WildLionAnimation");
	}

	/// <summary>
	/// Setting parent keeps the world position. The symbol then moves 100 back, slides to x and y
	/// zero over 0.3s and grows to 1.5 over 0.5s, each wait running 0.01s past its tween. A tDepth
	/// of 6.0 is truncated to 6, and showMarkPro then makes it 7.2.
	/// </summary>
	IEnumerator showTOTHouseInterval()
	{
		//這裡進行mark的飛出來動作
		myTransform.parent = myTransform.parent.parent;
		myTransform.localPosition += Vector3.back * 100;

		//當他呈現在最上面層了,就要開始跑放大動作
		HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0, 0.3f, EaseType.Linear, null);
		yield return new WaitForSeconds(0.31f);
		HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0, 0.5f, EaseType.AnimationCurve, null);
		yield return new WaitForSeconds(0.51f);
		StartCoroutine(showMarkPro(false, (int)tDepth));
	}

	void makeMarkAniTran()
	{
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}
	}

	public void showBox()
	{
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}
		// The box line sits 0.001 past a mark effect of the same depth: depth 5 gives 5 * 1.2 + 40
		// + 0.001 = 46.001 along Vector3.back.
		boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
		boxLineObj.localScale = Vector3.one;
	}

	public void showWildFireBox(bool p_isLoop = false)
	{
	}

	/// <summary>
	/// True only for ids 13 to 15, which lie past the end of symbolSprNames.
	/// </summary>
	public bool isCentralSymbol()
	{
		if(symbolId >= 13 && symbolId <= 15)
		{
			return true;
		}
		return false;
	}

	public void showFireBox(bool p_isLoop = false)
	{
	}

	/// <summary>
	/// Acts only for id 10: swaps the sprite for a fresh effect at the offset showMarkPro uses, but
	/// neither activates it nor adds a box effect.
	/// </summary>
	public void showJackpot(bool p_isThrill, int p_depth = 0)
	{
		if(symbolId == 10)
		{
			tDepth = (p_depth) * 1.2f;

			if(aniObj)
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

	public void showAllWhale(int p_depth = 0)
	{
		if(symbolId == 12)
		{
			tDepth = (p_depth) * 1.2f;

			if(aniObj)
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

	public void hideMarkExceptWith(int p_symbol = -1)
	{
		if(p_symbol == symbolId)
		{
			return;
		}
		hideMark();
	}
	

	/// <summary>
	/// -1 hides unconditionally; any other value hides only when it equals symbolId.
	/// StopAllCoroutines first cancels pending show, wild-lion and scaleDownDone steps so none of
	/// them acts afterwards.
	/// </summary>
	public void hideMark(int p_symbol = -1)
	{
		if(p_symbol != -1 && p_symbol != symbolId)
		{
			return;
		}

		StopAllCoroutines();

		spr.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;

		if(wildMark != null)
		{
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.SetActive(false);
		}
		
		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			// Clearing the reference lets a later showMark with p_isTention build a new effect
			// instead of returning early.
			aniObj = null;
		}

		if(aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

		if(symbolBoxObj)
		{
			Destroy(symbolBoxObj.gameObject);
		}
		symbolBoxObj = null;
	}

	public void hideWildBoxAniMark()
	{
		//當wide出現在上單邊時,
		if(wildInBoxAni!=null)
		{
		//並且出現了WildBoxAni特效時,就是讓特效消掉
			wildInBoxAni.SetActive(false);
		
		}
		 
		if(wildMark != null)
		{
			// Only Z changes, pinned to -0.001 in the parent's space; x and y are kept.
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, - 0.001f);
		}
	}

	public void hideWildMark()
	{
		if(wildMark != null)
		{
			wildMark.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike hideMark, this needs wildMark and wildInBoxAni assigned. Restarting scaleDownDone by
	/// name makes wildInBoxAni hide 0.2s after the latest call, when the 1.8-to-1 tweens end.
	/// </summary>
	public void scaleDown(bool p_isAni)
	{
		spr.SetActive(true);

		if(boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
		}

		spr.transform.localPosition = Vector3.zero;

		if(p_isAni == true)
		{
			HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear, null, 0 , LoopType.Yoyo);
			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear
				, null, 0 , LoopType.Yoyo);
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

	IEnumerator scaleDownDone()
	{
		yield return new WaitForSeconds(0.2f);
		wildInBoxAni.SetActive(false);
	}

	public void playSymbolSound(int p_symbolId)
	{
	}

	public void changeSpr(int p_symbolId)
	{
		symbolId = p_symbolId;
		if(wildMark != null)
		{
			wildMark.SetActive(false);
		}
		// This local shadows the spr field, whose GameObject supplies the tk2dSprite.
		tk2dSprite spr = this.spr.GetComponent<tk2dSprite>();
		if(p_symbolId < 5)
		{
			spr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
		}
		else
		{
			spr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
		}
	}
	
	public void changeTheSymbolId()
	{
		changeSpr(12);
	}
}
