using UnityEngine;
using Spine.Unity;

/// <summary>
/// The score badge of a blackjack hand: the card total (with the soft total while an ace can
/// still count 11), and the hand's result.
/// </summary>
public class BJScore : MonoBehaviour
{
	public tk2dTextMesh scoreTxt;
	public SkeletonAnimation resultAni;

	int lowScore;
	int highScore;

	/// <summary>
	/// p_high is the total with an ace counted 11, or 0 when there is none; a high total over 21
	/// is not shown.
	/// </summary>
	public void SetScore(int p_low, int p_high)
	{
		lowScore = p_low;
		highScore = (p_high > 21) ? 0 : p_high;
		scoreTxt.text = (highScore > 0 && highScore != lowScore) ? lowScore + "/" + highScore : lowScore.ToString();
		gameObject.SetActive(lowScore > 0);
	}

	// The hand stands: only its best total is shown.
	public void FixScore()
	{
		if (highScore > 0)
			lowScore = highScore;
		highScore = 0;
		scoreTxt.text = lowScore.ToString();
	}

	public void PlayScore()
	{
		gameObject.SetActive(lowScore > 0);
		resultAni.gameObject.SetActive(false);
	}

	public void PlayWin() { playResult("win"); }
	public void PlayLose() { playResult("lose"); }
	public void PlayPush() { playResult("push"); }
	public void PlayBust() { playResult("bust"); }
	public void PlayBlackJack() { playResult("blackjack"); }
	public void PlayDealerBlackJack() { playResult("blackjack"); }
	public void PlayJackPot() { playResult("jackpot"); }

	void playResult(string p_aniName)
	{
		gameObject.SetActive(true);
		resultAni.gameObject.SetActive(true);
		resultAni.AnimationName = p_aniName;
		resultAni.loop = false;
		resultAni.Reset();
	}
}
