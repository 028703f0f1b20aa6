using UnityEngine;

/// <summary>
/// Singleton whose accessor builds the instance with new instead of through a GameObject.
/// </summary>
public class WebIpManager : MonoBehaviour {

	private WebIpManager(){}
	private static WebIpManager instance = null;
	public static WebIpManager Instance{
		get
		{
			if( instance == null ) {
				instance = new WebIpManager();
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
