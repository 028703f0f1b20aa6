/*
 * Asks the player to confirm quitting, then either exits the app or closes the server connection,
 * depending on the current scene.
 */
using UnityEngine;
using System;

public class QuitPopup : MonoBehaviour {
	public N_SysFontText labelMsg;

	void OnEnable()
    {
		PopupManager.Instance.hideJackpotGuide();
        labelMsg.Text = StringPack.STRING_QUIT_MSG;
    }
	
	public void OnClickClose()
	{
        PopupManager.Instance.ClosePanelPopup(this.gameObject);   
	}
	
	public void OnClickQuit()
	{
		// The app exits only in the None, Login and CasinoLobby scenes, after storing the current
		// local time under the dailytime key. Elsewhere it sends a connection close instead, and
		// both paths close this popup.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.None || 
		   SceneManager.Instance._eSceneState == SceneManager.eScene.Login ||
		   SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby )
		{
			Debug.Log("Application Quit");
			DateTime today = DateTime.Now;
			PlayerPrefs.SetString("dailytime", today.ToString());
			Application.Quit();
		}
		else 
		{
			Debug.Log("________________________OnClickQuit()");
			
			AndroidManager.Instance.sendConnectClose();
		}
		
        PopupManager.Instance.ClosePanelPopup(this.gameObject);   
	}
}
