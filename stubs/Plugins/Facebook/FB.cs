// Stands in for the Facebook SDK's FB: sign-in answers at once with a test account (no dialog), shares and
// requests answer as sent, and Graph API calls go over the engine's HTTP to graph.facebook.com, which the
// engine sends to the server stand-in. Every callback runs on the frame loop, from a hidden script.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		/// <summary>The test account that every sign-in answers with (the server stand-in's Graph "me").</summary>
		public const string TestUserId = "100000000000101";
		public const string TestTokenString = "test-facebook-access-token";
		/// <summary>The friend that an app request goes to when the caller names none.</summary>
		public const string TestFriendId = "100000000000102";

		/// <summary>Set it to make the next sign-in be cancelled, as when the player closes the login dialog.</summary>
		public static bool CancelNextLogin;

		static Runner s_Runner;

		sealed class Runner : MonoBehaviour { }

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			Run(Later(() => onInitComplete?.Invoke()));
		}

		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			bool cancelled = CancelNextLogin;
			CancelNextLogin = false;
			Run(Later(() =>
			{
				FacebookResult result = new FacebookResult { Cancelled = cancelled };
				if (cancelled) result.RawResult = "{\"cancelled\":true}";
				else
				{
					IEnumerable<string> old = AccessToken.CurrentAccessToken?.Permissions ?? new string[0];
					AccessToken token = new AccessToken(TestTokenString, TestUserId, old.Union(permissions ?? new string[0]).ToList());
					AccessToken.CurrentAccessToken = result.AccessToken = token;
					result.RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "access_token", token.TokenString }, { "user_id", token.UserId }, { "permissions", string.Join(",", token.Permissions) } });
				}
				callback?.Invoke(result);
			}));
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Run(Later(() => callback?.Invoke(new FacebookResult())));
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Run(Later(() => callback?.Invoke(new FacebookResult())));
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Run(Later(() => callback?.Invoke(new FacebookResult { RequestID = "request-" + DateTime.UtcNow.Ticks, To = to ?? new[] { TestFriendId } })));
		}

		/// <summary>A Graph API call: GET (or, with form data, POST) https://graph.facebook.com/{query} with the access token.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			string url = "https://graph.facebook.com/" + query.TrimStart('/');
			if (IsLoggedIn) url += (url.Contains("?") ? "&" : "?") + "access_token=" + Uri.EscapeDataString(AccessToken.CurrentAccessToken.TokenString);
			Run(Graph(url, method == HttpMethod.GET ? null : formData, callback));
		}

		static IEnumerator Graph(string url, IDictionary<string, string> formData, FacebookDelegate<IGraphResult> callback)
		{
			WWW www;
			if (formData == null || formData.Count == 0) www = new WWW(url);
			else
			{
				WWWForm form = new WWWForm();
				foreach (KeyValuePair<string, string> field in formData) form.AddField(field.Key, field.Value);
				www = new WWW(url, form);
			}
			yield return www;
			callback?.Invoke(new FacebookResult { Error = string.IsNullOrEmpty(www.error) ? null : www.error, RawResult = www.text });
		}

		static IEnumerator Later(Action action)
		{
			yield return null;
			action();
		}

		static void Run(IEnumerator routine)
		{
			if (s_Runner == null)
			{
				GameObject go = new GameObject("~FB");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<Runner>();
			}
			s_Runner.StartCoroutine(routine);
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Run(Later(() => callback?.Invoke(new FacebookResult())));
			}
		}
	}
}
