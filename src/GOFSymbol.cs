/*
 * Drives one reel cell's symbol. It swaps the tk2d sprite for a symbol id, and on wins it hides
 * that sprite and parents Spine effects, win frames and wild overlays under itself at depths
 * pushed along -z. Effects come from the owning GOFRillLine through makeRillMarkEff. Neighbouring
 * cells are reached by parsing this object's name as an integer index and asking the reel for the
 * object at that index. Ids 13, 14 and 15 form one three-cell stacked symbol, and the central-mark
 * and view methods find its partner cells and either share one effect among them or rewrite their
 * ids. hideMark restores the plain sprite and clears the effect references the show methods leave
 * behind.
 */
using UnityEngine;
using System;
using System.Collections;

public class GOFSymbol : MonoBehaviour
{
    /// <summary>
    /// Role of a cell within the stacked 13/14/15 symbol as reported by getSymbolCenType: 13 is
    /// BOTTOM, 14 MIDDLE1, 15 TOP, and every other id NONE, which the central-mark methods treat as
    /// nothing to do.
    /// </summary>
    public enum GOFCSymbolType : int                    // 中間Mark有3種出現情況
    {
        TOP = 0,
        MIDDLE1 = 1,
        BOTTOM = 2,
        NONE = 3,
    }
    
	// 情報
	public GameObject spr;                  // 符號圖
    /// <summary>
    /// Cached in Awake; its name is parsed with Convert.ToInt32 as this cell's index in the reel,
    /// so the GameObject name must be a plain integer or every neighbour lookup throws
    /// FormatException.
    /// </summary>
    private Transform myTransform;         // 符號唯一標示
    /// <summary>
    /// Index into symbolSprNames (0–15); ids 0–3 draw from the reel's first sprite collection and
    /// have their effect destroyed rather than hidden in aniDestroy.
    /// </summary>
    public int symbolId;                  // 本符號是什麼符號
    
    // Mark
    public GameObject wildMark;            // 1倍wild
    public GameObject wildInBoxAni;        // wildbox壓到我後的過場
    /// <summary>
    /// Row of this cell in the visible window; the stacked-symbol methods act only on rows 0 and 2,
    /// and showCentralAni shifts it by one when handing work to a partner.
    /// </summary>
    public int viewLineIndex;              // 是否在中間線上 (3軸rill 純粹用來判斷 #14 #15)
    /// <summary>
    /// Only hideMark sets this back to null; while it is set, a tension request in showMarkPro or
    /// showBigWildMarkPro leaves the existing effect alone.
    /// </summary>
    private Transform aniObj;               // mark動畫
    /// <summary>
    /// Shared effect for a stacked 13/14/15 symbol; once set, showCentralAni and makeCentralAni
    /// return early until hideMark clears it.
    /// </summary>
    private Transform centralAniObj;        // 中間 Mark #14 分成 3A + 3B + 3C 三種中Line 中央要顯示的OBJ
    public Transform boxLinePre;           // 盒子中獎時框
    public Transform fireBoxLinePre;       // 火焰字紅框
    /// <summary>
    /// Copy of boxLinePre made by showBox; replaced on each call and destroyed by hideMark,
    /// scaleDown and makeMarkAniTran.
    /// </summary>
    private Transform boxLineObj;           // 紅框
    private Transform aniWildNumObj;        // 多倍wild動畫
    
    // 使用
    public GOFRillLine rillLine;            // 我是哪個軸中的一員
    /// <summary>
    /// Child named "sub" of the symbol 9 effect, driven alongside the main skeleton in showMarkPro.
    /// </summary>
    private GameObject subAnimation;        // 2倍WILD 與 BIGJACKPOT的子動畫
    private bool isWildChangeSndPlayed;    // 於這輪是否出現過WILDSYMBOL轉換聲
    /// <summary>
    /// Emphasis scale of 1.3, the target of the 0.5 s grow tweens and the start of scaleDown's
    /// shrink.
    /// </summary>
    private float scaleValue = 1.3f;       // 放大倍速
    /// <summary>
    /// Extra -z offset added to every overlay; e.g. depth 10 gives tDepth 12 and an effect at z =
    /// -(12 + 150) = -162.
    /// </summary>
    private float markAniAddDepth = 150f; // markAni 往前進的位置
    
    // 沿用上次的不在xls 的值
    public float tDepth = 0;               // 我的位置深度 ( 在xls外 但需傳其他class使用的 )
	/// <summary>
	/// Unscaled depth used by showMarkScale, showBox and changeVariableMark, which apply the 1.2
	/// factor themselves.
	/// </summary>
	public int depth=0;

