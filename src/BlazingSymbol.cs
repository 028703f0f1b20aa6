/*
 * Drives one cell of a reel strip. It switches the cell's tk2d sprite between normal and blurred
 * art. On a mark it hides that sprite and parents an effect from rillLine.makeRillMarkEff in front
 * of it, at a depth derived from the caller's depth. Tall symbols with ids 13, 14 and 15 span
 * three cells, which are found by parsing this GameObject's name as an integer and offsetting it
 * through rillLine.getRillObj; one shared effect goes on the middle cell, and neighbours are
 * repainted as the view line changes. hideMark undoes the mark state, and a tension coroutine
 * polls each frame until the cell nears a target.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using Holoville.HOTween;

public class BlazingSymbol : MonoBehaviour 
{
	/// <summary>
	/// Which third of a tall symbol a cell holds: getSymbolCenType maps id 15 to TOP, 14 to
	/// MIDDLE1, 13 to BOTTOM and every other id to NONE.
	/// </summary>
	public enum BlazingCSymbolType
	{
		TOP = 0,
		MIDDLE1,
		BOTTOM,
		NONE
	}

	public GameObject spr;					// 심볼 이미지
	private Transform myTransform;

	public int symbolId;				// 어떤 심볼
	public bool isDummyItem;					// 더미 싱볼 여부
	private string[] wildAnim = { "01", "x2", "x3", "x5", "x8", "x10", "x15", "x30", "x50" };
	private string[] wildLoopAnim = { "loop", "x2_loop", "x3_loop", "x5_loop", "x8_loop", "x10_loop", "x15_loop", "x30_loop", "x50_loop" };

	private Tweener[] tweeners = new Tweener[3];
	public GameObject symbolMask;

	public GameObject wildMark;
	public GameObject wildInBoxAni;			// 와일드 bet 변할 시 덮어씌울 애니메이션

	/// <summary>
	/// Set by changeCentralSymbolToNomal; changeSymbolToUnVeiw acts only when it is 0 or 2, and
	/// showCentralAni copies it and shifts it by one for the neighbour it forwards to.
	/// </summary>
	public int viewLineIndex;		// 눈에 보이는 라인인지?라인 인덱스 정보.

	public Transform aniObj;
	/// <summary>
	/// Set by makeCentralAni and cleared only in hideMark; while it is non-null, showCentralAni and
	/// makeCentralAni both return early, so a cell builds at most one central effect until its mark
	/// is hidden.
	/// </summary>
	private Transform centralAniObj;

	public Transform boxLinePre;
	public Transform fireBoxLinePre;
	private Transform boxLineObj;
	private Transform aniWildNumObj;
	private Transform symbolBoxObj;

	private SkeletonAnimation skaAniDeck;

	private readonly Vector3 v3FirstDepth = new Vector3(0, 0, -13);
	private readonly Vector3 v3AnimationDepth = new Vector3(0, 0, -60);

	/// <summary>
	/// Indexed directly by symbolId in ChangeOn and setBlurSpr, and in changeSpr for ids 0..11 only.
	/// Ids outside 0..11, such as the tall ids 13 to 15, throw IndexOutOfRangeException in the first two.
	/// </summary>
	public static string[] symbolSprNames = {
		"blazing_low_1","blazing_low_2","blazing_low_3",
		"blazing_middle_4","blazing_middle_5","blazing_middle_6",
		"blazing_high_7","blazing_high_8",
		"blazing_special_9","blazing_special_10","blazing_special_11","blazing_special_12"
	};

	private static string[] symbolBlurSprNames = {
		"blazing_low_1_b","blazing_low_2_b","blazing_low_3_b",
		"blazing_middle_4_b","blazing_middle_5_b","blazing_middle_6_b",
		"blazing_high_7_b","blazing_high_8_b",
		"blazing_special_9_b","blazing_special_10_b","blazing_special_11_b","blazing_special_12_b"
	};

	/// <summary>
	/// Target of the pop-out tweens and start of the scale-down yoyo; 1.3 makes a 100-unit sprite
	/// 130 units wide.
	/// </summary>
	private float scaleValue = 1.3f;

	// 마크 애니 z축 위치
	private float markAniAddDepth = 40.0f;

	// 원본 깊이값
	public float tDepth;
	/// <summary>
	/// Used by showBox and changeVariableMark, which place objects at z = -(depth * 1.2 + 40 +
	/// extra); with depth 5 the box line lands at -46.001.
	/// </summary>
	public int depth;

	// 심볼에서 라인 접근을 쉽게 하기 위한 변수.
	public BlazingRillLine rillLine;

	// 줄날라간 후 멀티플 뿌림.
	public Transform multiplePre;
	private Transform multiple;
	private bool isWildChangeSndPlayed = false;

	private int nMarkSymbolFakeId;

	void Awake()
	{
		// changeSymbolToUnVeiw repeats this null check, so it still works when it is called before
		// Awake has cached the transform.
		myTransform = transform;
	}

	// Use this for initialization
	void Start () 
	{
		// The mask starts hidden; showMark and the mark coroutines switch it on and hideMark
		// switches it off.
		symbolMask.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		// A pooled effect (one carrying OPObject) is told to hide when the cell is disabled; the
		// aniObj reference itself is left as it is.
		if(aniObj != null)
		{
			OPObject opobj = aniObj.GetComponent<OPObject>();
			if(opobj != null)
			{
				opobj.hide();
			}
		}
	}

	void Update () 
	{
	}

	/// <summary>
	/// 애니메이션 오브젝트 삭제
	/// </summary>
	/// <param name="p_obj">P_obj.</param>
	public void aniDestroy(GameObject p_obj)
	{
		// Effects carrying OPObject are recycled, not destroyed: they get a Reset message, a
		// position reset and a 0.05 s auto-hide. Anything else is destroyed. aniObj is cleared
		// only in the pooled branch, which is why callers also set it to null themselves.
		if(p_obj == null)
			return;

		OPObject opobj = p_obj.GetComponent<OPObject>();
		if(opobj != null)
		{
			// DontRequireReceiver keeps Unity from logging an error when no script on the object
			// has a Reset method.
			p_obj.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			p_obj.GetComponent<OPObject>().resetPos();
			p_obj.GetComponent<OPObject>().autoHideTime = 0.05f;
			aniObj = null;
		}
		else
		{
			GameObject.Destroy(p_obj);
		}
	}

	/// <summary>
	/// 심볼 마크(애니메이션)
	/// </summary>
	/// <param name="p_type">P_type.</param>
	/// <param name="p_depth">P_depth.</param>
	/// <param name="p_isLoopAni">P_is loop ani.</param>
	/// <param name="p_isTention">P_is tention.</param>
	/// <param name="p_isBallChange">P_is ball change.</param>
	public bool showMark(int p_type, int p_depth, 
		bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		// Returns false on every call and starts the mark coroutine unscaled; which effect appears
		// is decided by symbolId inside showMarkPro, not by p_type.
		symbolMask.gameObject.SetActive(true);
		StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
		return false;
	}

	public void showScatterMark(int p_type, int p_depth, 
		bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
	{
		// Unlike showMark, the effect is picked by p_type rather than symbolId, and the mask is
		// switched on inside the coroutine.
		StartCoroutine(showScatterMarkPro(p_type, false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
	}
	
	/// <summary>
	/// All setup happens before the first yield: the sprite goes off and the mask on, the old
	/// effect is recycled, leftover spawned objects are destroyed, and a new effect for symbolId is
	/// placed in front. tDepth is p_depth * 1.2, so p_depth 10 gives z = -(12 + 40) = -52.
	/// </summary>
	IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, 
		bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{
		// 그림 안보이게.
		spr.gameObject.SetActive(false);
		symbolMask.gameObject.SetActive(true);

		// 원본 심볼을 전방으로
		// 먼저 (tDepth) 값을 구함.
		tDepth = p_depth * 1.2f;

		// The previous effect is released before aniObj is overwritten, so it is not left behind
		// without a reference.
		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}

		if(aniWildNumObj)
		{
			GameObject.Destroy(aniWildNumObj.gameObject);
		}

		if(symbolBoxObj)
		{
			GameObject.Destroy(symbolBoxObj.gameObject);
		}

		if(multiple)
		{
			GameObject.Destroy(multiple.gameObject);
		}

		// Stops a pending scaleDownDone, so it cannot switch wildInBoxAni off after this line has
		// set it to match wildMark's own active state.
		if(wildMark != null)
		{
			StopCoroutine("scaleDownDone");
			wildInBoxAni.SetActive(wildMark.activeSelf);
		}

		// For ids 20 and above the coroutine ends here, with the sprite already hidden and the
		// mask already on but no effect drawn.
		if (symbolId < 20)
		{
			aniObj = rillLine.makeRillMarkEff(symbolId);
		}
		else
		{
			yield break;
		}

		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;
		yield return 0;

		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc);
		}
	}

	IEnumerator showScatterMarkPro(int _nType, bool p_IsScale, int p_depth = 0, 
		bool p_isLoopAni = false, bool p_isTention = false, bool p_isSymbolPayline = false)
	{
		// 그림 안보이게.
		spr.gameObject.SetActive(false);
		symbolMask.gameObject.SetActive(true);

		// 원본 심볼을 전방으로
		// 먼저 (tDepth) 값을 구함.
		tDepth = p_depth * 1.2f;

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}

		aniObj = rillLine.makeRillMarkEff(_nType);
		aniObj.gameObject.SetActive(true);
		aniObj.parent = myTransform;
		aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		aniObj.localScale = Vector3.one;

		// 스캐터 루프 애니
		if(symbolId == 12)
		{
			SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
			if(p_isLoopAni == false)
			{
				aniSkeleton.state.SetAnimation(0, "01", false);
				aniSkeleton.state.AddAnimation(0, "loop", true, 0.0f);
			}
			else
				aniSkeleton.state.SetAnimation(0, "loop", true);
		}

		yield return 0;

		if(p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc);
		}
		yield return 0;
	}

	/// <summary>
	/// 와일드 심볼 세로로 늘어나는 애니메이션.
	/// </summary>
	public void showScaleWild()
	{
		// Started by string name, so only StopCoroutine with the same string or StopAllCoroutines
		// can end it.
		StartCoroutine("WildScaleAnimation");
	}

	public void changeVariableMark(bool p_isScale)
	{
		wildMark.gameObject.SetActive(true);
		wildInBoxAni.gameObject.SetActive(true);

		// Puts the wild mark 30.001 units further forward than the mark-effect plane; with
		// p_isScale the sprite sits at +30.0, so the mark stays just in front of it (depth 5: mark
		// at -76.001, sprite at -76).
		wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, 
			wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));

		if(p_isScale)
		{
			spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30.0f);
			HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc);
			HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc);
		}

	}

	/// <summary>
	/// 특정심볼이 CENTRAL SYMBOL일 경우 SHOW해줌.
	/// </summary>
	public void showCentralAni(int p_depth, bool p_isThrill = false)
	{
		// 현재 심볼 타입을 판단.
		BlazingCSymbolType type = BlazingCSymbolType.NONE;
		// Only the tall ids 13 to 15 get past this point; other ids return here.
		type = getSymbolCenType();

		if(type == BlazingCSymbolType.NONE)
			return;

		int tViewPosLine = viewLineIndex;
		BlazingSymbol tSymbolObj = null;
		// Only this cell's own effect is checked; a TOP or BOTTOM cell forwards to its neighbour,
		// and the neighbour's makeCentralAni makes its own check.
		if(centralAniObj != null)
		{
			return;
		}

		Debug.Log("showCentralAni " + type.ToString());

		// 만약 탑이었다면 중단의 오브젝트를 구한다.
		if(type == BlazingCSymbolType.TOP)
		{
			tViewPosLine--;
			tSymbolObj = 
				rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
					Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
		}
		// 만약 중단이었다면 central ani만 띄워 준다.
		else if(type == BlazingCSymbolType.MIDDLE1)
		{
			makeCentralAni(symbolId, p_depth, tViewPosLine, p_isThrill);
		}
		// 만약 하단이었다면 중단의 오브젝트를 구한다.
		else if(type == BlazingCSymbolType.BOTTOM)
		{
			// The middle cell of a BOTTOM is the one whose name is one higher, with the view line
			// shifted up by one.
			tViewPosLine++;
			tSymbolObj = 
				rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
					Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
		}

		// showCentralAni를 수행한다.
		if(tSymbolObj != null)
		{
			tSymbolObj.makeCentralAni(symbolId, p_depth, tViewPosLine, p_isThrill);

			Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
		}
	}

	/// <summary>
	/// Draws the tall-symbol effect on this middle cell and hides the sprites of this cell and of
	/// the cells at name-1 and name+1. p_symbolId and p_viewLineIndex are not used.
	/// </summary>
	public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
	{
		// tDepth is updated even when an effect already exists and the method returns early.
		tDepth = p_depth * 1.2f;

		if(centralAniObj != null)
		{
			return;
		}
		// The effect is picked by this cell's own symbolId.
		centralAniObj = rillLine.makeRillMarkEff(symbolId);
		centralAniObj.parent = myTransform;
		centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
		centralAniObj.localScale = Vector3.one;

		// 그림 안보이게.
		spr.SetActive(false);

		// 위 심볼 그림 안보이게.
		BlazingSymbol tSymbolObj = 
			rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
				Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
		// Neighbours are found by name minus and plus one, passed through N_Utils.makeArrIndex
		// with rillSize, so all three parts of the tall symbol show only the one effect.
		tSymbolObj.spr.SetActive(false);

		// 아래 심볼 그림 안보이게.
		tSymbolObj = 
			rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
				Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
		tSymbolObj.spr.SetActive(false);
	}

	// TOP OF THE HOUSE 모드 셋팅.
	IEnumerator showTOTHouseInterval()
	{
		// Reparents the cell to its grandparent, pulls it 100 units forward, slides it to x,y 0
		// over 0.3 s, then scales it to 1.5 over 0.5 s. Each wait is 0.01 s longer than its tween,
		// so the next step starts after the tween ends. The mark then gets (int)tDepth, which is
		// already depth * 1.2: an earlier depth of 10 gives 12 here and a new tDepth of 14.4.
		myTransform.parent = myTransform.parent.parent;
		myTransform.localPosition += Vector3.back * 100.0f;
		HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z),
			0, 0.3f, EaseType.Linear);
		yield return new WaitForSeconds(0.31f);
		HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0, 0.5f, EaseType.EaseOutCirc);
		yield return new WaitForSeconds(0.51f);
		StartCoroutine(showMarkPro(false, (int)tDepth));
	}
	
	public void showBox()
	{
		// A previous box line is destroyed first, so repeated calls leave one instance.
		if(boxLineObj)
		{
			GameObject.Destroy(boxLineObj.gameObject);
		}
		boxLineObj = (Transform)Instantiate(boxLinePre);
		
		boxLineObj.parent = myTransform;
		// With depth 5 this is z -46.001, just in front of a mark effect drawn for the same depth
		// at -46.
		boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
		boxLineObj.localScale = Vector3.one;
	}
	
	public void showWildFireBox(bool p_isLoop = false)
	{

	}
	
	public bool isCentralSymbol()
	{
		// Same id range that getSymbolCenType maps to a value other than NONE.
		if(symbolId >= 13 && 
		   symbolId <= 15)
		{
			return true;
		}
		return false;
	}
	
	public BlazingCSymbolType getSymbolCenType()
	{
		if(symbolId == 13)
			return BlazingCSymbolType.BOTTOM;
		else if(symbolId == 14)
			return BlazingCSymbolType.MIDDLE1;
		else if(symbolId == 15)
			return BlazingCSymbolType.TOP;
		else
			return BlazingCSymbolType.NONE;
	}

	public void showFireBox(bool p_isLoop = false)
	{

	}

	public void showJackpot(bool p_isThrill, int p_depth = 0)
	{
		// Only symbolId 9 gets this effect; the sprite is hidden, but the mask is left as it was.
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
			
			// 그림 안보이게.
			spr.SetActive(false);
		}
	}

	public bool hideMark(int p_symbol = -1)
	{
		// The mask is switched off even when p_symbol rules this cell out. The rest runs only for
		// p_symbol -1 (any symbol) or a matching id, and the result is false in both cases.
		symbolMask.gameObject.SetActive(false);

		if(p_symbol != -1 && p_symbol != symbolId)
			return false;

		// This also ends mark, scale-down and tension coroutines on this component, so none of
		// them can hide the sprite again after it is restored below.
		StopAllCoroutines();
		
		spr.gameObject.SetActive(true);
		spr.transform.localPosition = Vector3.zero;
		spr.transform.localScale = Vector3.one;

		if(multiple != null)
		{
			GameObject.Destroy(multiple.gameObject);
		}

		if(wildMark != null)
		{
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.gameObject.SetActive(false);
		}
		
		if(boxLineObj)
		{
			GameObject.Destroy(boxLineObj.gameObject);
		}

		if(aniObj)
		{
			aniDestroy(aniObj.gameObject);
			aniObj = null;
		}
		
		if(aniWildNumObj)
		{
			GameObject.Destroy(aniWildNumObj.gameObject);
		}

		if(centralAniObj)
		{
			GameObject.Destroy(centralAniObj.gameObject);
		}

		if(symbolBoxObj)
		{
			GameObject.Destroy(symbolBoxObj.gameObject);
		}

		// centralAniObj is the only spawned reference cleared here, which lets showCentralAni and
		// makeCentralAni build a fresh effect next time.
		centralAniObj = null;
		return false;
	}

	public void hideWildBoxAniMark()
	{
		if(wildInBoxAni != null)
		{
			wildInBoxAni.gameObject.SetActive(false);
		}

		if(wildMark != null)
		{
			// Returns the wild mark to z -0.001, just in front of the sprite plane, undoing the
			// forward offset set by changeVariableMark.
			wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, 
				wildMark.transform.localPosition.y, -0.001f);
		}
	}

	public void hideWildMark()
	{
		if(wildMark != null)
			wildMark.gameObject.SetActive(false);
	}

	public void scaleDown(bool p_isAni)
	{
		// Restores the sprite and removes the box line and the effect. With p_isAni, the sprite
		// and the wild mark play a 0.2 s yoyo from 1.3 back to 1, and scaleDownDone hides
		// wildInBoxAni after the same 0.2 s. Without it, the scales are reset at once.
		spr.gameObject.SetActive(true);

		if(boxLineObj)
		{
			GameObject.Destroy(boxLineObj.gameObject);
		}

		if(aniObj)
		{
			Debug.LogWarning("4");
			aniDestroy(aniObj.gameObject);
			
			aniObj = null;
		}

		spr.transform.localPosition = Vector3.zero;

		if(p_isAni)
		{
			HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one,
				0, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);

			HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one,
				0, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);
			// Stopping first restarts the 0.2 s timer instead of running two timers.
			StopCoroutine("scaleDownDone");
			StartCoroutine("scaleDownDone");
		}
		else
		{
			spr.transform.localScale = Vector3.one;
			wildMark.transform.localScale = Vector3.one;
			wildInBoxAni.gameObject.SetActive(false);
		}
	}

	IEnumerator scaleDownDone()
	{
		yield return new WaitForSeconds(0.2f);
		wildInBoxAni.gameObject.SetActive(false);
	}

	public void playSymbolSound(int p_symbolId)
	{
	}
			
	public void changeCentralSymbolToNomal(int p_viewLine)
	{
		viewLineIndex = p_viewLine;
		// 현재 심볼 타입을 판단.
		BlazingCSymbolType type = BlazingCSymbolType.NONE;
		type = getSymbolCenType();
		if(type == BlazingCSymbolType.TOP)
		{
			if(viewLineIndex == 0)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(UnityEngine.Random.Range(0, 7), false);

				BlazingSymbol s2 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 2)).GetComponent<BlazingSymbol>();
				s2.changeSpr(UnityEngine.Random.Range(0, 7), false);
			}
		}
		else if(type == BlazingCSymbolType.MIDDLE1)
		{
			if(viewLineIndex == 0)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(UnityEngine.Random.Range(0, 7), false);
			}
			else if(viewLineIndex == 2)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
																	Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(UnityEngine.Random.Range(0, 7), false);
			}
		}
		else if(type == BlazingCSymbolType.BOTTOM)
		{
			if(viewLineIndex == 2)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(UnityEngine.Random.Range(0, 7), false);

				BlazingSymbol s2 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) + 2)).GetComponent<BlazingSymbol>();
				s2.changeSpr(UnityEngine.Random.Range(0, 7), false);
			}
		}
	}
	
	public void changeSymbolToUnVeiw()
	{
		BlazingCSymbolType type = BlazingCSymbolType.NONE;
		if(viewLineIndex == 2)
		{	
			if(myTransform == null)
			{
				myTransform = this.transform;
			}
			
			if(rillLine == null)
			{
				// When rillLine is unset, it is taken from the parent's BlazingRillLine, so this
				// can run on a cell that was never set up.
				rillLine = myTransform.parent.GetComponent<BlazingRillLine>();
			}
			
			type = getSymbolCenType();
			if(type == BlazingCSymbolType.MIDDLE1)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(symbolId + 1, false);
			}
			else if(type == BlazingCSymbolType.BOTTOM)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) + 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(symbolId + 1, false);

				BlazingSymbol s2 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) + 2)).GetComponent<BlazingSymbol>();
				s2.changeSpr(symbolId + 2, false);
			}
		}
		else if(viewLineIndex == 0)
		{
			if(myTransform == null)
			{
				myTransform = this.transform;
			}
			
			if(rillLine == null)
			{
				rillLine = myTransform.parent.GetComponent<BlazingRillLine>();
			}

			type = getSymbolCenType();
			
			if(type == BlazingCSymbolType.TOP)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(symbolId - 1, false);

				BlazingSymbol s2 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 2)).GetComponent<BlazingSymbol>();
				s2.changeSpr(symbolId - 2, false);
			}
			else if(type == BlazingCSymbolType.MIDDLE1)
			{
				BlazingSymbol s1 = 
					rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, 
											Convert.ToInt32(myTransform.name) - 1)).GetComponent<BlazingSymbol>();
				s1.changeSpr(symbolId - 1, false);
			}
		}
	}

	/// <summary>
	/// symbolId is stored for any id and the wild mark is hidden, but the picture changes only for
	/// ids below 12. A tall id such as 14 keeps the previous picture at scale 1, and blur is
	/// applied only when a sprite was set.
	/// </summary>
	public void changeSpr(int p_symbolId, bool _isBlur = false)
	{
		symbolId = p_symbolId;

		if(wildMark != null)
			wildMark.gameObject.SetActive(false);

		tk2dSprite tSelfObj = spr.GetComponent<tk2dSprite>();
		tSelfObj.transform.localScale = Vector3.one;
		if(p_symbolId < symbolSprNames.Length)
		{
			tSelfObj.SetSprite(symbolSprNames[p_symbolId]);

			if(_isBlur)
				setBlurSpr(true);
		}
	}

	private void ChangeOn()
	{
		if(wildMark != null)
			wildMark.gameObject.SetActive(false);

		tk2dSprite tSelfObj = spr.GetComponent<tk2dSprite>();
		// Uses the sprite collection at index 1 of rillLine.symbolCollections and
		// nMarkSymbolFakeId, not symbolId.
		tSelfObj.SetSprite(rillLine.symbolCollections[1], symbolSprNames[nMarkSymbolFakeId]);
	}

	public void setBlurSpr(bool p_isBlur)
	{
		tk2dSprite tSelfObj = spr.GetComponent<tk2dSprite>();
		if(p_isBlur)
		{
			// Blurred art is shown at scale 2; the normal branch puts the scale back to 1.
			tSelfObj.transform.localScale = Vector3.one * 2f;
			tSelfObj.SetSprite(symbolBlurSprNames[symbolId]);
		}
		else
		{
			tSelfObj.transform.localScale = Vector3.one * 1f;
			tSelfObj.SetSprite(symbolSprNames[symbolId]);
		}
	}

	/// <summary>
	/// Offs the blazing.
	/// </summary>
	public void OffBlazing()
	{
		// Only id 11 is replaced, with a random id 0 to 7 (the upper bound 8 is excluded),
		// unblurred.
		if(symbolId == 11)
		{
			changeSpr(UnityEngine.Random.Range(0, 8));
		}
	}

	/// <summary>
	/// Cleared at the start of each tension check and set once the cell reaches the stop position.
	/// </summary>
	bool isSetTension = false;

    public void CheckPosRillTension(Transform _trsDownPos)
    {
        // Each call starts a separate poll; TensionChkOff and hideMark end all of them, since both
        // call StopAllCoroutines.
        StartCoroutine(ECheckPosRillTension(_trsDownPos));

    }

    public IEnumerator ECheckPosRillTension(Transform _trsDownPos)
    {
        bool isFirstTension = true;

        isSetTension = false;

        while (true)
        {
            // Checked once per frame after rendering. The first time the cell is within 40 units
            // of _trsDownPos in local coordinates, it plays the reel-stop light sound, starts the
            // DOWN light on the parent's BlazingReelLight, and ends. With no hit, the loop runs
            // until it is stopped.
            if (Vector3.Distance(myTransform.localPosition, _trsDownPos.localPosition) < 40f)
            {
                BlazingSlotManager.sndPlayer.playSound((int)SND_TYPE.REEL_STOP_LIGHT_ON);
                myTransform.parent.GetComponent<BlazingReelLight>().StartLightAni((int)LIGHT_SIDE.DOWN);
                isFirstTension = false;
                isSetTension = true;
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

	public void TensionChkOff()
    {
        // Stops every coroutine on this component, including any running mark or scale-down
        // coroutine, not only the tension poll.
        StopAllCoroutines();
    }
}
