/*
 * Plays a frame-by-frame sprite animation. SetInit resets to frame zero and starts
 * UpdateAnimation, which shows the sprite named strFileName plus the frame number, waits
 * fNextTime, then restarts itself by name for the next frame. After frame iLastNum it fades the
 * sprite out, notifies the parent and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class SLPaticleEff : MonoBehaviour {
    public UISprite sprSprite;
    public string strFileName;
    public int iLastNum;

    int iCurrentNum;
    float fNextTime;

    void Start() {
    }

    void OnEnable() {
    }

    public void SetInit(float fTime) {
        sprSprite.alpha = 1;
        fNextTime = fTime;
        iCurrentNum = 0;
        StartCoroutine("UpdateAnimation");
    }

    IEnumerator UpdateAnimation() {
        // Frames run from 0 through iLastNum inclusive: with iLastNum 3, frames 0 to 3 are shown
        // and this check first passes at 4.
        if (iLastNum < iCurrentNum) {
            CompleteAnimation();
            // The wait matches the 0.3 s fade started in CompleteAnimation, so the object switches
            // off only after the fade has run.
            yield return new WaitForSeconds (0.3f);
            gameObject.SetActive (false);
            yield break;
        }
        {
            Debug.Log ("sprName :" + string.Format ("{0}{1}", strFileName, iCurrentNum));
            sprSprite.spriteName = string.Format ("{0}{1}", strFileName, iCurrentNum);
            yield return new WaitForSeconds (fNextTime);
            iCurrentNum++;
            StartCoroutine ("UpdateAnimation");
            yield break;
        }
    }

    public void CompleteAnimation()
    {
        Debug.Log ("SLPaticleEff::CompleteAnimation");
        HotweenAnimation.AlphaTo(sprSprite, 0, 0, 0.3f, EaseType.Linear);
        transform.parent.SendMessage ("CompleteAnimation");
    }
}