    /// <summary>
    /// Sprite names indexed by symbolId, 16 entries for ids 0–15; changeSpr uses the same id to
    /// pick a collection, so an id above 15 throws IndexOutOfRangeException.
    /// </summary>
    public static string[] symbolSprNames = new string[] { // symbol id 和 圖名 對照表
        "low_144x124_2", "low_144x124_3", "low_144x124_4", "low_144x124_5", "fortune_mid_5", "fortune_mid_6", "fortune_high_7", "fortune_high_8", "fortune_high_9", "fortune_special_10", "fortune_special_11", "fortune_special_12", "fortune_special_13", "fortune_special_14", "fortune_special_15", "fortune_special_16" };

    private static string[] symbolBlurSprNames = new string[] {
        "low_j_b" , "low_q_b" , "low_k_b" , "low_a_b" , "slugger_mid_5_b" , "slugger_mid_6_b" , "slugger_mid_7_b" , "slugger_high_8_b" , "slugger_high_9_b" 
        , "slugger_special_10_b" , "slugger_special_11_b" , "slugger_special_11_b" , "slugger_special_11_b" , "slugger_special_14_b" , "slugger_special_15_b" , "slugger_special_16_b"  
    };

    void Awake()
    {
        // changeSymbolToUnVeiw refills this field itself in case Awake has not run yet.
        this.myTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 給承認者使用
    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
    {
        // p_type is not passed on; a coroutine is used so the mark can wait one frame before its
        // optional scale tween.
        StartCoroutine(this.showMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
    }
    
    public void showMarkBigWild(int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
    {
        // Only clears old effects and hides the sprite; no new effect is built for the big wild.
        StartCoroutine(this.showBigWildMarkPro(false, p_depth, p_isLoopAni, p_isTention, p_isBallChange));
    }

    // 尷尬的放大
    public void showMarkScale(int p_type)
    {
        // Uses the stored depth and asks showMarkPro to grow the new effect to scaleValue one
        // frame after it is placed.
        StartCoroutine(this.showMarkPro(true, this.depth));
    }

    // 核爆時用的 讓OPOBJ 消失
    private void aniDestroy(GameObject p_obj)
    {
        // Ids 0–3 get their effect destroyed; higher ids call hide on the object's OPObject
        // component instead of destroying it here.
        if (symbolId < 4)
        {
            Destroy(p_obj);
        }
        else
        {
            p_obj.GetComponent<OPObject>().hide();
        }

    }
    
    /// <summary>
    /// 做出對用的 Mark
    /// </summary>
    /// <param name="p_IsScale">Is scale.</param>
    /// <param name="p_depth">P_depth.</param>
    private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
    {
        // The sprite is hidden before the tension check, so even a tension call that exits early
        // leaves the sprite off.
        spr.SetActive(false);
        this.tDepth = p_depth * 1.2f;

        // A tension request keeps a running effect instead of restarting it; only hideMark's null
        // reset lets a later tension call build a new one.
        if (p_isTention == true && aniObj != null)
        {
            yield break;
        }

        if (aniObj)	// 如果有舊ANI 將他移除
		{         
            aniDestroy(aniObj.gameObject);
		}

        if (aniWildNumObj) // 如果有舊tWildNumAni 將他移除
        {
            Destroy(aniWildNumObj.gameObject);
        }

        // StopCoroutine by name cancels the scaleDownDone started by name in scaleDown, so its
        // delayed hide cannot switch off wildInBoxAni after this mark starts; the box overlay then
        // follows whether the wild mark is shown.
        if (this.wildMark != null)
        {
            StopCoroutine("scaleDownDone");
            this.wildInBoxAni.SetActive(this.wildMark.activeSelf);
        }

        // A new effect for this id is taken from the reel on every call, activated and parented
        // under this cell at scale one.
        this.aniObj = this.rillLine.makeRillMarkEff(this.symbolId);
        this.aniObj.gameObject.SetActive(true);
        this.aniObj.parent = myTransform;
        // Symbol 4 sits 3 units further along -z; e.g. p_depth 10 gives z = -165 instead of -162.
        if (this.symbolId == 4)
        {
            this.aniObj.localPosition = Vector3.back * (this.tDepth + markAniAddDepth + 3f);
        }
        else
        {
            this.aniObj.localPosition = Vector3.back * (this.tDepth + markAniAddDepth);
        }
        this.aniObj.localScale = Vector3.one;

        Spine.Unity.SkeletonAnimation aniSkeleton;
        // Symbol 9 has a masked main skeleton plus a "sub" child: a fresh mark plays each intro
        // once and queues its loop, while a looping mark jumps straight to loop_mask and keeps the
        // child inactive.
        if (symbolId == 9)
        {
            this.subAnimation = this.aniObj.FindChild("sub").gameObject;
            aniSkeleton = this.aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();

            if (!p_isLoopAni)
            {
                aniSkeleton.state.SetAnimation(0, "01_mask", false);
                aniSkeleton.state.AddAnimation(0, "loop_mask", true, 0);
                aniSkeleton.Reset();
                this.subAnimation.SetActive(true);
                this.subAnimation.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "01", false);
                this.subAnimation.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0);
                this.subAnimation.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
            }
            else
            {
                aniSkeleton.state.SetAnimation(0, "loop_mask", true);
                this.subAnimation.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "01_mask", true);
                this.subAnimation.SetActive(false);
            }
        }
        else
        {
            aniSkeleton = this.aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
            // Ids 0–7 loop their single "01" clip; higher ids play "01" once and queue "loop",
            // unless p_isLoopAni starts them directly in "loop".
            if (symbolId <= 7)
            {
                aniSkeleton.state.SetAnimation(0, "01", true);
            }
            else if (!p_isLoopAni)
            {
                aniSkeleton.state.SetAnimation(0, "01", false);
                aniSkeleton.state.AddAnimation(0, "loop", true, 0);
            }
            else
            {
                aniSkeleton.state.SetAnimation(0, "loop", true);
            }
        }

        // The optional scale tween starts one frame after the effect is placed, growing it to 1.3
        // over 0.5 s.
        yield return 0;
        //HOTween動畫程式
        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(this.aniObj, Vector3.one * scaleValue, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
        }
    }

