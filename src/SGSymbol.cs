/*
 * Drives one reel cell's symbol: its static tk2d sprite, the effect objects that replace it when
 * it is highlighted, and its link to neighbouring cells. Effects are built by the owning
 * SGRillLine and parented here, then set in depth by a value derived from the cell's depth.
 * Spine-driven coroutines on this object run longer sequences, and hideMark stops them and tears
 * the effects down. Cells find each other by parsing their transform names as integers and
 * offsetting them by one or two, so lookups need numeric names. Symbol ids 13 to 15 form a
 * three-cell group that several methods handle as a unit.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using SPINE_ANI = Spine.Unity.SkeletonAnimation;

public class SGSymbol : MonoBehaviour
{
  /// <summary>
  /// Position of a cell inside a three-cell group, as getSymbolCenType maps ids 13, 14 and 15; NONE
  /// covers every other id.
  /// </summary>
  public enum SGCSymbolType
  {
    TOP = 0,
    MIDDLE1 = 1,
    BOTTOM = 2,
    NONE = 3
  };

  public GameObject spr;
  Transform myTransform;

  /// <summary>
  /// Target scale when a mark, sprite or wild mark is enlarged, and the start of the shrink in
  /// scaleDown.
  /// </summary>
  private float scaleValue =  1.3f;
  /// <summary>
  /// Extra depth added to every effect's z offset so effects sit apart from the plain sprite at
  /// local z 0.
  /// </summary>
  private float markAniAddDepth = 40f;

  public int symbolId;
  public GameObject wildMark;
  public GameObject wildInBoxAni;

  public int viewLineIndex;

  Transform aniObj;
  Transform centralAniObj;
  public Transform boxLinePre;
  public Transform fireBoxLinePre;
  Transform boxLineObj;
  Transform aniWildNumObj;
  /// <summary>
  /// Depth actually used for placement: the depth passed in times 1.2, so depth 10 gives 12 and an
  /// effect at z = -(12 + 40) = -52.
  /// </summary>
  public float tDepth;
  public int depth;
  public SGRillLine rillLine;

  /// <summary>
  /// Indexed by symbolId; ids below 4 are drawn from symbolCollections[0] and the rest from
  /// symbolCollections[1] (see changeSpr). Ids 10 to 12 share one sprite name.
  /// </summary>
  public static string[] symbolSprNames =
    {
      "low_144x124_2",
      "low_144x124_3",
      "low_144x124_4",
      "low_144x124_5",
      "slugger_mid_5",
      "slugger_mid_6",
      "slugger_mid_7",
      "slugger_high_8",
      "slugger_high_9",
      
      "slugger_special_10",
      "slugger_special_11",
      "slugger_special_11",
      "slugger_special_11",
      "slugger_special_14",
      "slugger_special_15",
      
      "slugger_special_16"
    };

  /// <summary>
  /// Kept parallel to symbolSprNames, so both arrays must keep the same order and length of 16.
  /// </summary>
  static string[] symbolBlurSprNames =
    {
      "low_j_b",
      "low_q_b",
      "low_k_b",
      "low_a_b",

      "slugger_mid_5_b",
      "slugger_mid_6_b",
      "slugger_mid_7_b",
      "slugger_high_8_b",
      "slugger_high_9_b",

      "slugger_special_10_b",
      "slugger_special_11_b",
			"slugger_special_11_b",
			"slugger_special_11_b",
      "slugger_special_14_b",
      "slugger_special_15_b",

      "slugger_special_16_b"
    };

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

  public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
  {
    // Always starts the sequence unscaled.
    StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange) );
  }

  public void showMarkScale(int p_type)
  {
    // Uses the stored depth field rather than a passed depth.
    StartCoroutine(showMarkPro(true, depth));
  }

  /// <summary>
  /// Hides the sprite, swaps in a fresh effect from rillLine, and for ids 11 and 12 with
  /// p_isBallChange runs a timed swap. The sprite grows to 1.5 over 0.5 s, then the effect shows
  /// and its Spine track plays. After a delay the effect returns to scale 1 at x, y 0, and only its
  /// z is kept. Both timed paths total 2.86 s before that return (0.5 + 0.67 + 1.69 and 0.5 +
  /// 2.36).
  /// </summary>
  IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
  {
    spr.SetActive(false);
    tDepth = p_depth * 1.2f;

    // With p_isTention, an existing effect is kept, but the sprite is already hidden and tDepth
    // already updated by this point.
    if(p_isTention && aniObj != null)
    {
      yield break;
    }

    if(aniObj)
    {
      Destroy(aniObj.gameObject);
    }

    if(aniWildNumObj)
    {
      Destroy(aniWildNumObj.gameObject);
    }

    if(wildMark != null)
    {
      // Cancels a pending scaleDownDone so the in-box animation is not switched off after it is
      // shown here; it was started by name, so stopping by name matches it.
      StopCoroutine("scaleDownDone");
      wildInBoxAni.SetActive(wildMark.activeSelf);
    }

    aniObj = rillLine.makeRillMarkEff(symbolId);
    aniObj.gameObject.SetActive(true);
    aniObj.parent = myTransform;
    aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
    aniObj.localScale = Vector3.one;
    if ( this.symbolId == 9 )
    {
      var aniSkeleton = this.aniObj.GetComponent<SPINE_ANI>() ;
      // Plays the intro once and queues the loop behind it on track 0; looping callers jump
      // straight into the loop.
      if ( false == p_isLoopAni )
      {
        aniSkeleton.state.SetAnimation(0, "01", false);
        aniSkeleton.state.AddAnimation(0, "loop", true, 0.0f);
      }
      else
      {
        aniSkeleton.state.SetAnimation(0, "loop", true);
      }
    }

    if (this.symbolId == 11 && p_isBallChange)
    {
      var aniSkeleton = this.aniObj.GetComponent<SPINE_ANI>() ;
      aniObj.gameObject.SetActive(false);

      spr.SetActive(true);
      Transform sprTran = spr.transform;
      HotweenAnimation.ScaleTo(sprTran, Vector3.one * 1.5f, 0f, 0.5f, EaseType.Linear, null);

      // Effect is scaled and offset while still hidden so it appears in the same place as the
      // enlarged sprite when shown 0.5 s later.
      aniObj.localScale = Vector3.one * 1.5f;
      aniObj.localPosition += Vector3.back * 5f;
      sprTran.localPosition += Vector3.back * (tDepth + markAniAddDepth + 5f);


      // Row 0 shifts sprite and effect up 35 units and row 2 shifts them down; any other row stays
      // put.
      if(viewLineIndex == 0)
      {
        HotweenAnimation.MoveTo(sprTran, sprTran.localPosition + Vector3.up * 35f, 0f, 0.5f, EaseType.Linear, null);
        aniObj.localPosition += Vector3.up * 35f;
      }
      else if(viewLineIndex == 2)
      {
        HotweenAnimation.MoveTo(sprTran, sprTran.localPosition + Vector3.down * 35f, 0f, 0.5f, EaseType.Linear, null);
        aniObj.localPosition += Vector3.down * 35f;
      }

      yield return new WaitForSeconds(0.5f);
			aniObj.gameObject.SetActive(true);
      spr.SetActive(false);

			SGSlotManager.sndPlayer.playSound(19);
			SGSlotManager.sndPlayer.playSound(4, 0.67f);
      if ( false == p_isLoopAni )
      {
        aniSkeleton.state.SetAnimation(0, "strike", false);
        aniSkeleton.state.AddAnimation(0, "strike_loop", true, 0.0f);
      }
      else
      {
        aniSkeleton.state.SetAnimation(0, "strike_loop", true);
      }

			// Changes the hidden sprite's frame to a name that symbolSprNames does not hold, so it
			// shows up if the sprite is enabled again, e.g. by hideMark.
			spr.GetComponent<tk2dSprite>().SetSprite( rillLine.symbolCollections[1], "slugger_special_12" );
      yield return new WaitForSeconds(0.67f);
      // Looks up the first SGRillManager in the scene on each pass; the x2 child of the effect is
      // shown only when getGainMoney is positive.
      if ( GameObject.FindObjectOfType<SGRillManager>().getGainMoney() > 0 )
      {
        var x2Tran = aniObj.Find("x2");
        x2Tran.gameObject.SetActive(true);
        // Pulses x2 from 3.5 to 0.95, then a second tween starting at 0.16 s brings it to scale 1.
        HotweenAnimation.ScaleFromTo(x2Tran, Vector3.one * 3.5f, Vector3.one * .95f, 0f, 0.15f, EaseType.EaseInSine, null, 0, LoopType.Yoyo);
        HotweenAnimation.ScaleTo(x2Tran, Vector3.one, 0.16f, 0.02f, EaseType.EaseInSine, null);
      }

      yield return new WaitForSeconds(1.69f);

      HotweenAnimation.ScaleTo(aniObj, Vector3.one, 0f, 0.5f, EaseType.Linear, null);
      HotweenAnimation.MoveTo(aniObj,  new Vector3( 0f, 0f, aniObj.localPosition.z ) , 0f, 0.5f, EaseType.Linear, null);

    }

    if (this.symbolId == 12 && p_isBallChange)
    {
      var aniSkeleton = this.aniObj.GetComponent<SPINE_ANI>() ;
      aniObj.gameObject.SetActive(false);

      spr.SetActive(true);
      Transform sprTran = spr.transform;
      HotweenAnimation.ScaleTo(sprTran, Vector3.one * 1.5f, 0f, 0.5f, EaseType.Linear, null);

      aniObj.localScale = Vector3.one * 1.5f;
      aniObj.localPosition += Vector3.back * 5f;
      sprTran.localPosition += Vector3.back * (tDepth + markAniAddDepth + 5f);

      if(viewLineIndex == 0)
      {
        HotweenAnimation.MoveTo(sprTran, sprTran.localPosition + Vector3.up * 35f, 0f, 0.5f, EaseType.Linear, null);
        aniObj.localPosition += Vector3.up * 35f;
      }
      else if(viewLineIndex == 2)
      {
        HotweenAnimation.MoveTo(sprTran, sprTran.localPosition + Vector3.down * 35f, 0f, 0.5f, EaseType.Linear, null);
        aniObj.localPosition += Vector3.down * 35f;
      }

      yield return new WaitForSeconds(0.5f);
      spr.SetActive(false);
      aniObj.gameObject.SetActive(true);

			SGSlotManager.sndPlayer.playSound(19);
			SGSlotManager.sndPlayer.playSound(5, 0.67f);
      if ( false == p_isLoopAni )
      {
        aniSkeleton.state.SetAnimation(0, "ball", false);
        aniSkeleton.state.AddAnimation(0, "ball_loop", true, 0.0f);
      }
      else
      {
        aniSkeleton.state.SetAnimation(0, "ball_loop", true);
      }

			// Same pattern as the id 11 branch, with the sprite frame changed to a different name.
			spr.GetComponent<tk2dSprite>().SetSprite( rillLine.symbolCollections[1], "slugger_special_13" );
      yield return new WaitForSeconds(2.36f);
      HotweenAnimation.ScaleTo(aniObj, Vector3.one, 0f, 0.5f, EaseType.Linear, null);
      HotweenAnimation.MoveTo(aniObj, new Vector3(0f, 0f, aniObj.localPosition.z), 0f, 0.5f, EaseType.Linear, null);

    }

    // Waits one frame before the optional enlarge tween.
    yield return 0;

    if(p_IsScale)
    {
      HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0f, 0.5f, EaseType.Linear, null);
    }
  }

  /// <summary>
  /// Shows the wild mark and its in-box animation in front of the sprite. With depth 10 the wild
  /// mark sits at z -82.001, and when scaling, the sprite sits at -82, so the two never share a z
  /// value.
  /// </summary>
  public void changeVariableMark(bool p_isScale)
  {
    wildMark.SetActive(true);
    wildInBoxAni.SetActive(true);
    wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -((float)depth * 1.2f + markAniAddDepth + 30.001f));

    if(p_isScale)
    {
      spr.transform.localPosition = Vector3.back * ((float)depth * 1.2f + markAniAddDepth + 30);
      HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.Linear, null);
      HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.Linear, null);
    }
  }

  /// <summary>
  /// Routes the group effect to the cell at the group's centre. A TOP cell passes it to the cell
  /// whose name is one lower and a BOTTOM cell to the one a number higher, with the row index moved
  /// to match; a MIDDLE1 cell builds it itself.
  /// </summary>
  public void showCentralAni(int p_depth, bool p_isThrill = false)
  {
    SGCSymbolType tType = SGCSymbolType.NONE;
    tType = getSymbolCenType();
    if(tType == SGCSymbolType.NONE)
    {
      return;
    }
    int tAddViewLine = viewLineIndex;

    SGSymbol tSymbolObj = null;
    // Only this cell's own centralAniObj is checked here; the neighbour does its own check in
    // makeCentralAni.
    if(centralAniObj != null)
    {
      return;
    }
    Debug.Log("showCentralAni " + tType);
    if (tType == SGCSymbolType.TOP)
    {
      tAddViewLine--;
      // Convert.ToInt32 throws if the transform name is not a number.
      tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
    }
    else if (tType == SGCSymbolType.MIDDLE1)
    {
      this.makeCentralAni(symbolId, p_depth, tAddViewLine, p_isThrill);
    }
    else if (tType == SGCSymbolType.BOTTOM)
    {
      tAddViewLine++;
      tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
    }
    if(tSymbolObj != null)
    {
      tSymbolObj.makeCentralAni(symbolId, p_depth, tAddViewLine, p_isThrill);
      Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
    }
  }

  /// <summary>
  /// Returns early if an animation is already present, so repeated calls from the three parts
  /// create only one effect. The two neighbouring sprites are hidden so only the effect covers
  /// those cells.
  /// </summary>
  public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
  {
    // tDepth is updated even when the early return below skips building.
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

    SGSymbol tSymObj;
    // Hides the sprites of the cells named one below and one above, so the effect alone covers the
    // group.
    tSymObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
    tSymObj.spr.SetActive(false);
    tSymObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
    tSymObj.spr.SetActive(false);
  }

  /// <summary>
  /// Lifts this cell to its grandparent's space and 100 units forward. It slides to x, y 0 in 0.3
  /// s, grows to 1.5 in 0.5 s, then replays the mark. Each wait runs 0.01 s past its tween. tDepth
  /// is passed back as a depth and is multiplied by 1.2 again, so 12 becomes 14.4.
  /// </summary>
  IEnumerator showTOTHouseInterval()
  {
    myTransform.parent = myTransform.parent.parent ;
    myTransform.localPosition += Vector3.back * 100f;

    HotweenAnimation.MoveTo(myTransform, new Vector3(0f, 0f, myTransform.localPosition.z), 0f, 0.3f, EaseType.EaseInSine, null);
    yield return new WaitForSeconds(0.31f);

    HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0f, 0.5f, EaseType.Linear, null);
    yield return new WaitForSeconds(0.51f);
    StartCoroutine(showMarkPro(false, (int)tDepth, false, false, false));
  }

  //심볼의 변환(예. 잭팟으로 변화하기전)
  //이전 마크 ani를 모두 없앰.
  void makeMarkAniTran()
  {
    // Removes only the box and the mark effect; central and wild number effects are left in place.
    if(boxLineObj)
    {
      Destroy(boxLineObj.gameObject);
    }
    if(aniObj)
    {
      Destroy(aniObj.gameObject);
    }
  }

  //박스안에 박스만들어
  public void showBox()
  {
    // Any earlier box is destroyed first so repeated calls leave one box per cell.
    if(boxLineObj)
    {
      Destroy(boxLineObj.gameObject);
    }
    boxLineObj = Instantiate(boxLinePre) as Transform;

    boxLineObj.parent = myTransform;
    // With depth 10 the box sits at z -52.001, 0.001 past an effect at the same depth.
    boxLineObj.localPosition = Vector3.back * ((float)depth * 1.2f + markAniAddDepth + 0.001f);
    boxLineObj.localScale = Vector3.one;
  }

  public void showWildFireBox(bool p_isLoop = false)
  {
  }

  //중심부(T_.) 인지 확인
  public bool isCentralSymbol()
  {
    // Ids 13 to 15 inclusive, the same ids for which getSymbolCenType does not return NONE.
    if(symbolId >= 13 && symbolId <= 15 )
    {
      return true;
    }
    return false;
  }

  //중심부(T_.) 보너스 타입을 리턴
  public SGCSymbolType getSymbolCenType()
  {
    if(symbolId == 13)
    {
      return SGCSymbolType.BOTTOM;
    }
    else if(symbolId == 14)
    {
      return SGCSymbolType.MIDDLE1;
    }
    else if(symbolId == 15)
    {
      return SGCSymbolType.TOP;
    }
    return SGCSymbolType.NONE;
  }

  public void showFireBox(bool p_isLoop = false)
  {
  }

  public void showJackpot(bool p_isThrill, int p_depth = 0)
  {
    // Only id 9 gets an effect here; other ids leave the cell unchanged. The new effect is not
    // activated here, so it shows in whatever active state makeRillMarkEff returns it.
    if(symbolId == 9)
    {
      tDepth = p_depth * 1.2f;
      if(aniObj)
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

  public void hideMark(int p_symbol = -1)
  {
    // -1 clears any symbol; another value clears only cells holding that id.
    if( p_symbol != -1 &&
        p_symbol != symbolId )
    {
      return ;
    }

    // Stops running showMarkPro sequences and a pending scaleDownDone before their objects are
    // destroyed beneath them.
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
      Destroy(aniObj.gameObject);
    }
    if(aniWildNumObj)
    {
      Destroy(aniWildNumObj.gameObject);
    }
    if(centralAniObj)
    {
      Destroy(centralAniObj.gameObject);
    }
    // Destroy takes effect only at the end of the frame, so clearing the reference lets
    // makeCentralAni build a new effect in the same frame.
    centralAniObj = null;
  }

  public void hideWildBoxAniMark()
  {
    if(wildInBoxAni != null)
    {
      wildInBoxAni.SetActive(false);
    }
    if(wildMark != null)
    {
      // Returns the wild mark to z -0.001, just in front of the sprite at z 0.
      wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(0.001f));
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
  /// Restores the sprite and removes the box and mark effect. With p_isAni, sprite and wild mark
  /// tween from 1.3 down to 1 in 0.2 s and the in-box animation is hidden when that ends; without
  /// it, all three are reset at once.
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
      Destroy(aniObj.gameObject);
    }

    spr.transform.localPosition = Vector3.zero;
    if(p_isAni)
    {
      HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.EaseInSine, null, 0, LoopType.Yoyo);
      HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.EaseInSine, null, 0, LoopType.Yoyo);
      // Restarting by name keeps a single pending hide, timed from the latest call.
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
    yield break;
  }

  private bool isWildChangeSndPlayed = false;

  public void playSymbolSound (int p_symbolId)
  {
  }

  /// <summary>
  /// After a group lands partly off the visible rows, replaces its off-screen cells with random ids
  /// 0 to 6; Random.Range with ints excludes the upper bound. TOP on row 0 changes the two cells
  /// named lower, BOTTOM on row 2 the two named higher, and MIDDLE1 one cell on the side given by
  /// its row.
  /// </summary>
  public void changeCentralSymbolToNomal(int p_viewLine)
  {
    viewLineIndex = p_viewLine;
    SGCSymbolType tType = SGCSymbolType.NONE;
    tType = getSymbolCenType();

    if(tType == SGCSymbolType.TOP)
    {
      if(viewLineIndex == 0)
      {
        SGSymbol tSym;
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
      }
    }
    else if(tType == SGCSymbolType.MIDDLE1)
    {
      if(viewLineIndex == 0)
      {
        SGSymbol tSym;
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
      }
      else if(viewLineIndex == 2)
      {
        SGSymbol tSym;
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
      }
    }
    else if(tType == SGCSymbolType.BOTTOM)
    {
      if(viewLineIndex == 2)
      {
        SGSymbol tSym;
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
        tSym = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<SGSymbol>();
        tSym.changeSpr(UnityEngine.Random.Range(0, 7));
      }
    }
  }


  //스캐터 심볼 변환
  public void changeSymbolToUnVeiw()
  {
    SGCSymbolType tType = SGCSymbolType.NONE;
    if(viewLineIndex == 2)
    {
      // Resolves the transform and rillLine itself when they are unset, taking rillLine from the
      // parent's SGRillLine component.
      if(myTransform == null)
      {
        myTransform = transform;
      }
      if(rillLine == null)
      {
        rillLine = myTransform.parent.GetComponent<SGRillLine>();
      }

      tType = getSymbolCenType();
      if(tType == SGCSymbolType.MIDDLE1)
      {
        SGSymbol tSymbol;
        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId + 1);
      }
      else if(tType == SGCSymbolType.BOTTOM)
      {
        SGSymbol tSymbol;
        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId + 1);

        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId + 2);
      }
    }
    else if(viewLineIndex == 0)
    {
      if(myTransform == null)
      {
        myTransform = transform;
      }
      if(rillLine == null)
      {
        rillLine = myTransform.parent.GetComponent<SGRillLine>();
      }

      tType = getSymbolCenType();
      if(tType == SGCSymbolType.TOP)
      {
        SGSymbol tSymbol;
        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId - 1);

        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId - 2);
      }
      else if(tType == SGCSymbolType.MIDDLE1)
      {
        SGSymbol tSymbol;
        tSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<SGSymbol>();
        tSymbol.changeSpr(symbolId - 1);
      }
    }
  }

  /// <summary>
  /// Sets the id and sprite frame; id 3 reads from collection 0 and id 4 from collection 1. The
  /// wild mark is hidden because the cell now holds another symbol. Ids outside 0 to 15 throw on
  /// the array lookup.
  /// </summary>
  public void changeSpr(int p_symbolId)
  {
    symbolId = p_symbolId;
    if(wildMark != null)
    {
      wildMark.SetActive(false);
    }

    tk2dSprite tSpr = spr.GetComponent<tk2dSprite>();
    if ( p_symbolId < 4 )
    {
      tSpr.SetSprite( rillLine.symbolCollections[0], symbolSprNames[p_symbolId] );
    }
    else
    {
      tSpr.SetSprite( rillLine.symbolCollections[1], symbolSprNames[p_symbolId] );
    }

  }

  /// <summary>
  /// The blur frame is drawn at scale 4; clearing blur restores scale 1. Both calls pass only a
  /// name, so the frame is looked up in the sprite's current collection.
  /// </summary>
  public void setBlurSpr(bool p_isBlur)
  {
    tk2dSprite tSpr = spr.GetComponent<tk2dSprite>();
    if(p_isBlur)
    {
      tSpr.transform.localScale = Vector3.one * 4f;
      tSpr.SetSprite(symbolBlurSprNames[symbolId]);
    }
    else
    {
      tSpr.transform.localScale = Vector3.one;
      tSpr.SetSprite(symbolSprNames[symbolId]);
    }
  }

}
