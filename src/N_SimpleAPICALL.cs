/*
 * A shared coroutine host for HTTP calls made with the legacy WWW class. Instance reuses a scene
 * instance or creates a "WebManager" object that survives scene loads. Each public call starts a
 * coroutine and returns at once. On success the response text goes to the given callbacks; on
 * error the fail callback runs, or without one, in the CasinoLobby scene, loading is cleared and a
 * weak-network toast appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
	

public class N_SimpleAPICALL : MonoBehaviour {

	/// <summary>
	/// lastPath is set only by the two GET variants. lastResponse holds the error on GET failures,
	/// and the response text only in the loading-indicator variant; the POST variants set neither.
	/// </summary>
	public string lastPath = string.Empty;
	public string lastResponse = string.Empty;

	private static N_SimpleAPICALL _instance;
	
	/// <summary>
	/// One header dictionary is reused for every JSON post: Content-Type is added once and
	/// Content-Length is overwritten per call.
	/// </summary>
	private Dictionary<string, string> callApiPostHeader = new Dictionary<string, string>();

	public static N_SimpleAPICALL Instance {
		get {
			// Unity's null check also treats a destroyed instance as missing, so a new one is
			// found or made.
			if (!_instance) {
				_instance = FindObjectOfType(typeof(N_SimpleAPICALL)) as N_SimpleAPICALL;
				if (!_instance) {
					var obj = new GameObject {name = "WebManager"};
					_instance = obj.AddComponent(typeof(N_SimpleAPICALL)) as N_SimpleAPICALL;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
        }
    }

	/// <summary>
	/// Calls run concurrently; callbacks fire later, when the request completes.
	/// </summary>
	public void callApi(string p_path, N_APICallBack p_callbackFun1, N_APICallBack p_callbackFun2 = null, N_APICallBackVoid p_FailCallBack = null)
	{
		this.StartCoroutine( this.callApiWWW(p_path, p_callbackFun1, p_callbackFun2, p_FailCallBack ) );
	}

	private IEnumerator callApiWWW(string p_path, N_APICallBack p_callbackFun1, N_APICallBack p_callbackFun2 = null, N_APICallBackVoid p_FailCallBack = null)
	{
		WWW www = new WWW( p_path );
		this.lastPath = p_path;

		Debug.Log("simpleApi Call : " + p_path );
		yield return www;

		// An empty or null error string counts as success.
		if (string.IsNullOrEmpty (www.error)) 
		{
			Debug.Log("simpleApi Call Result : " + p_path + "\n" + www.text ); 

			// Both callbacks receive the same text, first before second.
			if(p_callbackFun1 != null)
			{
				p_callbackFun1(www.text);
			}

			if(p_callbackFun2 != null)
			{
				p_callbackFun2(www.text);
			}
		} 
		else 
		{
            this.lastResponse = www.error;
			Debug.Log("simpleApi Call error " + p_path + "\n" + www.error  );
            if (p_FailCallBack != null)
            {
                p_FailCallBack();
            }
            else if (SceneManager.Instance != null && SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
            {
                PopupManager.Instance.ClearLoading();
                PopupManager.Instance.showToastMsg(StringPack.STRING_WEAK_NETWORK, 1.0f, 1000);
            }
		}
	}


	public void callApiWithLoadingIndicator(string p_path, N_APICallBack p_callbackFun1, Transform parent, bool isTk2d, Vector3 pos, N_APICallBack p_callbackFun2 = null, N_APICallBackVoid p_FailCallBack = null)
	{
		this.StartCoroutine( this.callApiWWWwithLoadingIndicator(p_path, p_callbackFun1, parent, isTk2d, pos, p_callbackFun2, p_FailCallBack) );
	}
	
	private IEnumerator callApiWWWwithLoadingIndicator(string p_path, N_APICallBack p_callbackFun1, Transform parent, bool isTk2d, Vector3 pos, N_APICallBack p_callbackFun2 = null, N_APICallBackVoid p_FailCallBack = null)
	{
		 Debug.Log("simpleApi Call with Loading Indicator : " + p_path );


		 // The indicator appears before the request; if Create returns null, no request is sent
		 // and no callback runs, not even the fail callback.
		 LoadingIndicator li = LoadingIndicator.Create(parent, isTk2d, pos); 

		 if ( li == null ) 
		 {
				yield break;
		 }
		WWW www = new WWW( p_path );

		this.lastPath = p_path;
		yield return www;
		
		if (string.IsNullOrEmpty (www.error)) 
		{
			Debug.Log("simpleApi Call with Loading Indicator Result : " + p_path + "\n" + www.text ); 
			this.lastResponse = www.text;
			if(p_callbackFun1 != null)
			{
				p_callbackFun1(www.text);
			}
			
			if(p_callbackFun2 != null)
			{
				p_callbackFun2(www.text);
			}
		} 
		else 
		{
			this.lastResponse = www.error;
			Debug.Log("simpleApi Call with Loading Indicator error " + p_path + "\n" + www.error  );
			if( p_FailCallBack != null)
			{
				p_FailCallBack();
			}
			else if( SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby )
            {
                PopupManager.Instance.ClearLoading();
                PopupManager.Instance.showToastMsg(StringPack.STRING_WEAK_NETWORK, 1.0f, 1000);
			}
		}

		// The indicator is removed only after the callbacks have run.
		Object.Destroy( li.gameObject);
	}


	public void callApiPost(string p_path, WWWForm p_wwwForm, N_APICallBack p_callbackFun1, N_APICallBackVoid p_FailCallBack = null)
	{
		this.StartCoroutine( this.callApiWWWPost(p_path, p_wwwForm, p_callbackFun1, p_FailCallBack ) );
	}

	private IEnumerator callApiWWWPost(string p_path, WWWForm p_wwwForm, N_APICallBack p_callbackFun1, N_APICallBackVoid p_FailCallBack = null )
	{
		// The form's bytes are sent as the POST body.
		WWW www = new WWW( p_path, p_wwwForm.data );
		Debug.Log("simpleApi callApiWWWPost : " + p_path );
		yield return www;

		if (string.IsNullOrEmpty (www.error)) 
		{
			Debug.Log("simpleApi callApiWWWPost Result : " + p_path + "\n" + www.text ); 

			if(p_callbackFun1 != null)
			{
				p_callbackFun1(www.text);
			}
		} 
		else 
		{
			Debug.Log("simpleApi Call error " + p_path + "\n" + www.error  );
			if( p_FailCallBack != null)
			{
				p_FailCallBack();
			}
			else if( SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby )
            {
                PopupManager.Instance.ClearLoading();
                PopupManager.Instance.showToastMsg(StringPack.STRING_WEAK_NETWORK, 1.0f, 1000);    
			}
		}
	}

	/// <summary>
	/// Overload chosen by the body type: WWWForm or JSONNode.
	/// </summary>
	public void callApiPost(string p_path, JSONNode json, N_APICallBack p_callbackFun1, N_APICallBackVoid p_FailCallBack = null)
	{
		this.StartCoroutine( this.callApiWWWPost(p_path, json, p_callbackFun1, p_FailCallBack ) );
	}
	
	private IEnumerator callApiWWWPost(string p_path, JSONNode json, N_APICallBack p_callbackFun1, N_APICallBackVoid p_FailCallBack = null )
	{
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

		string jsonString = json.ToString();
		// Content-Length counts UTF-8 bytes, not characters. Example: {"a":"가"} is 9 characters
		// but 11 bytes.
		byte[] jsonBytes = encoding.GetBytes(jsonString);
		if(!callApiPostHeader.ContainsKey( "Content-Type" ) )
		{
			callApiPostHeader.Add("Content-Type", "text/json");
		}
		if(!callApiPostHeader.ContainsKey( "Content-Length" ) )
		{
			callApiPostHeader.Add("Content-Length", jsonBytes.Length.ToString() );
		}
		else
		{
			callApiPostHeader["Content-Length"] = jsonBytes.Length.ToString();
		}


		Debug.Log("simpleApi callApiWWWPost : " + p_path +"\n"+jsonString);

		// using disposes the request once the callbacks are done.
		using (var www = new WWW(p_path, jsonBytes, callApiPostHeader)) 
		{
			yield return www;

			if (string.IsNullOrEmpty (www.error)) 
			{
				Debug.Log("simpleApi callApiWWWPost Result : " + p_path + "\n" + www.text ); 
				
				if(p_callbackFun1 != null)
				{
					p_callbackFun1(www.text);
				}
			} 
			else 
			{
				Debug.Log("simpleApi Call error " + p_path + "\n" + www.error  );
				if( p_FailCallBack != null)
				{
					p_FailCallBack();
				}
				else if( SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby )
				{
					PopupManager.Instance.ClearLoading();
					PopupManager.Instance.showToastMsg(StringPack.STRING_WEAK_NETWORK, 1.0f, 1000);    
				}
			}
		}
	}
}
