/*
 * Moves a character piece around a board of tiles numbered 0 to 15 and plays its effects.
 * StartMoveEvent begins a step: it fades the tile after the given index, resets the stopEff child
 * and picks a looping Spine walk animation for that index. NextMoveEvent ends the step by lowering
 * the dice count held on JWBonusMode. While dice remain, it plays the next legacy jw_move clip; at
 * zero it runs a timed arrival of Spine animations, sounds and a stamp that shows the landed
 * tile's count. The index range sets the facing, the stopEff offset and whether the stamp is
 * mirrored.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class JWCharMoveEvent : MonoBehaviour
{
    /// <summary>
    /// Shared board controller; supplies CurrentDice, diceObj, resultType, particleObj and the
    /// transform tree searched by every path lookup below.
    /// </summary>
    private JWBonusMode jwBonusMode;
    private JWManager jwManager;
    private JWObjManager jwObjManager;
    //--------------------------------------------------//
    private int temp;
    private Transform cTransform;
    public GameObject beforeBackObj;

    #region initialize
    void Start() 
    {   
    }
    /// <summary>
    /// References are filled in Awake, so they exist before the first move call. FindObjectOfType
    /// returns null if no such object is loaded, and later member access would then throw.
    /// </summary>
    void Awake()
    {
        jwBonusMode = FindObjectOfType<JWBonusMode>();
        jwManager = FindObjectOfType<JWManager>();
        jwObjManager = FindObjectOfType<JWObjManager>();
    }
    void Update() 
    {
    }
    #endregion
    /// <summary>
    /// Starts EndMoveEvent by string name, so StopCoroutine("EndMoveEvent") can cancel a pending
    /// arrival sequence.
    /// </summary>
    public void NextMoveEvent(int aniIdx)
    {
        StartCoroutine("EndMoveEvent",aniIdx);
    }

    /// <summary>
    /// Sends a particle from parent/particle/0 to parent/particle/1, then after 1.3 seconds
    /// restarts the roll button's Spine animation as a non-looping "waiting".
    /// </summary>
    IEnumerator StartParticleEvent()
    {
        // The clone is created with default placement, then reparented and zeroed, so its position
        // comes only from the particle/0 anchor.
        var magicObj = (Transform)Instantiate(jwBonusMode.particleObj.transform);
        magicObj.parent = jwBonusMode.transform.FindChild("parent/particle/0").transform;
        magicObj.localPosition = Vector3.zero;
        // Sets only z to -200 and keeps the zeroed x and y.
        magicObj.localPosition = new Vector3(magicObj.localPosition.x, magicObj.localPosition.y, -200f);

        JWParticle jp = magicObj.GetComponent<JWParticle>();
        jp.shotMagic(jwBonusMode.transform.FindChild("parent/particle/1").gameObject, false);
        //--------------------------------------//
        yield return new WaitForSeconds(1.3f);
        jwBonusMode.transform.FindChild("parent/roll/rollBtn/rollBtnSpine").GetComponent<SkeletonAnimation>().AnimationName = "waiting";
        jwBonusMode.transform.FindChild("parent/roll/rollBtn/rollBtnSpine").GetComponent<SkeletonAnimation>().loop = false;
        jwBonusMode.transform.FindChild("parent/roll/rollBtn/rollBtnSpine").GetComponent<SkeletonAnimation>().Reset();
    }
 
    /// <summary>
    /// Plays the landing sound and starts a non-looping arrival animation on this character's own
    /// Spine skeleton.
    /// </summary>
    void StartAuraEvent(string aniName)
    {
        JWManager.sndPlayer.playSound( (int)__SND.LANDING_ARRIVE);
        GetComponent<SkeletonAnimation>().AnimationName = aniName;
        GetComponent<SkeletonAnimation>().loop = false;
        GetComponent<SkeletonAnimation>().Reset();
    }
    /// <summary>
    /// Each call uses up one die. Example: with CurrentDice at 3, the first two calls play clips
    /// and the third hides the dice and runs the arrival branch for its index. A count already at 0
    /// becomes -1 and takes the clip branch.
    /// </summary>
    IEnumerator EndMoveEvent(int aniIdx)
    {
        // Index 0 fires the particle on every pass through it, whether or not the move stops
        // there.
        if ( aniIdx == 0)
        {
            StartCoroutine("StartParticleEvent");
        }

        jwBonusMode.CurrentDice = jwBonusMode.CurrentDice - 1;
        var tempIdx = aniIdx;
        if ( jwBonusMode.CurrentDice == 0)
        {
            
            // The dice object is hidden as soon as the last die is used, before the arrival timing
            // starts.
            jwBonusMode.diceObj.gameObject.SetActive(false);
            //----------------------------------------------------------------//
            if (tempIdx == 0)
            {
                //-------------------------------------------------//
                //move char position
                transform.FindChild("stopEff").localPosition = new Vector3(0f,75f,0f);
                // Only index 0 copies its position, rotation and scale from the matching
                // emptyPosInfo child, so the piece lands exactly on that marker.
                transform.localPosition =  jwBonusMode.transform.FindChild("parent/emptyPosInfo").FindChild(""+tempIdx).transform.localPosition;
                transform.localRotation = jwBonusMode.transform.FindChild("parent/emptyPosInfo").FindChild(""+tempIdx).transform.localRotation;
                transform.localScale    = jwBonusMode.transform.FindChild("parent/emptyPosInfo").FindChild(""+tempIdx).transform.localScale;
                
                Debug.Log("only char stop idx 0 : "+transform.localPosition.x);
                //-------------------------------------------------//
                StartAuraEvent("down_arrive");
                // The two 1-second waits give the same 2-second span as the other branches, but no
                // stamp is shown at index 0.
                yield return new WaitForSeconds(1f);
                yield return new WaitForSeconds(1f);
                
                GetComponent<SkeletonAnimation>().AnimationName = "down_idle";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();

            }
            else if (tempIdx > 0 && tempIdx < 5)
            {
                // Indices 1 to 4 use the side pose; the stamp appears 1 second after arrival and
                // the idle pose 1 second later.
                transform.FindChild("stopEff").localPosition = new Vector3(12f,118f,0f);

                StartAuraEvent("side_arrive");
                yield return new WaitForSeconds(1f);
                ShowStampEff(tempIdx);

                yield return new WaitForSeconds(1f);
                GetComponent<SkeletonAnimation>().AnimationName = "side_idle";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();

            }
            else if (tempIdx > 4 &&tempIdx < 9)
            {
                // Indices 5 to 8 use the top pose; the sound is played here directly, because
                // StartAuraEvent would also replace the animation.
                transform.FindChild("stopEff").localPosition = new Vector3(9f,73f,0f);

                GetComponent<SkeletonAnimation>().AnimationName = "top_arrive";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();

                JWManager.sndPlayer.playSound( (int)__SND.LANDING_ARRIVE);
                // Waits briefly after top_arrive starts; only index 5 then snaps to a fixed local
                // position with no rotation and unit scale.
                yield return new WaitForSeconds(0.009f);    
                if (tempIdx == 5)
                {
                    transform.localPosition = new Vector3(-1000,40f,-3);
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0f, 0f));
                    transform.localScale    = new Vector3(1,1,1);
                }
                
                yield return new WaitForSeconds(0.8f);

                // Index 8 gets no stamp, only the idle pose; the second top_idle assignment for 8
                // repeats the one just made.
                if (tempIdx != 8)
                {
                    ShowStampEff(tempIdx); 
                }

                yield return new WaitForSeconds(1f);

                GetComponent<SkeletonAnimation>().AnimationName = "top_idle";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();

                if (tempIdx == 8)
                {
                    GetComponent<SkeletonAnimation>().AnimationName = "top_idle";
                    GetComponent<SkeletonAnimation>().loop = false;
                    GetComponent<SkeletonAnimation>().Reset();
                }
            }
            else if (tempIdx > 8 && tempIdx < 13)
            {
                // Indices 9 to 12 mirror the 1-to-4 timing but use a different stopEff offset;
                // ShowStampEff also flips the stamp 180° for this range.
                transform.FindChild("stopEff").localPosition = new Vector3(20f,115f,0f);

                StartAuraEvent("side_arrive");
                yield return new WaitForSeconds(1f);
                ShowStampEff(tempIdx);

                yield return new WaitForSeconds(1f);
                GetComponent<SkeletonAnimation>().AnimationName = "side_idle";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();
            }
            else if (tempIdx > 12 && tempIdx < 16)
            {
                // Indices 13 to 15 use the down pose; index 13 snaps to a fixed spot at 0.65 scale
                // and gets no stamp. Any index outside 0..15 only hides the dice.
                transform.FindChild("stopEff").localPosition = new Vector3(0f,75f,0f);

                GetComponent<SkeletonAnimation>().AnimationName = "down_arrive";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();
                
                JWManager.sndPlayer.playSound( (int)__SND.LANDING_ARRIVE);
                yield return new WaitForSeconds(0.009f);

                if (tempIdx == 13)
                {
                    transform.localPosition = new Vector3(-110f,310f,-3);
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0f, 0f));
                    transform.localScale    = new Vector3(0.65f,0.65f,0.65f);
                }
                
                yield return new WaitForSeconds(0.8f);
                if (tempIdx != 13)
                {
                    ShowStampEff(tempIdx);
                }
                yield return new WaitForSeconds(1f);

                GetComponent<SkeletonAnimation>().AnimationName = "down_idle";
                GetComponent<SkeletonAnimation>().loop = false;
                GetComponent<SkeletonAnimation>().Reset();

            }
            //----------------------------------------------------------------//
        }
        else
        {
            // Both branches build the same name, so index 0 plays "jw_move0" and index 7 plays
            // "jw_move7"; this clip is the next step's movement.
            var aniName = "jw_move";
            if ( tempIdx == 0)
                GetComponent<Animation>().Play(string.Format("{0}{1}",aniName,0));
            else
                GetComponent<Animation>().Play(string.Format("{0}{1}",aniName,tempIdx));
        }
    }
    /// <summary>
    /// Fills and pops the stopEff stamp for tile idx. Tiles 9 to 12 get a 180° Y rotation and all
    /// other tiles get none, so it faces the same way as the side pose there.
    /// </summary>
    public void ShowStampEff(int idx)
    {
        if (idx>8 && idx<13)
        {
            transform.FindChild("stopEff").transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0f));
        }
        else
        {
            transform.FindChild("stopEff").transform.localRotation = Quaternion.Euler(new Vector3(0, 0f, 0f));
        }
        //----------------------------------------------//
        if (jwBonusMode.resultType == 1)
        {
            // The sprite id is looked up through the board tile's own tk2dSprite, and the tile's
            // cnt text is copied. For resultType 1 the stamp shows the total sprite with that
            // tile's count.
            var spriteId =jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_total");
            var cntTxt = jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).FindChild("cnt").GetComponent<tk2dTextMesh>().text;
            transform.FindChild("stopEff/content").GetComponent<tk2dSprite>().SetSprite(spriteId);
            transform.FindChild("stopEff/content/cnt").GetComponent<tk2dTextMesh>().text = cntTxt;
        }
        else if (jwBonusMode.resultType == 3) //re one
        {
            var spriteId =jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_re");
            var cntTxt = jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).FindChild("cnt").GetComponent<tk2dTextMesh>().text;
            transform.FindChild("stopEff/content").GetComponent<tk2dSprite>().SetSprite(spriteId);
            transform.FindChild("stopEff/content/cnt").GetComponent<tk2dTextMesh>().text = cntTxt;
        }//-------------------------------------------------------//
        else if (jwBonusMode.resultType == 2) //free
        {
            var spriteId =jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).GetComponent<tk2dSprite>().GetSpriteIdByName("jw_bonusreward_free");
            var cntTxt = jwBonusMode.transform.FindChild("parent/board").FindChild(""+idx).FindChild("cnt").GetComponent<tk2dTextMesh>().text;
            transform.FindChild("stopEff/content").GetComponent<tk2dSprite>().SetSprite(spriteId);
            transform.FindChild("stopEff/content/cnt").GetComponent<tk2dTextMesh>().text = cntTxt;
        }
        transform.FindChild("stopEff").localScale = Vector3.one;
        // Sets x and y scale to 3 just before the tween, so the stamp visibly shrinks to unit
        // size; the zero z scale is also tweened back to 1.
        transform.FindChild("stopEff").localScale = new Vector3(3,3,0);
        HotweenAnimation.ScaleTo(transform.FindChild("stopEff"),new Vector3(1,1,1),0f,0.3f,Holoville.HOTween.EaseType.EaseInCirc,null);

        JWManager.sndPlayer.playSound( (int)__SND.PANEL_COUNT_UP);
    }
    /// <summary>
    /// Places stopEff by tile range before a step; indices outside 0 to 15 leave it where it was.
    /// The arrival branches set their own offsets later, so index 0 and index 8 end with different
    /// values there.
    /// </summary>
    private void initStartStopEffPos (int idx)
    {
        if (idx >=0 && idx < 5)
        {
            transform.FindChild("stopEff").localPosition = new Vector3(12f,118f,0f);
        }
        else if (idx >=5 && idx < 8)
        {
            transform.FindChild("stopEff").localPosition = new Vector3(9f,73f,0f);
        }
        else if (idx >=8 && idx < 13)
        {
            transform.FindChild("stopEff").localPosition = new Vector3(20f,115f,0f);
        }
        else if (idx >=13 && idx <= 15 )
        {
            transform.FindChild("stopEff").localPosition = new Vector3(0f,75f,0f);
        }
    }
    /// <summary>
    /// Begins a step toward tile aniIdx: it plays the dice sound, updates tile alphas, hides
    /// stopEff by tweening it to zero scale, then picks the walk pose.
    /// </summary>
    public void StartMoveEvent(int aniIdx)
    {
        JWManager.sndPlayer.playSound( (int)__SND.DICE_MOVE);
        UpdateAlphaBg(aniIdx);
        initStartStopEffPos(aniIdx);
        HotweenAnimation.ScaleTo(transform.FindChild("stopEff"),Vector3.zero,0f,0.4f,Holoville.HOTween.EaseType.Linear,null);
        // Same mirroring rule as ShowStampEff, applied while the stamp is hidden.
        if (aniIdx>8 && aniIdx<13)
        {
            transform.FindChild("stopEff").transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0f));
        }
        else
        {
            transform.FindChild("stopEff").transform.localRotation = Quaternion.Euler(new Vector3(0, 0f, 0f));
        }
        // The walk animation is reset only when the name changes, so consecutive steps in one
        // direction keep the loop running. Ranges: 0 to 4 and 8 to 12 use side, 5 to 7 use top,
        // and 13 to 15 use down.
        if (aniIdx >= 0 && aniIdx < 5)
        {
            if (GetComponent<SkeletonAnimation>().AnimationName != "side")
            {
                GetComponent<SkeletonAnimation>().AnimationName = "side";
                GetComponent<SkeletonAnimation>().loop = true;
                GetComponent<SkeletonAnimation>().Reset();
            }
        }
        else if (aniIdx >= 5 && aniIdx < 8)
        {
            if (GetComponent<SkeletonAnimation>().AnimationName != "top")
            {
                GetComponent<SkeletonAnimation>().AnimationName = "top";
                GetComponent<SkeletonAnimation>().loop = true;
                GetComponent<SkeletonAnimation>().Reset();
            }
        }
        else if (aniIdx >= 8 && aniIdx < 13)
        {
            if (GetComponent<SkeletonAnimation>().AnimationName != "side")
            {
                GetComponent<SkeletonAnimation>().AnimationName = "side";
                GetComponent<SkeletonAnimation>().loop = true;
                GetComponent<SkeletonAnimation>().Reset();
            }
        }
        else if (aniIdx >= 13 && aniIdx < 16)
        {
            if (GetComponent<SkeletonAnimation>().AnimationName != "down")
            {
                GetComponent<SkeletonAnimation>().AnimationName = "down";
                GetComponent<SkeletonAnimation>().loop = true;
                GetComponent<SkeletonAnimation>().Reset();
            }
        }
    }
    /// <summary>
    /// Runs updateAlphaBack by string name; its alpha tweens start without waiting for it.
    /// </summary>
    public void UpdateAlphaBg(int aniIdx)
    {
        StartCoroutine("updateAlphaBack",aniIdx);
    }
    /// <summary>
    /// Restores full alpha on every board tile and its cnt text except tile aniIdx+1, which fades
    /// to transparent. Example: aniIdx 3 hides tile 4 and restores the other 15 tiles.
    /// </summary>
    IEnumerator updateAlphaBack(int aniIdx)
    {
        #region 第一个出现前的状态
        for (int i = 0 ; i < 16 ; i++)
        {
            if (i != (aniIdx+1))
            {
                var curObj = jwBonusMode.transform.FindChild("parent/board").FindChild(""+i).gameObject;
                HotweenAnimation.AlphaTo(curObj.GetComponent<tk2dSprite>(),1,0.5f,0.1f,Holoville.HOTween.EaseType.Linear,null);

                var curCntObj = curObj.transform.FindChild("cnt").gameObject;
                HotweenAnimation.AlphaTo(curCntObj.GetComponent<tk2dTextMesh>(),1,0.5f,0.1f,Holoville.HOTween.EaseType.Linear);
            }
        }
        #endregion
        

        var curIdx = aniIdx+1;
        // With aniIdx 15 the next index is 16, which has no tile, so only a log is written and all
        // 16 tiles stay restored.
        if (curIdx > 15){
            Debug.Log("=========================updateAlphaBack result : "+ curIdx);
        }else{
            var curObj = jwBonusMode.transform.FindChild("parent/board").FindChild(""+curIdx).gameObject;
            HotweenAnimation.AlphaTo(curObj.GetComponent<tk2dSprite>(),0,0f,0.3f,Holoville.HOTween.EaseType.Linear,null);

            var curCntObj = curObj.transform.FindChild("cnt").gameObject;
            HotweenAnimation.AlphaTo(curCntObj.GetComponent<tk2dTextMesh>(),0,0f,0.3f,Holoville.HOTween.EaseType.Linear);
        }

        // This is the only yield, so all the tweens above are started in the first frame of the
        // coroutine.
        yield return new WaitForSeconds(0f);
    }
}
