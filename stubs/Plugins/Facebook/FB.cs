// Stand-in for the Facebook SDK for Unity (FB, AccessToken, ResultContainer, the results): it initialises, nobody is ever logged in, a log-in or a request answers cancelled, a graph call answers an error.
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IFacebookCallbackHandler
	{
	}

	public interface IFacebookResultHandler
	{
	}

	/// <summary>
	/// The raw result text and its parsed dictionary.
	/// </summary>
	public class ResultContainer
	{
		public ResultContainer(string result)
		{
			RawResult = result;
			ResultDictionary = Json.Deserialize(result) as IDictionary<string, object>;
		}

		public ResultContainer(IDictionary<string, object> dictionary) : this(Json.Serialize(dictionary))
		{
		}

		public string RawResult { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }
	}

	/// <summary>
	/// The signed-in user's token. Nobody signs in here, so CurrentAccessToken stays null.
	/// </summary>
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; }

		public string UserId { get; }

		public System.DateTime ExpirationTime { get; }

		public IEnumerable<string> Permissions { get; }
	}

	public static class Utilities
	{
		public static string ToCommaSeparateList(this IEnumerable<string> list)
		{
			return list == null ? string.Empty : string.Join(",", list.ToArray());
		}
	}

	/// <summary>
	/// One result for every call, read from its ResultContainer: "cancelled" and "error" keys.
	/// </summary>
	internal class FacebookResult : ILoginResult, IGraphResult, IAppRequestResult, IAppLinkResult
	{
		private readonly ResultContainer m_Container;

		internal FacebookResult(IDictionary<string, object> dictionary)
		{
			m_Container = new ResultContainer(dictionary);
		}

		public string RawResult { get { return m_Container.RawResult; } }

		public IDictionary<string, object> ResultDictionary { get { return m_Container.ResultDictionary; } }

		public bool Cancelled {
			get {
				object v;
				return ResultDictionary != null && ResultDictionary.TryGetValue("cancelled", out v) && v is bool && (bool)v;
			}
		}

		public string Error {
			get {
				object v;
				return (ResultDictionary != null && ResultDictionary.TryGetValue("error", out v)) ? v as string : null;
			}
		}

		public AccessToken AccessToken { get { return AccessToken.CurrentAccessToken; } }

		public IList<object> ResultList { get { return null; } }

		public Texture2D Texture { get { return null; } }

		public string RequestID { get { return null; } }

		public IEnumerable<string> To { get { return null; } }

		public string Url { get { return null; } }

		public string TargetUrl { get { return null; } }

		public string Ref { get { return null; } }

		public IDictionary<string, object> Extras { get { return null; } }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		// No app is configured, so these stay null.
		public static string AppId { get; private set; }

		public static string GraphApiVersion { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Answer(callback, Cancelled());
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Answer(callback, Cancelled());
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// formData is a WWWForm or a field dictionary; nothing is sent, as nobody is logged in.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, object formData = null)
		{
			Answer(callback, new FacebookResult(new Dictionary<string, object> { { "error", "not logged in" } }));
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			Answer(callback, Cancelled());
		}

		// The game was not opened from a link: the result has no URL.
		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			Answer(callback, new FacebookResult(new Dictionary<string, object>()));
		}

		private static FacebookResult Cancelled()
		{
			return new FacebookResult(new Dictionary<string, object> { { "cancelled", true } });
		}

		private static void Answer<T>(FacebookDelegate<T> callback, FacebookResult result) where T : IResult
		{
			if (callback != null)
			{
				callback((T)(IResult)result);
			}
		}
	}
}
