/*
 * Holds a configuration record and fetches one by slug, defaulting to "config_type_01", from
 * "/configurations". SetData takes a Hashtable and reads type, slug, the nested data table and
 * updated_at. When no callback is given, callBackInfo stores the response's "data" object,
 * serialised, in PR_Profile.Configuration, but only for status 200.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Configuration : PR_Resource
    {
        public string type;
        public string slug;
        public Hashtable data;

        public PR_Configuration() { }

        public PR_Configuration(Hashtable data)
        {
            SetData(data);
        }

        public void SetData(Hashtable data)
        {
            this.type = PR_Utility.ParseString(data, "type");
            this.slug = PR_Utility.ParseString(data, "slug");
            this.data = PR_Utility.ParseHashtable(data, "data");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public static void GetConfiguration(string slug = "config_type_01", Func<WWW, int> callbackFunction = null)
        {
            PR_Configuration tempObj = new PR_Configuration();
            tempObj.Get(slug, callbackFunction);
        }

        public void Get(string slug, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);
            param.Add("slug", slug);
            // With no callback, the built-in callBackInfo handles the response.
            if (callbackFunction == null)
                Get("/configurations", param, callBackInfo);
            else
                Get("/configurations", param, callbackFunction);
        }

        /// <summary>
        /// A successful request with a non-200 code leaves the stored configuration unchanged. A
        /// network error is logged only in non-release builds. It returns 0 on every path.
        /// </summary>
        protected int callBackInfo(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                Hashtable json_data = LoadData(www.text, out code);

                if (code == 200)
                {
                    PR_Profile.Configuration = PR_Utility.ParseHashtable(json_data, "data").toJson();
                }
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.error);
            }

            return 0;
        }
    }
}
