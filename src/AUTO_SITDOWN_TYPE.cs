/// <summary>
/// How the server seats the maker of a new room (LMCS_CreateRoomReq.bAutoSitdownType);
/// ButtonFunction's play-now room asks for the same seating by its number.
/// </summary>
public enum AUTO_SITDOWN_TYPE
{
	AST_ALWAYS = 3,
}
