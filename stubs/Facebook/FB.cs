// Stand-in for the Facebook SDK for Unity: Facebook.Unity.FB, the front of the SDK. There is no Facebook here: the SDK
// is never initialized and the player stays signed out. Logins and dialogs answer cancelled, Graph calls and token
// refreshes answer an error, app links answer none; app events are dropped. Answers come at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public sealed class FB
	{
		const string NotLoggedIn = "Not logged in: there is no Facebook session on this device";

		public static bool IsInitialized { get { return false; } }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Answer(callback, ResultBase.Cancel());
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Answer(callback, ResultBase.Cancel());
		}

		public static void LogOut() { }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Answer(callback, ResultBase.Fail(NotLoggedIn));
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Answer(callback, ResultBase.Cancel());
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Answer(callback, ResultBase.Cancel());
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			Answer(callback, new ResultBase(new Dictionary<string, object>(), null, false));
		}

		public static void ActivateApp() { }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }

		static void Answer<T>(FacebookDelegate<T> callback, ResultBase result) where T : IResult
		{
			if (callback != null) PlayerLoop.Later(() => callback((T)(IResult)result));
		}

		public sealed class Mobile
		{
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
			{
				Answer(callback, ResultBase.Fail(NotLoggedIn));
			}
		}
	}
}
