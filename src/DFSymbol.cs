/*
 * Manages one reel cell of a slot machine: its static sprite plus the effect objects drawn over
 * it. Most show methods hide the "spr" child and get a mark from the parent DFRillLine's
 * makeRillMarkEff, then place it in front of the cell by a depth value; hideMark restores the
 * sprites and destroys what was spawned. Effect objects such as aniObj, boxLineObj, boxAniObj and
 * centralAniObj belong to this cell, and most show methods destroy the old one first, so only one
 * of each is kept. Tall-wild and dancing-wild methods reach other cells by parsing this cell's
 * GameObject name as an index and looking it up through rillLine.getRillObj. Awake and Start must
 * run before the show methods, because they cache the transform, the sprite and the reel.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using Spine.Unity;

/// <summary>
/// One reel cell; symbolId chooses both its sprite and the effects the show methods allow for it.
/// </summary>
public class DFSymbol : MonoBehaviour
{
    //코인 스프라이트명
    public static string[] symbolSprNames = {
                        "df_oj_j_1",
                        "df_oj_q_2",
                        "df_oj_k_3",

                        "df_oj_a_4",
                        "df_mid_5",
                        "df_mid_6",

                        "df_mid_7",
                        "df_hign_8",
                        "df_hign_9",

                        "df_hign_10",
                        "pr_sp_wild_11",
                        "pr_sp_wild_12"
    };

    /// <summary>
    /// Which cell of a tall wild this symbol is, as returned by getSymbolCenType; showCentralAni
    /// turns it into an offset to the cell that should draw the central animation.
    /// </summary>
    public enum DFCSymbolType
    {
        TOP = 0,
        MIDDLE = 1,
        BOTTOM = 2,
        LOWBOTTOM = 3,
        NONE = 4
    };
    /// <summary>
    /// The static symbol sprite, found in Awake; show methods hide it while a mark covers the cell
    /// and hideMark shows it again.
    /// </summary>
    private GameObject spr;
    private Transform myTransform;

    /// <summary>
    /// Compared against literal ids all through this class and used as the index into
    /// symbolSprNames when it is below 12.
    /// </summary>
    public int symbolId;
    /// <summary>
    /// The visible row of this cell; makeCentralAni enables its box effect only for rows 1 and 2,
    /// and changeSymbolToUnVeiw only acts on rows 0 and 3.
    /// </summary>
    public int viewLineIndex;

    /// <summary>
    /// The main mark effect, parented to this cell; each show method destroys the previous one
    /// before it makes a new one.
    /// </summary>
    private Transform aniObj;
    private Transform boxAniObj;
    private Transform centralAniObj;
    /// <summary>
    /// Added to tDepth so every mark sits at least 30 units toward the camera (negative z) from the
    /// cell sprite.
    /// </summary>
    private float markAniAddDepth = 30;
    /// <summary>
    /// Parent saved by showTOTHouse so resetLocale can put the cell back after it was moved up the
    /// hierarchy.
    /// </summary>
    private Transform firParent = null;
    public Transform boxLinePre;
    public Transform fireBoxLinePre;
    /// <summary>
    /// Created only by showBox; showMarkPro's scale branch tweens it together with the mark.
    /// </summary>
    private Transform boxLineObj;

    private Transform aniWildNumObj;

    /// <summary>
    /// Last depth used, p_depth times 1.2; showTOTHouseInterval reads it back when it re-shows the
    /// mark.
    /// </summary>
    public float tDepth;
    private bool isWildChangeSndPlayed = false;

    private DFRillLine rillLine;

    /// <summary>
    /// Requires a child named "spr"; without it Find returns null and reading gameObject throws.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
    }

    /// <summary>
    /// The cached reel is the parent's DFRillLine; methods that run before Start see it as null
    /// unless they set it themselves, as changeSymbolToUnVeiw does.
    /// </summary>
    void Start()
    {
        rillLine = myTransform.parent.GetComponent<DFRillLine>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Looks up the parent's DFRillLine again instead of using the cached rillLine, so it works
    /// before Start has run.
    /// </summary>
    public void showLeftSideEvent(int idx)
    {
        transform.parent.GetComponent<DFRillLine>().rillManager.startLeftSideEvent(idx);
    }

    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false)
    {
        // Plain mark with no scale pop; depth and loop flag are forwarded to showMarkPro.
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni));
    }

    public void showMarkScale(int p_type)
    {
        // Scaled mark at depth 0 with no loop: the mark pops to 1.3 times its size one frame after
        // it appears.
        StartCoroutine(showMarkPro(true));
    }

    private GameObject sprStickySnow;
    private Transform aniObjStickySnow;
    private GameObject sprSticky;
    private Transform aniObjSticky;

    /// <summary>
    /// Clears every effect this cell may hold, makes a fresh mark, adds the extras that depend on
    /// the symbol and spin mode, then waits one frame before the optional scale tween. Calling
    /// hideMark stops it through StopAllCoroutines.
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isSpecail = false)
    {
        // The sprite stays hidden until hideMark shows it again.
        spr.SetActive(false);
        tDepth = p_depth * 1.2f;

        // Old mark, wild-number, box and bonus-box effects are destroyed first, so repeated calls
        // never stack copies on the cell.
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (boxAniObj)
        {
            Destroy(boxAniObj.gameObject);
        }

        if (boxThrill)
        {
            Destroy(boxThrill.gameObject);
        }


        // Parented to this cell so the mark moves with the reel.
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.parent = myTransform;

        // Sound 24 for symbol 9 only outside free spins, and only on the first, non-looping
        // showing.
        if ((!transform.parent.GetComponent<DFRillLine>().rillManager.objManager.isFreeSpin) && symbolId == 9 && !p_isLoopAni)
        { //심볼 보너스
            DFSlotManager.sndPlayer.playSound(24);
        }

        // In a sticky spin, symbol 10 also gets a mirrored mark on the sticky overlay slot for
        // this reel and row.
        if (symbolId == 10 && rillLine.rillManager.objManager.slotManager._espin == DFSlotManager.eSpin.StickySpin)
        {
            StartCoroutine(showMarkStickySnow(p_IsScale, p_depth, p_isLoopAni));
        }

        if (symbolId == 11)
        {
            //사운드 플레이
            if (!p_isLoopAni && rillLine.rillManager.isPlaySndForFreezyVoice)
            {
                // The flag is cleared after playing, so later symbol-11 marks skip this voice
                // until the flag is set true again.
                DFSlotManager.sndPlayer.playSound(9);
                rillLine.rillManager.isPlaySndForFreezyVoice = false;
            }

            // The box effect sits at this cell's origin but far forward at z -505.3, well in front
            // of the mark itself.
            boxAniObj = rillLine.makeBoxAniEff();
            boxAniObj.parent = aniObj.parent;
            boxAniObj.localPosition = Vector3.zero;
            boxAniObj.localPosition = new Vector3(0, 0, -505.3f);

            //sticky freezy
            if (rillLine.rillManager.objManager.isFreeSpin)
            {
                // In free spins, symbol 11 also gets a mark on the frozen sticky overlay slot.
                StartCoroutine(showMarkStickyFreezy(p_IsScale, p_depth, p_isLoopAni));
            }
        }

        // Vector3.back is (0,0,-1); for p_depth 5, tDepth is 6 and the mark sits at z -36.
        aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObj.localScale = Vector3.one;

        N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();
        if (aniContinue != null)
        {
            // The object is disabled before isShowLoopAni is set and enabled again after it, so
            // the component is re-enabled with the new flag already in place.
            aniObj.gameObject.SetActive(false);
            aniContinue.isShowLoopAni = p_isLoopAni;
            aniObj.gameObject.SetActive(true);
        }

        // Waits one frame after creation before any scale tween starts.
        yield return 0;

        if (p_IsScale)
        {
            // Both tweens go to 1.3 times size over 0.5 seconds with an elastic ease and no delay.
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.30f, 0.0f, 0.5f, EaseType.EaseOutElastic);
            HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.30f, 0.0f, 0.5f, EaseType.EaseOutElastic);
        }
    }

    /// <summary>
    /// Same steps as showMarkPro, but on the sticky overlay: the slot is the child of
    /// m_SlotStickyParent named "reel_row" (reel 2, row 1 gives "2_1"), and then its "stickySnow"
    /// child.
    /// </summary>
    IEnumerator showMarkStickySnow(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false)
    {
        Transform tf = rillLine.rillManager.m_SlotStickyParent.transform.FindChild(string.Format("{0}_{1}", rillLine.rillLineIndex, viewLineIndex)).gameObject.transform.FindChild("stickySnow").transform;

        sprStickySnow = tf.transform.FindChild("spr").gameObject;
        // Hides the overlay's own sprite; hideMark shows it again through sprStickySnow.
        sprStickySnow.SetActive(false);
        tDepth = p_depth * 1.2f;

        // Only one snow overlay mark per cell; the previous one is destroyed first.
        if (aniObjStickySnow)
        {
            Destroy(aniObjStickySnow.gameObject);
        }


        aniObjStickySnow = rillLine.makeRillMarkEff(symbolId);
        aniObjStickySnow.parent = tf;

        aniObjStickySnow.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObjStickySnow.localScale = Vector3.one;

        N_SpinAniContinue aniContinue = aniObjStickySnow.GetComponent<N_SpinAniContinue>();
        if (aniContinue != null)
        {
            aniObjStickySnow.gameObject.SetActive(false);
            aniContinue.isShowLoopAni = p_isLoopAni;
            aniObjStickySnow.gameObject.SetActive(true);
        }

        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObjStickySnow, Vector3.one * 1.30f, 0.0f, 0.5f, EaseType.EaseOutElastic);
        }
    }

    /// <summary>
    /// Same as showMarkStickySnow but uses the slot's "FreezySticky" child and the sprSticky and
    /// aniObjSticky fields.
    /// </summary>
    IEnumerator showMarkStickyFreezy(bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false)
    {
        Transform tf = rillLine.rillManager.m_SlotStickyParent.transform.FindChild(string.Format("{0}_{1}", rillLine.rillLineIndex, viewLineIndex)).gameObject.transform.FindChild("FreezySticky").transform;

        sprSticky = tf.transform.FindChild("spr").gameObject;
        sprSticky.SetActive(false);
        tDepth = p_depth * 1.2f;

        if (aniObjSticky)
        {
            Destroy(aniObjSticky.gameObject);
        }


        aniObjSticky = rillLine.makeRillMarkEff(symbolId);
        aniObjSticky.parent = tf;

        aniObjSticky.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniObjSticky.localScale = Vector3.one;

        N_SpinAniContinue aniContinue = aniObjSticky.GetComponent<N_SpinAniContinue>();
        if (aniContinue != null)
        {
            aniObjSticky.gameObject.SetActive(false);
            aniContinue.isShowLoopAni = p_isLoopAni;
            aniObjSticky.gameObject.SetActive(true);
        }

        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObjSticky, Vector3.one * 1.30f, 0.0f, 0.5f, EaseType.EaseOutElastic);

        }
    }


    /// <summary>
    /// 이벤트용 애니.
    /// </summary>
    /// <param name="p_depth"></param>
    /// <param name="p_isThrill"></param>
    /// <param name="p_isLoop"></param>
    public void showCentralAni(int p_depth, bool p_isThrill = false, bool p_isLoop = false)
    {
        // Chooses which cell draws the animation for a tall wild. The middle part draws on itself;
        // the others hand the call to the cell at offset -1, +1 or +2, with the row index moved by
        // the same amount. Example: symbol 12 (BOTTOM) on the cell named "5" at row 0 asks cell 6
        // to draw with row 1.
        DFCSymbolType centralSymbolType = DFCSymbolType.NONE;

        centralSymbolType = getSymbolCenType();
        int viewIndex = viewLineIndex;
        DFSymbol anotherSymbol = null;

        // A central animation already exists on this cell, so nothing more is made; hideMark
        // resets the field to null.
        if (centralAniObj != null)
        {
            return;
        }

        if (centralSymbolType == DFCSymbolType.TOP)
        { //맨 윗줄은 가운데에 불이 붙으면 체리, 코인과 같은 효과
            viewIndex--;
            // The cell's GameObject name is parsed as its slot index (Convert.ToInt32 throws
            // FormatException on a non-numeric name); the neighbour index goes through
            // N_Utils.makeArrIndex with rillSize before getRillObj returns it.
            anotherSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
        }
        else if (centralSymbolType == DFCSymbolType.MIDDLE)
        {
            makeCentralAni(symbolId, p_depth, viewIndex);
        }
        else if (centralSymbolType == DFCSymbolType.BOTTOM)
        {
            viewIndex++;
            anotherSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
        }
        else if (centralSymbolType == DFCSymbolType.LOWBOTTOM)
        {
            viewIndex += 2;
            anotherSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 2)).GetComponent<DFSymbol>();
        }

        if (anotherSymbol != null)
        {
            anotherSymbol.makeCentralAni(symbolId, p_depth, viewIndex, p_isLoop);
        }
    }

    /// <summary>
    /// Makes the central animation on this cell at most once until hideMark clears centralAniObj;
    /// showCentralAni may call it on a neighbouring cell.
    /// </summary>
    public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isLoop = false)
    { //얘만 실행되는 경우도 있다
        // tDepth is updated even when the guard below returns early.
        tDepth = p_depth * 1.2f;
        if (centralAniObj != null)
        {
            return;
        }

        centralAniObj = rillLine.makeRillMarkEff(symbolId);
        centralAniObj.parent = myTransform;
        centralAniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        centralAniObj.localScale = Vector3.one;

        // The boxEff child is turned on only for rows 1 and 2, and only while the reel's
        // thrillBoxLine is inactive.
        if (p_viewLineIndex == 1 || p_viewLineIndex == 2)
        { //가운데 두줄에만 써클 이펙트 들어간다(도그, 보스),(도그, 도그),(맨, 맨)의 경우에만 해당.
            if (!rillLine.thrillBoxLine.activeSelf)
            {
                centralAniObj.Find("boxEff").gameObject.SetActive(true);
            }
        }

        if (p_isLoop)
        {
            centralAniObj.GetComponent<N_SpinAniContinue>().isShowLoopAni = true;
        }
    }

    /// <summary>
    /// Only symbol 9: clears its current marks, saves its parent and local position for
    /// resetLocale, then runs the move-and-grow sequence.
    /// </summary>
    public void showTOTHouse()
    {
        if (symbolId == 9)
        {
            hideMark(); //어차피 먼지 마크는 삭제

            fireSymbolPos = myTransform.localPosition;
            //표시

            firParent = myTransform.parent;

            StartCoroutine(showTOTHouseInterval());
        }
    }

    Vector3 fireSymbolPos;
    IEnumerator showTOTHouseInterval()
    {
        // Reparents the cell to the reel's parent so it can move freely; Unity keeps the world
        // position when parent is assigned this way.
        myTransform.parent = myTransform.parent.parent;
        // Moves the cell 100 units toward the camera so it draws over the other cells.
        myTransform.localPosition += Vector3.back * 100;

        // Slides to local x 0, y 0 of the new parent over 0.3 seconds; each wait is 0.01 seconds
        // longer than its tween so that tween has ended before the next step.
        HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0.0f, 0.30f, EaseType.Linear);
        yield return new WaitForSeconds(0.3f + 0.01f);

        HotweenAnimation.ScaleTo(myTransform, Vector3.one * 1.5f, 0.0f, 0.5f, EaseType.EaseOutElastic);
        yield return new WaitForSeconds(0.5f + 0.01f);

        // Shows the mark again at the saved depth: tDepth 6 is passed as 6 and becomes 7.2, since
        // showMarkPro multiplies by 1.2 again.
        StartCoroutine(showMarkPro(false, (int)(tDepth)));
    }

    /// <summary>
    /// Removes the box line and the mark but, unlike hideMark, leaves the sprite hidden.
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
    /// Keeps one box line per cell; the previous one is destroyed before a new copy of boxLinePre
    /// is placed at z -41.
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        boxLineObj = Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 41.0f;
        boxLineObj.localScale = Vector3.one;
    }

    /// <summary>
    /// 파이어 락
    /// </summary>
    /// <param name="p_isLoop"></param>
    public void showWildFireBox(bool p_isLoop = false)
    {
    }
    
    /// <summary>
    /// 보너스
    /// </summary>
    public void showWildBoxTiming()
    {
        // Only symbol 9 gets the bonus box effect, placed at z -37.3 in front of the cell;
        // endWildBoxTiming or the next showMarkPro removes it.
        if (symbolId == 9)
        {
            boxThrill = rillLine.makeBoxAniEff(); ;
            boxThrill.parent = myTransform;
            boxThrill.localPosition = Vector3.zero;
            boxThrill.localPosition = new Vector3(0, 0, -37.3f);
        }
    }

    private Transform boxThrill;
    public void endWildBoxTiming()
    {
        if (boxThrill)
        {
            Destroy(boxThrill.gameObject);
        }
    }

    /// <summary>
    /// 와일드 코인 일 경우만
    /// </summary>
    /// <returns></returns>
    public bool isBNBSymbol() //와일드 판별
    {
        // True for ids 11 to 14 inclusive, the same ids that getSymbolCenType maps to a tall-wild
        // position.
        if (symbolId >= 11 && symbolId <= 14)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 중앙 와일드일 경우
    /// </summary>
    /// <returns></returns>
    public bool isCentralSymbol() //중앙 와일드인지
    {
        return false;    
    }

    /// <summary>
    /// 중앙 와일드 타입 형식을 가져온다.
    /// </summary>
    /// <returns></returns>
    public DFCSymbolType getSymbolCenType() //중앙 와일드인지
    {
        // Ids 11 to 14 map to the four positions from lowest to highest; every other id gives
        // NONE, and showCentralAni then does nothing.
        if (symbolId == 11)
            return DFCSymbolType.LOWBOTTOM;
        else if (symbolId == 12)
            return DFCSymbolType.BOTTOM;
        else if (symbolId == 13)
            return DFCSymbolType.MIDDLE;
        else if (symbolId == 14)
            return DFCSymbolType.TOP;
        else
            return DFCSymbolType.NONE;
    }

    public void showFireBox(bool p_isLoop = false)
    {
    }

    //이 과정을 DFRillLine에서 한다.
    public void showScatter(bool p_isThrill, int p_depth = 0)
    {
        //심볼 보너스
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
    /// 보너스 애니가 나오면, 영역주기
    /// </summary>
    /// <param name="p_isThrill"></param>
    /// <param name="p_depth"></param>
    public void showBonus(bool p_isThrill, int p_depth = 0, bool p_isLoop = false)
    {
        //심볼 보너스
        if (symbolId == 7 || symbolId == 8 || symbolId == 9)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
            {
                Destroy(aniObj.gameObject);
            }

            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
            aniObj.localPosition = new Vector3(aniObj.localPosition.x, aniObj.localPosition.y, aniObj.localPosition.z - 5f);
            aniObj.localScale = Vector3.one;
            spr.SetActive(false);
        }

    }

    /// <summary>
    /// 눈 코인 나오면, mark
    /// </summary>
    /// <param name="p_isThrill"></param>
    /// <param name="p_depth"></param>
    public void showSnow(bool p_isThrill, int p_depth = 0, bool p_isLoop = false)
    { 
        // Only symbol 10; same placement as showBonus but 4 units further forward instead of 5.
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
            aniObj.localPosition = new Vector3(aniObj.localPosition.x, aniObj.localPosition.y, aniObj.localPosition.z - 4f);
            aniObj.localScale = Vector3.one;
            spr.SetActive(false);
        }

    }

    /// <summary>
    /// 프리스핀 눈 와일드
    /// </summary>
    public void showFreeSpinWildMark()
    {
    }

    public void showWildMark(int p_depth = 0)
    {
        //심볼 보너스
        if (symbolId == 9 || symbolId == 15 || symbolId == 16)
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
    public void showWildNumMark(bool p_isShot = false)
    {
        //와일드 넘버 마크 작업
        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        spr.SetActive(false);
    }

    /// <summary>
    /// Gets the effect from a HeroRillLine on the parent rather than a DFRillLine, places it like
    /// the other marks, and returns its SkeletonAnimation component.
    /// </summary>
    SkeletonAnimation makeWildNumAni()
    {
        aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);
        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
        aniWildNumObj.localScale = Vector3.one;
        SkeletonAnimation snowNumAni = aniWildNumObj.GetComponent<SkeletonAnimation>();
        return snowNumAni;
    }

    public void hideMark(int p_symbol = -1)
    {
        // -1 means any symbol; any other value hides the mark only when it equals this cell's
        // symbolId.
        if (p_symbol != -1)
        {
            if (p_symbol != symbolId)
                return;
        }

        // Stops every coroutine on this component, including an unfinished showMarkPro or
        // showTOTHouseInterval, so none of them can spawn effects after the cleanup.
        StopAllCoroutines();

        spr.SetActive(true);

        // Sticky overlay sprites are restored only if a sticky mark was ever shown on this cell.
        if (sprSticky != null)
        {
            sprSticky.SetActive(true);
        }

        if (sprStickySnow != null)
        {
            sprStickySnow.SetActive(true);
        }

        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }

        if (aniObjSticky)
        {
            Destroy(aniObjSticky.gameObject);
        }

        if (aniObjStickySnow)
        {
            Destroy(aniObjStickySnow.gameObject);
        }

        if (boxAniObj)
        {
            Destroy(boxAniObj.gameObject);
        }

        if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }

        if (centralAniObj)
        {
            Destroy(centralAniObj.gameObject);
        }

        // Set to null explicitly because Unity's Destroy takes effect later in the frame; without
        // this the guards in showCentralAni and makeCentralAni would still see the old object.
        centralAniObj = null;
    }

    public void resetLocale()
    { //다뽑고 나면 위치 다시 반환
        // Puts back the parent, scale and position saved by showTOTHouse; if that never ran,
        // firParent is null and the cell moves to the scene root.
        myTransform.parent = firParent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = fireSymbolPos;
    }

    public void playSymbolSound(int p_symbolId)
    {
    }

    /// <summary>
    /// 중앙 와일드를 다시 일반 심볼로 돌린다.
    /// </summary>
    /// <param name="p_viewLine"></param>
    public void changeCentralSymbolToNomal(int p_viewLine)
    { //다뽑고 나면
        // Records the new row for this cell; DFSymbolNormalToWild and changeSymbolToUnVeiw read
        // this field.
        viewLineIndex = p_viewLine;
        DFCSymbolType symbolType = DFCSymbolType.NONE;

        if (symbolType == DFCSymbolType.TOP)
        {
            if (viewLineIndex == 0)
            {
                DFSymbol top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
                top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 2)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (symbolType == DFCSymbolType.MIDDLE)
        {
            if (viewLineIndex == 0)
            {
                DFSymbol top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
            }
            else if (viewLineIndex == 3)
            {
                DFSymbol top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (symbolType == DFCSymbolType.BOTTOM)
        {
            if (viewLineIndex == 3)
            {
                DFSymbol top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
                top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 2)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
        else if (symbolType == DFCSymbolType.LOWBOTTOM)
        {
            if (viewLineIndex == 3)
            {
                DFSymbol top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
                top = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 2)).GetComponent<DFSymbol>();
                top.changeSpr(UnityEngine.Random.Range(0, 7));
            }
        }
    }

    public void DFSymbolWildToNormal()
    {
        // Only symbol 11; Random.Range with int arguments excludes the maximum, so the new id is
        // one of 0 to 8.
        if (symbolId == 11)
        {
            int p_symbolId = UnityEngine.Random.Range(0, 9);
            changeSpr(p_symbolId);
        }
    }


    public void DFSymbolSnowWildToNormal()
    {
        // Only symbol 10; the new id is one of 0 to 7.
        if(symbolId == 10)
        {
            int p_symbolId = UnityEngine.Random.Range(0, 8);
            changeSpr(p_symbolId);
        }
    }

    public void DFSymbolNormalToWild(int vIdx)
    {
        // Converts to id 11 only when this cell's row equals the one requested.
        if(viewLineIndex == vIdx)
        {
            changeSpr(11);
        }
    }

    public void DFSymbolNormalToFreezy(int vIdx)
    {
        // No row check, unlike DFSymbolNormalToWild: every call sets id 11.
        changeSpr(11);
    }

    public void DFSymbolDogNormalToWild()
    {
        // 7 becomes 15; ids 15 and 16 are past the sprite name table, so the sprite stays as it
        // was and only the id changes.
        if (symbolId == 7)
        {
            changeSpr(15);
        }
    }
    public void DFSymbolManNormalToWild()
    {
        if (symbolId == 8)
        {
            changeSpr(16);
        }
    }
    public void ShowDogWildMark(int p_Depth)
    {
        // Shows the wild mark only for cells already turned into 15 by DFSymbolDogNormalToWild.
        if (symbolId == 15)
            showMark(0, p_Depth);
    }

    public void ShowManWildMark(int p_Depth)
    {
        if (symbolId == 16)
            showMark(0, p_Depth);
    }

    /// <summary>
    /// 보여지지 않는 심볼을 보여지는 심볼로 바꾼다.
    /// </summary>
    public void changeSymbolToUnVeiw()
    {
        DFCSymbolType CenterSymbolType = DFCSymbolType.NONE;

        // new MathTask에서 사용한다.
        //와일드F2 <- 중앙 와일드B3 <- 중앙 와일드B2
        if (viewLineIndex == 3)
        {//default에선 3개, heroQuest에선 2개
            // Fills the cached transform and reel if missing, so the method also works when called
            // before Awake or Start.
            if (myTransform == null)
            {
                myTransform = transform;
            }
            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<DFRillLine>();
            }
            CenterSymbolType = getSymbolCenType();

            if (CenterSymbolType == DFCSymbolType.MIDDLE)
            {
                DFSymbol middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId + 1);
            }
            else if (CenterSymbolType == DFCSymbolType.BOTTOM)
            {
                DFSymbol middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId + 1);
                middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 2)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId + 2);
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
                rillLine = myTransform.parent.GetComponent<DFRillLine>();
            }
            CenterSymbolType = getSymbolCenType();

            if (CenterSymbolType == DFCSymbolType.TOP)
            {
                DFSymbol middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId - 1);
                middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 2)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId - 2);
            }
            else if (CenterSymbolType == DFCSymbolType.MIDDLE)
            {
                DFSymbol middleSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
                middleSymbol.changeSpr(symbolId - 1);
            }
        }
    }

    private void changeSpr(int p_symbolId)
    {
        // symbolId is set before the bounds check, so ids with no sprite name still change the
        // cell's logic while its picture stays the same.
        symbolId = p_symbolId;
        tk2dSprite symbolSpr = spr.GetComponent<tk2dSprite>();
        // symbolSprNames has 12 entries (indexes 0 to 11); a symbolId of 12 or more, such as the
        // tall wild cells 12 to 14, keeps the current sprite.
        if (symbolId >= symbolSprNames.Length)
            return;
        symbolSpr.spriteId = symbolSpr.GetSpriteIdByName(symbolSprNames[symbolId]);
    }

    //댄싱 와일드
    public void changeToDanceWild()
    {
        //와일드가 되었으면 리턴
        if ((symbolId >= 13 && symbolId <= 15) || (symbolId >= 21 && symbolId <= 23))
        {
            return;
        }

        //13: 도그 , 14: 보스, 15:체리
        if (symbolId == 7)
        {
            symbolId = 21;
        }
        else if (symbolId == 10)
        {
            symbolId = 13;
        }
        else if (symbolId == 8)
        {
            symbolId = 22;
        }
        else if (symbolId == 11)
        {
            symbolId = 14;
        }
        else if (symbolId == 9)
        {
            symbolId = 23;
        }
        else if (symbolId == 12)
        {
            symbolId = 15;
        }

        // The first remap block leaves an id in 13-15 or 21-23 only when it changed something, so
        // this check returns when nothing was remapped (no dancing wild to show); the second block
        // finds no id left to remap.
        if (!((symbolId >= 13 && symbolId <= 15) || (symbolId >= 21 && symbolId <= 23)))
        {
            return;
        }

        //13: 도그 , 14: 보스, 15:체리
        if (symbolId == 7)
        {
            symbolId = 21;
        }
        else if (symbolId == 10)
        {
            symbolId = 13;
        }
        else if (symbolId == 8)
        {
            symbolId = 22;
        }
        else if (symbolId == 11)
        {
            symbolId = 14;
        }
        else if (symbolId == 9)
        {
            symbolId = 23;
        }
        else if (symbolId == 12)
        {
            symbolId = 15;
        }

        tk2dSprite symbolSpr = spr.GetComponent<tk2dSprite>();
        // Same lookup as changeSpr: the ids this method can produce (13 to 15, 21 to 23) are all
        // past the 12 names in symbolSprNames, so the cell keeps its current sprite.
        if (symbolId < symbolSprNames.Length)
            symbolSpr.spriteId = symbolSpr.GetSpriteIdByName(symbolSprNames[symbolId]);

        // Each converted cell spreads the change to two neighbours: 13 and 21 to +1 and +2, 14 and
        // 22 to -1 and +1, 15 and 23 to -1 and -2. Example: cell "4" holding 7 becomes 21 and then
        // converts cells 5 and 6.
        if (symbolId == 13 || symbolId == 21)
        { //Online 1,5번, offline 21일 경우
            // Sound 23 is requested once for every cell converted, including the neighbours
            // reached by recursion.
            DFSlotManager.sndPlayer.playOneSound(23, 0.0f);
            //하단 와일드 2칸 체인지
            DFSymbol tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
            tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 2)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
        }
        else if (symbolId == 14 || symbolId == 22)
        { //Online 2,6번, offline 22일 경우
            DFSlotManager.sndPlayer.playOneSound(23, 0.0f);
            //중앙 와일드 위 아래는 와일드 체인지
            DFSymbol tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
            tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) + 1)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
        }
        else if (symbolId == 15 || symbolId == 23)
        { //Online 3,7번, offline 23일 경우
            //상단 와일드 2칸 체인지
            DFSlotManager.sndPlayer.playOneSound(23, 0.0f);
            DFSymbol tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 1)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
            tmpSymbol = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, Convert.ToInt32(myTransform.name) - 2)).GetComponent<DFSymbol>();
            tmpSymbol.changeToDanceWild();
        }
    }
}
