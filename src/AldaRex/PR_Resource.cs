/*
 * Shared base for server-backed records, plus the request plumbing every resource uses. Instances
 * parse JSON carrying an _id object with $oid, created_at, updated_at, and per-language title and
 * description objects, then pick the localised strings for the player's chosen language. Static
 * helpers add app credentials to query data or as two JWT headers, and decode the server's {code,
 * message} envelope. Requests go out as GET or POST through PR_Connector to the configured host.
 * The protected callbacks are default response handlers that subclasses pass along with their
 * requests.
 */
using System;

using Newtonsoft.Json.Linq;
using System.Collections;

using UnityEngine;
using DG.Tweening;
using JWT.Algorithms;
using JWT.Builder;

namespace AldaRex
{
	public class PR_Resource
	{
		/// <summary>
		/// Raw _id object, which the ID property reads $oid from. Only the JObject overload of
		/// SetData fills it.
		/// </summary>
		public JObject _id;
		public string my_id;
		public DateTime created_at;
		public DateTime updated_at;
		

		public JObject title = new JObject ();
		public JObject description = new JObject ();
        public string localised_title = "";
        public string localised_description = "";

        public string languageCode = "en";

        /// <summary>
        /// Taken from PR_Config when the instance is created.
        /// </summary>
        public string secret_code = PR_Config.SecretCode;

        /// <summary>
        /// Optional follow-up invoked at the end of callBackUpdatePlayerInfo.
        /// </summary>
        protected Func<WWW, int> callbackMiddlewarePlayer;

        protected Func<WWW,int> callerCallback;
 
        public string ID
		{
			get{ return PR_Utility.ParseString (_id, "$oid", false); }
		}

		public static string AppID
		{
			get{ return PR_Config.instance.serverConfig.AppID; }
		}

		public static string AppKey
		{
			get{ return PR_Config.instance.serverConfig.AppKey; }
		}
	
		protected virtual String Host() { return PR_Config.instance.Host;}

