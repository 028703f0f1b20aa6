/*
 * Shows highlight effects on one reel cell. Its "spr" child is hidden while an effect object, made
 * by the parent SlotLineRoller's makeRillMarkEff, sits 10 units in front of it. Three effect slots
 * are kept: aniObj for win and money-wheel marks, boxLineObj for the frame and aniWildNumObj for
 * the wild multiplier loop. Each show method first destroys the slots it reuses, and hideMark
 * cancels pending coroutines and clears all three slots.
 */
using UnityEngine;
using System.Collections;

public class EQSlotSymbol : MonoBehaviour {

    GameObject spr;
    Transform myTransform;
    public int symbolId;
    Transform aniObj;
    public Transform boxLinePre;
    Transform boxLineObj;
    Transform aniWildNumObj;
	void Awake () {
        myTransform = transform;
        spr = myTransform.Find("spr").gameObject;
	}
	
	void Start () {
	
	}

    void Update()
    {
       
    }

    public void showMark(int p_type)
    {
        StartCoroutine(showMarkPro());
    }

    public void showMarkScale(int p_type)
    {
        StartCoroutine(showMarkPro(true));
    }

    /// <summary>
    /// The effect and the frame are each destroyed after 2 s, and the sprite comes back after the
    /// same 2 s wait. The frame sits at z -11, one unit in front of the effect. With p_IsScale both
    /// grow to 1.3x over 0.5 s.
    /// </summary>
    IEnumerator showMarkPro(bool p_IsScale = false)
    {
        spr.SetActive(false);
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
        if(aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }
        
        aniObj = myTransform.parent.GetComponent<SlotLineRoller>().makeRillMarkEff(symbolId);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back *10f;
        aniObj.localScale = Vector3.one;
        Destroy(aniObj.gameObject, 2f);
        
        boxLineObj = (Transform)Instantiate(boxLinePre);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 11f;
        boxLineObj.localScale = Vector3.one;
        Destroy(boxLineObj.gameObject, 2f);

        if (p_IsScale)
        {
            HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
            HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0, 0.5f, Holoville.HOTween.EaseType.AnimationCurve);
        }
        yield return new WaitForSeconds(2f);
        spr.SetActive(true);
    }

    /// <summary>
    /// Same as the effect part of showMarkPro but with no timed destroy, so the effect lasts until
    /// hideMark or the next show call.
    /// </summary>
    void makeMarkAniTran()
    {
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
        
        aniObj = myTransform.parent.GetComponent<SlotLineRoller>().makeRillMarkEff(symbolId);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * 10f;
        aniObj.localScale = Vector3.one;
        
    }

    public void showMoneyWheelMark()
    {
       if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
       // Only symbol 13 gets the looping animation; any other symbol returns with its aniObj and
       // frame already destroyed and its sprite unchanged.
       Spine.Unity.SkeletonAnimation ani = null;
       Debug.Log("showMoneyWheelMark " + symbolId);
        if(symbolId == 13) //M
        {
            makeMarkAniTran();
            ani = aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
        }
        else
        {
            return;
        }
        spr.SetActive(false);
        ani.loop = true;
        ani.Reset();
    }
     public void showMoneyWheelActiveMark()
    {
       if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        if (aniObj)
        {
            Destroy(aniObj.gameObject);
        }
       
       Spine.Unity.SkeletonAnimation ani = null;
       Debug.Log("showMoneyWheelMark " + symbolId);
        if(symbolId == 13) //M
        {
            makeMarkAniTran();
            ani = aniObj.GetComponent<Spine.Unity.SkeletonAnimation>();
            StartCoroutine(moneyWheelActiveAni());
        }
        else
        {
            return;
        }
        spr.SetActive(false);
        ani.loop = true;
        ani.Reset();
        
    }

    /// <summary>
    /// Grows the effect to 1.3x over 0.3 s, holds for 1 s, then shrinks it back to 1x over 0.3 s.
    /// </summary>
    IEnumerator moneyWheelActiveAni()
    {
        HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.3f, Holoville.HOTween.EaseType.AnimationCurve);
        yield return new WaitForSeconds(1f);
        HotweenAnimation.ScaleTo(aniObj, Vector3.one , 0, 0.3f, Holoville.HOTween.EaseType.AnimationCurve);

    }
    public void showWildNumMark()
    {
       if (aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }
        // Symbols 9 to 12 loop the x1replay to x4replay animations in the separate aniWildNumObj
        // slot, so a win mark in aniObj stays; other symbols keep their sprite.
        Spine.Unity.SkeletonAnimation ani = null;
        if(symbolId == 9)
        {
           ani = makeWildNumAni();
           ani.AnimationName = "x1replay";
           
        }
        else if(symbolId == 10)
        {
            ani = makeWildNumAni();
            ani.AnimationName = "x2replay";
        }
        else if(symbolId == 11)
        {
            ani = makeWildNumAni();
            ani.AnimationName = "x3replay";
        }
        else if(symbolId == 12)
        {
           ani = makeWildNumAni();
           ani.AnimationName = "x4replay";
        }
        else
        {
            return;
        }
        spr.SetActive(false);
        ani.loop = true;
        ani.Reset();
        
    }

     Spine.Unity.SkeletonAnimation makeWildNumAni()
    {
        aniWildNumObj = myTransform.parent.GetComponent<SlotLineRoller>().makeRillMarkEff(symbolId);
        aniWildNumObj.parent = myTransform;
        aniWildNumObj.localPosition = Vector3.back * 10f;
        aniWildNumObj.localScale = Vector3.one;
        Spine.Unity.SkeletonAnimation ani = aniWildNumObj.GetComponent<Spine.Unity.SkeletonAnimation>();
        return ani;
    }

    public void hideMark()
    {
        // Stopping coroutines first keeps an earlier showMarkPro from re-showing the sprite over a
        // later effect, and keeps a pulse from scaling a destroyed object.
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
        if(aniWildNumObj)
        {
            Destroy(aniWildNumObj.gameObject);
        }
    }
  
}
