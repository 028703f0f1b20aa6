/*
 * Plays a one-shot bingo banner that destroys itself. Enabling starts a coroutine that, one frame
 * later, shows the main object, sets the count text and sound, sweeps two light bars across and
 * then slides the banner and text off to the right. Every duration is multiplied by effTimeScale
 * while the Spine animation runs at its inverse, so the whole sequence runs at double speed.
 * hideDone, passed as the slide's callback, removes the object.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class BingoCount : MonoBehaviour {
    public int aniType = 1;
    public int bingoCnt;

    public Transform bingoBgTopLight;
    public Transform bingoBgBottomLight;
    public SkeletonAnimation bingoEffAni;
    public tk2dTextMesh bingoEffTxt;
    public Transform textTran;
    public Transform bgTran;
    public GameObject mainObj;

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

    void OnEnable() {
        StartCoroutine(bingoEffAutoHide());
    }

    IEnumerator bingoEffAutoHide() {
        // Yielding 0 waits one frame before anything is shown.
        yield return 0;

        mainObj.SetActive(true);

        // With 0.5, the sweep takes 0.5 s, the lights go at 0.55 s, the hold lasts 1 s, the slide
        // 0.15 s, and the animation plays at timeScale 2.
        float effTimeScale = 0.5f;

        if(bingoEffTxt != null) {
            // Sound index is capped at 75 + 4; a count of 6 plays sound 79.
            int tBingoSndIndex = bingoCnt;
            if (tBingoSndIndex > 4) {
                tBingoSndIndex = 4;
            }
            BingoManager.sndPlayer.playSound(75 + tBingoSndIndex);

            // A count of 3 gives "3BINGO!!"; aniType 1 selects animation "01".
            bingoEffTxt.text = bingoCnt + "BINGO!!";
            bingoEffAni.AnimationName = "0" + aniType;
            bingoEffAni.timeScale = 1f / effTimeScale;
        } else {
            // Without a text mesh, animation "02" plays with no sound or text.
            bingoEffAni.AnimationName = "02";
            bingoEffAni.timeScale = 1f / effTimeScale;
        }

        HotweenAnimation.MoveFromTo(bingoBgTopLight, new Vector3(332.24f, 65.7f, -1f), new Vector3(-916.9f, 65.7f, -1f), 0f, 1f * effTimeScale, Holoville.HOTween.EaseType.Linear);
        HotweenAnimation.MoveFromTo(bingoBgBottomLight, new Vector3(-351.25f, -65.7f, -1f), new Vector3(916.9f, 65.7f, -1f), 0f, 1f * effTimeScale, Holoville.HOTween.EaseType.Linear);
        Destroy(bingoBgTopLight.gameObject, 1.1f * effTimeScale);
        Destroy(bingoBgBottomLight.gameObject, 1.1f * effTimeScale);
        bingoEffAni.Reset();

        yield return new WaitForSeconds(2f * effTimeScale);
        
        HotweenAnimation.MoveTo(bgTran, bgTran.localPosition + Vector3.right * 1000f, 0f, 0.3f * effTimeScale, Holoville.HOTween.EaseType.Linear);
        HotweenAnimation.MoveTo(textTran, textTran.localPosition + Vector3.right * 1000f, 0f, 0.3f * effTimeScale, Holoville.HOTween.EaseType.Linear, hideDone);
    }

    public void hideDone() {
        Destroy(gameObject, 0.1f);
    }
}