    // 做出對用的 Big Wild Mark
    private IEnumerator showBigWildMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
    {
        // Same clean-up and tension exit as showMarkPro, but nothing is created afterwards, so the
        // cell is left with its sprite hidden and no new effect.
        this.spr.SetActive(false);
        this.tDepth = p_depth * 1.2f;

        if (p_isTention == true && aniObj != null)
        {
            yield break;
        }

        if (aniObj)	// 如果有舊ANI 將他移除
        {         
            aniDestroy(aniObj.gameObject);
        }

        if (this.aniWildNumObj) // 如果有舊tWildNumAni 將他移除
        {
            Destroy(this.aniWildNumObj.gameObject);
        }

        yield return 0;
    }
    
    // 轉變成Wild時用的 wildMark
    public void changeVariableMark(bool p_isScale)
    {
        // Turns the cell into a wild: wildMark goes to z = -(depth*1.2 + 150 + 30.001), e.g.
        // -192.001 for depth 10, which is 0.001 past the sprite's -192 when scaling, so the two
        // never share a depth.
        this.wildMark.SetActive(true);
        this.wildInBoxAni.SetActive(true);
        this.wildMark.transform.localPosition = new Vector3(this.wildMark.transform.localPosition.x, this.wildMark.transform.localPosition.y, -(this.depth * 1.2f + this.markAniAddDepth + 30.001f));

        // When scaling, the sprite is lifted too so both grow together to 1.3 over 0.5 s;
        // scaleDown or hideMark bring them back to scale one.
        if (p_isScale)
        {
            this.spr.transform.localPosition = Vector3.back * (this.depth * 1.2f + this.markAniAddDepth + 30f);
            HotweenAnimation.ScaleTo(this.spr.transform, Vector3.one * scaleValue, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
            HotweenAnimation.ScaleTo(this.wildMark.transform, Vector3.one * scaleValue, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
        }
    }

    // 做出中央 Mark
    public void showCentralAni(int p_depth, bool p_isThrill = false)
    {
        GOFCSymbolType tType = GOFCSymbolType.NONE;

        tType = this.getSymbolCenType();	// 看你什麼格子  是哪個種類的CentralMarkSymbol中 有3行構成同1格 #14  或 2行構成同1格 #15 視野的同時沒辦案看到整種組合
        // Only ids 13–15 have a role; every other id leaves this method at once.
        if (tType == GOFCSymbolType.NONE)
        {
            return;
        }
        int tViewLineIndex = this.viewLineIndex;                                 // 取得viewLine位置
        GOFSymbol tSymbolObj = null;
        if (this.centralAniObj != null)
        {
            return;
        }
        Debug.Log("showCentralAni " + tType.ToString());
        // The shared effect is built on the middle cell: a 15 (TOP) hands it to the cell one index
        // below, a 13 (BOTTOM) to the cell one index above, and a 14 builds it itself.
        if (tType == GOFCSymbolType.TOP)
        {
            --tViewLineIndex;                                               // #15上 跟 #14上     相當於 0-1 = -1
            // The partner's index is this object's name as an integer minus one, passed with
            // rillSize through N_Utils.makeArrIndex before the reel returns that object.
            tSymbolObj = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
        }
        else if (tType == GOFCSymbolType.MIDDLE1)
        {
            this.makeCentralAni(this.symbolId, p_depth, tViewLineIndex, p_isThrill);
        }
        else if (tType == GOFCSymbolType.BOTTOM)
        {
            ++tViewLineIndex;                                              //#15中

            tSymbolObj = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
        }

        if (tSymbolObj != null)
        {
            // The partner receives this cell's id and depth and the shifted row.
            tSymbolObj.makeCentralAni(this.symbolId, p_depth, tViewLineIndex, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }
    }

    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
    {
        // tDepth is updated even when the effect already exists and the method returns early.
        this.tDepth = p_depth * 1.2f;

        if (this.centralAniObj != null)
        {
            return;
        }

        // The effect is chosen by this cell's own symbolId and placed 150 past the scaled depth.
        this.centralAniObj = this.rillLine.makeRillMarkEff(this.symbolId);
        this.centralAniObj.parent = this.myTransform;
        this.centralAniObj.localPosition = Vector3.back * (this.tDepth + markAniAddDepth);
        this.centralAniObj.localScale = Vector3.one;
        this.spr.SetActive(false);

        // 關閉剩下兩張
        GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
        tSymbol.spr.SetActive(false);

        tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 2))).GetComponent<GOFSymbol>();
        tSymbol.spr.SetActive(false);

        tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
        tSymbol.spr.SetActive(false);
    }

