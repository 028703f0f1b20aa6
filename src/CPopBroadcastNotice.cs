using UnityEngine;
using System.Collections;


/// <summary>
/// 밑에서 떠오르면서 일정시간만 보여주고 없어지는 팝업
/// </summary>
public class CPopBroadcastNotice : CPopupBase
{
	[SerializeField]
	private tk2dSlicedSprite background;

	[SerializeField]
	private SysFontText sysfontText;

	/// <summary>
	/// Default times in seconds. Show overwrites both before the animation runs.
	/// </summary>
	private float inoutInterval = 0.4f;
	private float showingInterval = 2f;


	protected override void onAwake()
	{
		// Set before base.onAwake so the base class sees it during its own setup.
		isIgnoreDepth = true;
		base.onAwake();
	}

	/// <summary>
	/// Show the specified noticeMessage, inoutInterval and showingInterval.
	/// </summary>
	/// <param name="noticeMessage">팝업의 텍스트</param>
	/// <param name="inoutInterval">팝업이 올라오는 시간(올라올때와 내려갈 때의 시간이 동일)</param>
	/// <param name="showingInterval">팝업이 꼭대기에 멈추어 있는 시간</param>
	public void Show(string noticeMessage, float inoutInterval, float showingInterval)
	{
		this.inoutInterval = inoutInterval;
		this.showingInterval = showingInterval;
		
		sysfontText.Text = noticeMessage;
		// Runs on the popup manager, so the coroutine does not depend on this object being active.
		CPopupManager.Instance.StartCoroutine(ShowCoroutine());
	}

	protected override IEnumerator ShowCoroutine()
	{
		while(!initialized)
		{
			yield return new WaitForSeconds(0.01f);
		}

		// isIgnoreDepth 값이 false일 경우 팝업을 최상위 뎁스로 끌어올림.
		if(!isIgnoreDepth)
		{
			PopupManager.Instance.goAlpha.SetActive(true);
			CPopupBase.tk2dUICameras(false);
		}

		// The bar sits 160 units below the top of the camera's visible height.
		float height = getHeight() / 2f - 160f;
		Debug.Log("height = " + height);
		// Parked off screen before it is activated, so it does not flash at its old position.
		transform.localPosition = new Vector3(3000f, height, -800f);
		gameObject.SetActive(true);

		background.dimensions = new Vector2(140 + sysfontText.transform.localScale.x, background.dimensions.y);

		// Starts right of the screen, further out for wider backgrounds, then slides in to x 0.
		transform.localPosition = new Vector3(640 + (background.dimensions.x * 2.5f), height, -800f);

		HotweenAnimation.MoveTo(transform, new Vector3(0f, height, -800f), 0f, inoutInterval, Holoville.HOTween.EaseType.EaseInSine);

        base.StartCoroutine("DelayAndClose");
	}

    private IEnumerator DelayAndClose()
    {
        yield return 0; // 이거없으면 에러안뜨고 바로 닫힌다. (이유는  Stop은 함수강제종료라. onShow에서 에러가 날시 바로 종료된다.  에러가 안뜸..) 

        onShow();

        yield return new WaitForSeconds(inoutInterval + showingInterval);
        Close();
    }

	protected override IEnumerator CloseAnimation()
	{
		float height = getHeight() / 2f - 160f;

		StopCoroutine("DelayAndClose");
        // Leaves on the opposite side, mirroring the entry offset.
        HotweenAnimation.MoveTo(transform, new Vector3(-640 - (background.dimensions.x * 2.5f), height, -800f), 0f, inoutInterval, Holoville.HOTween.EaseType.EaseInSine);
		yield return new WaitForSeconds(inoutInterval);
	}

	int getHeight()
	{
		// Relies on the popup sitting exactly three levels under a tk2dCamera.
		return (int)Mathf.Abs(transform.parent.parent.parent.GetComponent<tk2dCamera>().ScreenExtents.y * 2);
	}
}
