/*
 * Cycles a banner through the sprite names in arrStrBanner, holding each for fDelay seconds, by
 * using two sprites that swap roles. On each cycle the hidden sprite is placed 160 units below and
 * given the next name. Both sprites then tween up 160 units over one second, and the coroutine
 * starts itself again.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class FBBannerBtn : MonoBehaviour
{
    public UISprite sprBanner1;
    public UISprite sprBanner2;

    public string[] arrStrBanner;

    int iViewNum;
    UISprite sprView;
    UISprite sprReady;

    public float fDelay = 5f;

    // Use this for initialization
    void Start()
    {
        sprBanner1.spriteName = arrStrBanner[iViewNum];
        sprView = sprBanner1;
        sprReady = sprBanner2;
        StartCoroutine("ChageDelayBanner");
    }

    IEnumerator ChageDelayBanner()
    {
        yield return new WaitForSeconds(fDelay);
        ++iViewNum;
        // The index wraps to 0 after the last name, so with three names the order is 0, 1, 2, 0,
        // 1, and so on.
        if (iViewNum >= arrStrBanner.Length)
            iViewNum = 0;

        sprReady.transform.localPosition = new Vector3(0f, -160f, 0f);
        sprReady.spriteName = arrStrBanner[iViewNum];

        HotweenAnimation.MoveTo(sprView.transform, new Vector3(0f, 160f, 0f), 0f, 1f, EaseType.Linear);
        HotweenAnimation.MoveTo(sprReady.transform, new Vector3(0f, 0f, 0f), 0f, 1f, EaseType.Linear);

        UISprite sprTmp = sprView;
        sprView = sprReady;
        sprReady = sprTmp;
        StartCoroutine("ChageDelayBanner");
    }
}
