// Stand-in for the Vungle ads plug-in (Vungle, AdFinishedEventArgs): no ad is ever playable, shown or finished, so its events never fire.
using System;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; private set; }
}

public static class Vungle
{
	private static Action<AdFinishedEventArgs> s_AdFinished;
	private static Action<bool> s_AdPlayable;

	// Handlers are kept but never called.
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent {
		add { s_AdFinished += value; }
		remove { s_AdFinished -= value; }
	}

	public static event Action<bool> adPlayableEvent {
		add { s_AdPlayable += value; }
		remove { s_AdPlayable -= value; }
	}

	private static bool s_Paused;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
	}

	// There is no ad to play; onAdFinishedEvent does not follow.
	public static void playAd(bool incentivized, string user, int orientation)
	{
	}

	public static void onPause()
	{
		s_Paused = true;
	}

	public static void onResume()
	{
		s_Paused = false;
	}
}
