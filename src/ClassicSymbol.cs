/*
 * Shows one reel symbol and swaps its static sprite for a mark effect built by the parent
 * ClassicRillLine. Before building a new effect, the mark methods destroy the matching effect
 * objects this symbol still holds, so repeated calls do not stack copies. hideMark stops running
 * coroutines, destroys the effects and shows the sprite again. For the wild symbol, showMark with
 * type 1 and showStickyWild hand the new SkeletonAnimation to the line through addSkickyWild, then
 * detach it and clear the reference, so this symbol no longer destroys it. Awake must run first
 * because every method uses the cached transform and the "spr" child.
 */
using UnityEngine;
using System.Collections;

public class ClassicSymbol : MonoBehaviour {

    // symbolId of the scatter (showScatter) and of the sticky wild (showMark, showWildNum)
    public enum eSymbol
    {
        SCATTER = 9,
        WILD1 = 10,
    }

    private GameObject spr;
    private Transform myTransform;
    public int symbolId;
    /// <summary>
    /// Passed to addSkickyWild together with the wild animation when a sticky wild is handed to the
    /// line.
    /// </summary>
    public int viewLineIndex;

    private Transform aniObj;

    public Transform boxLinePre;
    private Transform boxLineObj;

    private Transform aniWildNumObj;

    /// <summary>
    /// Effects are placed along Vector3.back from this value: ordinary marks at -(tDepth+1) in
    /// local z, sticky and wild-number effects one unit further at -(tDepth+2).
    /// </summary>
    private float tDepth;

    // Use this for initialization
    void Awake () {
        myTransform = this.transform;
        // The symbol needs a direct child named "spr"; without it Find returns null and Awake
        // throws.
        spr = myTransform.Find("spr").gameObject;
    }

    void Start () {
	
	}

    void Update () {
	
	}
    #region Mark 관련
    public void showMark(int p_type) {
        StartCoroutine(showMarkPro(false, p_type));
    }
    public void showMarkScale(int p_type)
    {
        // p_type is forwarded, so the scaled path can register a sticky wild as well.
        StartCoroutine(showMarkPro(true, p_type));
    }

    /// <summary>
    /// Hides the sprite, rebuilds the mark effect as a child at scale 1, waits one frame, then
    /// optionally tweens it to 1.3x over 0.5 s.
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale, int p_type = 0) {
        spr.SetActive(false);
	
        // Prevent to duplicate mark
        if(boxLineObj)
            Destroy(boxLineObj.gameObject);
        if(aniObj)
            Destroy(aniObj.gameObject);
        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        // The parent transform must carry ClassicRillLine; every effect is created through it.
        ClassicRillLine rillLine =  myTransform.parent.GetComponent<ClassicRillLine>();
        aniObj = rillLine.makeRillMarkEff(symbolId);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth+1);
        aniObj.localScale = Vector3.one;
        // Sticky wild case
        if (p_type == 1 && symbolId == 10) {
            aniObj.localPosition = Vector3.back * (tDepth + 2);
            rillLine.addSkickyWild(viewLineIndex,aniObj.GetComponent<Spine.Unity.SkeletonAnimation>());
            // Detaching and nulling aniObj hands ownership to the line, so a later hideMark or
            // re-mark on this symbol leaves the sticky wild in place.
            aniObj.parent = null;
            aniObj = null;
        }
        yield return 0;
 
        
        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
            HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
        }
    }


    private void makeMarkAniTran()
    {
            if (boxLineObj)
                Destroy(boxLineObj.gameObject);
            if (aniObj)
                Destroy(aniObj.gameObject);
    }

    public void showBox()
    {
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

    }

    /// <summary>
    /// Unlike showMark(1), builds the effect through makeWildNumAni into aniWildNumObj and leaves
    /// the sprite visible; non-wild symbols only lose their old wild-number effect.
    /// </summary>
    public void showStickyWild()
    {
        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);
        if (symbolId == 10) {
            Spine.Unity.SkeletonAnimation wildNumAni = null;
            wildNumAni = makeWildNumAni();
            ClassicRillLine rillLine = myTransform.parent.GetComponent<ClassicRillLine>();
            rillLine.addSkickyWild(viewLineIndex, wildNumAni);
            // Relies on makeWildNumAni having just stored the new effect in aniWildNumObj.
            aniWildNumObj.parent = null;
            aniWildNumObj = null;
        }
    }
    /// <summary>
    /// Does nothing unless symbolId is 9 (eSymbol.SCATTER); only aniObj is replaced, and the sprite
    /// is hidden after the effect is in place.
    /// </summary>
    public void showScatter(bool p_IsScale)
    {
        if (symbolId == 9)
        {
            if (aniObj)
                Destroy(aniObj.gameObject);

            ClassicRillLine rillLine =  myTransform.parent.GetComponent<ClassicRillLine>();
            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + 1);
            aniObj.localScale = Vector3.one;

            if (p_IsScale)
            {
                HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);

            }

            spr.SetActive(false);
        }
    }
    public void showWildNumMark(bool p_isShot =false)
    {

        if (aniWildNumObj) {
            Destroy(aniWildNumObj.gameObject);
        }
        // Removes the wild-number effect and hides the sprite without creating a new effect.
        spr.SetActive(false);

    }
    /// <summary>
    /// Parents the new effect to this symbol at -(tDepth+2) and returns its SkeletonAnimation, or
    /// null if the effect has none.
    /// </summary>
    Spine.Unity.SkeletonAnimation makeWildNumAni() {
      
         aniWildNumObj = myTransform.parent.GetComponent<ClassicRillLine>().makeRillMarkEff(symbolId);
        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + 2);
        aniWildNumObj.localScale = Vector3.one;
        Spine.Unity.SkeletonAnimation wildNumAniTemp = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
        return wildNumAniTemp;
        
    }

    public void hideMark()
    {
        // Stopping coroutines first means a showMarkPro still waiting out its frame never reaches
        // the scale step.
        StopAllCoroutines();
        spr.SetActive(true);
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);
        if (aniObj)
            Destroy(aniObj.gameObject);
        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);
    }
    #endregion
}