    private IEnumerator showTOTHouseInterval()
    {
        // Moves the cell out of its reel to the reel's parent, pushes it 100 units further along
        // -z, then slides it to x = y = 0 at that depth over 0.3 s.
        this.myTransform.parent = this.myTransform.parent.parent;   // 設定新parent
        this.myTransform.localPosition += Vector3.back * 100f;		// 把SYMBOL丟到最後面
        HotweenAnimation.MoveTo(this.myTransform, new Vector3(0f, 0f, this.myTransform.localPosition.z), 0f, 0.3f, Holoville.HOTween.EaseType.Linear);	// 把SYMBOL丟往前後定位

        // Each wait is 0.01 s longer than the tween before it, so the next step starts after that
        // tween has finished.
        yield return new WaitForSeconds(0.31f);

        // Grows the whole cell to 1.5 over 0.5 s before the mark is added.
        HotweenAnimation.ScaleTo(this.myTransform, Vector3.one * 1.5f, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);

        yield return new WaitForSeconds(0.51f);
        // tDepth already includes the 1.2 factor and showMarkPro applies it again, so a cell shown
        // at depth 10 (tDepth 12) gets tDepth 14.4 here.
        StartCoroutine(this.showMarkPro(false, (int)this.tDepth));		// 向主編程式聲請作個小mark
    }

    private void makeMarkAniTran()
    {
        // Removes the win frame and current effect without clearing either field or restoring the
        // sprite.
        if (this.boxLineObj)
        {
            Destroy(this.boxLineObj.gameObject);
        }

        if (this.aniObj)
        {
            aniDestroy(aniObj.gameObject);
        }
    }

    // 中獎後的框
    public void showBox()
    {
        // One frame per cell: the old one is destroyed before a new copy of boxLinePre is placed
        // at -(depth*1.2 + 150 + 0.001), e.g. -162.001 for depth 10, just past an effect at the
        // same depth.
        if (this.boxLineObj)
        {
            Destroy(this.boxLineObj.gameObject);
        }
        this.boxLineObj = GameObject.Instantiate(this.boxLinePre);
        this.boxLineObj.parent = myTransform;
        this.boxLineObj.localPosition = Vector3.back * (this.depth * 1.2f + this.markAniAddDepth + 0.001f);
        this.boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }
    
    public bool isCentralSymbol()
    {
        // True for 14 and 15 only; 13 is not counted even though getSymbolCenType gives it a role.
        if (this.symbolId >= 14 && this.symbolId <= 15)
        {
            return true;
        }
        return false;
    }

