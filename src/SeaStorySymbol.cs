/*
 * Displays one reel symbol and its highlight effects. changeSpr sets symbolId and draws the
 * matching name from symbolSprNames out of one of rillLine's two sprite collections. The show
 * methods hide the static sprite and put an effect from rillLine.makeRillMarkEff in front of it,
 * offset toward the camera by depth × 1.2 + 40; showBox adds an outline just in front of that.
 * Spawned objects are kept in aniObj, boxLineObj, aniWildNumObj and centralAniObj, so each show
 * destroys the previous effect, and hideMark and hideMarkExceptWith destroy them all and bring the
 * sprite back.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using Holoville.HOTween;

public class SeaStorySymbol : MonoBehaviour {

    /// <summary>
    /// Indexed by symbolId; with 13 names, valid ids are 0 to 12.
    /// </summary>
    public static string[] symbolSprNames = new string[] {
                                                        "low_144x124_2"
                                                      , "low_144x124_3"
                                                      , "low_144x124_4"
                                                      , "low_144x124_5"
                                                      , "sea_mid_5"
                                                      , "sea_mid_6"
                                                      , "sea_mid_7"
                                                      , "sea_high_8"
                                                      , "sea_high_9"
                                                      , "sea_special_10"
                                                      , "sea_special_11"
                                                      , "sea_special_12"
                                                      , "sea_special_13"
    };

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
    private Transform aniWildNumObj;

    /// <summary>
    /// Z offset of the current effect, depth × 1.2.
    /// </summary>
    public float tDepth;

    public int depth;

    public SeaStoryRillLine rillLine;

    private float scaleValue = 1.3f;
    /// <summary>
    /// Example: depth 3 gives tDepth 3.6, placing the effect at local z −43.6.
    /// </summary>
    private const float markAniAddDepth = 40f;

    private bool isWildChangeSndPlayed;

    private void Awake() {
        myTransform = this.transform;
    }

    private void Start() {
    }

    private void Update() {

    }

    public void showMark( int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false,bool p_isBallChange = false ) {

        StartCoroutine( showMarkPro( false, p_depth, p_isLoopAni, p_isTention,p_isBallChange ) );
    }

    /// <summary>
    /// Uses the stored depth and grows the effect to 1.3 after one frame.
    /// </summary>
    public void showMarkScale( int p_type ) {
        StartCoroutine( showMarkPro( true, this.depth ) );
    }

    private IEnumerator showMarkPro( bool p_IsScale, int p_depth = 0 , bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false) {

        // The sprite is hidden and tDepth updated before the early exit, so a repeated tension
        // call keeps the existing effect but still hides the sprite.
        spr.SetActive( false );
        tDepth = (float)p_depth * 1.2f;

        if ( p_isTention && aniObj != null ) 
            yield break;

        // Only one effect at a time: the previous effect and any wild number object are destroyed
        // first.
        if ( aniObj ) {
            GameObject.Destroy( aniObj.gameObject );
        }

        if ( aniWildNumObj ) {
            GameObject.Destroy( aniWildNumObj.gameObject );
        }

        aniObj = rillLine.makeRillMarkEff( symbolId );
        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * ( tDepth + markAniAddDepth );
        aniObj.localScale = Vector3.one;
        N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();

        // Effects without N_SpinAniContinue ignore p_isLoopAni.
        if (aniContinue != null)
        {
            if (p_isLoopAni == false )
            {
                aniContinue.isShowLoopAni = false;
            }else 
            {
                aniContinue.isShowLoopAni = true;
            }
        }

        // Scaling waits one frame after the effect is placed.
        yield return 0;

        if ( p_IsScale ) {
            HotweenAnimation.ScaleTo( aniObj, Vector3.one * scaleValue, 0f, 0.5f, EaseType.AnimationCurve, null );
        }
    }

    IEnumerator showTOTHouseInterval() {
        // Setting parent keeps the world position, so the symbol stays in place while moving up
        // one level, then comes 100 units toward the camera.
        myTransform.parent = myTransform.parent.parent;

        myTransform.localPosition += Vector3.back * 100f;
        HotweenAnimation.MoveTo( myTransform, new Vector3( 0f, 0f, myTransform.localPosition.z ), 0f, 0.3f, EaseType.Linear, null );

        // Each wait is 0.01 s longer than the tween before it, so the next step starts after that
        // tween ends.
        yield return new WaitForSeconds( 0.31f );
        HotweenAnimation.ScaleTo( myTransform, Vector3.one * 1.5f, 0f, 0.5f, EaseType.AnimationCurve, null );

        yield return new WaitForSeconds( 0.51f );

        // Example: a tDepth of 6 is passed as 6, so the new effect sits at tDepth 7.2.
        StartCoroutine( showMarkPro( false, (int)tDepth ) );
    }

    private void makeMarkAniTran() {

        if ( boxLineObj ) {
            Destroy( boxLineObj.gameObject );
        }

        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }
    }

    public void showBox() {
        if ( boxLineObj ) {
            Destroy( boxLineObj.gameObject );
        }

        boxLineObj = Instantiate( boxLinePre ) as Transform;
        boxLineObj.parent = myTransform;
        // The extra 0.001 puts the outline just in front of an effect shown at the same depth.
        boxLineObj.localPosition = Vector3.back * ( (float)depth * 1.2f + markAniAddDepth + 0.001f ) ;
        boxLineObj.localScale = Vector3.one;
    }

    public void showWildFireBox( bool p_isLoop = false ) {

    }

    public bool isCentralSymbol() {
        // Inclusive range 13 to 15.
        if ( 13<= symbolId && symbolId <= 15 ) {
            return true;
        } else {
            return false;
        }
    }

    public void showFireBox( bool p_isLoop = false ) {

    }

    public void showJackpot( bool p_isThrill, int p_depth = 0 ) {
        // Only symbol 9 reacts; unlike showMarkPro, it neither waits a frame nor removes
        // aniWildNumObj.
        if ( this.symbolId == 9 ) {
            tDepth = (float)p_depth * 1.2f;

            if ( aniObj ) {
                GameObject.Destroy( aniObj.gameObject );
            }

            aniObj = rillLine.makeRillMarkEff( symbolId );
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * ( tDepth + markAniAddDepth );
            aniObj.localScale = Vector3.one;
            spr.SetActive( false );
        }
    }

    public void showAllWhale( int p_depth = 0 ) {
        // Same placement as showJackpot, but only for symbol 12.
        if ( this.symbolId == 12 ) {
            tDepth = (float)p_depth * 1.2f;

            if ( aniObj ) {
                GameObject.Destroy( aniObj.gameObject );
            }
            aniObj = rillLine.makeRillMarkEff( symbolId);
            aniObj.parent = myTransform;
            aniObj.localPosition = Vector3.back * ( tDepth + markAniAddDepth );
            aniObj.localScale = Vector3.one;

            spr.SetActive( false );
        }
    }

    public void hideMarkExceptWith( int p_symbol = -1 ) {
        // Keeps the named symbol's effects and resets every other one; with the default -1, every
        // symbol whose id is not -1 resets.
        if ( p_symbol == symbolId )
            return;

        // Stops pending showMarkPro or showTOTHouseInterval runs so they cannot recreate an effect
        // after the reset.
        this.StopAllCoroutines();

        spr.SetActive( true );
        spr.transform.localPosition = Vector3.zero;
        spr.transform.localScale = Vector3.one;

        if ( wildMark != null ) {
            wildMark.transform.localScale = Vector3.one;
            wildInBoxAni.SetActive( false );
        }
        if ( boxLineObj ) {
            Destroy( boxLineObj.gameObject );
        }
        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }
        if ( aniWildNumObj ) {
            Destroy( aniWildNumObj.gameObject );
        }

        if ( centralAniObj ) {
            Destroy( centralAniObj.gameObject );
        }
        // centralAniObj is cleared by hand; the other fields read as false once Unity destroys
        // their objects.
        centralAniObj = null;
    }

    public void hideMark( int p_symbol = -1 ) {
        // Opposite filter to hideMarkExceptWith: -1 resets every symbol, any other value only the
        // matching one.
        if ( p_symbol != -1 && p_symbol != symbolId )
            return;

        this.StopAllCoroutines();

        spr.SetActive( true );
        spr.transform.localPosition = Vector3.zero;
        spr.transform.localScale = Vector3.one;

        if ( wildMark != null ) {
            wildMark.transform.localScale = Vector3.one;
            wildInBoxAni.SetActive( false );
        }
        if ( boxLineObj ) {
            Destroy( boxLineObj.gameObject );
        }
        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }
        if ( aniWildNumObj ) {
            Destroy( aniWildNumObj.gameObject );
        }

        if ( centralAniObj ) {
            Destroy( centralAniObj.gameObject );
        }
        centralAniObj = null;
    }

    public void hideWildBoxAniMark() {
        if ( wildInBoxAni != null )
            wildInBoxAni.SetActive( false );

        // Moves the wild mark to local z −0.001, keeping its x and y.
        if ( wildMark != null )
            wildMark.transform.localPosition = new Vector3( wildMark.transform.localPosition.x, wildMark.transform.localPosition.y, -0.001f );
    }
    public void hideWildMark() {

        if ( wildMark != null )
            wildMark.SetActive( false );
    }

    public void scaleDown( bool p_isAni ) {
        spr.SetActive( true );
        if ( boxLineObj ) {
            Destroy( boxLineObj.gameObject );
        }

        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }

        spr.transform.localPosition = Vector3.zero;

        if ( p_isAni ) {
            // Yoyo tween from 1.3 back to 1 over 0.2 s.
            HotweenAnimation.ScaleFromTo( spr.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo );
            // Like the else branch, this path skips wildMark when it is not assigned.
            if ( wildMark != null )
                HotweenAnimation.ScaleFromTo( wildMark.transform, Vector3.one * scaleValue, Vector3.one, 0f, 0.2f, EaseType.Linear, null, 0, LoopType.Yoyo );

            // Stopping by name first restarts the 0.2 s timer when scaleDown is called again
            // before it ends; this works only because the coroutine is started by name.
            base.StopCoroutine ("scaleDownDone");
            StartCoroutine("scaleDownDone");

        } else {
            spr.transform.localScale = Vector3.one;
            if ( wildMark != null )
                wildMark.transform.localScale = Vector3.one;
            if ( wildInBoxAni != null )
                wildInBoxAni.SetActive( false );
        }
    }

    private IEnumerator scaleDownDone() {
        yield return new WaitForSeconds(0.2f);
        if ( wildInBoxAni != null )
            wildInBoxAni.SetActive( false );
    }


    public void playSymbolSound( int p_symbolId ) {

    }

    public void changeSpr( int p_symbolId ) {
        symbolId = p_symbolId;

        if ( wildMark != null )
            wildMark.SetActive( false );
        
        // 컬렉션 안에 스프라이트 네임의 아이디로 바꿈.
        tk2dSprite s = spr.GetComponent<tk2dSprite>();
        // Ids below 4 take their sprite from collection 0, and ids 4 to 12 from collection 1.
        if ( p_symbolId < 4 ) {
            s.SetSprite(rillLine.symbolCollections[0], symbolSprNames[p_symbolId]);
        } else {
            s.SetSprite(rillLine.symbolCollections[1], symbolSprNames[p_symbolId]);
        }
    }
}
