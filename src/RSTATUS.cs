/// <summary>
/// Kinds of the server's status notices (MPSC_R_STATUS_INFO.bType); 4 carries the jackpot money.
/// </summary>
public class RSTATUS
{
    public const int JACK_POT = 4;
}
