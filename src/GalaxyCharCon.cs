/*
 * Drives a Spine character that walks onto the screen, idles, plays a win animation on request,
 * and leaves through a warp effect before deactivating its own GameObject. OnEnable clears the
 * state flags. It then either places the character at its start pose or, when isInit is set,
 * starts a warp-out first, and in both cases it starts moveIn. moveInInterval sets isShowUpAble
 * only once the character has reached its idle spot, and showUp is ignored until then. warpOut
 * stops the tweens and the move coroutine, but during a win animation it only records
 * isWarpOuting, and showUpAniComplete repeats the warp when that animation ends.
 */
using UnityEngine;
using System.Collections;

public class GalaxyCharCon : MonoBehaviour {

    public enum CharType {
        ruzy,
        ray
    }

    public Spine.Unity.SkeletonAnimation charAni;
    public Spine.Unity.SkeletonAnimation warp1;
    public Spine.Unity.SkeletonAnimation warp2;

    public bool isInit;

    /// <summary>
    /// showUp indexes this array: ray picks index 0 or 1 at random, because the int overload of
    /// Random.Range excludes its maximum, while ruzy uses the caller's index, which must be 0 or 1.
    /// </summary>
    static string[] winAniName = { "win", "win2" };
    Vector3 firstPos;
    Vector3 firstScale;
    Transform myTransform;
    public CharType charType;
    bool isShowUpAble;
    bool isWarpOuting;
    bool isNowShowUp;

    /// <summary>
    /// moveInInterval writes only slots 0 and 1, and destroyAllTween skips null slots.
    /// </summary>
    Holoville.HOTween.Tweener[] rillTweeners = new Holoville.HOTween.Tweener[3];

    void Start() {
        
    }

    void Update() {

    }

    void OnEnable() {
        isWarpOuting = false;
        isNowShowUp = false;
        isShowUpAble = false;

        myTransform = transform;
        // The two character types differ only in start height; the negative x scale mirrors the
        // sprite.
        if (charType == CharType.ray) {
            firstPos = new Vector3(149.7f, -150f, 6f);
        }
        else if (charType == CharType.ruzy) {
            firstPos = new Vector3(149.7f, -152.5f, 6f);
        }
        firstScale = new Vector3(-0.6f, 0.6f, 1);

        if (!(isInit)) {
            myTransform.localPosition = firstPos;
            myTransform.localScale = firstScale;
        }
        else {
            // Clearing isInit means the next enable takes the plain placement branch.
            isInit = false;
            warpOut();
        }
        
        moveIn();
    }

    /// <summary>
    /// Each cycle waits 1 s, moves in, waits 3.2 s, warps out, then waits 3 s, so one loop takes
    /// 7.2 s of waits.
    /// </summary>
    IEnumerator aniPro() {
        while (true) {
            yield return new WaitForSeconds(1);
            moveIn();
            yield return new WaitForSeconds(3.2f);
            warpOut();
            yield return new WaitForSeconds(3);
        }
    }

    public void warpChar() {
        StartCoroutine(warpCharInterval());
    }

    /// <summary>
    /// After 0.1 s it shows warp2 and sets the character to idle. After 2 more seconds it hides the
    /// character, and after 0.84 s it hides both warps, restores the start pose and deactivates the
    /// whole object, which also runs OnDisable.
    /// </summary>
    public IEnumerator warpCharInterval() {
        yield return new WaitForSeconds(0.1f);

        warp2.gameObject.SetActive(true);
        warp2.Reset();

        charAni.AnimationName = "idle";
        charAni.loop = true;
        charAni.Reset();

        yield return new WaitForSeconds(2);

        charAni.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.84f);

        warp1.gameObject.SetActive(false);
        warp2.gameObject.SetActive(false);

        resetUnit();

