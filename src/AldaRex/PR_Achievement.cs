/*
 * Holds one achievement's type, title, description and points, and sends the player-achievement
 * requests to the server. Create posts an achievement id to the player's achievement list, Get
 * reads that list and GetConfig reads the achievement definitions. Each request adds the shared
 * app details to its arguments first. When the caller gives no callback, callBackDefault receives
 * the response.
 */
using UnityEngine;
using System.Collections;

namespace AldaRex
{
    public class PR_Achievement : PR_Resource
    {
        public string type = "", title = "", description;
        public int points;

        public PR_Achievement()
        { }

        public PR_Achievement(Hashtable data)
        {
            SetData(data);
        }

        /// <summary>
        /// Overwrites all four fields from the given table, so any values set earlier are replaced
        /// even when a key is absent from it.
        /// </summary>
        public void SetData(Hashtable data)
        {
            type = PR_Utility.ParseString(data, "type");
            title = PR_Utility.ParseString(data, "title");
            description = PR_Utility.ParseString(data, "description");
            points = PR_Utility.ParseInt(data, "points");
        }

        public void Create(string achievement_id, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            // The app details go in before the achievement id, so every request carries them
            // alongside the id.
            PR_Resource.AddAppDetails(ref requestArgList);

            requestArgList.Add("achievement_id", achievement_id);

            if(callbackFunction == null)
                Post("/player/achievements", requestArgList, callBackDefault);
            else
                Post("/player/achievements", requestArgList, callbackFunction);
        }

        public void Get(System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            if (callbackFunction == null)
                Get("/player/achievements", requestArgList, callBackDefault);
            else
                Get("/player/achievements", requestArgList, callbackFunction);
        }

        public void GetConfig(System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable requestArgList = new Hashtable();

            PR_Resource.AddAppDetails(ref requestArgList);

            if (callbackFunction == null)
                Get("/achievement/configs", requestArgList, callBackDefault);
            else
                Get("/achievement/configs", requestArgList, callbackFunction);
        }

        /// <summary>
        /// Fallback response handler: it logs the body on success or the error text on failure, but
        /// only when PR_Config.bReleaseVersion is false, and it returns 0 either way.
        /// </summary>
        int callBackDefault(WWW www)
        {
            if (www.error == null)
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.text);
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
