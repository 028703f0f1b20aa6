/*
 * Shows a bonus ball that pops in when enabled and flies off when used. OnEnable resets the ball
 * to the position captured in Awake and scales it up from zero, keeping those two tweens so
 * useBall can cancel them. useBall attaches a fresh effect, plays a sound and starts shrink and
 * move tweens toward targetPos. autoHide then resets the ball and deactivates it, so enabling it
 * again replays the entry.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BingoBonusBall : MonoBehaviour {
    Vector3 firstPos;
    Transform myTrans;
    public Transform effPre;
    Transform effObj;
    /// <summary>
    /// Holds only the two entry tweens from OnEnable; the tweens started in useBall are not stored
    /// here.
    /// </summary>
    Tweener[] tweener = new Tweener[2];
    Vector3 targetPos = new Vector3(130.52f, 299.54f);

    void Awake() {
        myTrans = transform;
        firstPos = myTrans.localPosition;
    }

    // Use this for initialization
    void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

    void OnEnable() {
        myTrans.localPosition = firstPos;
        myTrans.localScale = Vector3.zero;
        // Scales from zero up to 1.5, then to 1; the second call's 0.41 argument sits just past
        // the first's 0.4.
        tweener[0] = HotweenAnimation.ScaleTo(myTrans, Vector3.one * 1.5f, 0f, 0.4f, EaseType.Linear);
        tweener[1] = HotweenAnimation.ScaleTo(myTrans, Vector3.one, 0.41f, 0.1f, EaseType.Linear);
    }

    IEnumerator userInterval() {
        yield return new WaitForSeconds(1.5f);
        useBall();
    }

    public void useBall() {
        // Drops any effect left from an earlier call, so only one effect hangs under the ball.
        if (effObj != null) {
            Destroy(effObj.gameObject);
        }
        effObj = Instantiate(effPre) as Transform;
        effObj.parent = myTrans;
        effObj.localPosition = Vector3.forward * 60f;
        BingoManager.sndPlayer.playSound(84);

        // Kills the entry scale tweens first so they do not fight the scale tweens below.
        for (int a = 0; a < tweener.Length; a++) {
            if (tweener[a] != null) {
                HotweenAnimation.DestoryAnimation(tweener[a]);
            }
        }

        HotweenAnimation.ScaleTo(myTrans, Vector3.one * 1.3f, 0f, 0.2f, EaseType.Linear);
        HotweenAnimation.ScaleTo(myTrans, Vector3.one * 0.4f, 0.51f, 0.3f, EaseType.Linear);
        HotweenAnimation.MoveTo(myTrans, targetPos, 0f, 1f, EaseType.AnimationCurve);

        StartCoroutine(autoHide());
    }

    IEnumerator autoHide() {
        yield return new WaitForSeconds(1.1f);
        myTrans.localPosition = firstPos;
        // Children of an inactive object are hidden, so the effect is detached to stay visible for
        // its last second after the ball is deactivated.
        effObj.parent = null;
        Destroy(effObj.gameObject, 1f);
        gameObject.SetActive(false);
    }
}
