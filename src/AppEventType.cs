/// <summary>
/// Event numbers (event_seq) of the /EventApplicant request: the blackjack play event is the
/// lobby's blackjack event (CasinoLobby.LobbyEventType.BlackJack).
/// </summary>
public enum AppEventType
{
    SesamTreasureHuntGame = 9,
}
