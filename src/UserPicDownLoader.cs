using UnityEngine;

/// <summary>
/// Loads a seated user's picture for the user panels of the games, through MGASClient's avatar
/// calls, and hands it back with the user number, so the panel can check the seat still holds that
/// user. A failed or bogus load hands back nothing and leaves the panel's picture as it is.
/// </summary>
public class UserPicDownLoader : MonoBehaviour
{
	// Avatar looked up by user number
	public void downLoadTexture(int p_userNo, PicDownloadCallBack p_callback)
	{
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(p_userNo.ToString()),
			(MGASClient.RESULT result, string aText, Texture2D aTexture) => {
				onLoaded(result, aTexture, p_userNo, p_callback);
			});
	}

	// p_userID is fb@..., ro@... or guest@...; any other is looked up by user number
	public void downLoadTextureWithUserID(int p_userNo, string p_userID, PicDownloadCallBack p_callback)
	{
		AndroidManager.Instance.mgasclient.CasinoLoadAvatarWithUserId(WWW.EscapeURL(p_userNo.ToString()), p_userID,
			(MGASClient.RESULT result, string aText, Texture2D aTexture) => {
				onLoaded(result, aTexture, p_userNo, p_callback);
			});
	}

	private void onLoaded(MGASClient.RESULT p_result, Texture2D p_texture, int p_userNo, PicDownloadCallBack p_callback)
	{
		// Nothing is handed on when the panel went away meanwhile
		if (this == null || p_callback == null)
			return;

		if (p_result != MGASClient.RESULT.SUCCESS || p_texture == null || p_texture.isBogus())
			return;

		p_callback(p_texture, p_userNo);
	}
}
