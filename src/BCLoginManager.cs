/*
 * Login screen: sizes its layout on start, polls network packets every frame, and on login stores
 * the entered credentials before connecting to the lobby.
 */
using UnityEngine;

public class BCLoginManager : Manager {
	private string uId = string.Empty;
	private string uPw = string.Empty;

	void Start () {
		// Order matters, because the anchors are derived from the scaled size.
		SetScaledScreenSize();
		SetAnchorsPosition();
	}

	void Update () {
		NetworkManager.instance.PopPacket();
	}

	void OnClickLogin()
	{
		Debug.Log("Login To Lobby Server : " + uId);
		DataHelper.Instance().Remove<UserID>();
		DataHelper.Instance().Overwrite<UserID>( new UserID(uId, uPw, 0));
		
		NetworkManager.ConnectToLobby();
	}

	void OnClickLoginToGame()
	{
		NetworkManager.ConnectToGame(string.Empty, 0);
	}

	void OnClickFBLogin()
	{
	}

	public override void OnPacket (object pck)
	{

	}
}