    public GOFCSymbolType getSymbolCenType()
    {
        if (this.symbolId == 13)
        {
            return GOFCSymbolType.BOTTOM;
        }
        else if (this.symbolId == 14)
        {
            return GOFCSymbolType.MIDDLE1;
        }
        else if (this.symbolId == 15)
        {
            return GOFCSymbolType.TOP;
        }
        return GOFCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }

    public void showJackpot(bool p_isThrill, int p_depth = 0)
    {
        // Only symbol 9 reacts: the old effect is replaced and the sprite hidden, but unlike
        // showMarkPro no Spine clip is set and SetActive is not called on the new effect.
        if (symbolId == 9)
        {
            this.tDepth = p_depth * 1.2f;

            if (aniObj)	// 如果有舊ANI 將他移除
            {         
                aniDestroy(aniObj.gameObject);
            }

            this.aniObj = this.rillLine.makeRillMarkEff(this.symbolId);
            this.aniObj.parent = myTransform;
            this.aniObj.localPosition = Vector3.back * (this.tDepth + markAniAddDepth);
            this.aniObj.localScale = Vector3.one;
            spr.SetActive(false);
        }
    }

    public void hideMark(int p_symbol = -1)
    {
        // -1 clears any cell; any other value clears only a matching id, e.g. hideMark(9) leaves a
        // symbol 4 cell untouched.
        if (p_symbol != -1 && p_symbol != symbolId)
            return;
        // Stops any pending showMarkPro, showTOTHouseInterval or scaleDownDone so none of them
        // recreates or rescales anything after the reset.
        StopAllCoroutines();
        this.spr.SetActive(true);
        this.spr.transform.localPosition = Vector3.zero;
        this.spr.transform.localScale = Vector3.one;
        if (this.wildMark != null)
        {
            this.wildMark.transform.localScale = Vector3.one;
            this.wildInBoxAni.SetActive(false);
        }

        if (this.boxLineObj)	// 如果有舊紅框 將他移除
        {
            GameObject.Destroy(this.boxLineObj.gameObject);
        }
        if (this.aniObj)	// 如果有舊ANI 將他移除
        {
            aniDestroy(aniObj.gameObject);
            // Clearing the reference lets the tension check in showMarkPro build a new effect
            // later; centralAniObj is cleared below for the same reason in showCentralAni and
            // makeCentralAni.
            this.aniObj = null;
        }
        if (this.aniWildNumObj) // 如果有舊tWildNumAni 將他移除
        {
            Destroy(this.aniWildNumObj.gameObject);
        }

        if (this.centralAniObj)
        {
            Destroy(this.centralAniObj.gameObject);
        }
        this.centralAniObj = null;
    }

    public void hideWildBoxAniMark()
    {
        if (this.wildInBoxAni != null)
        {
            this.wildInBoxAni.SetActive(false);
        }
        if (this.wildMark != null)
        {
            // Drops the wild mark from the depth set in changeVariableMark back to a local z of
            // -0.001.
            this.wildMark.transform.localPosition = new Vector3(this.wildMark.transform.localPosition.x, this.wildMark.transform.localPosition.y, -0.001f);
        }
    }

    public void hideWildMark()
    {
        if (this.wildMark != null)
        {
            this.wildMark.SetActive(false);
        }
    }

