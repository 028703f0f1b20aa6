/*
 * Plays the highlight effects of one reel symbol. Most effects hide the static child "spr" and put
 * an effect object created by the parent TOTRillLine in front of it. They also place box frames
 * from prefabs 41 units toward the camera. hideMark undoes all of it. Symbol id 9 can also be
 * lifted out of its reel, moved to the centre and enlarged by showTOTHouse, and put back by
 * resetLocale. Ids 10, 11 and 12 go through showScatter and showWildMark rather than showMark.
 */
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 행운의 눈 심볼 지정
/// </summary>
public class TOTSymbol : MonoBehaviour
{
	private GameObject spr;
	private Transform myTransform;
	public int symbolId;
	public int viewLineIndex;
	private Transform aniObj;

	public Transform boxLinePre;
	public Transform fireBoxLinePre;
    private Transform boxLineObj;
	private Transform aniWildNumObj;

	/// <summary>
	/// Base z offset that keeps the effect in front of the symbol; tDepth is added to it per call.
	/// </summary>
	private float markAniAddDepth = 30;
	public float tDepth;
	private TOTRillLine rillLine;

	private Transform firParent;

	private bool isWildChangeSndPlayed=false;
	private Vector3 fireSymbolPos;
    
	private void Awake()
	{
		myTransform = transform;
		spr = myTransform.Find("spr").gameObject;
	}
	private void Start()
	{ 
		rillLine = myTransform.parent.GetComponent<TOTRillLine>();
	}

	private void Update()
	{
	}
    
    public void showMark(int p_type, int p_depth, bool p_isLoopAni=false)
    {
		// Id 10 is skipped here; its effect is played through showScatter.
		if (symbolId == 10)
		{
			return;
		}
		StartCoroutine(showMarkPro(false,p_depth, p_isLoopAni));
    }

	public void showMarkScale(int p_type)
	{
		StartCoroutine(showMarkPro(true));
	}

