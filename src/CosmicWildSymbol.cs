/*
 * Drives one reel cell: changeSpr sets symbolId and its tk2d sprite, and the show methods replace
 * that sprite with effect objects from rillLine.makeRillMarkEff, placed in front of the cell on
 * the z axis. aniObj, centralAniObj and tDepth are shared by the show, scale and hide methods, and
 * hideMark returns a cell to its plain sprite. Cells reach their neighbours by parsing their own
 * transform.name as an integer and asking rillLine for a nearby index, so each cell's name must be
 * a number. SetBlur and EndBlur swap between sprite names that changeSpr stored.
 */
using UnityEngine;
using System;
using System.Collections;

public class CosmicWildSymbol : MonoBehaviour {
    #region Member Variables
    public GameObject   spr;
    private Transform   myTransform;
    public int          symbolId;
    public GameObject   wildMark;
    public GameObject   wildInBoxAni;
    /// <summary>
    /// Target scale for the win emphasis tweens in showMarkPro and changeVariableMark; scaleDown
    /// shrinks from it back to 1.
    /// </summary>
    private float       scaleValue = 1.3f;
    /// <summary>
    /// Extra distance toward the camera added to an effect's z, so effects sit at -(tDepth + 100).
    /// </summary>
    private float       markAniAddDepth = 100f;
    public int          viewLineIndex;
    private Transform   aniObj;                             // 마크 애니메이션 변수
    /// <summary>
    /// Effect spanning the four cells of a central symbol; only the host cell holds one, and while
    /// it is set, further makeCentralAni or showCentralAni calls on that cell return early.
    /// </summary>
    private Transform   centralAniObj;
    public Transform    boxLinePre;
    public Transform    fireBoxLinePre;
    private Transform   boxLineObj;                         // 빅스 라인 이펙트
    private Transform   aniWildNumObj;
    /// <summary>
    /// Set to the passed depth times 1.2 by showMarkPro, makeCentralAni and showJackpot; for depth
    /// 5 it is 6 and the effect lands at z -106.
    /// </summary>
    public float        tDepth;                             // 깊이
    /// <summary>
    /// Read by showMarkScale and changeVariableMark, which take the depth from this field instead
    /// of a parameter.
    /// </summary>
    public int          depth;
    public CosmicWildRillLine rillLine;

    //TOT
    private Transform   firParent;
    private bool        isWildChangeSndPlayed = false;

    /// <summary>
    /// Local position saved with firParent by showTOTHouse and restored by resetLocale.
    /// </summary>
    private Vector3     fireSymbolPos;
    
    /// <summary>
    /// Indexed directly by symbolId in changeSpr; an id of 14 or more, such as the central cells 15
    /// to 18, has no name here and keeps the cell's sprite.
    /// </summary>
    public static string[] symbolSprNames = new string[] {   "Cosmic_low_1",
															"Cosmic_low_2",
															"Cosmic_low_3",
															"Cosmic_mid_4",
															"Cosmic_mid_5",
															"Cosmic_mid_6",
															"Cosmic_high_7",
															"Cosmic_special_8",
															"Cosmic_special_9",
															"Cosmic_special_10",
															"Cosmic_special_11",
															"Cosmic_wild_1",
															"Cosmic_wild_2",
															"Cosmic_wild_3"};

    /// <summary>
    /// Blur names exist only for ids 0 to 7; changeSpr replaces the stored blur name only when the
    /// id falls within this array.
    /// </summary>
    public static string[] symbolBlurSprNames = new string[] {   "Cosmic_low_1b",
															"Cosmic_low_2b",
															"Cosmic_low_3b",
															"Cosmic_mid_4b",
															"Cosmic_mid_5b",
															"Cosmic_mid_6b",
															"Cosmic_high_7b",
                                                            "Cosmic_special_8b"};


    /// <summary>
    /// Last sprite name set by changeSpr; EndBlur switches back to it and does nothing while it is
    /// empty.
    /// </summary>
    private string  strSpriteName = string.Empty;
    /// <summary>
    /// Blur name picked by changeSpr; SetBlur does nothing while it is empty.
    /// </summary>
    private string  strBlurSpriteName = string.Empty;
    private tk2dSprite sprSpr;

    /// <summary>
    /// Passed with Magnification to the wild result animation when showMark is asked for a wild
    /// symbol.
    /// </summary>
    public string strTotalWinName = string.Empty;

    private int     nMagnification = 0;
    public int Magnification
    {
        get { return nMagnification; }
        set { nMagnification = value; }
    }

    #endregion Member Variables

