/// <summary>
/// Wallet of the /TimeBonus request, sent as its last URI part: the point wallet is the 0 the
/// other tables and machines send.
/// </summary>
public class WalletType
{
    public const int POINT = 0;
}
