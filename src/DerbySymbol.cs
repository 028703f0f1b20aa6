/*
 * Drives one cell of a reel strip. changeSpr picks its sprite, and the show methods hide that
 * sprite and place an effect from rillLine.makeRillMarkEff in front of it, offset along -z by
 * depth times 1.2 plus 40. hideMark, scaleDown and makeMarkAniTran undo this, and an existing
 * effect in aniObj or boxLineObj is removed before a new one is made. Ids 13 to 15 are pieces of a
 * three-cell tall symbol. The cells find their neighbours by parsing their own transform name as
 * an integer and wrapping it into rillLine.rillSize, so every cell on the strip must be named with
 * its index.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using Holoville.HOTween;

public class DerbySymbol : MonoBehaviour 
{
    public GameObject spr;
    private Transform myTransform;
    public int symbolId;
    public GameObject wildMark;
    public GameObject wildInBoxAni;
    public int viewLineIndex;

    private Transform aniObj;
    private Transform centralAniObj;
    public Transform boxLinePre;
    public Transform fireBoxLinePre;
    private Transform boxLineObj;
    /// <summary>
    /// Target scale for highlighted cells; scaleDown eases back from it to 1.
    /// </summary>
    private float scaleValue = 1.3f;
    private Transform aniWildNumObj; 
    /// <summary>
    /// Extra z distance between the cell and its effects: effect z is -(depth*1.2 + 40), so depth 5
    /// puts an effect at z -46.
    /// </summary>
    private float markAniAddDepth = 40;
    public  float tDepth;
    public  int depth;
    public DerbyRillLine rillLine;
    private bool isWildChangeSndPlayed = false;

    /// <summary>
    /// Sprite names indexed by symbol id 0 to 12. changeSpr reads ids below 5 from the first
    /// collection and the rest from the second, and leaves the image unchanged for ids 13 and up.
    /// </summary>
    public static string[] symbolSprNames = 
    {"low_144x124_1", 
     "low_144x124_2", 
     "low_144x124_3",
     "low_144x124_4",
     "low_144x124_5",
     "derby_mid_6",
     "derby_mid_7",
     "derby_high_8",
     "derby_high_9",
     "derby_high_10",
     "derby_special_11",
     "derby_special_12",
     "derby_special_13"};

    // Use this for initialization
    void Awake () 
    {
        // Cached for the many transform reads; changeSymbolToUnVeiw also fills it if it is still
        // null.
        myTransform = transform;
    }

    void Start()
    {
    }

    void Update ()  
    {
    }

    
    /// <summary>
    /// Starts showMarkPro without the final scale-up; showMarkScale is the variant that adds it,
    /// and it uses the stored depth field instead of a passed depth.
    /// </summary>
    public void showMark(int p_type , int p_depth , bool p_isLoopAni = false , bool p_isTention = false , bool p_isBallChange = false)
    {
        StartCoroutine(showMarkPro(false , p_depth , p_isLoopAni , p_isTention , p_isBallChange));
    }

    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true , depth));
    }

    /// <summary>
    /// Effects carrying an OPObject are hidden through its hide() instead of being destroyed;
    /// anything else is destroyed.
    /// </summary>
    void aniDestroy(GameObject p_obj)
    {
        if (p_obj == null)
            return;

        OPObject tOPObj = p_obj.GetComponent<OPObject>();
        if (tOPObj != null)
            p_obj.GetComponent<OPObject>().hide();
        else
            Destroy(p_obj);
    }

    IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false)
    {
        // The base sprite is hidden first, even when the tension check below exits early and keeps
        // the existing effect.
        spr.SetActive(false);
        tDepth = p_depth * 1.2f;

        // With p_isTention set, an effect already on screen is left playing instead of being
        // rebuilt.
        if (p_isTention && aniObj != null)
            yield break;

        if(aniObj)
        {
            aniDestroy(aniObj.gameObject);
            aniObj = null;
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (wildMark != null)
        {
            // Cancels a pending scaleDownDone so it cannot switch off wildInBoxAni after it is set
            // here to follow wildMark's active state. The string form only stops coroutines
            // started by name, as scaleDown does.
            StopCoroutine("scaleDownDone");
            wildInBoxAni.SetActive(wildMark.activeSelf);
        }

        // The effect for this symbolId is parented to the cell and pushed 40 beyond tDepth along
        // -z.
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObj.localScale = Vector3.one;

        // Ids 10 to 12 carry Spine animations: the intro plays once and its loop is queued behind
        // it with no delay, while p_isLoopAni jumps straight to the loop.
        if (symbolId == 10)
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
            if (!p_isLoopAni)
            {
                aniSkeleton.state.SetAnimation(0, "1", false);
                aniSkeleton.state.AddAnimation(0, "loop", true, 0);
            }
            else
            {
                aniSkeleton.state.SetAnimation(0, "loop", true);
            }
        }

        if (symbolId == 11) // x1
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
            if (!p_isLoopAni)
            {
                aniSkeleton.state.SetAnimation(0, "x1", false);
                aniSkeleton.state.AddAnimation(0, "x1_loop", true, 0);
            }
            else
            {
                aniSkeleton.state.SetAnimation(0, "x1_loop", true);
            }
        }

        if (symbolId == 12) // x2
        {
            SkeletonAnimation aniSkeleton = aniObj.GetComponent<SkeletonAnimation>();
            if (!p_isLoopAni)
            {
                aniSkeleton.state.SetAnimation(0, "x2", false);
                aniSkeleton.state.AddAnimation(0, "x2_loop", true, 0);
            }
            else
            {
                aniSkeleton.state.SetAnimation(0, "x2_loop", true);
            }
        }

        // The scale-up starts one frame after the effect is created and grows it to 1.3 over 0.5
        // seconds.
        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0f, 0.5f, EaseType.AnimationCurve);
        }
    }

    public void changeVariableMark(bool p_isScale)
    {
        wildMark.SetActive(true);
        wildInBoxAni.SetActive(true);
        // With d = depth*1.2, the effect sits at -(d+40), a scaled sprite at -(d+70) and the wild
        // mark at -(d+70.001), so the wild mark stays 0.001 further along -z than the sprite.
        wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));

        if (p_isScale)
        {
            spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30);
            HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.AnimationCurve);
            HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0f, 0.5f, EaseType.AnimationCurve);
        }
    }

    // 중심 
    public void showCentralAni(int p_depth  , bool p_isThrill = false)
    {
        // Only tall-symbol pieces, ids 13 to 15, go on. The effect is drawn by the middle piece:
        // TOP hands it to the cell at index - 1, BOTTOM to the cell at index + 1, and MIDDLE1
        // draws it itself.
        DerbyCSymbolType tCentralType = DerbyCSymbolType.NONE;
        tCentralType = getSymbolCenType();
        if (tCentralType == DerbyCSymbolType.NONE)
            return;

        int tViewLine = viewLineIndex;
        DerbySymbol tSymbolObj = null;

        // A cell that already has a central effect is skipped so repeat calls do not stack
        // effects; hideMark clears the field.
        if (centralAniObj != null)
        {
            return;
        }

        Debug.Log("showCentralAni " + tCentralType.ToString());

        // 위 가운데
        if (tCentralType == DerbyCSymbolType.TOP)
        {
            tViewLine--;
            // Convert.ToInt32 throws a FormatException if this transform's name is not an integer
            // string.
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
        }
        else if (tCentralType == DerbyCSymbolType.MIDDLE1)
        {
            makeCentralAni(symbolId, p_depth, tViewLine, p_isThrill);
        }
        else if (tCentralType == DerbyCSymbolType.BOTTOM)
        {
            tViewLine++;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
        }

        if (tSymbolObj != null)
        {
            tSymbolObj.makeCentralAni(symbolId, p_depth, tViewLine, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }
    }

    /// <summary>
    /// Shown on the middle cell; it hides this sprite and those at -1 and +1 so the tall effect
    /// stands alone. makeArrIndex wraps the index into rillSize.
    /// </summary>
    public void makeCentralAni(int p_symbolId , int p_depth , int p_viewLineIndex , bool p_isThrill)
    {
        // tDepth is set even when the guard below returns, so a repeat call still changes the
        // depth later read by showTOTHouseInterval.
        tDepth = p_depth * 1.2f;

        if (centralAniObj != null)
        { 
            return;
        }

        // The effect is chosen by this cell's own symbolId.
        centralAniObj = rillLine.makeRillMarkEff(symbolId);

        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;

        spr.SetActive(false);

        // 횡빙대
        DerbySymbol tSymbolObj;
        // Both neighbours' sprites are hidden so only the tall effect shows across the three
        // cells; hideMark sets a sprite active again.
        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
        tSymbolObj.spr.SetActive(false);
        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
        tSymbolObj.spr.SetActive(false);
    }

    /// <summary>
    /// Lifts the cell out of its reel into the reel's parent and moves it 100 units along -z. It
    /// then slides to x and y 0 in 0.3 seconds, grows to 1.5 in 0.5 seconds and shows its mark.
    /// Each wait is 0.01 seconds longer than the tween before it, so the next step starts after
    /// that tween ends.
    /// </summary>
    IEnumerator showTOTHouseInterval()
    {
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += Vector3.back * 100;

        HotweenAnimation.MoveTo(myTransform, 
                                new Vector3(0, 0, myTransform.localPosition.z), 
                                0f, 0.3f, EaseType.Linear);

        yield return new WaitForSeconds(0.31f);

        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0f, 0.5f, EaseType.AnimationCurve);


        yield return new WaitForSeconds(0.51f);

        // tDepth already holds depth times 1.2 and showMarkPro multiplies again after truncation:
        // tDepth 6 becomes p_depth 6 and then tDepth 7.2.
        StartCoroutine(showMarkPro(false, (int)tDepth, false, false, false));
    }

    /// <summary>
    /// Removes the box outline and the effect but, unlike hideMark, leaves the sprite as it is and
    /// the coroutines running.
    /// </summary>
    void makeMarkAniTran()
    {
        if (boxLineObj) { Destroy(boxLineObj.gameObject); }
        if (aniObj)
        {
            aniDestroy(aniObj.gameObject);
            aniObj = null;
        }
    }

    public void showBox()
    {
        if (boxLineObj) { Destroy(boxLineObj.gameObject); }
        // Any earlier outline is destroyed first so only one exists; the new one sits 0.001
        // further along -z than the effect.
        boxLineObj = Instantiate(boxLinePre) as Transform;
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth  + 0.001f);
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }

    public bool isCentralSymbol()
    {
        // Ids 13, 14 and 15 are the three tall-symbol pieces, matching getSymbolCenType.
        if (symbolId >= 13 && symbolId <= 15)
        {
            return true;
        }

        return false;
    }

    public DerbyCSymbolType getSymbolCenType()
    {
        // Piece type by id: 13 is BOTTOM, 14 is MIDDLE1 and 15 is TOP; any other id gives NONE.
        if (symbolId == 13) { return DerbyCSymbolType.BOTTOM; }
        else if (symbolId == 14) { return DerbyCSymbolType.MIDDLE1; }
        else if (symbolId == 15) { return DerbyCSymbolType.TOP; }
        return DerbyCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }


    // 잭팟 파이어 애니 
    public void showJackpot(bool p_isThrill , int p_depth = 0)
    {
        // Only symbol 9 gets the jackpot effect; other ids leave the cell unchanged.
        if (symbolId == 9)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
            {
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

    public void hideMark(int p_symbol = -1)
    {
        // A value of -1 hides any symbol; any other value hides only when it equals this cell's
        // symbolId.
        if (p_symbol != -1 && p_symbol != symbolId)
            return;

        // Stops a pending showMarkPro scale-up, showTOTHouseInterval and scaleDownDone before the
        // cell is reset.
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
            aniDestroy(aniObj.gameObject);
            aniObj = null;
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (centralAniObj)
        {
            Destroy(centralAniObj.gameObject);
        }

        // The central effect is destroyed directly rather than through aniDestroy. The field is
        // cleared so showCentralAni and makeCentralAni can run again.
        centralAniObj = null;

    }

    public void hideWildBoxAniMark()
    {
        if (wildInBoxAni != null)
            wildInBoxAni.SetActive(false);

        // Returns the wild mark to z -0.001, just 0.001 along -z from the sprite's rest position
        // at 0.
        if (wildMark != null)
            wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f);
    }

    public void hideWildMark()
    {
        if (wildMark != null)
            wildMark.SetActive(false);
    }

    public void scaleDown(bool p_isAni)
    {
        spr.SetActive(true);
        if (boxLineObj) { Destroy(boxLineObj.gameObject); }

        if (aniObj)
        {
            aniDestroy(aniObj.gameObject);
            aniObj = null;
        }

        spr.transform.localPosition = Vector3.zero;

        if (p_isAni)
        {
            // Yoyo tween from 1.3 back to 1 over 0.2 seconds. scaleDownDone is restarted so
            // wildInBoxAni turns off once this tween has run, and not on an earlier call's timer.
            HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);
            HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo);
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

    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        viewLineIndex = p_viewLine;
        DerbyCSymbolType eSymbolType = DerbyCSymbolType.NONE;

        eSymbolType = getSymbolCenType();
        if (eSymbolType == DerbyCSymbolType.TOP)
        {
            if (viewLineIndex == 0)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 2))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (eSymbolType == DerbyCSymbolType.MIDDLE1)
        {
            if (viewLineIndex == 0)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 2)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (eSymbolType == DerbyCSymbolType.BOTTOM)
        {
            if (viewLineIndex == 2)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
                tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 2))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
    }

    public void changeSymbolToUnVeiw()
    {
        DerbyCSymbolType eSymbolType = DerbyCSymbolType.NONE;

        if (viewLineIndex == 2)
        {
            // myTransform and rillLine are filled here if still null, rillLine from the parent's
            // DerbyRillLine.
            if (myTransform == null) myTransform = transform;
            if (rillLine == null)  
                rillLine = myTransform.parent.GetComponent<DerbyRillLine>();

            eSymbolType = getSymbolCenType();
            if (eSymbolType == DerbyCSymbolType.MIDDLE1)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId + 1);
            }
            else if (eSymbolType == DerbyCSymbolType.BOTTOM)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId + 1);
                tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) + 2))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId + 2);
            }
        }
        else if (viewLineIndex == 0)
        {
            if (myTransform == null) myTransform = transform;
            if (rillLine == null)  
                rillLine = myTransform.parent.GetComponent<DerbyRillLine>();

            eSymbolType = getSymbolCenType();
            if (eSymbolType == DerbyCSymbolType.TOP)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId - 1);
                tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 2))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId - 2);
            }
            else if (eSymbolType == DerbyCSymbolType.MIDDLE1)
            {
                DerbySymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize , (Convert.ToInt32(myTransform.name) - 1))).GetComponent<DerbySymbol>();
                tSymbolObj.changeSpr(symbolId - 1);
            }
        }
    }

    public void changeSpr(int p_symbolId)
    {
        // symbolId is stored and the wild mark hidden before the range check, so ids 13 and up
        // change the id but keep the old sprite image.
        symbolId = p_symbolId;

        if (wildMark != null)
        {
            wildMark.SetActive(false);
        }

        if (p_symbolId >= symbolSprNames.Length)
            return;

        tk2dSprite tSpr = spr.GetComponent<tk2dSprite>();
        if (p_symbolId < 5)
        {
            tSpr.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        }
        else
        {
            tSpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
    }
    
    /// <summary>
    /// Position of a piece within a three-cell tall symbol; NONE for every other id.
    /// </summary>
    public enum DerbyCSymbolType
    {
        TOP,
        MIDDLE1,
        BOTTOM,
        NONE
    }
}
