/// <summary>
/// ClientInfo._nLangType's language numbers as the login buttons name them (see eLangType). Korean
/// has no number of its own in any script; it takes 0, the one no language uses.
/// </summary>
public enum LANG_TYPE
{
	KOR = 0,
	ENG = 1,
	THA = 3,
	TW = 4,
	JP = 7,
}