        gameObject.SetActive(false);
    }

    void resetUnit() {
        myTransform.localPosition = firstPos;
        myTransform.localScale = firstScale;
    }

    public void moveIn() {
        // Started by name so that StopCoroutine("moveInInterval") in warpOut can stop it.
        StartCoroutine("moveInInterval");
    }

    void destroyAllTween() {
        for (int i = 0; i < rillTweeners.Length; i++) {
            if (rillTweeners[i] != null) {
                HotweenAnimation.DestoryAnimation(rillTweeners[i]);
            }
        }
    }

    /// <summary>
    /// The first leg tweens for 5 s toward (-750, -290) while the scale goes to (-1, 1, 1). After
    /// 5.1 s the character jumps to a fixed left-hand spot at scale 1 and tweens to (-528, -300.3).
    /// ray covers 372 units in 1.7 s (about 219 per second) and ruzy covers 522 units in 2 s (261
    /// per second).
    /// </summary>
    public IEnumerator moveInInterval() {
        warp1.gameObject.SetActive(false);
        warp2.gameObject.SetActive(false);

        charAni.gameObject.SetActive(true);
        yield return null;

        charAni.AnimationName = "move";
        charAni.loop = true;
        charAni.Reset();

        rillTweeners[0] = HotweenAnimation.MoveTo(myTransform, new Vector3(-750, -290, myTransform.localPosition.z), 0f, 5f, Holoville.HOTween.EaseType.Linear);
        rillTweeners[1] = HotweenAnimation.ScaleTo(myTransform, new Vector3(-1, 1, 1), 0f, 5f, Holoville.HOTween.EaseType.Linear);

        yield return new WaitForSeconds(5.1f);

        myTransform.localScale = new Vector3(1, 1, 1);
        if (charType == CharType.ray) {
            myTransform.localPosition = new Vector3(-900f, -290, -300);

            rillTweeners[0] = HotweenAnimation.MoveTo(myTransform, new Vector3(-528, -300.3f, -300), 0f, 1.7f, Holoville.HOTween.EaseType.Linear);

            yield return new WaitForSeconds(1.71f);
        }
        else if (charType == CharType.ruzy) {
            myTransform.localPosition = new Vector3(-1050f, -290, -300);
            rillTweeners[0] = HotweenAnimation.MoveTo(myTransform, new Vector3(-528, -300.3f, -300), 0f, 2f, Holoville.HOTween.EaseType.Linear);

            yield return new WaitForSeconds(2.01f);
        }

        charAni.AnimationName = "idle";
        charAni.loop = true;
        charAni.Reset();
        yield return null;

        // Only from here can showUp start a win animation.
        isShowUpAble = true;
    }

    public void warpOut() {
        isWarpOuting = true;
        isShowUpAble = false;
        // While a win animation plays, the warp is deferred: isWarpOuting stays true and
        // showUpAniComplete calls warpOut again.
        if (isNowShowUp)
            return;

        destroyAllTween();
        StopCoroutine("moveInInterval");

        warpChar();
    }

    public void showUp(int p_index) {
        if (!(isShowUpAble) || isNowShowUp)
            return;

        isNowShowUp = true;

        if (charType == CharType.ray) {
            charAni.AnimationName = winAniName[Random.Range(0, 2)];
        }
        else {
            charAni.AnimationName = winAniName[p_index];
        }
        
        charAni.loop = false;
        charAni.Reset();

        // Removing before adding keeps a single subscription even if showUp runs more than once.
        charAni.state.Complete -= showUpAniComplete;
        charAni.state.Complete += showUpAniComplete;
    }

    public void showUpAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
        // Unsubscribing here makes the handler run once per showUp.
        state.Complete -= showUpAniComplete;

        isNowShowUp = false;

        N_Utils.playSpinAni(charAni, "idle");

        if (isWarpOuting) {
            warpOut();
        }
    }
    void OnDisable() {
        // Detaches the handler when the object is disabled in the middle of a win animation.
        charAni.state.Complete -= showUpAniComplete;
    }
}
