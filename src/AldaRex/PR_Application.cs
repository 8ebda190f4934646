/*
 * Holds the application record the backend returns and fetches it from "/applications". SetData
 * copies keys, version numbers and bundle codes, and keeps the title, store links and both
 * descriptions as language- or store-keyed JSON objects. It then converts the "mm" Unicode text of
 * title, desc_short and desc_long to Zawgyi and writes it back into each object. The read-only
 * properties each pick one entry from those objects; title_mm reads the "zawgyi" entry that
 * SetData writes. Get sends the request and passes the response to the caller's callback, or to
 * callBackInfo when no callback is given.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Application : PR_Resource
    {
        public string coda_api_key = "";
        public string app_id = "";
        public string app_key = "";
        public string app_secret = "";
        public float version = 0;
        public float version_ios = 0;
        public int bundle_code = 0;
        public int bundle_code_android = 0;
        public int bundle_code_android_int = 0;
        public int bundle_code_ios = 0;

        /// <summary>
        /// Objects keyed by language ("en", "mm", plus the "zawgyi" entry SetData writes) or, for
        /// store_links, by store name.
        /// </summary>
        public JObject title;
        public JObject store_links;
        public JObject desc_short;
        public JObject desc_long;
        public DateTime released_date;

        public string title_en
        {
            get
            {
                return PR_Utility.ParseString(title, "en", false);
            }
        }
        /// <summary>
        /// Reads "zawgyi", not "mm", so it returns the converted text that SetData stores.
        /// </summary>
        public string title_mm
        {
            get
            {
                return PR_Utility.ParseString(title, "zawgyi", false);
            }
        }
        /// <summary>
        /// This and the next three properties each read one store key from store_links.
        /// </summary>
        public string link_appstore
        {
            get
            {
                return PR_Utility.ParseString(store_links, "appstore", false);
            }
        }
        public string link_windows_universal
        {
            get
            {
                return PR_Utility.ParseString(store_links, "windows_universal", false);
            }
        }
        public string link_playstore
        {
            get
            {
                return PR_Utility.ParseString(store_links, "playstore", false);
            }
        }
        public string link_direct_apk
        {
            get
            {
                return PR_Utility.ParseString(store_links, "direct_apk", false);
            }
        }

        public PR_Application() { }

        public PR_Application(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            coda_api_key = PR_Utility.ParseString(data, "coda_api_key", false);
            app_id = PR_Utility.ParseString(data, "app_id", false);
            app_key = PR_Utility.ParseString(data, "app_key", false);
            app_secret = PR_Utility.ParseString(data, "app_secret", false);
            version = PR_Utility.ParseFloat(data, "version");
            version_ios = PR_Utility.ParseFloat(data, "version_ios");
            bundle_code_android = PR_Utility.ParseInt(data, "bundle_code_android");
            bundle_code_ios = PR_Utility.ParseInt(data, "bundle_code_ios");
            bundle_code_android = PR_Utility.ParseInt(data, "bundle_code_android");
            bundle_code_android_int = PR_Utility.ParseInt(data, "bundle_code_android_int");

            title = PR_Utility.ParseHashtable(data, "title");
            store_links = PR_Utility.ParseHashtable(data, "store_links");
            desc_short = PR_Utility.ParseHashtable(data, "desc_short");
            desc_long = PR_Utility.ParseHashtable(data, "desc_long");

            // bundle_code copies the Android value; the iOS code is kept only in bundle_code_ios.
            bundle_code = bundle_code_android;
            released_date = PR_Utility.ParseDate(data, "released_date");
            updated_at = PR_Utility.ParseDate(data, "updated_at");


            // append Zawgyi Version
            string converted = PR_CodeConverter.ConvertUnicodeToZawgyi(PR_Utility.ParseString(title, "mm", false));
            // title is passed by ref so the helper can write the converted text into it under
            // "zawgyi", where title_mm reads it.
            PR_Utility.SetString(ref title, "mm", "zawgyi", converted);

            string converted2 = PR_CodeConverter.ConvertUnicodeToZawgyi(PR_Utility.ParseString(desc_short, "mm", false));
            PR_Utility.SetString(ref desc_short, "mm", "zawgyi", converted2);

            string converted3 = PR_CodeConverter.ConvertUnicodeToZawgyi(PR_Utility.ParseString(desc_long, "mm", false));
            PR_Utility.SetString(ref desc_long, "mm", "zawgyi", converted3);
        }

       /// <summary>
       /// Returns the Play Store link on every platform.
       /// </summary>
       public string GetDownloadLink()
        {
            return link_playstore;
        }

        public static void GetApplicationInfo(Func<WWW, int> callbackFunction = null)
        {
            PR_Application tempObj = new PR_Application();
            tempObj.Get(callbackFunction);
        }

        public void Get(Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            // With no callback, the built-in callBackInfo handles the response.
            if (callbackFunction == null)
                Get("/applications", param, callBackInfo);
            else
                Get("/applications", param, callbackFunction);
        }

        /// <summary>
        /// Parses a successful body into a JObject and builds an application from it. It returns 0
        /// on every path.
        /// </summary>
        protected int callBackInfo(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                JObject json_data = LoadJData(www.text, out code);
                PR_Application temp_app = new PR_Application(json_data);
                
            }
            else
            {
                // Errors are logged only in non-release builds.
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.error);
            }
            return 0;
        }
    }
}
