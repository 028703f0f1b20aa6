/*
 * Drives one symbol cell on a reel column: it swaps its tk2d sprite by symbol id and overlays
 * Spine effect objects for marks, jackpot, bullet and wild animations. Effects come from the
 * parent JWRillLine's makeRillMarkEff, are parented under this transform, and are offset along -z
 * by a scaled depth plus a per-kind constant. The handles aniObj, boxLineObj and centralAniObj are
 * destroyed before being replaced, and hideMark destroys them and shows the base sprite again.
 * Wild pieces come as bottom, middle and top; the wild animation is placed on the middle piece by
 * finding the neighbouring cell through its numeric object name.
 */
using System;
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Holoville.HOTween;

public class JWSymbol : MonoBehaviour
{
    public enum JWCSymbolType
    {
        TOP, MIDDLE, BOTTOM, NONE,
    }
    GameObject spr;
    Transform myTransform;

    public int symbolId;
    public int viewLineIndex;

    Transform aniObj;
    Transform centralAniObj;
    public Transform boxLinePre;
    Transform boxLineObj;
    Transform aniWildNumObj;

    /// <summary>
    /// Indexed by symbolId, 0 to 13: ids 0 to 4 use atlas slot 0 and higher ids use slot 1 (see
    /// changeSpr).
    /// </summary>
    public static string[] symbolSprNames = {
                                      //low low 
                                      "low_144x124_1", //레몬
                                      "low_144x124_2", //체리
                                      "low_144x124_3",
                                      "low_144x124_4",
                                      "low_144x124_5",



                                      // high
                                      "jw_mid_6",  //닭이
                                      "jw_mid_7",  //토깽이
                                      "jw_high_8",  //사오
                                      "jw_high_9",  //세오
                                      "jw_high_10",  //쥐(Scatter)

                                      //Special
                                      "jw_special_11",    //bottom
                                      "jw_special_12",    //middle
                                      "jw_special_13",    //top
                                      "jw_special_14",};  //SpinBox

    float tDepth;

    public JWRillLine rillLine;

	/// <summary>
	/// Extra -z offsets added after depth scaling: 40 for mark effects, 80 for jackpot and wild
	/// effects.
	/// </summary>
	float markAniAddNormalDepth = 40.0f;
    float markAniAddJackpotDepth = 80.0f;
    float markAniAddWildDepth = 80.0f;

