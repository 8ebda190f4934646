// Stands in for UniWebView 3: Load fetches the page over the engine's HTTP (WWW) from the next frame and raises OnPageFinished;
// EvaluateJavaScript answers with the page's body, whatever the script; nothing is shown.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
	public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
	public delegate bool ShouldCloseDelegate(UniWebView webView);

	public event PageFinishedDelegate OnPageFinished;
	public event MessageReceivedDelegate OnMessageReceived;
	public event KeyCodeReceivedDelegate OnKeyCodeReceived;
	public event ShouldCloseDelegate OnShouldClose;

	string m_Body = "";

	public Rect Frame { get; set; }

	public static void SetAllowJavaScriptOpenWindow(bool flag) { }

	public static void SetJavaScriptEnabled(bool enabled) { }

	public void Load(string url) { StartCoroutine(Fetch(url)); }

	IEnumerator Fetch(string url)
	{
		// The page loads from the next frame on, so the events set after Load are raised (a reply from
		// this machine can be in before the first yield).
		yield return null;
		WWW www = new WWW(url);
		yield return www;
		string html = www.text ?? "";
		Match body = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		m_Body = body.Success ? body.Groups[1].Value : html;
		Match status = Regex.Match(www.error ?? "", @"^\d+");
		OnPageFinished?.Invoke(this, string.IsNullOrEmpty(www.error) ? 200 : status.Success ? int.Parse(status.Value) : 0, url);
	}

	public void Show() { }

	public void EvaluateJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler)
	{
		completionHandler?.Invoke(new UniWebViewNativeResultPayload { resultCode = "0", data = m_Body });
	}
}

public struct UniWebViewMessage
{
}

public class UniWebViewNativeResultPayload
{
	public string resultCode;
	public string data;
}

public class UniWebViewLogger
{
	public enum Level { Verbose = 0, Critical = 80 }

	public static UniWebViewLogger Instance { get; } = new UniWebViewLogger();

	public Level LogLevel { get; set; } = Level.Critical;
}
