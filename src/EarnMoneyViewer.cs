using UnityEngine;

/// <summary>
/// Shows what the user just earned on the top menu: flying coins (their number from the win
/// against the bet), the earned amount, and, unless the caller updates it itself, the balance
/// counting up to its new total, the amount added to the user's money (the win to the play money,
/// the paid amount to the account). Earned experience is shown as text and refreshes the profile's
/// level gauge.
/// </summary>
public class EarnMoneyViewer : MonoBehaviour
{
	// PanelTopUIMenu.showEarnTxt's kinds
	private const int EARN_MONEY = 0;
	private const int EARN_EXP = 1;

	public void showCointEffect(long p_playMoney, long p_dbMoney, long p_totalBet)
	{
		PanelTopUIMenu topMenu = getTopMenu();
		if (topMenu == null)
			return;

		PassCoin coin = makeCoin(p_playMoney, p_dbMoney, p_totalBet);
		topMenu.CoinEffectWithMoneyUpdate(coin);
		topMenu.showEarnTxt(coin.lEarn, EARN_MONEY);
		GlobalData.SetUserGameMoney(GlobalData.g_lGameMoney + p_playMoney);
		GlobalData.SetUserAccount(GlobalData.g_lAccountMoney + p_dbMoney);
	}

	public void showCointEffectNoMoneyUpdate(long p_playMoney, long p_dbMoney, long p_totalBet)
	{
		PanelTopUIMenu topMenu = getTopMenu();
		if (topMenu == null)
			return;

		PassCoin coin = makeCoin(p_playMoney, p_dbMoney, p_totalBet);
		topMenu.CoinAnimation(coin);
		topMenu.showEarnTxt(coin.lEarn, EARN_MONEY);
	}

	public void showExpEffect(long p_exp)
	{
		PanelTopUIMenu topMenu = getTopMenu();
		if (topMenu == null)
			return;

		topMenu.showEarnTxt(p_exp, EARN_EXP);
		topMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
	}

	// Money won in the game and money paid in the DB are shown together
	private PassCoin makeCoin(long p_playMoney, long p_dbMoney, long p_totalBet)
	{
		PassCoin coin = new PassCoin();
		coin.lTotalBet = p_totalBet;
		coin.lEarn = p_playMoney + p_dbMoney;
		return coin;
	}

	private PanelTopUIMenu getTopMenu()
	{
		if (AssignManager.Instance == null || AssignManager.Instance.goPanelTopMenu == null)
			return null;

		return AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
	}
}
