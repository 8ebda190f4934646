// Unity engine stand-in: UnityEngine.Networking.UnityWebRequest (Get, Post of a form, request headers)
// and its DownloadHandler, over the same WebTransport as WWW.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		byte[] m_Body;
		Task<WebReply> m_Task;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; downloadHandler = new DownloadHandler(this); }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "POST");
			request.m_Body = formData.data;
			foreach (KeyValuePair<string, string> h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
			return request;
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			m_Task = WebTransport.Send(method, url, m_Body ?? (method == "POST" ? new byte[0] : null), m_Headers);
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
			op.m_IsDone = () => isDone;
			return op;
		}

		public bool isDone { get { return m_Task != null && m_Task.IsCompleted; } }

		internal WebReply Reply { get { return isDone ? m_Task.Result : null; } }

		public long responseCode { get { return Reply == null ? 0 : Reply.Status; } }

		public string error { get { return Reply == null ? null : Reply.Error; } }

		public Result result
		{
			get { return Reply == null ? Result.InProgress : Reply.Error == null ? Result.Success : Reply.Status == 0 ? Result.ConnectionError : Result.ProtocolError; }
		}

		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }

		public void Dispose() { }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class DownloadHandler
	{
		readonly UnityWebRequest m_Request;
		internal DownloadHandler(UnityWebRequest request) { m_Request = request; }

		public byte[] data { get { return m_Request.Reply == null ? null : m_Request.Reply.Data; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
	}
}
