/// <summary>
/// ClientInfo._nLangType's language numbers as the help desk and the terms screen name them (see
/// eLangType).
/// </summary>
public enum CSLanguageType
{
	CSLANGUAGE_TYPE_ENG = 1,
	CSLANGUAGE_TYPE_CHI = 2,
	CSLANGUAGE_TYPE_THI = 3,
	CSLANGUAGE_TYPE_JPN = 7,
}
