/*
 * Drives one reel symbol's visuals. It swaps its tk2d sprite by symbol id, hides that sprite while
 * an effect object built by the parent BABRillLine plays in its place, and can lift the symbol out
 * of its reel for a move-and-scale display. Ids 7 to 18 and 21 to 23 form three-cell groups tagged
 * BOTTOM, MIDDLE or TOP. Several methods reach the other cells of a group by parsing this object's
 * name as an integer, offsetting it and passing it through N_Utils.makeArrIndex with rillSize.
 * Effect objects are held in fields so each new show call can destroy the previous one, and
 * hideMark tears all of them down.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class BABSymbol : MonoBehaviour
{
    /// <summary>
    /// Sprite names indexed directly by symbolId, covering ids 0 to 23. changeSpr and
    /// changeToDanceWild look up the tk2d sprite id from the entry at the current id, so every id
    /// those methods can assign must have an entry here.
    /// </summary>
    public static string[] symbolSprNames = new string[] { "", "", "", "", "", "", "",                                                  //0 ~ 6 입니다.
                                                           "bbslot_oj_high_8" , "bbslot_oj_high_9" , "bbslot_oj_high_10",               // 컨세보 8 ~ 10
	                                                       "bbslot_oj_high_11", "bbslot_oj_high_12", "bbslot_oj_high_13",               // 컨세보 11 ~ 13
                                                           "bbslot_oj_high_14", "bbslot_oj_high_15", "bbslot_oj_high_16",               // 컨세보 14 ~ 16
	                                                       "bbslot_oj_wild_17", "bbslot_oj_wild_18", "bbslot_oj_wild_19",
                                                           "", "",
                                                           "bbslot_oj_high_22", "bbslot_oj_high_23", "bbslot_oj_high_24",
    };

    /// <summary>
    /// Child named "spr" that holds the static symbol sprite; it is switched off while an effect
    /// replaces it and switched back on in hideMark.
    /// </summary>
    GameObject spr;

    Transform myTransform;

    public int symbolId;      // 심볼 아이디
    /// <summary>
    /// The code compares this against 0 and 3 when rewriting group partners, and treats 1 or 2 as
    /// the rows that get box effects.
    /// </summary>
    public int viewLineIndex;        // view할 index

    /// <summary>
    /// Current mark effect; it is destroyed before a replacement is made and again in hideMark.
    /// </summary>
    Transform aniObj;
    /// <summary>
    /// Group effect; while it is non-null, showCentralAni and makeCentralAni return without
    /// building another, until hideMark clears it.
    /// </summary>
    Transform centralAniObj;
    public Transform boxLinePre;
    public Transform fireBoxLinePre;
    Transform boxLineObj;
    Transform aniWildNumObj;
    /// <summary>
    /// Depth is stored as the passed value times 1.2, so a depth of 10 gives 12. Effects are then
    /// placed at local z of -(12 + 30) = -42.
    /// </summary>
    public float tDepth;
    BABRillLine rillLine;

    /// <summary>
    /// Parent and local position saved by showTOTHouse, so that resetLocale can put the symbol back
    /// after it has been lifted out of the reel.
    /// </summary>
    Transform firParent;
    bool isWildChangeSndPlayed = false;
    Vector3 fireSymbolPos;

    float markAniAddDepth = 30;

    public enum BABCSymbolType    { TOP, MIDDLE, BOTTOM, NONE };       // Central Symbol Type

    void Awake()
    {
        myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
    }

    void Start()
    {
        // rillLine is only assigned here, so the neighbour lookups that use it need Start to have
        // run; changeSymbolToUnVeiw is the exception and fetches it itself.
        rillLine = myTransform.parent.GetComponent<BABRillLine>();
    }

	void Update () {
	}

    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false)
    {
        // p_type is not passed on; the coroutine runs without the scale step.
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni));
    }

    public void showMarkScale(int p_type)
    {
        
        StartCoroutine(showMarkPro(true));
    }

    /// <summary>
    /// Replaces the static sprite with a fresh effect from the reel at this symbol's depth. After
    /// one frame it optionally scales both the effect and the box line to 1.3 over 0.5 seconds.
    /// Earlier aniObj and aniWildNumObj objects are destroyed first, so only the new effect stays
    /// attached.
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail = false)
    {
        spr.SetActive(false);      

        tDepth = p_depth * 1.2f;

        if(aniObj)
        {
            Destroy(aniObj.gameObject);
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        aniObj = rillLine.makeRillMarkEff(symbolId);

        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObj.localScale = Vector3.one;

        N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();
        if (aniContinue != null)
        {
            // The flag is set while the object is inactive and the object is then re-enabled, so
            // any setup it does on enable sees the new value.
            aniObj.gameObject.SetActive(false);

            aniContinue.isShowLoopAni = p_isLoopAni;
        
            aniObj.gameObject.SetActive(true);
        }

        // Yields one frame, so the scale tweens start only after the new effect has been enabled.
        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0.0f, 0.5f, (EaseType)31);
            HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0.0f, 0.5f, (EaseType)31);
        }
    }

    /// <summary>
    /// Finds the MIDDLE cell of this symbol's group and has that cell build the group effect. A TOP
    /// cell targets the name minus 1 and the row above; a BOTTOM cell targets the name plus 1 and
    /// the row below. For example, a BOTTOM cell named "5" in row 2 calls cell 6 with row 3. A
    /// MIDDLE cell builds its own effect, and NONE does nothing.
    /// </summary>
    public void showCentralAni(int p_depth, bool p_isThrill = false)
    {
        BABCSymbolType symbolType = BABCSymbolType.NONE;
        symbolType = getSymbolCenType();

        int tViewLineIndex = viewLineIndex;
        BABSymbol centerSymbol = null;        

        // centralAniObj가 이미 생성되어있다면 return하낟.
        if(centralAniObj != null)
        {
            return;
        }

        if(symbolType == BABCSymbolType.TOP)
        {
            tViewLineIndex--;
            // System.Convert.ToInt32 throws FormatException if the object's name is not numeric,
            // so reel cells must be named by their index.
            centerSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
        }
        else if(symbolType == BABCSymbolType.MIDDLE)
        {
            makeCentralAni(symbolId, p_depth, tViewLineIndex);
        }
        else if (symbolType == BABCSymbolType.BOTTOM)
        {
            tViewLineIndex++;
            centerSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
        }

        if(centerSymbol != null)
        {
            centerSymbol.makeCentralAni(symbolId, p_depth, tViewLineIndex);
        }
    }

    /// <summary>
    /// Builds the group effect on this cell. tDepth is updated even when the effect already exists
    /// and the method returns early. The child named "boxEff" is enabled only for rows 1 or 2, and
    /// only while the reel's thrillBoxLine is inactive.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex)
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

        if(p_viewLineIndex == 1 || p_viewLineIndex == 2)    // boxline Active
        {
            if(!rillLine.thrillBoxLine.activeSelf)
            {
                centralAniObj.Find("boxEff").gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Only symbol 9 reacts. Its marks are cleared, its local position and parent are saved for
    /// resetLocale, and then the move-and-scale sequence starts.
    /// </summary>
    public void showTOTHouse()
    {
        if(symbolId == 9)
        {
            // hideMark calls StopAllCoroutines, so it has to run before the coroutine below is
            // started, or that coroutine would be cancelled.
            hideMark();
            fireSymbolPos = myTransform.localPosition;
            firParent = myTransform.parent;
            StartCoroutine(showTOTHouseInterval());
        }
    }    

    IEnumerator showTOTHouseInterval()
    {
        // Assigning Transform.parent keeps the world position, so the local position is recomputed
        // in the new parent's space before being pushed 100 units back on z.
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition += (Vector3.back * 100.0f);
        HotweenAnimation.MoveTo(myTransform, new Vector3(0.0f,0.0f,myTransform.localPosition.z), 0.0f, 0.3f, EaseType.Linear);

        // The wait is slightly longer than the 0.3 second move, so the scale starts after the move
        // has finished.
        yield return new WaitForSeconds(0.31f);

        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0.0f, 0.5f, (EaseType)31);

        yield return new WaitForSeconds(0.51f);
        // Passes the already multiplied tDepth, which showMarkPro multiplies by 1.2 again; for
        // example, 12 becomes 14.4.
        StartCoroutine(showMarkPro(false,(int)tDepth));

    }

    /// <summary>
    /// Destroys the box line and mark effect without re-enabling the static sprite, unlike
    /// hideMark.
    /// </summary>
    void makeMarkAniTran()
    {
        // 보드라인이 있다면 삭제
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
    /// Rebuilds the box line from boxLinePre under this symbol at local z -41, destroying any
    /// earlier one so that only one exists.
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        boxLineObj = Instantiate(boxLinePre) as Transform;
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 41f;
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox(bool p_isLoop = false)
    {
    }

    public bool isBNBSymbol()
    {
        // The range is inclusive, so ids 7 through 12 return true.
        if(symbolId >= 7 && symbolId <= 12)       // 7~12 %, B&B
        {
            return true;
        }
        return false;
    }

    public bool isCentralSymbol()
    {
        // Ids 7 to 18 and 21 to 23 count; 0 to 6, 19 and 20 do not.
        if ((symbolId >= 7 && symbolId <= 18) || (symbolId>= 21 && symbolId <= 23))       
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ids step by three. 7, 10, 13, 16 and 21 are BOTTOM, the next id in each case is MIDDLE and
    /// the one after that is TOP, so a group reads BOTTOM, MIDDLE, TOP in ascending order, for
    /// example 13, 14, 15.
    /// </summary>
    public BABCSymbolType getSymbolCenType()
    {            
        if (symbolId == 7 || symbolId == 10 || symbolId == 13 || symbolId == 16 || symbolId == 21)        
        {
            return BABCSymbolType.BOTTOM;
        }
        else if (symbolId == 8 || symbolId == 11 || symbolId == 14 || symbolId == 17 || symbolId == 22)
        {
            return BABCSymbolType.MIDDLE;
        }
        else if (symbolId == 9 || symbolId == 12 || symbolId == 15 || symbolId == 18 || symbolId == 23)
        {
            return BABCSymbolType.TOP;
        }
        else
        {
            return BABCSymbolType.NONE;
        }
    }


    public void showFireBox(bool p_isLoop = false)
    {
    }

    /// <summary>
    /// Acts only for symbol 19. It swaps the sprite for the reel's effect and, when thrilling, sets
    /// isThrillActive[1] before asking the reel to show its thrill box.
    /// </summary>
    public void showScatter(bool p_isThrill, int p_depth = 0)        // 요정 Bonous
    {
        if (symbolId == 19)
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

            if (p_isThrill)
            {

				rillLine.isThrillActive[1] = true;
                rillLine.showThrillBox();
            }
        }
    }

    // B&B Bonus
    public void showBonus(bool p_isThrill, int p_depth = 0)
    {
        // Acts only for symbol 20, in the same way as showScatter, but flags isThrillActive[0].
        if (symbolId == 20)       // 조각상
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

            if (p_isThrill)
            {
				rillLine.isThrillActive[0] = true;
                rillLine.showThrillBox();
            }

            spr.SetActive(false);
        }
    }

    public void showWildMark(int p_depth = 0)
    {
        // Symbol 17 is a MIDDLE id, so showCentralAni builds the group effect on this same cell
        // when it sits in row 1 or 2.
        if(symbolId == 17)
        {
            if(viewLineIndex == 1 || viewLineIndex == 2)
            {
                showCentralAni(p_depth, true);
            }
        }
    }

    /// <summary>
    /// Removes any wild number effect and hides the static sprite without creating a new effect.
    /// </summary>
    public void showWildNumMark(bool p_isShot = false)
    {
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        spr.SetActive(false);
    }




    Spine.Unity.SkeletonAnimation makeWildNumAni()
    {
        // Reads HeroRillLine from the parent, not BABRillLine. The returned SkeletonAnimation is
        // null if the effect lacks that component.
        aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);

        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniWildNumObj.localScale = Vector3.one;

        Spine.Unity.SkeletonAnimation s_aniObj = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();

        return s_aniObj;
    }





    /******************
     * hideMark()
     * 
     * Output : 
     * 
     * DEC :표시되어있는 mark를 hide한다.
     * 
     *******************/
    public void hideMark(int p_symbol = -1)
    {
        // The default of -1 clears whatever symbol this is; any other value clears only a symbol
        // with that id.
        if(p_symbol != -1 && p_symbol != symbolId)
        {
            return;
        }

        // Stops pending coroutines, so a running showTOTHouseInterval cannot start a new mark
        // after the cleanup.
        StopAllCoroutines();

        spr.SetActive(true);

        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        // Mark 제거
        if (aniObj)
        {
            Destroy(aniObj.gameObject);     
        }


        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }   

        if(centralAniObj)
        {
            Destroy(centralAniObj.gameObject);
        }
        // Destroy takes effect at the end of the frame, so the field is set to null explicitly,
        // which lets the centralAniObj guards pass again within the same frame.
        centralAniObj = null;
    }



    /******************
     * resetLocale()
     *
     * Output : 
     * 
     * DEC : position, localscale, parent를 초기화 시킨다.
     * 
     *******************/
    public void resetLocale()
    {
        // Restores the values saved by showTOTHouse; the local position is written after
        // reparenting, so it overrides the position that the reparenting kept.
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;
    }


    public void playSymbolSound(int p_symbolId)
    {
    }

    /// <summary>
    /// Records the new row, then replaces group partners that fall outside the group's valid rows
    /// with random ids 0 to 6 (Random.Range excludes 7). A TOP cell in row 0 replaces the cells
    /// named one and two lower. A MIDDLE cell replaces name minus 1 in row 0 or name plus 1 in row
    /// 3. A BOTTOM cell in row 3 replaces name plus 1 and plus 2.
    /// </summary>
    public void changeCentralSymbolToNomal(int p_viewLine)
    {
        viewLineIndex = p_viewLine;

        // 아이디 변경시키기....        
        BABCSymbolType tSymbolType = BABCSymbolType.NONE;
        tSymbolType = getSymbolCenType();


        if (tSymbolType == BABCSymbolType.TOP)
        {
            if (viewLineIndex == 0)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
                t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tSymbolType == BABCSymbolType.MIDDLE)
        {
            if (viewLineIndex == 0)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 3)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (tSymbolType == BABCSymbolType.BOTTOM )
        {
            if (viewLineIndex == 3)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
                t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
    }

    /// <summary>
    /// Completes a group at the rows 0 or 3 by giving its partner cells consecutive ids through
    /// changeSpr. For example, a BOTTOM 13 in row 3 sets cells name plus 1 and plus 2 to 14 and 15,
    /// and a TOP 9 in row 0 sets name minus 1 and minus 2 to 8 and 7. The lazy lookups let it run
    /// before Awake or Start.
    /// </summary>
    public void changeSymbolToUnVeiw()
    {
        if (viewLineIndex == 3)
        {
            if (myTransform == null)
            {
                myTransform = this.transform;
            }

            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<BABRillLine>();
            }


            BABCSymbolType tSymbolType = BABCSymbolType.NONE;
            tSymbolType = getSymbolCenType();
            if (tSymbolType == BABCSymbolType.MIDDLE)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId + 1);
            }
            else if (tSymbolType == BABCSymbolType.BOTTOM)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId + 1);
                t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId + 2);
            }
        }
        else if (viewLineIndex == 0)
        {
            if (myTransform == null)
            {
                myTransform = this.transform;
            }

            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<BABRillLine>();
            }

            BABCSymbolType tSymbolType = BABCSymbolType.NONE;
            tSymbolType = getSymbolCenType();
            if (tSymbolType == BABCSymbolType.TOP)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId - 1);
                t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId - 2);
            }
            else if (tSymbolType == BABCSymbolType.MIDDLE)
            {
                BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
                t_symbol.changeSpr(symbolId - 1);
            }
        }
    }

    /// <summary>
    /// Sets both the id and the sprite, so the id must index symbolSprNames.
    /// </summary>
    void changeSpr(int p_symbolId)
    {
        symbolId = p_symbolId;

        tk2dSprite t_spr = spr.GetComponent<tk2dSprite>();
        t_spr.spriteId = t_spr.GetSpriteIdByName(symbolSprNames[symbolId]);
    }

    /// <summary>
    /// Converts this cell to its dancing form: 7 to 21, 10 to 13, 8 to 22, 11 to 14, 9 to 23, 12 to
    /// 15. It then calls the same method on its group partners: BOTTOM reaches plus 1 and plus 2,
    /// MIDDLE reaches minus 1 and plus 1, TOP reaches minus 1 and minus 2. The recursion stops
    /// because partners that are already converted hit the early return. Other ids keep their value
    /// but still refresh the sprite.
    /// </summary>
    public void changeToDanceWild()
    {
        // 이미 춤추는 와일드라면 Return;
        if((symbolId >= 13 && symbolId <= 15) || (symbolId >= 21 && symbolId <= 23))
        {
            return;
        }

        if (symbolId == 7)      // Clash
        {
            symbolId = 21;
        }
        else if(symbolId == 10)
        {
            symbolId = 13;
        }
        else if(symbolId == 8)      // yong
        {
            symbolId = 22;
        }
        else if (symbolId == 11)
        {
            symbolId = 14;
        }
        else if (symbolId == 9)     // time
        {
            symbolId = 23;
        }
        else if(symbolId == 12)
        {
            symbolId = 15;
        }

      

        tk2dSprite t_spr = spr.GetComponent<tk2dSprite>();
        t_spr.spriteId = t_spr.GetSpriteIdByName(symbolSprNames[symbolId]);

        if( symbolId == 13 || symbolId == 21 )
        {
            // Each cell that converts to a BOTTOM dancing id plays sound 23 here, and MIDDLE and
            // TOP cells do the same below.
            BABSlotManager.sndPlayer.playOneSound(23, 0.0f);
            // top, center 변경
            BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
            t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 2)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
        }
        else if (symbolId == 14 || symbolId == 22 )
        {
            BABSlotManager.sndPlayer.playOneSound(23, 0.0f);
            BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
            t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) + 1)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
        }
        else if (symbolId == 15 || symbolId == 23)
        {
            BABSlotManager.sndPlayer.playOneSound(23, 0.0f);
            // bot, center 변경  
            BABSymbol t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 1)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
            t_symbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, System.Convert.ToInt32(myTransform.name) - 2)).GetComponent<BABSymbol>();
            t_symbol.changeToDanceWild();
        }
    }
}
