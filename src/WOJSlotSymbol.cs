/*
 * Shows one reel cell. symbolId picks the plain or blurred sprite from the two name tables. The
 * show methods swap that sprite for an effect that the parent WOJRillLine builds with
 * makeRillMarkEff, parent it under this cell and push it along -z by a depth step. The current
 * effect lives in aniObj and a wild-number effect in aniWildNumObj, so both can be up at once.
 * hideMark undoes all of this; Awake must run first, and the parent must carry a WOJRillLine.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class WOJSlotSymbol : MonoBehaviour {
	GameObject spr;
	Transform myTransform;
	public int symbolId;
	
	WOJManager wwManager;
	public int viewLineIndex;
	public int rillLineIndex;
	Transform aniObj;
	public Transform boxLinePre;
	Transform boxLineObj;
	public Transform[] bonusSymbolTr = new Transform[3];
	Transform aniWildNumObj;
	/// <summary>
	/// Derived as depth times 1.2, and effects sit at z -(tDepth+1), so depth 2 gives tDepth 2.4
	/// and a local z of -3.4.
	/// </summary>
	float tDepth = 0f;
	/// <summary>
	/// Indexed by symbolId, so changeSpr and setBlurSpr need ids 0 to 10.
	/// </summary>
	public static string[] symbolSprNames = new string[]{
		"wj_low_1",
		"wj_low_2",
		"wj_low_3",
		"wj_mid_4",
		"wj_mid_5",
		"wj_high_6",
		"wj_high_7",
		"wj_special_8",
		"wj_special_9",
		"wj_special_10",
		"wj_special_11"
	};
	/// <summary>
	/// Same order as symbolSprNames, so one symbolId indexes both tables.
	/// </summary>
	static string[] symbolBlurSprNames = new string[]{
		"wj_low_1_b",
		"wj_low_2_b",
		"wj_low_3_b",
		"wj_mid_4_b",
		"wj_mid_5_b",
		"wj_high_6_b",
		"wj_high_7_b",
		"wj_special_8_b",
		"wj_special_9_b",
		"wj_special_10_b",
		"wj_special_11_b"
	};


	// Use this for initialization
	void Awake () {
		myTransform = transform;
		// The child named spr is the static image that the show methods hide and hideMark shows
		// again; Awake throws if it is missing.
		spr = myTransform.Find("spr").gameObject;
		wwManager = FindObjectOfType<WOJManager>();

	}

	void Start () {
	}

	void Update () {
	}

	//연출 내용중 markEful 외에 symbol 에 변화가 있거나 추가 연출을 해야 하는 것들을 처리합니다
	public void showMark(int p_depth) {




		StartCoroutine(showMarkPro(false, p_depth));
	}

	public int getPayLineSymbolID() {
		return symbolId;
	}



	public void showMarkScale(int p_type) {


		StartCoroutine(showMarkPro(true));
	}


	/// <summary>
	/// Shared body of showMark and showMarkScale: it hides the sprite and clears both effects
	/// before building a fresh one, then yields once.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false) {
		spr.SetActive(false);
		tDepth = (float)p_depth * 1.2f;
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}
		if(aniWildNumObj) {
			Destroy (aniWildNumObj.gameObject);
		}

		// 데이터 셋팅 후에 애니메이션
		aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
		if(aniObj != null) {
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth+1f);
			aniObj.localScale = Vector3.one;
		}
		// 스캐터 마크의 크기를 조금 키우고 싶을때 사용 
		if(p_IsScale) {
			// Only the showMarkScale path asks HotweenAnimation to grow the effect toward 1.3
			// times unit scale.
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0f, 0.5f);
		}
		yield return 0;
	}

	private void makeMarkAniTran() {
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}
		aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth+1f);
		aniObj.localScale = Vector3.one;

	}

	/// <summary>
	/// Requests effect 10 whatever symbolId holds, and stores it in aniWildNumObj so the mark in
	/// aniObj stays.
	/// </summary>
	public void showWildNumMark(int p_depth) {
		if(aniWildNumObj) {
			Destroy (aniWildNumObj.gameObject);
		}		
		Transform tAniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(10);			
		tDepth = (float)p_depth * 1.2f;
		
		if(tAniObj != null) {
			tAniObj.parent = myTransform;
			tAniObj.localPosition = Vector3.back * (tDepth+1f);
			tAniObj.localScale = Vector3.one;			
			SkeletonAnimation skeletonAnimation = tAniObj.GetComponent<SkeletonAnimation>();
			// The sprite becomes we_oj_star_11 while hidden, so hideMark brings back this image,
			// not the old symbol.
			spr.GetComponent<tk2dSprite>().SetSprite("we_oj_star_11");
			spr.SetActive(false);
			// Spine track 0 plays 01 once, then the queued Loof animation loops.
			skeletonAnimation.state.SetAnimation(0, "01", false);
			skeletonAnimation.state.AddAnimation(0, "Loof", true, 0f);
			aniWildNumObj = tAniObj;
		}
	}
	
	
	
	public void showMiniJackPotMark(int p_depth) {
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}		
		// 데이터 셋팅 후에 애니메이션
		aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);			
		tDepth = (float)p_depth * 1.2f;
		
		if(aniObj != null) {
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth+1f);
			aniObj.localScale = Vector3.one;
			spr.SetActive(false);
		}
	}
	/// <summary>
	/// aniObj is cleared before symbolId is tested, so on any symbol but 7 this removes the current
	/// mark and leaves the sprite as it is.
	/// </summary>
	public void showNormalJackPotMark(int p_depth) {
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}			

		if(symbolId == 7) {			
			// 데이터 셋팅 후에 애니메이션
			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);			
			tDepth = (float)p_depth * 1.2f;
			
			if(aniObj != null) {
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth+1f);
				aniObj.localScale = Vector3.one;
				spr.SetActive(false);
			}
		}
	}
	public void showMegaJackPotMark(int p_depth) {
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}
		
		if(symbolId == 8) {		
			// 데이터 셋팅 후에 애니메이션
			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);			
			tDepth = (float)p_depth * 1.2f;
			
			if(aniObj != null) {
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth+1f);
				aniObj.localScale = Vector3.one;
				spr.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Only symbol 9 is touched; other symbols keep their current mark.
	/// </summary>
	public void showMonsterJackPotMark(int p_depth) {
		
		if(symbolId == 9) {
			if(aniObj) {
				Destroy (aniObj.gameObject);
			}		
			// 데이터 셋팅 후에 애니메이션
			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);			
			tDepth = (float)p_depth * 1.2f;
			
			if(aniObj != null) {
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth+1f);
				aniObj.localScale = Vector3.one;
				spr.SetActive(false);
			}
		}
	}

	public void showBonusMark(int p_depth)
	{
		if(symbolId == 10) {
			if(aniObj) {
				Destroy (aniObj.gameObject);
			}

			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
			// Stores the effect in bonusSymbols at the current bonusSymbolIdx, which is not
			// advanced here; the WOJSymbolInfo tags record this cell's reel and view line.
			wwManager.rillManager.bonusSymbols[wwManager.rillManager.bonusSymbolIdx] = aniObj;
			aniObj.GetComponent<WOJSymbolInfo>().rLineIdx = rillLineIndex;
			aniObj.GetComponent<WOJSymbolInfo>().vLineIdx = viewLineIndex;
			tDepth = (float)p_depth * 1.2f;
			if(aniObj != null) {
				aniObj.parent = myTransform;
				aniObj.localPosition = Vector3.back * (tDepth+1f);
				aniObj.localScale = Vector3.one;
				spr.SetActive(false);

			}
		}
	}

	/// <summary>
	/// True only for symbol 10; the arguments do not change the result.
	/// </summary>
	public bool getHasBonusMark(bool p_isThrill, int p_depth = 0, bool p_isLoop = false) {
		bool IsOn = false;
		if(symbolId == 10) {
			IsOn = true;
		}
		return IsOn;
	}
	
	/// <summary>
	/// True for 7, 8 and 9, the ids the jackpot mark methods react to.
	/// </summary>
	public bool getHasNormalJackpotMark(bool p_isThrill, int p_depth = 0, bool p_isLoop = false) {
		bool IsOn = false;
		if(symbolId == 7 || symbolId == 8 || symbolId == 9) {
			IsOn = true;
		}
		return IsOn;
	}

	public void showBonus(bool p_isThrill, int p_depth = 0, bool p_isLoop = false) {
		
		if(symbolId == 10) {

			tDepth = (float)p_depth * 1.2f;
			if(aniObj) {
				Destroy (aniObj.gameObject);
			}		
			// 데이터 셋팅 후에 애니메이션
			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth+1f);
			// Pushes the effect 5 more units along -z; at depth 0 it ends at z -6 instead of -1.
			aniObj.localPosition = new Vector3 (aniObj.localPosition.x,aniObj.localPosition.y,aniObj.localPosition.z-5f);
			aniObj.localScale = Vector3.one;
			spr.SetActive(false);


		}
	}
	
	/// <summary>
	/// Same steps as showBonus, including the extra z shift, and it also reacts only to symbol 10.
	/// </summary>
	public void showJackpot(bool p_isThrill, int p_depth = 0, bool p_isLoop = false) {
		if(symbolId == 10) {
			tDepth = (float)p_depth * 1.2f;
			if(aniObj) {
				Destroy (aniObj.gameObject);
			}		
			// 데이터 셋팅 후에 애니메이션
			aniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
			aniObj.parent = myTransform;
			aniObj.localPosition = Vector3.back * (tDepth+1f);
			aniObj.localPosition = new Vector3 (aniObj.localPosition.x,aniObj.localPosition.y,aniObj.localPosition.z-5f);
			aniObj.localScale = Vector3.one;
			spr.SetActive(false);
		}
	}

	public void WOJSymbolNormalToBonus(){
		if(symbolId == 10) {
			// Random.Range with ints excludes the upper bound, so symbol 10 becomes one of ids 0
			// to 6.
			int ran = Random.Range(0,7);
			changeSpr(ran);
		}
	}

	public void WOJSymbolNormalToJackpot(){
		if(symbolId == 8 || symbolId == 9) {
			// Ids 8 and 9 become one of 0 to 7, which can include 7.
			int ran = Random.Range(0,8);
			changeSpr(ran);
		}
	}

	/// <summary>
	/// Changes symbolId as well as the image, so later checks and show methods see the new id.
	/// </summary>
	void changeSpr(int p_symbolId) {
		symbolId = p_symbolId;
		tk2dSprite tspr = spr.GetComponent<tk2dSprite>();
		tspr.spriteId = tspr.GetSpriteIdByName(symbolSprNames[symbolId]);
	}

	public void setBlurSpr(bool p_isBlur) {
		tk2dSprite tspr = spr.GetComponent<tk2dSprite>();
		if(p_isBlur) {
			// Blurred art is drawn at four times scale; the other branch resets scale to one.
			tspr.transform.localScale = Vector3.one * 4f;
			tspr.SetSprite(symbolBlurSprNames[symbolId]);
		} else {
			tspr.transform.localScale = Vector3.one;
			tspr.SetSprite(symbolSprNames[symbolId]);
		}
	}

	/// <summary>
	/// Clears aniObj for every symbol but builds a new effect only for 9, and leaves the static
	/// sprite visible beneath it.
	/// </summary>
	public void showBulletMark(int p_depth) {
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}
		if(symbolId == 9) {
			Transform tAniObj = myTransform.parent.GetComponent<WOJRillLine>().makeRillMarkEff(symbolId);
			tDepth = (float)p_depth * 1.2f;
			
			if(tAniObj != null) {
				tAniObj.parent = myTransform;
				tAniObj.localPosition = Vector3.back * (tDepth+1f);
				tAniObj.localScale = Vector3.one;
				aniObj = tAniObj;
			}
		}
	}
	
	public void hideMark() {
		StopAllCoroutines();
		spr.SetActive(true);
		if(aniObj) {
			Destroy (aniObj.gameObject);
		}
		if(aniWildNumObj) {
			Destroy (aniWildNumObj.gameObject);
		}
	}
}
