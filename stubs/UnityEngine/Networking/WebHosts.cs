// Unity engine stand-in: no Unity counterpart. Where web requests go: the internet is not reachable
// here, so every outside host is sent to the game server stand-in, which serves those addresses.
using System;

namespace UnityEngine.Networking
{
	public static class WebHosts
	{
		/// <summary>The game server stand-in (PR_Config's Host), without a trailing slash.</summary>
		public static string Server = "http://127.0.0.1:5080";

		/// <summary>{Server}/{originalHost}{pathAndQuery} for an http(s) URL whose host is neither the server's nor this machine; any other URL as it is.</summary>
		public static string Rewrite(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return url;
			string server = Server.TrimEnd('/');
			if (uri.IsLoopback || uri.Authority == new Uri(server).Authority)
				return url;
			return server + "/" + uri.Authority + uri.PathAndQuery;
		}
	}
}
