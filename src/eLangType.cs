/// <summary>
/// Language numbers as ClientInfo._nLangType holds them (1 English, 2 simplified Chinese, 3 Thai,
/// 4 traditional Chinese, 7 Japanese).
/// </summary>
public enum eLangType
{
	CHINESE = 2,
	THAI = 3,
	CHINESE_TW = 4,
	JPN = 7,
}
