using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One symbol on a reel of the Panda machine: it shows its sprite, and on request its mark
/// effect, jackpot or bonus effect, and clears them again.
/// </summary>
public class PandaSlotSymbol : MonoBehaviour {

    // The nine plain symbols, as the pay table lists them (highest first). Ids 0 to 3 are the
    // card symbols of the common atlas.
    public const int PEACH = 0;
    public const int LIP = 1;
    public const int DIAMOND_RING = 2;
    public const int CONDOM = 3;
    public const int LION_PAHNDA = 4;
    public const int BLACK_PANDA = 5;
    public const int PANDA = 6;
    public const int FREE = 7;
    public const int SKIP = 8;

    // Reel ids are the server ids minus one, so the jackpot (10) is 9 and the bonus (12) is 11.
    const int JACKPOT_ID = (int)FPDefineSL81.ME_SL81_SPECIAL_SYMBOL.JACKPOT - 1;
    const int BONUS_ID = (int)FPDefineSL81.ME_SL81_SPECIAL_SYMBOL.BONUS - 1;

    /// <summary>
    /// Indexed by symbolId in changeSpr.
    /// </summary>
    public static string[] symbolSprNames = new string[] {
                                                        "low_144x124_2"
                                                      , "low_144x124_3"
                                                      , "low_144x124_4"
                                                      , "low_144x124_5"
                                                      , "panda_mid_5"
                                                      , "panda_mid_6"
                                                      , "panda_mid_7"
                                                      , "panda_high_8"
                                                      , "panda_high_9"
                                                      , "panda_special_10"
                                                      , "panda_special_11"
                                                      , "panda_special_12"
    };

    public GameObject spr;
    public int symbolId;
    public int viewLineIndex;
    public float tDepth;
    public int depth;
    public PandaSlotRillLine rillLine;

    private Transform myTransform;
    private Transform aniObj;
    private float scaleValue = 1.3f;
    private const float markAniAddDepth = 40f;

    private void Awake() {
        myTransform = this.transform;
    }

    public void showMark( int p_type, int p_depth, bool p_isLoopAni = false, bool p_isTention = false, bool p_isBallChange = false ) {
        StartCoroutine( showMarkPro( false, p_depth, p_isLoopAni, p_isTention ) );
    }

    public void showMarkScale( int p_type ) {
        StartCoroutine( showMarkPro( true, this.depth ) );
    }

    /// <summary>
    /// A tension call keeps an effect that is already there.
    /// </summary>
    private IEnumerator showMarkPro( bool p_IsScale, int p_depth = 0, bool p_isLoopAni = false, bool p_isTention = false ) {
        spr.SetActive( false );
        tDepth = (float)p_depth * 1.2f;

        if ( p_isTention && aniObj != null )
            yield break;

        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }

        aniObj = makeEffect();
        N_SpinAniContinue aniContinue = aniObj.GetComponent<N_SpinAniContinue>();
        if ( aniContinue != null ) {
            aniContinue.isShowLoopAni = p_isLoopAni;
        }

        // One frame for the new effect to start before the grow tween.
        yield return 0;

        if ( p_IsScale ) {
            HotweenAnimation.ScaleTo( aniObj, Vector3.one * scaleValue, 0f, 0.5f, EaseType.AnimationCurve, null );
        }
    }

    Transform makeEffect() {
        Transform eff = rillLine.makeRillMarkEff( symbolId );
        eff.gameObject.SetActive( true );
        eff.parent = myTransform;
        eff.localPosition = Vector3.back * ( tDepth + markAniAddDepth );
        eff.localScale = Vector3.one;
        return eff;
    }

    public void showJackpot( bool p_isThrill, int p_depth = 0 ) {
        showSpecial( JACKPOT_ID, p_depth );
    }

    public void showAllWhale( int p_depth = 0 ) {
        showSpecial( BONUS_ID, p_depth );
    }

    void showSpecial( int p_id, int p_depth ) {
        if ( this.symbolId != p_id )
            return;
        tDepth = (float)p_depth * 1.2f;
        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }
        aniObj = makeEffect();
        spr.SetActive( false );
    }

    public void hideMark( int p_symbol = -1 ) {
        // -1 clears every symbol; otherwise only a symbol with the given id is cleared.
        if ( p_symbol != -1 && p_symbol != symbolId )
            return;

        this.StopAllCoroutines();

        spr.SetActive( true );
        spr.transform.localPosition = Vector3.zero;
        spr.transform.localScale = Vector3.one;

        if ( aniObj ) {
            Destroy( aniObj.gameObject );
        }
        aniObj = null;
    }

    // Plays the given symbol's sound (the same index in the sound list) when this is that symbol.
    public void playSymbolSound( int p_symbolId ) {
        if ( p_symbolId == symbolId )
            PandaSlotManager.sndPlayer.playSound( p_symbolId );
    }

    public void changeSpr( int p_symbolId ) {
        symbolId = p_symbolId;

        tk2dSprite s = spr.GetComponent<tk2dSprite>();
        // Ids 0 to 3 use the first collection and all higher ids the second.
        if ( p_symbolId < 4 ) {
            s.SetSprite( rillLine.symbolCollections[0], symbolSprNames[p_symbolId] );
        } else {
            s.SetSprite( rillLine.symbolCollections[1], symbolSprNames[p_symbolId] );
        }
    }
}
