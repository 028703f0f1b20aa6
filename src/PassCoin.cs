/// <summary>
/// What a win hands to the top menu's coin animation: the bet it was made with and the money won
/// (the ratio picks how many coins fly).
/// </summary>
public class PassCoin
{
	public long lTotalBet;
	public long lEarn;
}
