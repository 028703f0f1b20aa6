/// <summary>
/// ClientInfo._nSiteKey, the sign-in site a login packet names. LoginScene's guest sign-up sends 99;
/// Facebook's number shows in no script, so it takes the next after ClientInfo's default of 1.
/// </summary>
public enum SITE_KEY
{
	SITEKEY_FACEBOOK = 2,
	SITEKEY_GUEST = 99,
}
