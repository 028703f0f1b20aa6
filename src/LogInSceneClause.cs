/*
 * Start fills the "Message1" text with the login clause string and shows the white-pixel child for
 * the current language; a click opens the terms page with a locale chosen from the same setting.
 * Both methods read ClientInfo.Instance._nLangType when they run. Thai shares English's choice,
 * and unlisted types fall back to Chinese.
 */
using UnityEngine;

public class LogInSceneClause : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.transform.Find("Message1").gameObject.GetComponent<N_SysFontText>().Text = StringPack.STRING_LOGIN_SCENE_CLAUSE;
        // Eng_WhitePixel and Chn_WhitePixel are required, because Find returns null for a missing
        // child and the chained .gameObject then throws. Jpn_WhitePixel is optional, so each
        // branch checks for it before use.
        if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_CHI) {
            gameObject.transform.Find("Eng_WhitePixel").gameObject.SetActive(false);
            gameObject.transform.Find("Chn_WhitePixel").gameObject.SetActive(true);
			if(transform.Find("Jpn_WhitePixel") != null)
			{
				transform.Find("Jpn_WhitePixel").gameObject.SetActive(false);
			}
        } else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_JPN) {
            gameObject.transform.Find("Eng_WhitePixel").gameObject.SetActive(false);
            gameObject.transform.Find("Chn_WhitePixel").gameObject.SetActive(false);
			if(transform.Find("Jpn_WhitePixel") != null)
			{
				transform.Find("Jpn_WhitePixel").gameObject.SetActive(true);
			}
        } else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_ENG || ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_THI) {
            gameObject.transform.Find("Eng_WhitePixel").gameObject.SetActive(true);
            gameObject.transform.Find("Chn_WhitePixel").gameObject.SetActive(false);
			if(transform.Find("Jpn_WhitePixel") != null)
			{
				transform.Find("Jpn_WhitePixel").gameObject.SetActive(false);
			}
        } else {
            gameObject.transform.Find("Eng_WhitePixel").gameObject.SetActive(false);
            gameObject.transform.Find("Chn_WhitePixel").gameObject.SetActive(true);
			if(transform.Find("Jpn_WhitePixel") != null)
			{
				transform.Find("Jpn_WhitePixel").gameObject.SetActive(false);
			}
        }
	}
	
	/// <summary>
	/// Locale mapping: Chinese and unlisted types use zh_TW, English and Thai use en_US, and
	/// Japanese uses ja_JP. The page is opened with Application.OpenURL.
	/// </summary>
	private void OnClick () {
		
		if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_CHI) {
            Application.OpenURL("http://www.casino-terms.example/terms?locale=zh_TW");
        } else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_ENG || ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_THI) {
            Application.OpenURL("http://www.casino-terms.example/terms?locale=en_US");
        } else if(ClientInfo.Instance._nLangType == (int)CSLanguageType.CSLANGUAGE_TYPE_JPN) {
            Application.OpenURL("http://www.casino-terms.example/terms?locale=ja_JP");
        } else {
            Application.OpenURL("http://www.casino-terms.example/terms?locale=zh_TW");
        }
	}
}
