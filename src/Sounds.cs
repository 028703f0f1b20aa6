/// <summary>
/// Lobby sound numbers that ButtonFunction plays by name: the lobby's buttons click with 63
/// (N_LobbyManager, CasinoLobby and N_TimeBonusUI play SetSound(63)).
/// </summary>
public enum Sounds
{
	Button_On = 63,
}
