/*
 * A chip placed on the table for one owner and one bet type. SetMVP and SetHotPlayer light up its
 * animation with a yellow or red effect tint. MoveAndDestroy slides it to a local position with a
 * HOTween tween and destroys its own GameObject when the tween completes.
 */
using UnityEngine;
using Spine;
using Holoville.HOTween;

public class BC5TableChip : MonoBehaviour {
    public int idx;
    public long price;
    public UISprite sprite;
    public UISprite sprEffect;

    public Spine.Unity.SkeletonAnimation aniChip;
    public GameObject goMvpPat;

    public BC5Player player;                    // 칩의 주인
    public int betType;

    public AudioSource chipSound;

    void OnDestroy() {
        sprite = null;
        player = null;
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.localPosition, 0.03f);
    }

    public void SetMVP() {
        aniChip.gameObject.SetActive(true);
        sprEffect.enabled = true;
        sprEffect.color = Color.yellow;
    }

    public void SetHotPlayer() {
        aniChip.gameObject.SetActive(true);
        sprEffect.enabled = true;
        sprEffect.color = Color.red;
    }

    /// <summary>
    /// delay holds back the start, and timeScale is passed to HOTween.To as the tween duration.
    /// Once OnCompleteMove runs the chip is destroyed, so callers must not keep using their
    /// reference to it.
    /// </summary>
    public void MoveAndDestroy(Vector3 pos, float delay, float timeScale, EaseType ease) {
        
        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", pos);
        parms.Ease(ease);
        parms.Delay(delay);
        parms.OnComplete(OnCompleteMove);

        HOTween.To(transform, timeScale, parms);
		HOTween.Play();
    }

    void OnCompleteMove()
    {
        DestroyObject(gameObject);
    }
}
