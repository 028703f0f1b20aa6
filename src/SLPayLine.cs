/*
 * Draws one pay line made of straight segments whose count, positions, angles and lengths come
 * from SLStaticValue tables indexed by the line id. SetPayLineInfo stores the id and lays out
 * every segment fully drawn. ShowPayLine, run as a coroutine, hides the segments and redraws them
 * one after another while a point sprite travels along the line, with marker sprites at both ends.
 * PayLineNumberAnimation plays the six-frame burst that those end sprites use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class SLPayLine : MonoBehaviour {
    public UISprite[] sprPayLines;
    public UISprite sprPayLinePoint;
    public UISprite sprPayLinePointEffect;
    public int id;
    public UISprite sprPayLineNumber;

    public void SetPayLineInfo(int _id) {
        this.id = _id;

        // sprPayLines must hold at least this many sprites; any beyond the count keep whatever
        // state they already had.
        int lineFrames = SLStaticValue.vPayLineFrames [this.id];

        for (int i=0; i< lineFrames; i++) {
            sprPayLines[i].gameObject.SetActive(true);
            sprPayLines[i].fillAmount = 1;
            sprPayLines[i].alpha = 1;
            sprPayLines[i].transform.localPosition = SLStaticValue.vPayLinePos [this.id, i];
            sprPayLines[i].transform.localEulerAngles = new Vector3(0f, 0f, SLStaticValue.vPayLineAngle [this.id, i]);
            sprPayLines[i].GetComponent<UISprite>().width = SLStaticValue.vPayLineLength [this.id, i];
        }
    }

    public IEnumerator ShowPayLine() {
        for (int i = 0; i < sprPayLines.Length; i ++) {
            // Hides every segment first, including any beyond this line's count, so only the
            // redrawn ones show.
            sprPayLines[i].gameObject.SetActive(false);
        }

        // 전체 시간
        float animationTime = 0.5f;

        // 라인 총길이
        int linesLength = 0;
        int animFrames = SLStaticValue.vPayLineFrames [this.id];
        for (int i = 0; i < animFrames; i ++) {
            linesLength += SLStaticValue.vPayLineLength[this.id, i];
        }

        // The speed is chosen so the whole line takes animationTime whatever its length, and each
        // segment's time is proportional to its length: segments of 300 and 200 give 1000 per
        // second, so 0.3 s and then 0.2 s.
        float velocity = linesLength / animationTime;

        /// 포인트 처음 위치 이동 시키기
        sprPayLinePoint.gameObject.SetActive(true);
        sprPayLinePoint.transform.localPosition = SLStaticValue.vPayLinePos [this.id, 0];

        sprPayLineNumber.gameObject.SetActive(true);
        // The left marker sits at a fixed x of -605, at the height of the line's first point.
        sprPayLineNumber.transform.localPosition = new Vector3(-605, SLStaticValue.vPayLinePos [this.id, 0].y, 0f);

        // Lines with an id below 10 keep the left marker after its burst and the others hide it;
        // the right end effect below does the reverse.
        if (id < 10) {
            StartCoroutine (PayLineNumberAnimation (sprPayLineNumber, true));
        } else {
            StartCoroutine (PayLineNumberAnimation (sprPayLineNumber, false));
        }

        // Reads point animFrames, so the position table needs one more point than the line has
        // segments.
        sprPayLinePointEffect.transform.localPosition = new Vector3(605, SLStaticValue.vPayLinePos [this.id, animFrames].y, 0f);

        for (int i = 0; i < animFrames; i ++) {
            float delay = SLStaticValue.vPayLineLength[this.id, i] / velocity;
            sprPayLines[i].gameObject.SetActive(true);
            sprPayLines[i].fillAmount = 0;
            sprPayLines[i].transform.localPosition = SLStaticValue.vPayLinePos [this.id, i];
            sprPayLines[i].transform.localEulerAngles = new Vector3(0f, 0f, SLStaticValue.vPayLineAngle [this.id, i]);
            sprPayLines[i].GetComponent<UISprite>().width = SLStaticValue.vPayLineLength [this.id, i];

            sprPayLinePoint.transform.localEulerAngles = new Vector3(0f, 0f, SLStaticValue.vPayLineAngle [this.id, i]);

            HotweenAnimation.FillTo(sprPayLines[i], 1, 0, delay, EaseType.Linear);
            // The point moves to the next table point over the same delay as the fill, so both
            // finish together.
            HotweenAnimation.MoveTo(sprPayLinePoint.transform, SLStaticValue.vPayLinePos [this.id, i + 1], 0, delay, EaseType.Linear, null);
            // Waiting the full delay keeps the segments strictly in sequence, while the marker
            // burst started above runs alongside.
            yield return new WaitForSeconds (delay);
        }

        sprPayLinePointEffect.gameObject.SetActive (true);

        if (id >= 10) {
            StartCoroutine (PayLineNumberAnimation (sprPayLinePointEffect, true));
        } else {
            StartCoroutine (PayLineNumberAnimation (sprPayLinePointEffect, false));
        }

        // 포인트 이동 끝난후 비활성화
        sprPayLinePoint.gameObject.SetActive (false);
    }

    /// <summary>
    /// Shows energy_eff_1 through energy_eff_6 at 0.1 s each, 0.6 s in all. It then either turns
    /// the sprite into the "point" marker and enables its TweenScale, which must be on the same
    /// object, or deactivates the sprite.
    /// </summary>
    IEnumerator PayLineNumberAnimation (UISprite sprite, bool isCorrect) {
        for (int i = 0; i < 6; i ++) {
            sprite.spriteName = "energy_eff_" + (i + 1).ToString ();
            sprite.MakePixelPerfect ();
            yield return new WaitForSeconds (0.1f);
        }

        if (isCorrect) {
            sprite.spriteName = "point";
            sprite.MakePixelPerfect();
            sprite.GetComponent<TweenScale> ().enabled = true;
        } else {
            sprite.gameObject.SetActive (false);
        }
    }

	/// <summary>
	/// Plays the same six-frame burst on the end effect sprite and then hides it.
	/// </summary>
	IEnumerator PayLinePointAnimation () {
        sprPayLinePointEffect.gameObject.SetActive(true);
        for (int i = 0; i < 6; i ++) {
            sprPayLinePointEffect.spriteName = "energy_eff_" + (i + 1).ToString ();
            sprPayLinePointEffect.MakePixelPerfect ();
            yield return new WaitForSeconds (0.1f);
        }

        sprPayLinePointEffect.gameObject.SetActive(false);
    }
}
