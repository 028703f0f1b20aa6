/*
 * A flash that appears on a given transform, fades in and out, and turns. Show stores the target
 * and starts ShowCoroutine on CPopupManager. The coroutine places the light on the target,
 * activates it and calls onShow, which starts both tweens.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class CPopLight : CPopupBase
{
    public tk2dSprite sprLight;
	private Transform p = null;

    protected override void onAwake()
    {
        isIgnoreDepth = true;
        base.onAwake();
    }

    public void Show(Transform parent)
    {
        p = parent;
        CPopupManager.Instance.StartCoroutine(ShowCoroutine());
    }

    protected override IEnumerator ShowCoroutine()
    {
        while (!initialized)
        {
            yield return new WaitForSeconds(0.01f);
        }

        if (!isIgnoreDepth)
        {
            PopupManager.Instance.goAlpha.SetActive(true);
            CPopupBase.tk2dUICameras(false);
        }

        // Briefly reparents to p to put the light at p's origin with 0.7 scale in p's space, then
        // restores the old parent. Unity keeps world position and scale when the parent changes,
        // so the light stays on p.
        Transform t = transform.parent;
            transform.parent = p;
            transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
            transform.localScale = Vector3.one * 0.7f;
            transform.parent = t;

        gameObject.SetActive(true);
        onShow();
    }

    protected override void onShow()
    {
        base.onShow();

        // Alpha goes from 0 to 1 over 0.15 seconds and yoyos back, while the light turns to -80
        // degrees on z over 0.4 seconds.
        HotweenAnimation.AlphaFromTo(sprLight, 0f, 1f, 0f, 0.15f, EaseType.EaseInSine, 0, LoopType.Yoyo);
        HotweenAnimation.RotationTo(transform, new Vector3(0, 0, -80), 0f, 0.4f, EaseType.Linear, null);
    }
}
