/*
 * Swaps a reel symbol's static child sprite "spr" for effect objects and puts the sprite back in
 * hideMark. The effects come from the parent HeroRillLine's makeRillMarkEff, or from a copy of
 * boxLinePre. The show methods share aniObj, boxLineObj, aniWildNumObj and tDepth. Each show
 * method destroys the previous object in its field before making a new one, so at most one of each
 * exists per symbol. Effects are parented to this symbol and pushed along local -Z by a
 * depth-based offset. Awake must have run before any show call, because every path uses the cached
 * spr.
 */
using System.Collections;
using UnityEngine;

public class HeroSymbol : MonoBehaviour
{
    /// <summary>
    /// Child named "spr", found in Awake; the show methods hide it and hideMark shows it again.
    /// </summary>
    private GameObject spr;
    private Transform myTransform;

    public int symbolId;
    public int viewLineIndex;
    /// <summary>
    /// Effect object from the parent HeroRillLine, replaced each time a mark, scatter, wild or
    /// friend effect is shown.
    /// </summary>
    private Transform aniObj;
    public Transform boxLinePre;

    /// <summary>
    /// Copy of boxLinePre made by showBox, placed 41 units along local -Z.
    /// </summary>
    private Transform boxLineObj;
    private Transform aniWildNumObj;
    /// <summary>
    /// Depth offset p_depth * 1.2; effects sit at z = -(tDepth + 30), so p_depth 5 gives tDepth 6
    /// and z = -36, and a larger p_depth moves the effect further along -Z.
    /// </summary>
    private float tDepth;

    private void Awake()
    {
        myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Runs showMarkPro at the given depth without the scale step.
    /// </summary>
    public void showMark(int p_type, int p_depth)
    {
        StartCoroutine(showMarkPro(false, p_depth));
    }

    /// <summary>
    /// Same as showMark, but at depth 0 and with the 1.3x scale step after one frame.
    /// </summary>
    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true, 0));
    }

    /// <summary>
    /// Clears all three effect objects, builds a fresh mark effect from the parent HeroRillLine,
    /// then yields one frame before the optional 1.3x scale.
    /// </summary>
    private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0)
    {
        spr.SetActive(false);

        tDepth = p_depth * 1.2f;

        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        // The symbol's parent must carry HeroRillLine; otherwise GetComponent returns null and the
        // next call throws.
        HeroRillLine rillLine = myTransform.parent.GetComponent<HeroRillLine>();
        aniObj = rillLine.makeRillMarkEff(symbolId);

        // Parenting first makes the local position and scale below relative to this symbol.
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (tDepth + 30f);
        aniObj.localScale = Vector3.one;

        // Waits one frame; if hideMark runs in that frame, it stops the coroutine before the scale
        // step.
        yield return 0;

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve, null);
            HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0.0f, 0.5f, Holoville.HOTween.EaseType.AnimationCurve, null);
        }
    }

    private void makeMarkAniTran()
    {
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);
    }

    /// <summary>
    /// Replaces any existing box with a new copy of boxLinePre and leaves the sprite and the mark
    /// effect as they are.
    /// </summary>
    public void showBox()
    {
        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        boxLineObj = (Transform)Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 41f;
        boxLineObj.localScale = Vector3.one;
    }

    public void showScatter(bool p_IsScale, int p_depth = 0)
    {
        // Acts only when symbolId is 13; unlike showMarkPro, it keeps boxLineObj and
        // aniWildNumObj.
        if (symbolId == 13)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
                Destroy(aniObj.gameObject);

            HeroRillLine rillLine = myTransform.parent.GetComponent<HeroRillLine>();
            aniObj = rillLine.makeRillMarkEff(symbolId);

            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + 30f);
            aniObj.localScale = Vector3.one;

            // Two tweens: one up to 1.3x, then one back to 1x that passes 1.2 where the first
            // passes 0.0.
            if (p_IsScale)
            {
                HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0.0f, 0.2f, Holoville.HOTween.EaseType.AnimationCurve, null);
                HotweenAnimation.ScaleTo(aniObj, Vector3.one, 1.2f, 0.2f, Holoville.HOTween.EaseType.AnimationCurve, null);
            }

            spr.SetActive(false);
        }
    }


    public void showWildMark(int p_depth = 0)
    {
        // Acts only for symbolId 10, 11 or 12; other ids leave the symbol untouched.
        if (symbolId == 10 || symbolId == 11 || symbolId == 12)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
                Destroy(aniObj.gameObject);

            HeroRillLine rillLine = myTransform.parent.GetComponent<HeroRillLine>();
            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + 30f);
            aniObj.localScale = Vector3.one;

            spr.SetActive(false);
        }
    }

    public void showFriendMark(int p_depth = 0)
    {
        // Acts only for symbolId 14.
        if (symbolId == 14)
        {
            tDepth = p_depth * 1.2f;

            if (aniObj)
                Destroy(aniObj.gameObject);

            HeroRillLine rillLine = myTransform.parent.GetComponent<HeroRillLine>();
            aniObj = rillLine.makeRillMarkEff(symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * (tDepth + 30f);
            aniObj.localScale = Vector3.one;

            spr.SetActive(false);
        }
    }

    /// <summary>
    /// Removes any wild-number effect and hides the sprite, without creating a new effect.
    /// </summary>
    public void showWildNumMark(bool p_isShot = false)
    {
        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);

        spr.SetActive(false);
    }

    /// <summary>
    /// Builds the wild-number effect at the current tDepth and returns its Spine SkeletonAnimation,
    /// which is null if the effect object has none.
    /// </summary>
    private Spine.Unity.SkeletonAnimation makeWildNumAni()
    {
        aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);

        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * (tDepth + 30f);
        aniWildNumObj.localScale = Vector3.one;

        var aniWildNum = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
        return aniWildNum;
    }

    public void hideMark()
    {
        // Stopping coroutines first keeps a pending showMarkPro from resuming after the objects
        // below are destroyed.
        StopAllCoroutines();

        spr.SetActive(true);

        if (boxLineObj)
            Destroy(boxLineObj.gameObject);

        if (aniObj)
            Destroy(aniObj.gameObject);

        if (aniWildNumObj)
            Destroy(aniWildNumObj.gameObject);
    }
}
