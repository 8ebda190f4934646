/*
 * Sends HTTP requests as coroutines from one component, which is found or created on demand and
 * kept across scene loads. For GET, the data is appended to the URL as escaped query pairs; for
 * POST, the data and any extra headers go through a WWWForm. Both paths end in SendRequest. It
 * waits for the WWW, logs a transport error or raises the app-upgrade event when the reply carries
 * 426, and then passes the WWW to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public enum JM_HttpType
    {
        GET,
        POST
    }

    /// <summary>
    /// Sends the requests of the sdk through WWW and hands each reply to its callback.
    /// </summary>
    public class PR_Connector : MonoBehaviour
    {
        //Envelope code of a reply that needs a newer version of the app
        public const int UpgradeRequiredCode = 426;

        private static PR_Connector s_Instance = null;

        public static PR_Connector instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(PR_Connector)) as PR_Connector;
                    if (s_Instance == null)
                        s_Instance = new GameObject("PR_Connector").AddComponent<PR_Connector>();
                    // The found or new object is marked to survive scene loads in either case, not
                    // only when it is newly created.
                    DontDestroyOnLoad(s_Instance.gameObject);
                }

                return s_Instance;
            }
        }

        void OnApplicationQuit()
        {
            s_Instance = null;
        }

        public void HttpGetDirect(string url, Hashtable data, Func<WWW, int> callbackFunction)
        {
            url = BuildDirectURL(JM_HttpType.GET, url, data);
            PR_Config.Log("GET " + url);
            // SendRequest ignores the int that the callback returns.
            StartCoroutine(SendRequest(new WWW(url), callbackFunction));
        }

        public void HttpPostDirect(string url, Hashtable data, Func<WWW, int> callbackFunction)
        {
            HttpPostDirect(url, data, null, callbackFunction);
        }

        public void HttpPostDirect(string url, Hashtable data, Hashtable headers, Func<WWW, int> callbackFunction)
        {
            WWWForm form = new WWWForm();
            if (data != null)
            {
                foreach (DictionaryEntry entry in data)
                    form.AddField(entry.Key.ToString(), ValueText(entry.Value));
            }

            // Starting from the form's own headers keeps its content type. A key in headers with
            // the same name replaces that entry, and other keys are added.
            Dictionary<string, string> formHeaders = form.headers;
            if (headers != null)
            {
                foreach (DictionaryEntry entry in headers)
                    formHeaders[entry.Key.ToString()] = ValueText(entry.Value);
            }

            PR_Config.Log("POST " + url);
            StartCoroutine(SendRequest(new WWW(url, form.data, formHeaders), callbackFunction));
        }

        public string BuildDirectURL(JM_HttpType type, string url, Hashtable data)
        {
            // Only a GET with data changes the URL; POST data travels in the form instead.
            if (type != JM_HttpType.GET || data == null || data.Count == 0)
                return url;

            StringBuilder builder = new StringBuilder(url);
            builder.Append(url.Contains("?") ? "&" : "?");
            bool first = true;
            foreach (DictionaryEntry entry in data)
            {
                if (!first)
                    builder.Append("&");
                builder.Append(WWW.EscapeURL(entry.Key.ToString())).Append("=").Append(WWW.EscapeURL(ValueText(entry.Value)));
                first = false;
            }
            return builder.ToString();
        }

        //A table or list goes as its JSON text, anything else as plain text
        static string ValueText(object value)
        {
            // Null becomes empty text. Numbers use the invariant culture, so 1.5 is sent as "1.5"
            // whatever the device locale.
            if (value == null)
                return "";
            if (value is Hashtable)
                return PR_Extensions.toJson((Hashtable)value);
            // Tokens are written as compact JSON without indentation.
            if (value is JToken)
                return ((JToken)value).ToString(Newtonsoft.Json.Formatting.None);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        IEnumerator SendRequest(WWW www, Func<WWW, int> callbackFunction)
        {
            // Yielding the WWW suspends the coroutine until the request finishes.
            yield return www;

            // The status code is read only when there is no transport error, and only the code 426
            // triggers the upgrade event.
            if (!string.IsNullOrEmpty(www.error))
                PR_Config.Log("Request failed: " + www.url + " : " + www.error);
            else if (PR_Resource.GetStatusCode(www.text) == UpgradeRequiredCode)
                PR_Events.FireOnAppUpgraded(true);

            if (callbackFunction != null)
                callbackFunction(www);
        }
    }
}
