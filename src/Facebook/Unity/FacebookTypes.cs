/*
 * Declares the Facebook SDK's public callback delegates, its HTTP and dialog enums, and the result
 * interfaces that calls report through. Every result interface shown extends IResult and adds only
 * the fields its call returns, such as an access token, a request id or a post id. The mobile
 * namespace pairs two handlers for the same three events: a callback handler that takes a raw
 * message string and a result handler that takes a ResultContainer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>
	/// The constraint T : IResult limits callbacks to result types, so every handler can read Error
	/// and Cancelled.
	/// </summary>
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	internal enum FacebookUnityPlatform {
		Unknown=0,
		Android,
		IOS,
		WebGL,
		WebPlayer,
	}

	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod {
		GET=0,
		POST,
		DELETE,
	}

	public interface IAccessTokenRefreshResult : IResult {
		AccessToken AccessToken { get; }
	}

	public interface IAppLinkResult : IResult {
		string Url { get; }
		string TargetUrl { get; }
		string Ref { get; }
		IDictionary<string, object> Extras { get; }
	}

	public interface IAppRequestResult : IResult {
		string RequestID { get; }
		IEnumerable<string> To { get; }
	}

	public interface IGraphResult : IResult {
		IList<object> ResultList { get; }
		Texture2D Texture { get; }
	}

	public interface IGroupCreateResult : IResult {
		string GroupId { get; }
	}

	internal interface IInternalResult : IResult {
		string CallbackId { get; }
	}

	public interface ILoginResult : IResult {
		AccessToken AccessToken { get; }
	}

	public interface IPayResult : IResult {
		long ErrorCode { get; }
	}

	public interface IResult {
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface IShareResult : IResult {
		string PostId { get; }
	}

	public delegate void InitDelegate();

	public enum OGActionType {
		SEND=0,
		ASKFOR,
		TURN,
	}

	public enum ShareDialogMode {
		AUTOMATIC=0,
		NATIVE,
		WEB,
		FEED,
	}
}

namespace Facebook.Unity.Mobile
{
	internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler {
		void OnAppInviteComplete(string message);
		void OnFetchDeferredAppLinkComplete(string message);
		void OnRefreshCurrentAccessTokenComplete(string message);
	}

	internal interface IMobileFacebookResultHandler : IFacebookResultHandler {
		void OnAppInviteComplete(ResultContainer resultContainer);
		void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);
		void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
	}
}

namespace Facebook.Unity.Mobile.Android
{
	/// <summary>
	/// The generic overload takes no arguments and returns a value, while the void overload passes
	/// any number of arguments.
	/// </summary>
	internal interface IAndroidJavaClass {
		T CallStatic<T>(string methodName);
		void CallStatic(string methodName, params object[] args);
	}
}
