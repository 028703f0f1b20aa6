/*
 * Sends HTTP requests with Unity's WWW, either as a GET with an optional query string or as a
 * posted form. Each response body is turned into an object of a type the caller supplies, using
 * XmlHelper. An OpenASync call starts an OpenSync coroutine on a caller's MonoBehaviour. OpenSync
 * waits for the download and then passes it to Receive, which calls either ReceiveXml or NetError
 * on the receiver. The shared prefix is read when each request starts.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace syviTia {
	public class SvrError {
		public string err_msg;
	}
	public class WWWParam {
		public string _name;
		public string _value;
	}
	/// <summary>
	/// Builds a query string in the order added, for example a=1&amp;b=x%20y; only values are
	/// URL-escaped, names are not.
	/// </summary>
	public class WWWParamList {
		/// <summary>
		/// Holds WWWParam entries in the order they were added; a name added twice is sent twice.
		/// </summary>
		private ArrayList _param_list = new ArrayList();
		
		public void AddParam(string name, string value) {
			WWWParam param = new WWWParam();
			param._name = name;
			param._value = value;
			_param_list.Add( param );
		}
		public string GetParams()
		{
			string str = string.Empty;
			
			WWWParam param;
			for(int i = 0; i < _param_list.Count; i++) {
				// An ampersand goes before every entry except the first, so an empty list yields
				// an empty string and OpenSync then requests url plus a bare "?".
				if( i != 0 ) 
					str += "&";
				param = _param_list[i] as WWWParam;
				str += param._name;
				str += "=";
				str += WWW.EscapeURL( param._value );
			}
			
			return str;
		}
	}
	public class XmlNetwork : Singleton<XmlNetwork>
	{
		protected string _prefix = string.Empty;

		public string prefix {
			get { return _prefix; }
			set { _prefix = value; }
		}

		// -----------------------------------------------------------
		// :: Function.
		// -----------------------------------------------------------
		protected void Receive(WWW www, WWWReceiver receiver, System.Type t) {
			// With a null receiver, the response is dropped without any parsing.
			if (receiver != null) {
				if (www.error != null) {
					receiver.NetError(www.error);
				}
				else 
				{	
					object data = null;
					try {
						// ReceiveXml is inside this try, so an InvalidOperationException it throws
						// also ends in NetError.
						data = XmlHelper.Deserialize(www.text, t);
						receiver.ReceiveXml(data);
					}
					catch (System.InvalidOperationException e) {
						// 서버가 준 에러
						SvrError error = null;
						try {
							error = XmlHelper.Deserialize(www.text, typeof(SvrError)) as SvrError;
						}
						catch (System.InvalidOperationException) {
						}
						// If the body is not an SvrError either, error stays null and the first
						// parse failure's message is reported.
						receiver.NetError(error != null ? error.err_msg : e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Coroutine; the request URL is always prefix plus url.
		/// </summary>
		public IEnumerator OpenSync(string url, WWWReceiver receiver, System.Type t, WWWForm form) {
			string real_url = _prefix + url;

			using (WWW www = new WWW(real_url, form)) {
				// This suspends the coroutine until the download finishes or fails.
				yield return www;
				Receive(www, receiver, t);
			}
		}
		public IEnumerator OpenSync(string url, WWWReceiver receiver, System.Type t) {
			string real_url = _prefix + url;

			using (WWW www = new WWW(real_url)) {
				yield return www;
				Receive(www, receiver, t);
			}
		}

		public IEnumerator OpenSync(string url, WWWReceiver receiver, System.Type t, WWWParamList param)
		{
			string real_url = _prefix + url;

			if( param != null ) {
				// Assumes url has no query yet, since "?" is always added.
				real_url += "?";
				real_url += param.GetParams();
			}
			
			using (WWW www = new WWW(real_url)) {
				yield return www;
				Receive(www, receiver, t);
			}
		}
		/// <summary>
		/// Runs on res, so the request stops when res is destroyed or disabled.
		/// </summary>
		public void OpenASync(string url, MonoBehaviour res, System.Type t, WWWReceiver receiver, WWWParamList param)
		{
			res.StartCoroutine(OpenSync(url, receiver, t, param));
		}
		public void OpenASync(string url, MonoBehaviour res, System.Type t, WWWReceiver receiver, WWWForm form)
		{
			res.StartCoroutine(OpenSync(url, receiver, t, form));
		}
		public void OpenASync(string url, MonoBehaviour res, System.Type t, WWWReceiver receiver)
		{
			res.StartCoroutine(OpenSync(url, receiver, t));
		}
	}
}
