using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the biggest big win of other players heard since the last notice, no more often than once
/// per refresh interval while running (the jackpot notice's sibling).
/// </summary>
public class BigwinNoticeManager
{
	private bool isRunning;
	private bool isSetup;

	public bool isPaused;

	private MPSC_NOTICE_BIGWIN notice;

	private float refreshInterval = 300;
	private float showingInterval = 5;

	public BigwinNoticeManager()
	{

	}

	/// <summary>
	/// How long a big-win notice stays on screen.
	/// </summary>
	public float ShowingInterval
	{
		get { return showingInterval; }
	}

	public bool Setup(float refreshInterval, float showingInterval)
	{
		// Zero or negative values keep the defaults of 300 and 5 seconds.
		if (refreshInterval > 0) this.refreshInterval = refreshInterval;
		if (showingInterval > 0) this.showingInterval = showingInterval;
		isSetup = true;
		return true;
	}

	public bool Start()
	{
		if (!isSetup)
			return false;

		if(isRunning) return true;
		isRunning = true;

		AndroidManager.Instance.StartCoroutine(NoticeLoop());
		return true;
	}

	IEnumerator NoticeLoop()
	{
		const float tick = 0.5f;
		float interval	 = 0;
		while(isRunning)
		{
			if(interval >= refreshInterval)
			{
				interval	= 0;
				if(notice != null && !isPaused)
				{
					// Paused until OnCloseNotice clears it
					isPaused = true;
					CPopupManager.Instance.showBigwinNotice(notice);
				}
			}
			if(!isPaused)	interval	+=	tick;

			yield return new WaitForSeconds(tick);
		}
	}

	public void OnCloseNotice(CPopupBase me)
	{
		notice = null;
		isPaused = false;
	}

	/// <summary>
	/// The user's own big wins are left out; a new one replaces the kept one when it is at least as
	/// large.
	/// </summary>
	public void InsertNotice(MPSC_NOTICE_BIGWIN p_notice)
	{
		if (p_notice.nUserNo == GlobalData.g_iUSN)
			return;

		if (notice == null || notice.n64Money <= p_notice.n64Money)
		{
			notice = p_notice;
		}
	}
}
