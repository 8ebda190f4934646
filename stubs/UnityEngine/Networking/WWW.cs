// Unity engine stand-in: UnityEngine.WWW, real HTTP (GET, or POST with form data and headers) through
// WebTransport; a CustomYieldInstruction that a coroutine waits on until the reply is in.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Task<WebReply> m_Task;
		Texture2D m_Texture;

		public WWW(string url) : this(url, (byte[])null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Task = WebTransport.Send(postData == null ? "GET" : "POST", url, postData, headers);
		}

		public string url { get; private set; }

		public bool isDone { get { return m_Task.IsCompleted; } }

		public override bool keepWaiting { get { return !isDone; } }

		WebReply Reply { get { return isDone ? m_Task.Result : null; } }

		/// <summary>Null when the request succeeded, as Unity has it.</summary>
		public string error { get { return Reply == null ? null : Reply.Error; } }

		public byte[] bytes { get { return Reply == null ? new byte[0] : Reply.Data; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>The reply as an image; as in Unity, a failed request or data that is no image gives an 8x8 (question-mark) texture.</summary>
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && isDone)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
	}

	/// <summary>Form fields sent URL-encoded, as Unity does when the form has no binary data.</summary>
	public class WWWForm
	{
		readonly StringBuilder m_Body = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (m_Body.Length > 0) m_Body.Append('&');
			m_Body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(m_Body.ToString()); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
