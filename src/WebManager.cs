using UnityEngine;

/// <summary>
/// Opens web pages, store pages and mail links outside the game. Made at the splash screen and
/// kept across scenes.
/// </summary>
public class WebManager : MonoBehaviour {

	private static WebManager _instance;

	public static WebManager Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType(typeof(WebManager)) as WebManager;
				if (!_instance) {
					var obj = new GameObject {name = "WebManager"};
					_instance = obj.AddComponent(typeof(WebManager)) as WebManager;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	public void OpenURL(string p_url)
	{
		if (string.IsNullOrEmpty(p_url)) {
			Debug.Log("WebManager::OpenURL - empty url");
			return;
		}
		Debug.Log("WebManager::OpenURL " + p_url);
		Application.OpenURL(p_url);
	}
}
