// Unity engine stand-in: no Unity counterpart. The HTTP under WWW: HttpClient,
// outside hosts rewritten by WebHosts, file:// read from disk; each request is tracked by the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	internal sealed class WebReply
	{
		public long Status;
		public byte[] Data = new byte[0];
		public string Error;
	}

	internal static class WebTransport
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false });

		/// <summary>Starts a request (POST when body is not null) and registers it with EngineLoop.TrackWeb.</summary>
		public static Task<WebReply> Send(string method, string url, byte[] body, IDictionary<string, string> headers)
		{
			Task<WebReply> task = Run(method, url, body, headers);
			EngineLoop.TrackWeb(task);
			return task;
		}

		static async Task<WebReply> Run(string method, string url, byte[] body, IDictionary<string, string> headers)
		{
			WebReply reply = new WebReply();
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					reply.Data = await File.ReadAllBytesAsync(new Uri(url).LocalPath);
					reply.Status = 200;
					return reply;
				}
				using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), WebHosts.Rewrite(url)))
				{
					if (body != null) request.Content = new ByteArrayContent(body);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								if (request.Content != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
							}
							else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					using (HttpResponseMessage response = await s_Client.SendAsync(request))
					{
						reply.Status = (long)response.StatusCode;
						reply.Data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) reply.Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				reply.Error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + url : "Cannot connect to destination host";
			}
			return reply;
		}
	}
}
