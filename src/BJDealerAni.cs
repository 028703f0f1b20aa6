using UnityEngine;
using Spine.Unity;

/// <summary>
/// The blackjack dealer: reacts to a hand's result, then goes back to idle.
/// </summary>
public class BJDealerAni : MonoBehaviour
{
	SkeletonAnimation ani;

	void Awake()
	{
		ani = GetComponent<SkeletonAnimation>();
	}

	// Played when a player's hand wins.
	public void DealerGameWin()
	{
		play("win");
	}

	// Played when a player's hand loses.
	public void DealerGameLose()
	{
		play("lose");
	}

	void play(string p_aniName)
	{
		ani.state.SetAnimation(0, p_aniName, false);
		ani.state.AddAnimation(0, "idle", true, 0f);
	}
}