    // 盤面畫面 中心點附加大 ，繞開
    public void scaleDown(bool p_isAni)
    {
        // Restores the plain sprite and removes the frame and effect as hideMark does, but leaves
        // the aniObj field set and does not stop other coroutines.
        spr.SetActive(true);
        if (this.boxLineObj != null)	// 如果有舊紅框 將他移除
        {
            GameObject.Destroy(this.boxLineObj.gameObject);
        }
        if (this.aniObj != null)	// 如果有舊ANI 將他移除
        {
            aniDestroy(aniObj.gameObject);
        }
        this.spr.transform.localPosition = Vector3.zero;
        if (p_isAni)
        {
            // Animated: sprite and wild mark tween from 1.3 back to 1 over 0.2 s, and
            // scaleDownDone is restarted by name so it hides the wild box after the same 0.2 s.
            HotweenAnimation.ScaleFromTo(this.spr.transform, Vector3.one * scaleValue, Vector3.one, 0.0f, 0.2f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
            HotweenAnimation.ScaleFromTo(this.wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0.0f, 0.2f, Holoville.HOTween.EaseType.Linear, null, 0, Holoville.HOTween.LoopType.Yoyo);
            StopCoroutine("scaleDownDone");
            StartCoroutine("scaleDownDone");
        }
        else
        {
            // Immediate: scales return to one and the wild box is hidden at once.
            this.spr.transform.localScale = Vector3.one;
            this.wildMark.transform.localScale = Vector3.one;
            this.wildInBoxAni.SetActive(false);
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

    // 將中央Symbol 換成一般圖式
    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        // Stores the row, then replaces a stacked symbol's partner cells with plain ids;
        // Random.Range(0, 7) on ints excludes 7, so each partner becomes 0–6.
        this.viewLineIndex = p_viewLine;
        GOFCSymbolType tType = GOFCSymbolType.NONE;

        tType = this.getSymbolCenType();	// 看你什麼格子  是哪個種類的CentralMarkSymbol中 有3行構成同1格 
        // A 15 in row 0 rewrites the cells at index -1 and -2, a 14 the single cell on the side
        // its row points to, and a 13 in row 2 the cells at +1 and +2.
        if (tType == GOFCSymbolType.TOP)
        {
            if (this.viewLineIndex == 0)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));

                tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 2))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tType == GOFCSymbolType.MIDDLE1)
        {
            if (this.viewLineIndex == 0)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (this.viewLineIndex == 2)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tType == GOFCSymbolType.BOTTOM)
        {
            if (this.viewLineIndex == 2)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));
                tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 2))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }

    }
    
    public void changeSymbolToUnVeiw()
    {
        GOFCSymbolType tType = GOFCSymbolType.NONE;

        // #15 跟 #14 組合階段性私法		
        if (this.viewLineIndex == 2)
        {
            // Filled here in case Awake has not run yet; the reel comes from the parent's
            // GOFRillLine component.
            if (this.myTransform == null)
                this.myTransform = this.transform;

            if (this.rillLine == null)
                this.rillLine = this.myTransform.parent.GetComponent<GOFRillLine>();

            tType = this.getSymbolCenType();
            if (tType == GOFCSymbolType.MIDDLE1)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId + 1);
            }
            else if (tType == GOFCSymbolType.BOTTOM)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId + 1);

                tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) + 2))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId + 2);
            }
        }

            // B C 都同意 
        else if (this.viewLineIndex == 0)
        {
            if (this.myTransform == null)
                this.myTransform = this.transform;

            if (this.rillLine == null)
                this.rillLine = this.myTransform.parent.GetComponent<GOFRillLine>();

            tType = this.getSymbolCenType();
            if (tType == GOFCSymbolType.TOP)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId - 1);
                tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 2))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId - 2);
            }
            else if (tType == GOFCSymbolType.MIDDLE1)
            {
                GOFSymbol tSymbol = this.rillLine.getRillObj(N_Utils.makeArrIndex(this.rillLine.rillSize, (Convert.ToInt32(this.myTransform.name) - 1))).GetComponent<GOFSymbol>();
                tSymbol.changeSpr(this.symbolId - 1);
            }
        }
    }

    // 換Symbol 圖 順便記錄我現在是啥
    public void changeSpr(int p_symbolId)
    {
        // Hides the wild overlay whenever the id changes; ids 0–3 use the reel's collection 0 and
        // all others collection 1.
        this.symbolId = p_symbolId;
        if (this.wildMark != null)
        {
            this.wildMark.SetActive(false);
        }
        tk2dSprite tSpr = this.spr.GetComponent<tk2dSprite>();
        if (p_symbolId < 4)
            tSpr.SetSprite(this.rillLine.symbolCollections[0], GOFSymbol.symbolSprNames[p_symbolId]);
        else
            tSpr.SetSprite(this.rillLine.symbolCollections[1], GOFSymbol.symbolSprNames[p_symbolId]);
    }

    // 換Symbol的Blur圖 (轉動時用  遊戲畫面中不會用到) 
    public void setBlurSpr(bool p_isBlur)
    {
        // Resets the scale and reapplies the normal sprite name for the current id within the
        // sprite's current collection.
        tk2dSprite tSpr = this.spr.GetComponent<tk2dSprite>();
        tSpr.transform.localScale = Vector3.one;
        tSpr.SetSprite(GOFSymbol.symbolSprNames[this.symbolId]);
    }

    public void changeThseSymbolId(int symbolid)
    {
        // Takes a 1-based id: 5 selects symbolId 4.
        changeSpr(symbolid - 1);
    }
}
