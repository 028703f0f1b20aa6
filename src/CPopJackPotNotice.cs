/*
 * A jackpot banner that slides down from above the top of the screen, shows the game, blind,
 * winner and amount, and then closes itself after a set time. Show fills the labels and starts
 * ShowCoroutine. DelayAndClose enables the close button only between the slide-in and the
 * automatic close. CloseAnimation stops that timer and slides the banner back up.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class CPopJackPotNotice : CPopupBase
{
    #region Init
    [SerializeField]
    private SysFontText sysfontName;

    [SerializeField]
    private tk2dTextMesh txtMoney;

    [SerializeField]
    private tk2dTextMesh txtGameBlindStep;

    [SerializeField]
    private BoxCollider colBtnClose;

    float destroyInterval = 0.0f;

    protected override void onAwake()
	{
		// With isIgnoreDepth true, ShowCoroutine skips the dimming and camera switch.
		isIgnoreDepth = true;
		base.onAwake();
	}
    #endregion // Init

    public void Show(byte gameType, byte blindStep, string nickname, long money, float destroyInterval)
    {
        colBtnClose.enabled = false;

        txtGameBlindStep.text = string.Format("{0} {1}", StringPack.GetGameName((MD_CLIENTTYPE_ID)gameType), StringPack.GetBlindName(blindStep));

        txtMoney.text = GameManager.Instance.ToStringMoney(money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        sysfontName.Text = nickname;
        this.destroyInterval = destroyInterval;

        // Run on CPopupManager because this object is only activated inside the coroutine.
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

		gameObject.SetActive(true);
		onShow();

        int height = getHeight();
        Debug.Log("CPopJackPotNotice::ShowCoroutine : " + height / 2.0f);

        // height/2 is the top edge; the banner starts 170 units above it and slides down over 0.3
        // seconds.
        transform.localPosition = new Vector3(0, height / 2.0f + 170.0f, -800.0f);
        HotweenAnimation.MoveTo(transform, new Vector3(0, height / 2.0f, -800.0f), 0f, 0.3f, EaseType.EaseInSine, null);
        StartCoroutine("DelayAndClose");
    }

    IEnumerator DelayAndClose()
    {
        yield return new WaitForSeconds(0.3f);
        colBtnClose.enabled = true;

        // With destroyInterval 3, the close button works from 0.3 to 2.7 seconds, and the
        // 0.3-second slide-out ends at 3 seconds. Below 0.6 there is no real wait.
        yield return new WaitForSeconds(destroyInterval - 0.6f);
        colBtnClose.enabled = false;
        Close();
    }

    protected override IEnumerator CloseAnimation()
    {
        colBtnClose.enabled = false;
        // Stopped by name, so the string must match the one given to StartCoroutine.
        StopCoroutine("DelayAndClose");

        int height = getHeight();
        HotweenAnimation.MoveTo(transform, new Vector3(0, height / 2.0f + 170.0f, -800.0f), 0f, 0.3f, EaseType.EaseInSine, null);

        yield return new WaitForSeconds(0.3f);
    }

    private int getHeight()
    {
        // Full visible height, taken from the tk2dCamera three parents up.
        return (int)Mathf.Abs(transform.parent.parent.parent.GetComponent<tk2dCamera>().ScreenExtents.y * 2.0f);
    }
}
