/*
 * Fetches a settings record by slug. Through its default handler, it stores the returned "data"
 * object as the global configuration on PR_Profile. GetSettings defaults the slug to
 * "global-settings" and issues a GET to /settings on a new instance. SetData fills type, slug,
 * data and the timestamps from a Hashtable.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using Newtonsoft.Json;

namespace AldaRex
{
    public class PR_Setting : PR_Resource
    {
        public string type;
        public string slug;
        public Hashtable data;

        public PR_Setting ()
        {
        }

        public PR_Setting (Hashtable data)
        {
            SetData (data);
        }

        /// <summary>
        /// Takes a Hashtable rather than a JObject and sets the timestamps itself instead of
        /// calling base.SetData.
        /// </summary>
        public void SetData(Hashtable data)
        {
            type = PR_Utility.ParseString(data, "type");
            slug = PR_Utility.ParseString(data, "slug");
            this.data = PR_Utility.ParseHashtable(data, "data");

            updated_at = PR_Utility.ParseDate (data, "updated_at");
            created_at = PR_Utility.ParseDate (data, "created_at");
        }

        public static void GetSettings(string slug = "global-settings", Func<WWW, int> callbackFunction = null)
        {
            PR_Setting s = new PR_Setting ();
            s.Get (slug, callbackFunction);
        }

        public void Get(string slug, Func<WWW, int> callbackFunction = null)
        {
            Hashtable queryParams = new Hashtable ();
            AddAppDetails (ref queryParams);
            queryParams.Add ("slug", slug);

            // When the caller supplies a callback, callBackInfo does not run, so this call leaves
            // ConfigGlobalSettings unchanged.
            if(callbackFunction == null)
                Get ("/settings", queryParams, callBackInfo);
            else
                Get ("/settings", queryParams, callbackFunction);
        }

        protected int callBackInfo(WWW www)
        {
            if (string.IsNullOrEmpty (www.error))
            {
                int statusCode = -1;
                Hashtable data = LoadData (www.text, out statusCode);

                if (statusCode == 200)
                {
                    // Only the "data" sub-table is kept. On a non-200 status or a transport error,
                    // the previous ConfigGlobalSettings stays as it was.
                    PR_Profile.ConfigGlobalSettings = PR_Extensions.toJson(PR_Utility.ParseHashtable(data, "data"));
                }
            } else
            {
				// Errors are logged only outside release builds, and nothing is shown to the user.
				if (!PR_Config.bReleaseVersion) 
				{
					Debug.Log (www.error);
				}
            }
            return 0;
        }
    }

}
