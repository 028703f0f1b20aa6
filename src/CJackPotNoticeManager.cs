/*
 * Holds at most one pending jackpot announcement and shows it as a popup on a timed loop.
 * InsertJackPot filters incoming jackpots and may replace the held one. Setup must run before
 * Start, which runs a coroutine on the AndroidManager instance that ticks every half second. When
 * the unpaused time reaches refreshInterval, the held jackpot is shown and the loop pauses until
 * OnCloseJackPotNotice clears it and resumes.
 */
using System;
using UnityEngine;
using System.Collections;

public class CJackPotNoticeManager
{
	private bool isRunning;
	private bool isSetup;

	public bool isPaused;

	private MPSC_NOTICE_JACKPOT jackpot;

	private float refreshInterval = 300;
	private float showingInterval = 5;

	public CJackPotNoticeManager()
	{

	}

	public bool Setup(float refreshInterval, float showingInterval)
	{
		// Zero or negative arguments keep the defaults of 300 and 5 seconds.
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

		AndroidManager.Instance.StartCoroutine(JackPotNoticeLoop());
		return true;
	}

	public void Stop()
	{
		if(!isSetup)
			return;

		// Only the flag is cleared; the loop ends at its next check, within one tick.
		if(isRunning)
			isRunning = false;
	}

	IEnumerator JackPotNoticeLoop()
	{
		const float tick = 0.5f;
		float interval	 = 0;
		while(isRunning)
		{
			// Only unpaused ticks count, so with 300 seconds this fires after 600 ticks. The
			// counter resets even when no jackpot is held, so an empty period starts a new full
			// wait.
			if(interval >= refreshInterval)	
			{
				interval	= 0;
				if(jackpot != null && !isPaused)
				{
					isPaused = true;
                    CPopupManager.Instance.ShowJackPotNotice (jackpot.bGameType, jackpot.bBlindStep, jackpot.osNickName,
                                                              jackpot.n64JackpotMoney, showingInterval);
				}
			}
			if(!isPaused)	interval	+=	tick;

			yield return new WaitForSeconds(tick); 
		}
	}

	public void OnCloseJackPotNotice(CPopupBase me)
	{
		jackpot = null;
		isPaused = false;
	}

	public void InsertJackPot(MPSC_NOTICE_JACKPOT jackpot)
	{
		if (jackpot.nUserNo != GlobalData.g_iUSN)
		{
			// A jackpot replaces the held one only if its sequence is newer and its money is not
			// smaller. For example, held seq 5 with 1000 rejects seq 6 with 900. Jackpots won by
			// the local user and game types without a name are dropped.
			if (this.jackpot == null || (this.jackpot.n64Seq < jackpot.n64Seq && this.jackpot.n64JackpotMoney <= jackpot.n64JackpotMoney))
			{
				if (!String.IsNullOrEmpty(StringPack.GetGameName((MD_CLIENTTYPE_ID) jackpot.bGameType)))
				{
					this.jackpot = jackpot;
				}
			}
		}
	}
}
