using UnityEngine;

/// <summary>
/// Singleton whose accessor builds the instance as a component on a GameObject.
/// </summary>
public class WebIpManager : MonoBehaviour {

	private WebIpManager(){}
	private static WebIpManager instance = null;
	public static WebIpManager Instance{
		get
		{
			if( instance == null ) {
				instance = new GameObject("WebIpManager").AddComponent<WebIpManager>();
			}
			
			return instance;
		}
	}

    /// <summary>
    /// Does nothing at present.
    /// </summary>
    public void SetWebIP()
	{
	}
}