	private IEnumerator showMarkPro(bool p_IsScale, int p_depth = 0,bool p_isLoopAni=false, bool p_isSpecail = false)
	{
		spr.SetActive(false);
		// Sets the effect's z offset. Example: p_depth 5 gives tDepth 6 and a local z of -(6 + 30)
		// = -36.
		tDepth = p_depth*1.2f;
		
		if (aniObj)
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
		if (null != aniContinue)
		{
			// The loop flag is set while the object is inactive and then re-enabled, so the flag
			// is in place when the object activates.
			aniObj.gameObject.SetActive(false);
			aniContinue.isShowLoopAni = p_isLoopAni;
			aniObj.gameObject.SetActive(true);
		}
		//本来delay值是0表示一启动就会开始动画，由于现在想用spine动画做，所以相应做些修改
		yield return 0;
		// Waits one frame before the optional enlarge tweens of the effect and the box frame.
		if (p_IsScale)
		{
			HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.5f, EaseType.EaseOutBack);
			HotweenAnimation.ScaleTo(boxLineObj, Vector3.one * 1.3f, 0, 0.5f, EaseType.EaseOutBack);
		}
	}

	public void showTOTHouse()
	{
		if (symbolId == 9)
		{
			hideMark();
			// The local position and parent are saved before showTOTHouseInterval re-parents the
			// symbol; resetLocale depends on them and does nothing useful before this has run.
			fireSymbolPos = myTransform.localPosition;
			firParent = myTransform.parent;
			StartCoroutine(showTOTHouseInterval());
		}
	}

	private IEnumerator showTOTHouseInterval()
	{
        // Moves up to the grandparent so the symbol is no longer clipped to its reel. It is pushed
        // 100 units toward the camera and slid to x,y 0 over 0.3 s. The waits of 0.31 s and 0.51 s
        // let each tween finish before the next step.
        myTransform.parent = myTransform.parent.parent;
        myTransform.localPosition = myTransform.localPosition + Vector3.back * 100;//일단 파이어 심볼이 항상 2행이라고 가정하고 갑니다
		HotweenAnimation.MoveTo(myTransform, new Vector3(0, 0, myTransform.localPosition.z), 0, 0.3f, EaseType.Linear);
        
		yield return new WaitForSeconds(0.31f);
	    HotweenAnimation.ScaleTo(myTransform, Vector3.one*1.5f, 0, 0.5f, EaseType.EaseOutBack);
	 
		yield return new WaitForSeconds(0.51f);

		StartCoroutine(showMarkPro(false, (int)tDepth));

	}

	private void makeMarkAniTran()
	{
		// Destroys the box frame and the mark effect but, unlike hideMark, leaves the sprite
		// hidden.
		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		if (aniObj)
		{
			Destroy(aniObj.gameObject);
		}
	}

	public void showBox()
	{
		if (boxLineObj)
		{
			Destroy(boxLineObj.gameObject);
		}

		boxLineObj = Instantiate(boxLinePre) as Transform;
		boxLineObj.parent = myTransform;
		boxLineObj.localPosition = Vector3.back * 41;
        boxLineObj.localScale = Vector3.one;
	}

    public void showWildFireBox(bool p_isLoop=false)
    {
        // The change sound plays only once for the lifetime of this symbol.
        if (!isWildChangeSndPlayed)
        {
            isWildChangeSndPlayed = true;
			TOTSlotManager.sndPlayer.playOneDumpSound(14,0);
        }
        showFireBox(p_isLoop);
        // StartCoroutine runs showMarkPro up to its first yield at once, so aniObj already holds
        // the new effect on the next lines.
        showMark(0, (int)tDepth, p_isLoop);


        //(part1)원본 컨트롤 라인1
        SkeletonAnimation skel = aniObj.GetComponent<SkeletonAnimation>();
		// Plays the Spine animation "02" once on track 0. The frame's "wildTxt" child is then
		// scaled to full size.
		skel.state.SetAnimation(0, "02", false);

        //(part2)원본 컨트롤 라인2
        Transform liqLine = boxLineObj.Find("wildTxt");
        HotweenAnimation.ScaleTo(liqLine, new Vector3(1 , 1, 1), 0, 0.5f, EaseType.EaseOutBack, null);
    }


	public bool isChildSymbol()
	{
		// True only for ids 6, 7 and 8.
		if (symbolId == 6 || symbolId == 7 || symbolId == 8)
		{
			return true;
		}
		return false;
	}

    public void showFireBox(bool p_isLoop=false)
    {       
        if (boxLineObj)
        {
            Destroy(boxLineObj.gameObject);
        }
        
        boxLineObj = Instantiate(fireBoxLinePre) as Transform;
        // As in showMarkPro, the loop flag is set while the frame is inactive so it is in place
        // when the frame is re-enabled.
        if (p_isLoop)
        {
            boxLineObj.gameObject.SetActive(false);
            boxLineObj.GetComponent<N_SpinAniContinue>().isShowLoopAni = true;
        }
        boxLineObj.gameObject.SetActive(true);
        boxLineObj.parent = myTransform;
        boxLineObj.localPosition = Vector3.back * 41;
        boxLineObj.localScale = Vector3.one;
    }

    public void showScatter(bool p_IsScale, int p_depth = 0)
    {
        if(symbolId == 10)
        {
            tDepth = p_depth * 1.2f;
            if (aniObj)
            {		
                Destroy(aniObj.gameObject);
            }            
            
            {
                aniObj = rillLine.makeRillMarkEff(symbolId);
            }
            aniObj.parent = myTransform;
            
            aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
            aniObj.localScale = Vector3.one;
            
            if(p_IsScale)
            {
                // The effect grows to 1.3 times its size, and a second tween brings it back to
                // normal size.
                HotweenAnimation.ScaleTo(aniObj, Vector3.one * 1.3f, 0, 0.2f, EaseType.EaseOutBack);
                HotweenAnimation.ScaleTo(aniObj, Vector3.one, 1.2f, 0.2f, EaseType.EaseOutBack); 
            }
            spr.SetActive(false);
        }
    }

	public void showWildMark(int p_depth = 0)
	{
		// Only ids 10, 11 and 12 get this effect; other ids are left unchanged.
		if (symbolId == 10 || symbolId == 11 || symbolId == 12)
		{
			tDepth = p_depth*1.2f;
			if (aniObj)
			{
				Destroy(aniObj.gameObject);
			}

			{
				aniObj = rillLine.makeRillMarkEff(symbolId);
			}
			aniObj.parent = myTransform;

			aniObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);
			aniObj.localScale = Vector3.one;

            spr.SetActive(false);
		}
	}

	public void showWildNumMark(bool p_isShot = false)
	{
		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}

        // Only destroys an existing number effect and hides the sprite; it creates nothing.
        spr.SetActive(false);
	}

	private SkeletonAnimation makeWildNumAni()
	{
		// Takes its effect from a HeroRillLine on the parent rather than the TOTRillLine used by
		// the other effects.
		aniWildNumObj = myTransform.parent.GetComponent<HeroRillLine>().makeRillMarkEff(symbolId);

		aniWildNumObj.parent = myTransform;
		aniWildNumObj.localPosition = Vector3.back * (tDepth + markAniAddDepth);

		aniWildNumObj.localScale = Vector3.one;

		SkeletonAnimation tSkeletonAnimation = aniWildNumObj.GetComponent<SkeletonAnimation>();
	
		return tSkeletonAnimation;
	}

	public void hideMark()
	{
		// Stopping coroutines cancels a pending showMarkPro or TOTHouse sequence before its
		// objects are destroyed. Each object is destroyed only if present, so repeated calls do
		// nothing more.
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

		if (aniWildNumObj)
		{
			Destroy(aniWildNumObj.gameObject);
		}
	}

	public void resetLocale()
	{

        // Undoes showTOTHouse: the symbol returns to its saved reel parent and position at normal
        // scale.
        myTransform.parent = firParent;
		myTransform.localScale = Vector3.one;
		myTransform.localPosition = fireSymbolPos;
	}

	public void playSymbolSound(int p_symbolId)
	{
	}
}
