/*
 * Drives the look of one reel cell in a slot game: its sprite, its win effect, its win box, its
 * wild overlay and a tall symbol that spans four neighbouring cells. Most show methods hide the
 * sprite and put an effect made by rillLine.makeRillMarkEff in front of it, nearer the camera by
 * depth*1.2 plus markAniAddDepth; hideMark and scaleDown remove those effects and show the sprite
 * again. Neighbour cells are found by parsing this transform's name as an integer index and asking
 * rillLine for the object at that index plus an offset. The ids of the tall symbol's pieces rise
 * with the index: BOTTOM at n, MIDDLE2 at n+1, MIDDLE1 at n+2 and TOP at n+3.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;

public class GDSymbol : MonoBehaviour
{
    /// <summary>
    /// Sprite names indexed by symbolId, 0 to 18. changeSpr takes names at indices 0 to 4 from
    /// collection 0 and all others from collection 1, so any id outside this range fails the array
    /// lookup.
    /// </summary>
    public static string[] symbolSprNames = new string[] {"low_144x124_1", "low_144x124_2", "low_144x124_3", "low_144x124_4", "low_144x124_5",
        "gdslot_mid_6","gdslot_mid_7",
        "gdslot_high_8","gdslot_high_9","gdslot_high_10",
        "gdslot_special_11","gdslot_special_12",
        "gdslot_high_8","gdslot_high_9","gdslot_high_10",
        "gdslot_high_16","gdslot_high_17","gdslot_high_18","gdslot_high_19"
    };
    /// <summary>
    /// The cell's normal symbol sprite. It is hidden while an effect replaces it and shown again by
    /// hideMark or scaleDown.
    /// </summary>
    public GameObject spr;
    private Transform myTransform;
    public int symbolId;
    public GameObject wildMark;
    public GameObject wildInBoxAni;
    /// <summary>
    /// Row of this cell in the visible window; the shown code treats 0 and 3 as the two edge rows.
    /// </summary>
    public int viewLineIndex;
    private Transform aniObj;
    private Transform centralAniObj;
    public Transform boxLinePre;
    public Transform fireBoxLinePre;
    private Transform boxLineObj;
    private Transform aniWildNumObj;
    /// <summary>
    /// Effect depth derived from the last depth passed in, times 1.2; for example, p_depth 10 gives
    /// 12, so the effect sits at z -112.
    /// </summary>
    public float tDepth;
    /// <summary>
    /// Base depth used by showBox, changeVariableMark and showMarkScale, which do not take a depth
    /// argument.
    /// </summary>
    public int depth;
    public GDRillLine rillLine;
    /// <summary>
    /// Parent and local position saved by showTOTHouse so that resetLocale can put the cell back.
    /// </summary>
    private Transform firParent;
    private bool isWildChangeSndPlayed = false;
    private Vector3 fireSymbolPos;
    private float scaleValue = 1.3f;
    /// <summary>
    /// Extra offset toward the camera so that effects and boxes draw in front of the plain sprite
    /// at z 0.
    /// </summary>
    private float markAniAddDepth = 100;

    void Awake()
    {
        // Caches the transform. changeSymbolToUnVeiw also sets this itself, so it works if it is
        // called before Awake.
        myTransform = transform;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 显示中奖符号特效
    /// </summary>
    /// <param name="p_type">Type.</param>
    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false)
    {
        // p_type is not used; the effect is shown without scaling.
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, false));
    }

    /// <summary>
    /// 放大显示中奖符号特效
    /// </summary>
    /// <param name="p_type">Type.</param>
    public void showMarkScale(int p_type)
    {
        // Uses the field depth, not a passed depth.
        StartCoroutine(showMarkPro(true, depth));
    }

    /// <summary>
    /// Swaps the sprite for a fresh win effect, then waits one frame before an optional scale-up to
    /// scaleValue (1.3).
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail = false)
    {
        spr.SetActive(false);
        tDepth = p_depth * 1.2f;



        // Removes any earlier effect so that repeated calls do not stack copies.
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (wildMark != null)
        {
            // Cancels a pending scaleDownDone so that it cannot hide wildInBoxAni after this
            // effect has begun. Stopping by name only affects coroutines started by name, which is
            // how scaleDown starts it.
            StopCoroutine("scaleDownDone");
            wildInBoxAni.SetActive(wildMark.activeSelf);
        }

        // make ani
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        // Example: p_depth 10 gives tDepth 12, so the effect sits at local z -112.
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObj.localScale = Vector3.one;



        N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();
        if (aniContinue != null)
        {
            // The loop flag is set while the object is inactive; it is then re-enabled so that
            // Unity runs its components' enable handling again with the new value.
            aniObj.gameObject.SetActive(false);
            aniContinue.isShowLoopAni = p_isLoopAni;
            aniObj.gameObject.SetActive(true);
        }


        yield return 0;

        if (p_IsScale)
        {
            // Runs after the one-frame yield, so the new effect has been enabled for a frame
            // before it starts growing.
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc, null);
        }



    }

    public void changeVariableMark(bool p_isScale)
    {
        wildMark.SetActive(true);
        wildInBoxAni.SetActive(true);
        // Puts the wild mark 0.001 in front of the sprite position set below; for example, depth
        // 10 gives a mark at z -142.001 and a sprite at z -142. wildMark must be assigned here,
        // because it is used without a null check.
        wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));

        if (p_isScale)
        {
            // Only the scaled path moves the sprite forward; the wild mark is moved forward in
            // both paths.
            spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30f);
            HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc, null);
            HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0, 0.5f, EaseType.EaseOutCirc, null);
        }

    }

    /// <summary>
    /// Piece of the four-cell tall symbol, taken from symbolId by getSymbolCenType: 18 TOP, 17
    /// MIDDLE1, 16 MIDDLE2, 15 BOTTOM, all others NONE.
    /// </summary>
    public enum GDCSymbolType
    {
        TOP,
        MIDDLE1,
        MIDDLE2,
        BOTTOM,
        NONE
    }
    /// <summary>
    /// 显示连续图形特效
    /// </summary>
    public void showCentralAni(int p_depth, bool p_isThrill = false)
    {
        GDCSymbolType symbolTpe = GDCSymbolType.NONE;
        // Cells that are not part of the tall symbol do nothing.
        symbolTpe = getSymbolCenType();
        if (symbolTpe == GDCSymbolType.NONE)
        {
            return;
        }

        int tViewLineIndex = viewLineIndex;
        GDSymbol tSymbolObj = null;
        // This checks only this cell's own central effect. The MIDDLE1 cell that is the target
        // repeats the check in makeCentralAni, so the shared effect is created at most once.
        if (centralAniObj != null)
        {
            return;
        }

        Debug.Log("showCentralAni " + symbolTpe.ToString());

        // Each branch finds the MIDDLE1 cell, which owns the shared effect. TOP is one index above
        // it, MIDDLE2 one below, and BOTTOM two below. System.Convert.ToInt32 requires the
        // transform name to be numeric.
        if (symbolTpe == GDCSymbolType.TOP)
        {
            tViewLineIndex -= 1;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();

        }
        else if (symbolTpe == GDCSymbolType.MIDDLE1)
        {
            // MIDDLE1 owns the effect, so it builds the effect itself and tSymbolObj stays null.
            makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);

        }
        else if (symbolTpe == GDCSymbolType.MIDDLE2)
        {
            tViewLineIndex += 1;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();

        }
        else if (symbolTpe == GDCSymbolType.BOTTOM)
        {
            tViewLineIndex += 1;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<GDSymbol>();
        }

        if (tSymbolObj != null)
        {
            tSymbolObj.makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }
    }

    /// <summary>
    /// Builds one central effect on this MIDDLE1 cell and hides the sprites of the other three
    /// pieces at index -1, -2 and +1. Those sprites come back only when hideMark or scaleDown runs
    /// on those cells. The effect is made from this object's own symbolId.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
    {
        tDepth = p_depth * 1.2f;


        // A second call, such as from another piece of the same symbol, returns here. hideMark
        // clears this field so that a new effect can be made.
        if (centralAniObj != null)
        {
            return;
        }

        centralAniObj = rillLine.makeRillMarkEff(symbolId);
        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;
        spr.SetActive(false);
        GDSymbol tSymbolObj;
        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
        tSymbolObj.spr.SetActive(false);
        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<GDSymbol>();
        tSymbolObj.spr.SetActive(false);
        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
        tSymbolObj.spr.SetActive(false);

        Transform textureAni = centralAniObj.Find("ani");
        // Without thrill it plays sound 7 and the "01" clip once, with "loop" queued to repeat
        // after it on track 0; with thrill it starts straight on the repeating "loop".
        if (!p_isThrill)
        {
            GDSlotManager.sndPlayer.playOneSound(7, 0);
            textureAni.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "01", false);
            textureAni.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0);

        }
        else
        {
            textureAni.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "loop", true);
        }

    }

    /// <summary>
    /// Only symbol 9 reacts. hideMark runs first, stops all coroutines and resets the cell, so it
    /// must come before the coroutine below is started.
    /// </summary>
    public void showTOTHouse()
    {
        if (symbolId == 9)
        {
            hideMark(-1);
            fireSymbolPos = myTransform.localPosition;
            firParent = myTransform.parent;
            StartCoroutine(showTOTHouseInterval());
        }

    }
    IEnumerator showTOTHouseInterval()
    {
        // Moves the cell up to its grandparent, keeping its world position, so that it can travel
        // to that parent's centre. The saved parent and position let resetLocale undo this.
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += Vector3.back * 100;
        HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0, 0.3f, EaseType.Linear, null);
        // Each wait is the tween length plus 0.01 s, so the next step begins after the previous
        // tween has ended.
        yield return new WaitForSeconds(0.3f + 0.01f);
        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0, 0.5f, EaseType.EaseOutCirc, null);
        yield return new WaitForSeconds(0.5f + 0.01f);
        // Passes tDepth, which is already scaled, so it is scaled again; for example, tDepth 12
        // becomes 14.4.
        StartCoroutine(showMarkPro(false, (int)tDepth, false, false));
    }

    /// <summary>
    /// Destroys the box and effect but leaves the references set; Unity's boolean test on a
    /// destroyed object reads false, so later checks still skip them.
    /// </summary>
    private void makeMarkAniTran()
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
    /// 显示连线框
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }


        // A new box is made on each call after the old one is destroyed. With depth 10 it sits at
        // z -112.001, just in front of an effect at -112.
        boxLineObj = Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 0.001f);
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }

    public bool isCentralSymbol()
    {
        // Ids 15 to 18 are the four pieces matched in getSymbolCenType.
        if (symbolId >= 15 && symbolId <= 18)
        {
            return true;
        }
        return false;
    }

    public GDCSymbolType getSymbolCenType()
    {
        if (symbolId == 15)
        {
            return GDCSymbolType.BOTTOM;
        }
        else if (symbolId == 17)
        {
            return GDCSymbolType.MIDDLE1;
        }
        else if (symbolId == 16)
        {
            return GDCSymbolType.MIDDLE2;
        }
        else if (symbolId == 18)
        {
            return GDCSymbolType.TOP;
        }
        return GDCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }

    public void showJackpot(bool p_isThrill, int p_depth = 0)
    {
        // Only symbol 10 reacts; any other id leaves the cell as it is.
        if (symbolId == 10)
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
    /// 关闭中奖符号特效
    /// </summary>
    public void hideMark(int p_symbol = -1)
    {
        // -1 means any symbol; otherwise only a cell that shows that symbol is reset.
        if (p_symbol != -1 && p_symbol != symbolId)
        {
            return;
        }
        // Stops showMarkPro during its one-frame wait, the showTOTHouse sequence and
        // scaleDownDone, so none of them act on the reset cell.
        StopAllCoroutines();
        spr.SetActive(true);
        spr.transform.localPosition = Vector3.zero;
        spr.transform.localScale = Vector3.one;
        if (wildMark != null)
        {
            wildMark.transform.localScale = Vector3.one;
            wildInBoxAni.SetActive(false);
        }

        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }


        if (centralAniObj)
        {
            Destroy(centralAniObj.gameObject);
        }
        // Destroy takes effect at the end of the frame, so the reference is cleared now so that
        // makeCentralAni's null check lets a new effect be made at once.
        centralAniObj = null;

    }

    public void hideWildBoxAniMark()
    {
        if (wildInBoxAni != null)
        {
            wildInBoxAni.SetActive(false);
        }
        if (wildMark != null)
        {
            // Puts the wild mark back just in front of the sprite at z 0 after changeVariableMark
            // moved it forward.
            wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
        }

    }

    public void hideWildMark()
    {
        if (wildMark != null)
        {
            wildMark.SetActive(false);
        }

    }

    /// <summary>
    /// Only meaningful after showTOTHouse has saved firParent and fireSymbolPos.
    /// </summary>
    public void resetLocale()
    {
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;

    }

    /// <summary>
    /// Undoes a scaled win display. wildMark must be assigned, because both paths use it without a
    /// null check.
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
            Destroy(aniObj.gameObject);
        }
        spr.transform.localPosition = Vector3.zero;
        if (p_isAni)
        {
            // Both shrink from 1.3 back to 1 over 0.2 s, and scaleDownDone hides the box animation
            // when that time has passed.
            HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear);
            HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0, 0.2f, EaseType.Linear);
            StopCoroutine("scaleDownDone");
            // Started by name so that showMarkPro and this method can stop it by name.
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

    /// <summary>
    /// 将中心符号变为其他符号 不能够变11 1234   
    /// 超级特殊情况
    /// </summary>
    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        viewLineIndex = p_viewLine;
        GDCSymbolType tType = GDCSymbolType.NONE;
        tType = getSymbolCenType();

        if (tType == GDCSymbolType.TOP)
        {
            // At row 0, TOP replaces the three lower-index pieces, MIDDLE1 the two below it, and
            // MIDDLE2 the one below it.
            if (viewLineIndex == 0)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 3)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tType == GDCSymbolType.MIDDLE1)
        {
            if (viewLineIndex == 0)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 3)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tType == GDCSymbolType.MIDDLE2)
        {
            if (viewLineIndex == 0)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 3)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tType == GDCSymbolType.BOTTOM)
        {
            // At row 3, BOTTOM replaces the three higher-index pieces; MIDDLE1 and MIDDLE2 above
            // handle their own one or two.
            if (viewLineIndex == 3)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 3)).GetComponent<GDSymbol>();
                tObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }

    }

    /// <summary>
    /// Fills in the pieces of a tall symbol that lie past an edge row so that its ids stay in
    /// order. For example, BOTTOM 15 at row 3 gives 16, 17 and 18 at index +1, +2 and +3, and TOP
    /// 18 at row 0 gives 17, 16 and 15 at -1, -2 and -3. Rows other than 0 and 3 change nothing.
    /// </summary>
    public void changeSymbolToUnVeiw()
    {
        GDCSymbolType tType = GDCSymbolType.NONE;
        if (viewLineIndex == 3)
        {
            if (myTransform == null)
            {
                myTransform = transform;
            }
            if (rillLine == null)
            {
                // Falls back to the GDRillLine on the parent when the field is not yet set.
                rillLine = myTransform.parent.GetComponent<GDRillLine>();
            }
            tType = getSymbolCenType();

            if (tType == GDCSymbolType.MIDDLE1)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 1);
            }
            else if (tType == GDCSymbolType.MIDDLE2)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 1);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 2);
            }
            else if (tType == GDCSymbolType.BOTTOM)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 1);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 2);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 3)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId + 3);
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
                rillLine = myTransform.parent.GetComponent<GDRillLine>();
            }
            tType = getSymbolCenType();

            if (tType == GDCSymbolType.TOP)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 1);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 2);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 3)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 3);
            }
            else if (tType == GDCSymbolType.MIDDLE1)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 1);
                tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 2);
            }
            else if (tType == GDCSymbolType.MIDDLE2)
            {
                GDSymbol tObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<GDSymbol>();
                tObj.changeSpr(symbolId - 1);
            }
        }
    }

    /// <summary>
    /// Sets the id and its sprite and hides the wild mark. For example, id 3 takes "low_144x124_4"
    /// from collection 0, and id 17 takes index 17 from collection 1.
    /// </summary>
    public void changeSpr(int p_symbolId)
    {
        symbolId = p_symbolId;
        if (wildMark != null)
        {
            wildMark.SetActive(false);
        }

        tk2dSprite symbolSpr = spr.GetComponent<tk2dSprite>();
        if (p_symbolId < 5)
        {
            symbolSpr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        }
        else
        {
            symbolSpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
    }


}
