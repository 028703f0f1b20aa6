using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Big-win banner: another player's nickname and win, sliding in from above the screen, staying
/// for the notice manager's showing time and sliding back out (as CPopJackPotNotice).
/// </summary>
public class CPopBigwinNotice : CPopupBase
{
    [SerializeField]
    private SysFontText sysfontName;

    [SerializeField]
    private tk2dTextMesh txtMoney;

    [SerializeField]
    private BoxCollider colBtnClose;

    float destroyInterval = 0.0f;

    protected override void onAwake()
	{
		isIgnoreDepth = true;
		base.onAwake();
	}

    public void Show(MPSC_NOTICE_BIGWIN p_pck)
    {
        colBtnClose.enabled = false;

        sysfontName.Text = p_pck.osNickName;
        txtMoney.text = GameManager.Instance.ToStringMoney(p_pck.n64Money, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        destroyInterval = CPopupManager.Instance.bigwinNoticeManager.ShowingInterval;

        CPopupManager.Instance.StartCoroutine(ShowCoroutine());
    }

    protected override IEnumerator ShowCoroutine()
    {
        while (!initialized)
        {
            yield return new WaitForSeconds(0.01f);
        }

		gameObject.SetActive(true);
		onShow();

        int height = getHeight();

        transform.localPosition = new Vector3(0, height / 2.0f + 170.0f, -800.0f);
        HotweenAnimation.MoveTo(transform, new Vector3(0, height / 2.0f, -800.0f), 0f, 0.3f, EaseType.EaseInSine, null);
        StartCoroutine("DelayAndClose");
    }

    IEnumerator DelayAndClose()
    {
        yield return new WaitForSeconds(0.3f);
        colBtnClose.enabled = true;

        // Stays for the showing time less the 0.3 s slide in and the 0.3 s slide out
        yield return new WaitForSeconds(destroyInterval - 0.6f);
        colBtnClose.enabled = false;
        Close();
    }

    protected override IEnumerator CloseAnimation()
    {
        colBtnClose.enabled = false;
        StopCoroutine("DelayAndClose");

        int height = getHeight();
        HotweenAnimation.MoveTo(transform, new Vector3(0, height / 2.0f + 170.0f, -800.0f), 0f, 0.3f, EaseType.EaseInSine, null);

        yield return new WaitForSeconds(0.3f);
    }

    private int getHeight()
    {
        return (int)Mathf.Abs(transform.parent.parent.parent.GetComponent<tk2dCamera>().ScreenExtents.y * 2.0f);
    }
}