        /// <summary>
        /// Takes the id and dates from data. The localised strings come from the title and
        /// description JObjects already on the instance, because this overload reads no title or
        /// description from data.
        /// </summary>
        public virtual void SetData(Hashtable data) {

            this.my_id = PR_Utility.ParseString(PR_Utility.ParseHashtable(data, "_id"), "$oid");
            this.languageCode = GetlanguageCode(); 
            localised_title = PR_Utility.ParseString(this.title, this.languageCode,false);
            localised_description = PR_Utility.ParseString(this.description, this.languageCode,false);
            if (this.languageCode == "mm")
            {
                localised_title = Lordatec.MMText.MMText.processText(localised_title, Lordatec.MMText.MMText.TEXT_UNICODE, true, true);
                localised_description = Lordatec.MMText.MMText.processText(localised_description, Lordatec.MMText.MMText.TEXT_UNICODE, true, true);
            }
            this.created_at = PR_Utility.ParseDate(data, "created_at");
			this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public virtual void SetData(JObject data)
		{
			this._id = PR_Utility.ParseHashtable (data, "_id");
			// Ids arrive either as {"_id":{"$oid":"abc"}} or as {"_id":"abc"}. Both give my_id
			// "abc"; the second form goes through the fallback below.
			this.my_id = PR_Utility.ParseString (PR_Utility.ParseHashtable (data, "_id"), "$oid",false);
            if (this.my_id == "")
            {
                this.my_id = PR_Utility.ParseString(data, "_id", false);
            }
            this.created_at = PR_Utility.ParseDate(data, "created_at");

            // The language code must be resolved before the localised strings are looked up by it.
            // For example, a title of {"en":"Cat"} with English selected gives "Cat".
            this.languageCode = GetlanguageCode();
            this.title = PR_Utility.ParseHashtable(data, "title");
			this.description = PR_Utility.ParseHashtable (data, "description");

            this.localised_title = PR_Utility.ParseString(this.title, this.languageCode,false);
            this.localised_description = PR_Utility.ParseString(this.description, this.languageCode,false);
            // Myanmar text goes through MMText.processText with TEXT_UNICODE before use.
            if (this.languageCode == "mm")
            {
                localised_title = Lordatec.MMText.MMText.processText(localised_title, Lordatec.MMText.MMText.TEXT_UNICODE, true, true); 
                localised_description = Lordatec.MMText.MMText.processText(localised_description, Lordatec.MMText.MMText.TEXT_UNICODE, true, true); 
            }
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        /// <summary>
        /// Maps the profile's language name to a short code and also stores it in languageCode. For
        /// example, "Thailand" gives "th", while any unlisted name, including null, falls to "mm".
        /// </summary>
        protected string GetlanguageCode()
        {
            this.languageCode  =  PlayerProfile.Language;

            switch(this.languageCode)
            {
                case "English":
                    languageCode = "en";
                    break;
                case "Myanmar":
                    languageCode = "mm";
                    break;
                case "Thailand":
                    languageCode = "th";
                    break;
                case "Malaysia":
                    languageCode = "my";
                    break;
                default:
                    languageCode = "mm";
                    break;
            }

            return this.languageCode;
        }

		/// <summary>
		/// Expects {"code":..., "message":{...}} and returns the message object, with statusCode
		/// taken from the envelope whatever its value. Invalid JSON, a top level that is not an
		/// object, or a missing key leaves statusCode at -1 and returns an empty Hashtable;
		/// exceptions are caught and discarded.
		/// </summary>
		public static Hashtable LoadData(string strContent,out int statusCode)
		{
			Hashtable resdata = new Hashtable ();
			statusCode = -1;
			try {
				resdata = (Hashtable)MiniJSON.jsonDecode (strContent);
				
				if (resdata != null && resdata.ContainsKey ("message") && resdata.ContainsKey ("code")) {
					statusCode = PR_Utility.ParseInt (resdata, "code");
					return PR_Utility.ParseHashtable (resdata, "message");
				}
			} catch (Exception e) {
			}

			return new Hashtable ();
		}

        /// <summary>
        /// JSON.NET version of LoadData with the same rules. JObject.Parse throws on input that is
        /// not an object, and that is caught to give -1 and an empty JObject.
        /// </summary>
        public static JObject LoadJData(string strContent, out int statusCode)
        {
            JObject resdata = new JObject();
            statusCode = -1;
            try
            {
                resdata = JObject.Parse(strContent);
                if (resdata != null && resdata["message"] != null && resdata["code"] != null)
                {
                    statusCode = PR_Utility.ParseInt(resdata, "code");
                    return PR_Utility.ParseHashtable(resdata, "message");
                }
            }
            catch (Exception e)
            {
            }

            return new JObject();
        }

        /// <summary>
        /// Reads only the code field, so a reply without a message still yields its code.
        /// Unparsable text gives -1.
        /// </summary>
        public static int GetStatusCode(string strContent)
        {
            JObject resdata = new JObject();
            int statusCode = -1;
            try
            {
                resdata = JObject.Parse(strContent);
                if (resdata != null && resdata["code"] != null)
                {
                    statusCode = PR_Utility.ParseInt(resdata, "code");
                }
            }
            catch (Exception e)
            {
            }

            return statusCode;
        }

        /// <summary>
        /// Returns the message field when the text parses as JSON, and the raw text when it
        /// doesn't. For example, "Timeout" comes back as "Timeout".
        /// </summary>
        public static String LoadMessage(string strContent)
        {

            try
            {
                return PR_Utility.ParseString(JObject.Parse(strContent), "message",false);
            }
            catch (Exception e)
            {
            }

            return strContent;
        }

        /// <summary>
        /// Adds credentials and client info with Hashtable.Add, so data must not already hold any
        /// of these keys or an ArgumentException is thrown. random_seed is the UTC tick count
        /// halved by integer division; for example, 7 ticks gives 3.
        /// </summary>
        public static void AddAppDetails(ref Hashtable data)
        {
            data.Add("app_id", AppID);
            data.Add("app_key", AppKey);
            data.Add("secret_code", PR_Config.SecretCode);
            data.Add("access_token", PR_Profile.AccessToken);
            data.Add("random_seed", (DateTime.UtcNow.Ticks/2));
            data.Add("application_code", "mm");
            data.Add("platform", PR_Config.Platform);
            data.Add("bundle_code", (int)PR_NativeWrapper.GetCurAppBundleVersion());
        }

        public static void AddEducationClubDetails(ref Hashtable data)
        {
            data.Add("app_id", "YOUR_APP_ID");
            data.Add("app_key", "YOUR_APP_KEY");
            data.Add("secret_code", PR_Config.SecretCode);
            data.Add("access_token", PR_Profile.AccessToken);
            data.Add("random_seed", (DateTime.UtcNow.Ticks/ 2));
            data.Add("application_code", "mm");
            data.Add("platform", PR_Config.Platform);
            data.Add("bundle_code", (int)PR_NativeWrapper.GetCurAppBundleVersion());
        }

        /// <summary>
        /// Builds two HS256 tokens. app_info is signed with the config secret and names the app.
        /// app_auth is signed with the per-profile AppSecret and carries the access token,
        /// platform, bundle code and a seed of Unix seconds halved (101 gives 50). Indexer
        /// assignment means a second call on the same headers replaces both tokens instead of
        /// throwing.
        /// </summary>
        public static void AddJWTAppInfo(ref Hashtable headers)
        {
            var appJWTToken = new JwtBuilder()
                            .WithAlgorithm(new HMACSHA256Algorithm()) // symmetric
                            .WithSecret(PR_Config.SecretCode)
                            .AddClaim("app_id", AppID)
                            .AddClaim("app_key", AppKey)
                            .Build();

            long unixTimestamp = new DateTimeOffset(System.DateTime.UtcNow).ToUnixTimeSeconds();

            var JWTToken = new JwtBuilder()
                            .WithAlgorithm(new HMACSHA256Algorithm()) // symmetric
                            .WithSecret(PR_Profile.AppSecret)
                            .AddClaim("access_token", PR_Profile.AccessToken)
                            .AddClaim("platform", PR_Config.Platform)
                            .AddClaim("bundle_code", (int)PR_NativeWrapper.GetCurAppBundleVersion())
                            .AddClaim("random_seed", (unixTimestamp/2))
                            .AddClaim("application_code", "mm")
                            .Build();

            headers["app_info"] = appJWTToken;
            headers["app_auth"] = JWTToken;
        }

        /// <summary>
        /// Unlike LoadData, the message array is returned only when code is 200. Any other code is
        /// still reported through statusCode but yields an empty ArrayList.
        /// </summary>
        public static ArrayList LoadDataArray(string strContent, out int statusCode)
        {
            Hashtable resdata = new Hashtable();
            statusCode = -1;
            try {
                resdata = (Hashtable)MiniJSON.jsonDecode (strContent);

			if (resdata != null && resdata.ContainsKey ("message") && resdata.ContainsKey ("code")) {
				statusCode = PR_Utility.ParseInt (resdata, "code");
				if (statusCode == 200) {
						return PR_Utility.ParseArrayList (resdata, "message");
				}
			} }
			catch (Exception e) {
			}

			return new ArrayList ();
		}

        /// <summary>
        /// Same rules as LoadDataArray, using JSON.NET.
        /// </summary>
        public static JArray LoadJDataArray(string strContent, out int statusCode)
        {
            JObject resdata = new JObject();
            statusCode = -1;
            try
            {
                resdata = JObject.Parse(strContent);

                if (resdata != null && resdata["message"] != null && resdata["code"] != null)
                {
                    statusCode = PR_Utility.ParseInt(resdata, "code");
                    if (statusCode == 200)
                    {
                        return PR_Utility.ParseArray(resdata, "message");
                    }
                }
            }
            catch (Exception e)
            {
            }

            return new JArray();
        }

        /// <summary>
        /// Prefers the envelope's message and shows the raw text if that is null or empty. Only the
        /// message path passes true to Show.
        /// </summary>
        public static void ShowMessage(string txtMessage)
        {

            string message = LoadMessage(txtMessage);
            if(!string.IsNullOrEmpty(message))
            {
                Box_Toast.instance.Show(message, true);
            }else
            {
                Box_Toast.instance.Show(txtMessage);                 
            }

        }
        /// <summary>
        /// Requests /check_connection on the configured host with no query data.
        /// </summary>
        public static void CheckInternetConnection(Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpGetDirect(PR_Config.instance.Host + "/check_connection", null, callbackFunction);
        }

        /// <summary>
        /// Fallback handler when a caller gives no callback. It logs the body or the error only in
        /// non-release builds and otherwise does nothing.
        /// </summary>
        protected int callBackDefault(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log(www.text);
                }
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                {
                    Debug.Log(www.error);
                }
            }
            return 0;
        }

