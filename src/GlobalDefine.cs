/*
 * Holds process-wide static settings: server addresses, version numbers, language and service
 * flags. Initialize picks one server set from _My_Developer and overwrites _szOldUrl, _szApiUrl,
 * _szFtpUrl, _szCDNUrl and _isDevoper, so code reading those fields must run after it. Before it
 * runs, _szApiUrl is empty. Of the Alpha, Beta and NeverDie addresses, Initialize reads only
 * _szApiUrlAlpha.
 */
using UnityEngine;

public class GlobalDefine
{
	// AssignManager.iJoinState: a table joined by "play now" seats the player by itself, so the sit
	// buttons refuse a sit while it is 1 (SitButton, QHSitButton)
	public enum eJoinState
	{
		PLAY_NOW = 1,
	}

	/// <summary>
	/// Start-up values only: every branch of Initialize replaces _szFtpUrl and _szCDNUrl.
	/// </summary>
	public static string _szFtpUrl = "https://dev-download.example/casino";
	/// <summary>
	/// Stays empty if Initialize takes its last branch, which never sets it.
	/// </summary>
	public static string _szOldUrl = "";
	public static string _szCDNUrl = "https://dev-download.example/casino";



    //실개발자
    public static string _szApiUrlAlpha = "https://api.example";

    //스테이지
    public static string _szApiUrlBeta = "https://webgl-api.example";

    // 예비값 받아오는 곳 
    public static string _szApiUrlNeverDie = "http://fallback.example/nd.txt";




    /// <summary>
    /// These Org copies repeat the three addresses above, and Initialize does not read them.
    /// </summary>
    public static string _szApiUrlAlphaOrg = "https://api.example";
	public static string _szApiUrlBetaOrg = "https://webgl-api.example";
    public static string _szApiUrlNeverDieOrg = "http://fallback.example/nd.txt";

    public static string _szApiUrl = "";

	
	public static bool _isAssetBundleScene = true;
	public static int _name_dn_version = 69;
	public static string _name_dn_language = "eng";
	public static string _svcType = "S";
	public static MY_DEVELOPER _My_Developer = MY_DEVELOPER.MARKET;
	public static bool _isDevoper = true;

	/// <summary>
	/// Casting to sbyte keeps the low byte of the char's hash, which for an ASCII letter equals its
	/// code, so "S" gives 83. An empty _svcType throws on the index.
	/// </summary>
	public static sbyte _svcTypeChar {
		get{ return (sbyte)_svcType.ToCharArray ()[0].GetHashCode (); }
	}

	public static string bundleVersion = "1.2.13";
	public static int bundleVersionCode = 213;

	/// <summary>
	/// With the default MARKET value, the REAL/MARKET branch runs, so _szApiUrl becomes
	/// _szApiUrlAlpha and _isDevoper becomes false.
	/// </summary>
	public static void Initialize()
	{
		N_GData.instance.labelDebug("Now Debugging");


		if (MY_DEVELOPER.DEVELOPER == _My_Developer)
		{
			_isDevoper = true;
			_szOldUrl = "https://dev-legacy.example";
			_szApiUrl = "https://dev-api.example";

			_szFtpUrl = "https://dev-download.example/casino";
			_szCDNUrl = "https://dev-download.example/casino";
		}
		else if ((MY_DEVELOPER.REAL == _My_Developer) || (MY_DEVELOPER.MARKET == _My_Developer))
		{
			_isDevoper = false;
			_szOldUrl = "https://legacy-api.example";
			_szApiUrl = _szApiUrlAlpha;
            
			_szFtpUrl = "https://cdn-download.example/casino";
			_szCDNUrl = "https://cdn-download.example/casino";
        }
		else if (MY_DEVELOPER.DEV_OUTSIDE == _My_Developer)
		{
			_isDevoper = true;
			_szOldUrl = "https://dev-legacy-clone.example";
			_szApiUrl = "https://dev-api-clone.example";

			_szFtpUrl = "https://dev-download.example/casino";
			_szCDNUrl = "https://dev-download.example/casino";
		}
		else if (MY_DEVELOPER.DEV_QA == _My_Developer)
		{
			_isDevoper = true;
			_szOldUrl = "https://qa-legacy.example";
			_szApiUrl = "https://qa-api.example";

			_szFtpUrl = "https://dev-download.example/casino";
			_szCDNUrl = "https://dev-download.example/casino";
		}
		else
		{
			_szApiUrl = "https://dev-api.example";
			_isDevoper = true;

			_szFtpUrl = "https://dev-download.example/casino";
			_szCDNUrl = "https://dev-download.example/casino";

			// 알파서버로 셋팅되었으면 알파서버로 잡아준다...
			if(NetworkManager.instance != null && NetworkManager.instance._svr_ip == NetworkManager.instance._live_ip)
            {
                _szApiUrl = "https://api.example";
                _szFtpUrl = "https://cdn-download.example/casino";
                _szCDNUrl = "https://cdn-download.example/casino";

                _isDevoper = false;
			}
		}
	}
}
