/*
 * Help desk popup that fills its labels from StringPack and, on OK, closes itself and opens a mail
 * link. The body of that link holds user, version, device, last game and time zone details. Cancel
 * only closes.
 */
using UnityEngine;

public class HelpDeskPop : MonoBehaviour {
	
	void Start () {
		Debug.Log ("HelpDeskPop");
		// Loads the string table first if it does not look loaded, so the labels are not blank.
		if(StringPack.STRING_HELPDESK_TITLE == string.Empty)
			StringPack.Initialize ();
		transform.Find ("Title").gameObject.GetComponent<N_SysFontText> ().Text = string.Format ("{0}", StringPack.STRING_HELPDESK_TITLE);
		transform.Find ("Email").gameObject.GetComponent<N_SysFontText> ().Text = "(support@helpdesk.example)";
		transform.Find ("Message1").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_HELPDESK_MESSAGE1;
		transform.Find ("Message2").gameObject.GetComponent<N_SysFontText> ().Text = StringPack.STRING_HELPDESK_MESSAGE2;
	}
	
	public void OnOkButton (){
		Debug.Log ("HelpDeskPop OnOkButton");
		if(PopupManager.Instance) {
			PopupManager.Instance.DeleteOpenPopup();
		}

		if(SceneManager.Instance &&
		   SceneManager.Instance._eSceneState == SceneManager.eScene.Login && 
		      LoginScene.Instance != null)
			LoginScene.Instance.SetLoginButtonActive (true);
		// Unity destroys the object at the end of the frame, so SendEmail below still runs.
		Destroy(gameObject);
		SendEmail ();
	}
	
	public void OnCancelButton (){
		Debug.Log ("HelpDeskPop OnCancelButton");
		if(PopupManager.Instance) {
			PopupManager.Instance.DeleteOpenPopup();
		}
		Destroy(gameObject);
	}
	
	private void SendEmail()
	{	

		const string help_email = "support@helpdesk.example";
		
		string language_code = "EN"; //en
		// Language types 2 and 4 map to TC, 3 to TH, 7 to JP, and all others to EN.
		switch(ClientInfo.Instance._nLangType){
			case 2:
			case 4:		language_code = "TC";	break;	//zh_TW		zh_CN
			case 3:		language_code = "TH";	break;	//th-TH
			case 7:		language_code = "JP";	break;	//ja-JP
		}
		
		System.DateTime time_unknow = System.DateTime.Now;   
		string tmz;
		// Whole-hour offset from UTC, so UTC+9 gives "+9", UTC-5 gives "-5" and zero gives "+0".
		// Minutes are dropped, so +5:30 gives "+5".
		if((time_unknow - time_unknow.ToUniversalTime()).Hours >= 0)
		tmz = "+" + (time_unknow - time_unknow.ToUniversalTime()).Hours;
		else
		tmz = "-" + (time_unknow.ToUniversalTime() - time_unknow).Hours;
		
		
		// The leading ten blank lines leave room for the user to write above the separator. LOG
		// TIME is UTC shifted by eight hours.
		string body = string.Format( "{0}{1}- {2} : {3}\r\n- {4} : {5}\r\n{6}{7}\r\n{8}{9}\r\n{10}{11}\r\n{12}{13}\r\n{14}\r\n{15}",
		                             "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n",
		                             "-----------------------------------------------\r\n",
		                             StringPack.STRING_USER_ID,GlobalData.g_UserID,
		                             StringPack.STRING_LANMEMEX_ID,GlobalData.g_MemorikiID,
		                             "- Game Ver : ",AndroidManager.Instance.GetBundleVersion() +" "+ language_code,
		                             "- OS : ",ClientInfo.Instance.GetOSUpperName() +" "+AndroidManager.Instance.GetOSVersion(),
		                             "- Device Info : ",AndroidManager.Instance.GetDeviceModelName(),
		                             "- Device ID : ",AndroidManager.Instance.GetDeviceID(),
		                             "- LASTGAMETYPE : " + N_GData.instance.getLastGameId().ToString() + "\n- LASTGAMETABLENO : " + N_GData.instance.getLastGameTableNo().ToString(),
		                             "- TIMEZONE : GMT" + tmz +"\r\n- LOG TIME : (GMT+8) "+time_unknow.ToUniversalTime().AddHours(8));
		
    
		string EncodingBody = MyEscapeURL(body);

		WebManager.Instance.OpenURL("mailto:" + help_email + "?body=" + EncodingBody);
	}

	private string MyEscapeURL(string url)
	{
		// EscapeURL writes spaces as "+", which mail links would show literally, so they become
		// %20.
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
}