        /// <summary>
        /// Like callBackUpdateCredits but parsed with LoadJData, and failures show the raw body or
        /// error in a message box instead of a toast. callbackMiddlewarePlayer runs last in every
        /// case.
        /// </summary>
        protected int callBackUpdatePlayerInfo(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                Box_BusyIndicator.instance.Hide();
                int code = -1;
                JObject h = LoadJData(www.text, out code);
                if (code == 200)
                {
                    PR_Profile.Player = h.ToString();
                    GlobalVariables.Player = PR_Player.Player;
                    if (GlobalVariables.Player.is_banned)
                    {
                        Box_Message.instance.Show(null, "ID_Warning", "ID_BannedMessage", MessageBoxType.NO_BUTTONS, -1, true);
                        PR_User.Logout();

                        PR_Events.FirePlayerRefreshEvent(true);
                    }
                    else
                    {
                        PR_Events.FirePlayerRefreshEvent(true);
                    }

                }
                else
                {
                    Box_Message.instance.Show(null, "Error", www.text);
                }
            }
            else
            {
                Box_Message.instance.Show(null, "Error", www.error);
            }


            if (callbackMiddlewarePlayer != null)
            {
                callbackMiddlewarePlayer(www);
            }
            return 0;
        }
        
      
        /// <summary>
        /// Uses the URL exactly as given. Get and Post below prefix the configured host, and the
        /// relative paths used with them start with a slash, such as "/education/poems".
        /// </summary>
        public static void GetDirect(string direct_url, Hashtable data, Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpGetDirect(direct_url, data, callbackFunction);
        }
        public static void Get(string relativeUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpGetDirect (PR_Config.instance.Host + relativeUrl, data, callbackFunction);
        }

        public static void Post(string relativeUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpPostDirect (PR_Config.instance.Host + relativeUrl, data, callbackFunction);
        }

        /// <summary>
        /// Overload used for signed requests, with headers filled by AddJWTAppInfo.
        /// </summary>
        public static void Post(string relativeUrl, Hashtable data, Hashtable headers, Func<WWW, int> callbackFunction = null)
        {
            PR_Connector.instance.HttpPostDirect (PR_Config.instance.Host + relativeUrl, data, headers, callbackFunction);
        }
    }
}
