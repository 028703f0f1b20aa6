using System;

/// <summary>
/// Baccarat definitions used by the table screen.
/// </summary>
public class FPDefineBC
{
    /// <summary>
    /// The bet spots; each spot's button is named after its value. The order follows the server's
    /// bet-target bits (1, 2, 4, 8, 16): player, banker, tie, player pair, banker pair.
    /// </summary>
    public enum ME_Button
    {
        B_PLAYER = 0,
        B_BANKER,
        B_TIE,
        B_PLAYER_PAIR,
        B_BANKER_PAIR,
    }
}