    /// <summary>
    /// Position of a cell within a four-cell central symbol, as mapped from ids 15 to 18 by
    /// getSymbolCenType.
    /// </summary>
    public enum CosmicWildCosmicWildymbolType
    {
        TOP = 0,
        MIDDLE1 = 1,
        MIDDLE2 = 2,
        BOTTOM = 3,
        NONE = 4,
    }
    

    /// <summary>
    /// Caches the transform and the child tk2dSprite; SetBlur and EndBlur look the sprite up again
    /// if it is still missing when they run.
    /// </summary>
    private void Awake()
    {
        myTransform = transform;
        sprSpr = transform.GetComponentInChildren<tk2dSprite>();
    }

	void Start () { 
	}
	
	// Update is called once per frame
	void Update () {
	}
    // 마크 보여주기
    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false, bool _isWildSymbol = false)
    {
        bool isWildSymbol = _isWildSymbol;
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni, false, isWildSymbol));
    }

    /// <summary>
    /// Like showMark but tweens the effect up to 1.3, using the depth field rather than a passed
    /// depth.
    /// </summary>
    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true, depth));
    }
    
    /// <summary>
    /// For symbol 7 the multiple animation on aniObj is stopped first; the object itself is hidden
    /// through OPObject, not destroyed.
    /// </summary>
    private void aniDestroy(GameObject p_obj)
    {
        if(symbolId == 7)
        {
            aniObj.GetComponent<CosmicWildResultAni>().hideMutipleAnimation();
        }
        p_obj.GetComponent<OPObject>().hide();
    }

    /// <summary>
    /// Replaces any current effect with a new one for symbolId: hides the sprite, sets tDepth,
    /// clears the old mark and number objects, then builds and places the effect.
    /// </summary>
    private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail = false, bool _isWildSymbol = false)
    {
        spr.SetActive(false);
        tDepth = p_depth * 1.2f;

        if (aniObj)
        {
            aniDestroy(aniObj.gameObject);
        }
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (wildMark != null)
        {
            // Cancels a pending scaleDownDone so it cannot switch wildInBoxAni off after this line
            // sets it to match wildMark.
            StopCoroutine("scaleDownDone");
            wildInBoxAni.SetActive(wildMark.activeSelf);
        }

        // -1 marks an empty cell, which gets no effect but still has its sprite hidden above.
        if (symbolId != -1)
        {
            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.gameObject.SetActive(true);
            aniObj.parent           = myTransform;
            aniObj.localPosition    = Vector3.back * (tDepth + markAniAddDepth);
            aniObj.localScale       = Vector3.one;
            N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();

            // Wild effects receive the multiplier and total win name before the object is cycled
            // below.
            if (_isWildSymbol)
            {
                aniObj.GetComponent<CosmicWildResultAni>().SetWildReelResultAni(Magnification, strTotalWinName);
            }


            // The object is turned off, given the loop flag and turned on again, so it is enabled
            // with the new flag already set.
            if (aniContinue != null)
            {
                aniObj.gameObject.SetActive(false);
                aniContinue.isShowLoopAni = p_isLoopAni;
                aniObj.gameObject.SetActive(true);
            }
            // Waits one frame so the new effect is active before the optional scale tween starts.
            yield return 0;

            if (p_IsScale == true)
            {
                HotweenAnimation.ScaleTo(aniObj, Vector3.one * scaleValue, 0,
                                            0.5f, Holoville.HOTween.EaseType.EaseInOutQuad);

            }
        }
    }
    
    /// <summary>
    /// Shows the wild mark and its box animation; the mark's z is 0.001 further forward than the
    /// sprite's, for depth 5 -136.001 against -136, so it draws in front.
    /// </summary>
    public void changeVariableMark(bool p_isScale)
    {
        wildMark.SetActive(true);
        wildInBoxAni.SetActive(true);

        wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -(depth * 1.2f + markAniAddDepth + 30.001f));
        // Only a scaled call moves the sprite forward and tweens both sprite and mark to 1.3 over
        // 0.5 seconds.
        if (p_isScale)
        {
            spr.transform.localPosition = Vector3.back * (depth * 1.2f + markAniAddDepth + 30f);

            HotweenAnimation.ScaleTo(spr.transform, Vector3.one * scaleValue, 0,
                                        0.5f, Holoville.HOTween.EaseType.EaseInOutQuad);


            HotweenAnimation.ScaleTo(wildMark.transform, Vector3.one * scaleValue, 0,
                                        0.5f, Holoville.HOTween.EaseType.EaseInOutQuad);
        }
    }


    /// <summary>
    /// A central symbol fills four cells with ids 18, 17, 16 and 15 from TOP to BOTTOM; each
    /// forwards to one host cell, the MIDDLE1 cell, which builds the single animation. With the
    /// host named 5, TOP is 6 and uses 6 - 1, MIDDLE2 is 4 and uses 4 + 1, BOTTOM is 3 and uses 3 +
    /// 2.
    /// </summary>
    public void showCentralAni(int p_depth, bool p_isThrill = false)
    {
        CosmicWildCosmicWildymbolType symbolType = CosmicWildCosmicWildymbolType.NONE;
        symbolType = getSymbolCenType();

        // Cells that are not part of a central symbol do nothing.
        if(symbolType == CosmicWildCosmicWildymbolType.NONE)
        {
            return;
        }

        int tViewLineIndex = viewLineIndex;
        CosmicWildSymbol tSymbolObj = null;

        // This cell already shows a central effect, so nothing is repeated.
        if (centralAniObj != null)
            return;

        Debug.Log("showCentralAni " + symbolType.ToString());
        if ((int)symbolType == (int)CosmicWildCosmicWildymbolType.TOP)
        {
            // TOP lowers the view line index by one; MIDDLE2 and BOTTOM each raise it by one.
            tViewLineIndex--;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) - 1)).
                                GetComponent<CosmicWildSymbol>();
        }
        else if (symbolType == CosmicWildCosmicWildymbolType.MIDDLE1)
        {
            makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);
        }
        else if (symbolType == CosmicWildCosmicWildymbolType.MIDDLE2)
        {
            tViewLineIndex++;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) + 1)).
                                GetComponent<CosmicWildSymbol>();
        }
        else if (symbolType == CosmicWildCosmicWildymbolType.BOTTOM)
        {
            tViewLineIndex++;
            tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) + 2)).
                        GetComponent<CosmicWildSymbol>();
        }

        // The host's own centralAniObj check makes sure the four forwarded calls still build only
        // one effect.
        if (tSymbolObj != null)
        {
            tSymbolObj.makeCentralAni(symbolId, p_depth, tViewLineIndex, p_isThrill);
            Debug.Log("showCentralAni tSymbolObj " + tSymbolObj.symbolId);
        }
    }

    /// <summary>
    /// Builds the central effect on this host cell from its own symbolId and hides the sprites of
    /// itself and the cells at name - 2, name - 1 and name + 1, which the one animation covers.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
    {
        tDepth = p_depth * 1.2f;

        if (centralAniObj != null)
            return;

        centralAniObj = rillLine.makeRillMarkEff(symbolId);
        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;


        spr.SetActive(false);

        CosmicWildSymbol tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) - 1)).
                                GetComponent<CosmicWildSymbol>();
        tSymbolObj.spr.SetActive(false);

        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) - 2)).
                                GetComponent<CosmicWildSymbol>();
        tSymbolObj.spr.SetActive(false);

        tSymbolObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(transform.name) + 1)).
                                GetComponent<CosmicWildSymbol>();
        tSymbolObj.spr.SetActive(false);

        Transform tAni = centralAniObj.Find("ani");

        // A normal win plays "01" once and queues "loop" after it; a thrill call goes straight to
        // the loop.
        if (!p_isThrill)
        {
            tAni.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "01", false);
            tAni.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "loop", true, 0f);
        }
        else
        {
            tAni.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "loop", true);
        }
		
    }

    /// <summary>
    /// Only symbol 9 reacts: hideMark clears effects and coroutines first, then the position and
    /// parent are saved so resetLocale can undo the move.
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

    /// <summary>
    /// Lifts the cell to its grandparent and 100 units forward, moves it to x and y 0 in 0.3
    /// seconds, scales it to 1.5 over 0.5 seconds, then plays its mark; each wait is 0.01 seconds
    /// longer than its tween so the steps run in sequence.
    /// </summary>
    private IEnumerator showTOTHouseInterval()
    {
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += Vector3.back * 100f;

        HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0,
                                    0.3f, Holoville.HOTween.EaseType.Linear);

        yield return new WaitForSeconds(0.31f);
        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0,
                                    0.5f, Holoville.HOTween.EaseType.EaseInOutQuad);

        yield return new WaitForSeconds(0.51f);
        // tDepth is passed as the depth, so showMarkPro multiplies it by 1.2 again: a tDepth of 6
        // becomes 7.2.
        StartCoroutine(showMarkPro(false, (int)tDepth, false));
    }

    /// <summary>
    /// Removes the box line and the mark effect without showing the sprite again.
    /// </summary>
    private void makeMarkAniTran()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            aniDestroy(aniObj.gameObject);
        }
    }

    /// <summary>
    /// Only removes an existing box line; no new one is built here.
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        Debug.Log("BoxLine");
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }

    /// <summary>
    /// Ids 15 to 18 are the four parts of a central symbol.
    /// </summary>
    public bool isCentralSymbol()
    {
        if (symbolId >= 15 && symbolId <= 18)
        {
            return true;
        }
        return false;
    }

    public CosmicWildCosmicWildymbolType getSymbolCenType()
    {
        if (symbolId == 15)
        {
            return CosmicWildCosmicWildymbolType.BOTTOM;
        }
        else if (symbolId == 17)
        {
            return CosmicWildCosmicWildymbolType.MIDDLE1;
        }
        else if (symbolId == 16)
        {
            return CosmicWildCosmicWildymbolType.MIDDLE2;
        }
        else if (symbolId == 18)
        {
            return CosmicWildCosmicWildymbolType.TOP;
        }

        return CosmicWildCosmicWildymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {

    }

    /// <summary>
    /// Only symbol 10 builds a jackpot effect, replacing any current one and hiding the sprite;
    /// p_isThrill is not read.
    /// </summary>
    public void showJackpot(bool p_isThrill, int p_depth = 0)
    {
        if (symbolId == 10)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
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

    // 마크 숨기기
    public void hideMark(int p_symbol = -1)
    {
        if (p_symbol != -1 && p_symbol != symbolId)
        {
            return;
        }

        // Coroutines stop before the empty-cell check, so a pending showMarkPro or scaleDownDone
        // is cancelled even for id -1.
        StopAllCoroutines();

        if (symbolId == -1)
        {
            return;
        }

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
            // Cleared because aniDestroy only hides the object, so the reference would otherwise
            // still test true.
            aniObj = null;
        }
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        // The central effect is destroyed, not hidden, and the reference is cleared so
        // makeCentralAni can build a new one later.
        if (centralAniObj)
            Destroy(centralAniObj.gameObject);

        centralAniObj = null;
    }

    /// <summary>
    /// Hides the box animation and puts the wild mark back at z -0.001, just in front of the cell,
    /// undoing the forward offset from changeVariableMark.
    /// </summary>
    public void hideWildBoxAniMark()
    {
        if (wildInBoxAni != null)
        {
            wildInBoxAni.SetActive(false);
        }

        if (wildMark != null)
        {
            wildMark.transform.localPosition = new Vector3(wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -1 * 0.001f);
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
    /// Undoes showTOTHouse and relies on the firParent and fireSymbolPos saved there.
    /// </summary>
    public void resetLocale()
    {
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;
    }

    // 스캐터 심볼 축소
    public void scaleDown(bool p_isAni)
    {
        spr.SetActive(true);


        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            aniDestroy(aniObj.gameObject);
        }
        spr.transform.localPosition = Vector3.zero;

        if (p_isAni)
        {
            HotweenAnimation.ScaleFromTo(spr.transform, Vector3.one * scaleValue, Vector3.one, 0,
                                                            0.2f,
                                                            Holoville.HOTween.EaseType.Linear);

            HotweenAnimation.ScaleFromTo(wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0,
                                                            0.2f,
                                                            Holoville.HOTween.EaseType.Linear);

            // Started by name so the StopCoroutine calls by the same name, here and in
            // showMarkPro, can cancel it.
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

    public void changeSymbolToUnVeiw()
    {
    }

    /// <summary>
    /// -1 and 255 hide the sprite object; any id updates symbolId, but only ids with a name in
    /// symbolSprNames store names and set the sprite from symbolCollections[1].
    /// </summary>
    public void changeSpr(int p_symbolId)
    {
        symbolId = p_symbolId;
        if (p_symbolId == -1 || p_symbolId == 255)
        {
            sprSpr.gameObject.SetActive(false);
        }
        else if (p_symbolId < symbolSprNames.Length)
        {
            strSpriteName = symbolSprNames[p_symbolId];
            if (symbolBlurSprNames.Length > p_symbolId)
            {
                strBlurSpriteName = symbolBlurSprNames[p_symbolId];
            }
            sprSpr.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
    }

    /// <summary>
    /// Swaps to the blur sprite and enlarges the cell to 4 times its size; EndBlur reverses both.
    /// </summary>
    public void SetBlur()
    {
        if (sprSpr == null)
            sprSpr = transform.GetComponentInChildren<tk2dSprite>();

        if (strBlurSpriteName != string.Empty)
        {
            sprSpr.SetSprite(rillLine.symbolCollections[1], strBlurSpriteName);
            transform.localScale = Vector3.one * 4f;
            
        }
    }

    public void EndBlur()
    {
        if (sprSpr == null)
            sprSpr = transform.GetComponentInChildren<tk2dSprite>();

        if (strSpriteName != string.Empty)
        {
            sprSpr.SetSprite(rillLine.symbolCollections[1], strSpriteName);
            
            transform.localScale = Vector3.one;
            
        }
    }
}
