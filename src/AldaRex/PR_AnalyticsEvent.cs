/*
 * Sends analytics events to the backend and fetches the event data for the current player or for
 * all players. Each static entry point creates a new instance and calls its instance counterpart.
 * That method starts a parameter table with AddAppDetails and sends it through the inherited Get
 * or Post. Posting an event first stores the event type, the full parameter table and the caller's
 * callback on the instance, because callBackAnalytics needs all three when the response arrives.
 * On success the parsed response replaces the stored user profile and a user refresh event fires.
 * On a network error a logged-in player's event is queued in the offline cache instead.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_AnalyticsEvent : PR_Resource
    {
        /// <summary>
        /// Callback kept on the instance so callBackAnalytics can pass the raw response on to the
        /// caller.
        /// </summary>
        private Func<WWW, int> callbackMiddleware;
        /// <summary>
        /// Holds the whole request table (app details, event_id, type and serialised data), not
        /// just the caller's table, so an offline-cache entry can later replay the exact request.
        /// </summary>
        private Hashtable custom_data;

        public string user_id = "";
        public string player_id = "";
        public int count_right;
        public int count_wrong;
        public int total_count;
        public string name = "";
        public string email = "";
        public string gender = "";
        public string fb_id = "";
        public string type = "";
        public JObject data;

        public PR_AnalyticsEvent() { }

        public PR_AnalyticsEvent(JObject data)
        {
            SetData(data);
        }


        /// <summary>
        /// Fills the profile fields as strings and the three counters as ints, and takes the nested
        /// "data" value as a JSON object.
        /// </summary>
        public override void SetData(JObject data)
        {
            base.SetData(data);

            user_id = PR_Utility.ParseString(data, "user_id", false);
            player_id = PR_Utility.ParseString(data, "player_id", false);

            name = PR_Utility.ParseString(data, "name", false);
            email = PR_Utility.ParseString(data, "email", false);
            gender = PR_Utility.ParseString(data, "gender", false);
            fb_id = PR_Utility.ParseString(data, "fb_id", false);
            type = PR_Utility.ParseString(data, "type", false);
            count_right = PR_Utility.ParseInt(data, "count_right");
            count_wrong = PR_Utility.ParseInt(data, "count_wrong");
            total_count = PR_Utility.ParseInt(data, "total_count");
            this.data = PR_Utility.ParseHashtable(data, "data");
        }


        /// <summary>
        /// A new instance per call keeps each request's type, payload and callback separate from
        /// those of any other request still waiting for its response.
        /// </summary>
        public static void AddAnalytics(string event_id, string type, Hashtable custom_data, Func<WWW, int> callbackFunction = null)
        {
            PR_AnalyticsEvent tempObj = new PR_AnalyticsEvent();
            tempObj.AddAnalyticsInternal(event_id, type, custom_data, callbackFunction);
        }

        public static void GetPlayerAnalyticsData(Func<WWW, int> callbackFunction = null)
        {
            PR_AnalyticsEvent tempObj = new PR_AnalyticsEvent();
            tempObj.GetPlayerAnalyticsDataInternal(callbackFunction);
        }

        public static void GetAllPlayersAnalyticsData(Func<WWW, int> callbackFunction = null)
        {
            PR_AnalyticsEvent tempObj = new PR_AnalyticsEvent();
            tempObj.GetAllPlayersAnalyticsDataInternal(callbackFunction);
        }


        /// <summary>
        /// The caller's table is serialised with toJson before it is added, so "data" travels as
        /// one string value inside the request table. The response goes to callBackAnalytics rather
        /// than straight to the caller.
        /// </summary>
        public void AddAnalyticsInternal(string event_id, string type, Hashtable custom_data, Func<WWW, int> callbackFunction = null)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);
            param.Add("event_id", event_id);
            param.Add("type", type);
            param.Add("data", custom_data.toJson());

    

            // These must be set before Post, because the failure branch of callBackAnalytics reads
            // them to build the offline-cache entry.
            this.type = type;
            this.custom_data = param;

            this.callbackMiddleware = callbackFunction;

            Post("/analytics/events", param, callBackAnalytics);
        }

        public void GetPlayerAnalyticsDataInternal(Func<WWW, int> callbackFunction)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            this.callbackMiddleware = callbackFunction;
            // The response goes straight to the caller's callback, so this read never updates the
            // profile and is never cached offline.
            Get("/analytics/events", param, callbackFunction);
        }

        public void GetAllPlayersAnalyticsDataInternal(Func<WWW, int> callbackFunction)
        {
            Hashtable param = new Hashtable();
            AddAppDetails(ref param);

            this.callbackMiddleware = callbackFunction;
            Get("/analytics/events/all", param, callbackFunction);
        }

        /// <summary>
        /// Runs the caller's callback before the profile changes, so the caller sees the raw
        /// response first. It returns 0 on every path.
        /// </summary>
        protected int callBackAnalytics(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                // LoadData parses the body and writes the server status into code, which starts at
                // -1.
                Hashtable userJson = LoadData(www.text, out code);

                if (this.callbackMiddleware != null)
                {
                    callbackMiddleware(www);
                }

                if (code == 200)
                {
                    // The whole parsed body is serialised back into PR_Profile.User before
                    // listeners are told to refresh.
                    PR_Profile.User = userJson.toJson();
                    PR_Events.FireUserRefreshEvent(true);
                }
                else
                {
                    PR_Events.FireUserRefreshEvent(true);
                }
            }
            else
            {           
                // Only a logged-in player's event is cached; a guest's failed event is dropped.
                // NeedSync marks the profile for a later sync, and the entry keeps cache_type,
                // type and the full request table.
                if (PR_User.LoggedIn)
                {
                    PlayerProfile.NeedSync = true;
                    Hashtable cacheData = new Hashtable();
                    cacheData.Add("cache_type", "analytics_event");
                    cacheData.Add("type", this.type);
                    cacheData.Add("data", this.custom_data);
                    
                    PR_OfflineCacheManager.AddToOfflineCache("event-caches.data", cacheData.toJson());
                }

                if (this.callbackMiddleware != null)
                {
                    callbackMiddleware(www);
                }

            }
            return 0;
        }
    }
}