    /// <summary>
    /// Needs a child named "spr" holding the base sprite; otherwise Find returns null and the
    /// .gameObject access throws.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
    }

    void Start()
    {
        // rillLine comes from the parent column; changeSymbolToUnVeiw fetches it again if it is
        // still null.
        rillLine = myTransform.parent.GetComponent<JWRillLine>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// p_type is not read; draws the mark at depth p_depth without the scale tween.
    /// </summary>
    public void showMark(int p_type, int p_depth, bool p_isLoopAni = false)
    {
        StartCoroutine(showMarkPro(false, p_depth, p_isLoopAni));
        
    }

    /// <summary>
    /// Draws the mark at depth 0, then tweens it to 1.3x over 0.5 s.
    /// </summary>
    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true));
    }

    IEnumerator showMarkPro(bool p_IsScale, int p_depth=0,bool p_isLoopAni = false, bool p_isSpecail=false)
    {
        spr.SetActive(false);

        // Depth slot times 1.2: depth 3 gives 3.6, so the effect sits at z = -(3.6 + 40) = -43.6.
        tDepth = p_depth * 1.2f;//사이 거리


        // Every earlier overlay is destroyed first, so repeated calls don't stack effects.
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
        
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.gameObject.SetActive(true);

        aniObj.parent = myTransform;

        aniObj.localPosition = Vector3.back * (tDepth + markAniAddNormalDepth);

        // Low symbols, ids 0 to 4, get a 1.3x effect; higher ids keep unit scale.
        if (symbolId <= 4)
        {
            aniObj.localScale = Vector3.one * 1.3f;
        }
        else
        {
            aniObj.localScale = Vector3.one;    
        }

        aniObj.GetComponent<SkeletonAnimation>().loop = p_isLoopAni;

        // The scale tween starts one frame after the effect is created.
        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0f, 0.5f, EaseType.AnimationCurve);
        }
    }

	public void showBox()
	{
		if(boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;

		// tDepth is scaled by 1.2 again here: after a depth-3 mark (tDepth 3.6) the box sits at
		// -(4.32 + 40.001) = -44.321, further along -z than the mark at -43.6.
		boxLineObj.localPosition = Vector3.back * (tDepth * 1.2f + markAniAddNormalDepth + 0.001f); 
        boxLineObj.localScale = Vector3.one; 
	}

    void makeMarkAniTran()
    {
        if(boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }

        if(aniObj)
        {
            Destroy(aniObj.gameObject);
        }
    }

    /// <summary>
    /// Only the three wild pieces react; they go to showCentralAni with p_isThrill true.
    /// </summary>
    public void showWildNumMark(int p_depth)
    {
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@    -1-1-1-1-1-1" + viewLineIndex);

		if(symbolId == (int)JWRillLine.JWSymbolType.Wild_Bottom || symbolId == (int)JWRillLine.JWSymbolType.Wild_Middle || symbolId == (int)JWRillLine.JWSymbolType.Wild_Top)
		{
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@    0000000000");
            showCentralAni(p_depth, true);
		}
    }

	public void showCentralAni(int p_depth, bool p_isThrill = false)
	{
        JWCSymbolType tCTemType = JWCSymbolType.NONE;
        tCTemType = getSymbolCenType();

        int tCenX = viewLineIndex;
        JWSymbol tCenObj = null;
        

        // A cell that already holds a central effect does nothing.
        if (centralAniObj != null)
        {
            return;
        }

		// A TOP piece gives the animation to the cell whose name is one lower, and a BOTTOM piece
		// to the one higher, so the effect lands on the middle piece. For example, TOP in cell "5"
		// targets cell 4. A MIDDLE piece draws the effect itself. Cell names must parse as
		// integers.
		if(tCTemType == JWCSymbolType.TOP)
		{
            tCenX = tCenX - 1;
			tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,(Convert.ToInt32(myTransform.name) -1))).GetComponent<JWSymbol>();
		}
		else if (tCTemType == JWCSymbolType.MIDDLE)
		{
            makeCentralAni(symbolId, p_depth, tCenX, p_isThrill);
		}
		else if (tCTemType == JWCSymbolType.BOTTOM)
		{
            tCenX = tCenX + 1;
			tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, (Convert.ToInt32(myTransform.name) + 1))).GetComponent<JWSymbol>();
		}

		if(tCenObj != null)
		{
            tCenObj.makeCentralAni(symbolId, p_depth, tCenX, p_isThrill);
		}
        
    }

    /// <summary>
    /// True for ids in the numeric range Wild_Bottom to Wild_Top, inclusive.
    /// </summary>
    public bool isJWSymbol()
    {
        if (symbolId >= (int)JWRillLine.JWSymbolType.Wild_Bottom && symbolId <= (int)JWRillLine.JWSymbolType.Wild_Top)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True for any id at or above Jackpot.
    /// </summary>
    public bool isJWJackpot()
    {
        if (symbolId >= (int)JWRillLine.JWSymbolType.Jackpot)
        {
            return true;
        }
        return false;
    }

    public JWCSymbolType getSymbolCenType()
    {
        if (symbolId  == (int)JWRillLine.JWSymbolType.Wild_Bottom)
		{
			return JWCSymbolType.BOTTOM;
		}
		else if( symbolId == (int)JWRillLine.JWSymbolType.Wild_Middle)
		{
            return JWCSymbolType.MIDDLE;
		}
		else if( symbolId == (int)JWRillLine.JWSymbolType.Wild_Top)
		{
            return JWCSymbolType.TOP;
        }
        return JWCSymbolType.NONE;
    }

	public void makeCentralAni(int p_symbolId, int p_depth, int p_viewLineIndex, bool p_isThrill)
	{
        // tDepth is updated even when the guard below returns early.
        tDepth = p_depth * 1.2f;

        if (centralAniObj != null)
        {
            return;
        }

        // Built from the Wild_Bottom mark whichever piece triggered it; aniWildNumObj refers to
        // the same object, so destroying either one removes it.
        centralAniObj = myTransform.parent.GetComponent<JWRillLine>().makeRillMarkEff((int)JWRillLine.JWSymbolType.Wild_Bottom);

        centralAniObj.parent = myTransform;

        centralAniObj.localPosition = Vector3.back * (tDepth +  markAniAddWildDepth);
        centralAniObj.localScale = Vector3.one;

        aniWildNumObj = centralAniObj;


        SkeletonAnimation t_skeletonAnimation = centralAniObj.GetComponent<SkeletonAnimation>();

        // While the board game is active, "loop" plays once and then "start" is queued; otherwise
        // "loop" repeats.
        if (JWManager.isBoardGameActived)
        {
            t_skeletonAnimation.state.SetAnimation(0, "loop", false);
            t_skeletonAnimation.state.AddAnimation(0, "start", false, 0);
        }
        else
        {
            t_skeletonAnimation.state.SetAnimation(0, "loop", true);
        }
    }

    public void showJackPotMark(int p_depth)
    {
        // The current mark is destroyed even when this symbol is not a jackpot.
        if (aniObj) Destroy(aniObj.gameObject);

        if (symbolId == (int)JWRillLine.JWSymbolType.Jackpot)
        {
            Transform t_JackPotTran = myTransform.parent.GetComponent<JWRillLine>().makeRillMarkEff(symbolId);
            tDepth = p_depth * 1.2f;

            if (t_JackPotTran != null)
            {
                t_JackPotTran.parent = myTransform;
                t_JackPotTran.localPosition = Vector3.back * (tDepth + markAniAddJackpotDepth);
                t_JackPotTran.localScale = Vector3.one;


                SkeletonAnimation t_skeletonAnimation = t_JackPotTran.GetComponent<SkeletonAnimation>();

                spr.SetActive(false);

                // Plays "01" once, then queues "loop" repeating, at offset 80 with the base sprite
                // hidden.
                t_skeletonAnimation.state.SetAnimation(0, "01", false);
                t_skeletonAnimation.state.AddAnimation(0, "loop", true, 0);

                aniObj = t_JackPotTran;
            }
		}
    }

    /// <summary>
    /// Same as showJackPotMark but goes straight to a repeating "loop" at offset 1 instead of 80.
    /// </summary>
    public void showJackPotMarkLoop(int p_depth)
    {
        if (aniObj) Destroy(aniObj.gameObject);

        if (symbolId == (int)JWRillLine.JWSymbolType.Jackpot)
        {
            Transform t_JackPotTran = myTransform.parent.GetComponent<JWRillLine>().makeRillMarkEff(symbolId);
            tDepth = p_depth * 1.2f;
            if (t_JackPotTran != null)
            {
                t_JackPotTran.parent = myTransform;
                t_JackPotTran.localPosition = Vector3.back * (tDepth + 1f);
                t_JackPotTran.localScale = Vector3.one;
                SkeletonAnimation t_skeletonAnimation = t_JackPotTran.GetComponent<SkeletonAnimation>();
                spr.SetActive(false);
                t_skeletonAnimation.state.SetAnimation(0, "loop", true);
                aniObj = t_JackPotTran;
            }
        }
    }

    /// <summary>
    /// Destroys any current mark; for a bullet symbol, plays "01" once at offset 1 with no
    /// follow-up animation.
    /// </summary>
    public void showBulletMark(int p_depth)
    {

        if (aniObj) Destroy(aniObj.gameObject);

        if (symbolId == (int)JWRillLine.JWSymbolType.Bullet)
        {
            Transform t_BulletTran = myTransform.parent.GetComponent<JWRillLine>().makeRillMarkEff(symbolId);
            tDepth = p_depth * 1.2f;

            if (t_BulletTran != null)
            {
                t_BulletTran.parent = myTransform;
                t_BulletTran.localPosition = Vector3.back * (tDepth + 1f);
                t_BulletTran.localScale = Vector3.one;

                spr.SetActive(false);

                SkeletonAnimation t_skeletonAnimation = t_BulletTran.GetComponent<SkeletonAnimation>();

                t_skeletonAnimation.state.SetAnimation(0, "01", false);
                
                aniObj = t_BulletTran;
            }
        }
        
    }

    //스핀화면 연출을위해사용되고있다.
    public void changeSpr(int p_symbolId)
    {
        // Ids below 5 take their sprite from atlas slot 0 and the rest from slot 1; p_symbolId
        // must index symbolSprNames, 0 to 13.
        symbolId = p_symbolId;
        tk2dSprite t_tk2dSprite = spr.GetComponent<tk2dSprite>();

        if (p_symbolId < 5)
        {
            t_tk2dSprite.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        }
        else
        {
            t_tk2dSprite.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);   
        }
    }

    public void hideMark(int p_symbolId)
    {
        // -1 clears every symbol; any other value clears only symbols whose symbolId matches.
        // StopAllCoroutines also cancels a pending scale tween from showMarkPro.
        if (p_symbolId == -1 || symbolId == p_symbolId)
        {
            StopAllCoroutines();
            spr.SetActive(true);

            if (boxLineObj)
            {
                Destroy(boxLineObj.gameObject);
            }

            if (aniObj)
            {
                Destroy(aniObj.gameObject);
            }

			if(centralAniObj)
	        {
	            Destroy(centralAniObj.gameObject);
	        }
        }
    }

    /// <summary>
    /// For a BOTTOM or MIDDLE piece in view row 2, or a TOP or MIDDLE piece in row 0, finds the
    /// related cell by name (one higher, the same, or one lower). It first gets myTransform and
    /// rillLine again if either is still null.
    /// </summary>
    public void changeSymbolToUnVeiw(int p_depth)
    {
        JWCSymbolType tCTemType = JWCSymbolType.NONE;
        tCTemType = getSymbolCenType();

        int tCenX = viewLineIndex;
        JWSymbol tCenObj = null;
        if (centralAniObj != null)
        {
            return;
        }
        if (rillLine != null)
        {
            Debug.LogWarning("JWSymbol::changeSymbolToUnView() rillSize = " + rillLine.rillSize);
        }
        else
        {
            Debug.LogWarning("JWSymbol::changeSymbolToUnView() rillLine is null ");
            rillLine = myTransform.parent.GetComponent<JWRillLine>();
        }

        if (viewLineIndex == 2)
        {
            tCenX = tCenX - 1;

            if (myTransform == null)
            {
                myTransform = transform;
            }

            if (rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<JWRillLine>();
            }

            tCTemType = getSymbolCenType();
            
            if (tCTemType == JWCSymbolType.BOTTOM)
            {
                tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, (
                    Convert.ToInt32(myTransform.name) + 1))).GetComponent<JWSymbol>();
            }
            if (tCTemType == JWCSymbolType.MIDDLE)
            {
                tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, (
                    Convert.ToInt32(myTransform.name)))).GetComponent<JWSymbol>();
            }
        }
        else if (viewLineIndex == 0)
        {
            tCenX = tCenX + 1;

            if(myTransform == null)
            {
                myTransform = transform;
            }

            if(rillLine == null)
            {
                rillLine = myTransform.parent.GetComponent<JWRillLine>();
            }

			tCTemType = getSymbolCenType();

			if (tCTemType == JWCSymbolType.TOP)
			{
				tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize,(Convert.ToInt32(myTransform.name) -1 ))).GetComponent<JWSymbol>();
            }
            
			if (tCTemType == JWCSymbolType.MIDDLE)
			{
				tCenObj = rillLine.getRillObj(N_Utils.makeArrIndex(rillLine.rillSize, (Convert.ToInt32(myTransform.name)))).GetComponent<JWSymbol>();
			}

		}
    }
    

    /// <summary>
    /// Places the jackpot effect at offset 80 and hides the base sprite, but, unlike
    /// showJackPotMark, sets no Spine animation.
    /// </summary>
    public void showJackpot(bool p_isThrill, int p_depth = 0)
    {
        if (symbolId == (int)JWRillLine.JWSymbolType.Jackpot)
        {
            tDepth = p_depth * 1.2f;
            if (aniObj)
            {
                Destroy(aniObj.gameObject);
            }

            aniObj = rillLine.makeRillMarkEff(symbolId);

            aniObj.parent = myTransform;

            aniObj.localPosition = Vector3.back * (tDepth + markAniAddJackpotDepth);

            aniObj.localScale = Vector3.one;
            spr.SetActive(false);
        }
    }
}
