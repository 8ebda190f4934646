/*
 * Sends player-account changes (credits, gems, custom data fields, subscription days) and
 * time-stamp checks to the server, then applies the player profile that comes back. Each public
 * static method builds a new instance and calls its Internal counterpart. That method packs the
 * fields into a Hashtable, signs the request with JWT headers from PR_Resource.AddJWTAppInfo, and
 * posts it with callBackUpdateCredits as the response handler. The caller's callback is kept in an
 * instance field and runs only after the profile update, ban check and toasts. Because each static
 * wrapper makes its own instance, one request's stored callback cannot replace another's.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

namespace AldaRex
{
    public class PR_PlayerBase : PR_Resource
    {
        /// <summary>
        /// Caller callback for the credit, gem, custom-data and default subscription requests. It
        /// is set only when a non-null callback is passed, and it is invoked at the very end of
        /// callBackUpdateCredits.
        /// </summary>
        protected Func<WWW, int> callbackCredits ;
        protected Func<WWW, int> callbackReport ;
        /// <summary>
        /// Invoked at the end of callbackUpdateKeyValueField, even when an exception was caught
        /// inside that handler.
        /// </summary>
        protected Func<WWW, int> callBackMiddleware ;

        /// <summary>
        /// The time-stamp helpers send no JWT headers, and the reply goes straight to the caller's
        /// callback with no profile handling.
        /// </summary>
        public static void GetServerTimeStamp(Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.GetServerTimeStampInternal(callbackFunction);
        }

        public static void TestTimeStamp(Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.TestTimeStampInternal(callbackFunction);
        }
      
        /// <summary>
        /// The caller's callback runs only after callBackUpdateCredits has stored the new profile
        /// and fired the refresh event.
        /// </summary>
        public static void AddCredits(long credits, string iapID,string gameType,Func<WWW, int> callbackFunction = null)
        {
            PR_PlayerBase player = new PR_PlayerBase();
            player.AddCreditsInternal(credits,iapID,gameType,callbackFunction);
        }

        public static void AddGems(long gems, string iapID, string gameType, Func<WWW, int> callbackFunction = null)
        {
            PR_PlayerBase player = new PR_PlayerBase();
            player.AddGemsInternal(gems, iapID, gameType, callbackFunction);
        }

        /// <summary>
        /// The Internal method takes the value first and the field name second, so the arguments
        /// are swapped when handed off.
        /// </summary>
        public static void AddStringCustomDataField(string field,string val, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.AddStringCustomDataFieldInternal(val,field,callbackFunction);
        }

        public static void RemoveStringCustomDataField(string field, string val, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.RemoveStringCustomDataFieldInternal(val, field, callbackFunction);
        }

        public static void AddCustomDataField(string field, int amount, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.AddCustomDataFieldInternal(field, amount, callbackFunction);
        }

        public static void UpdateCustomDataField(string field, object data, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.UpdateCustomDataFieldInternal(field, data, callbackFunction);
        }

        public static void ExtendSubscriptionDays(int days, string iapID, string gameType, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.ExtendSubscriptionDaysInternal(days, iapID, gameType, callbackFunction);
        }

        private void GetServerTimeStampInternal(Func<WWW, int> callbackFunction = null)
        {
            // Whole Unix seconds of the current UTC time, sent as the client_time_stamp query
            // field.
            long client_time_stamp = new DateTimeOffset(System.DateTime.UtcNow).ToUnixTimeSeconds();
            Hashtable data = new Hashtable();
            data.Add("client_time_stamp", client_time_stamp);
            Get("/test/get_server_time_stamp", data, callbackFunction);
        }

        private void TestTimeStampInternal(Func<WWW, int> callbackFunction = null)
        {
            long client_time_stamp = new DateTimeOffset(System.DateTime.UtcNow).ToUnixTimeSeconds();
            Hashtable data = new Hashtable();
            data.Add("client_time_stamp", client_time_stamp);
            Get("/test/get_time_stamp", data, callbackFunction);
        }

        /// <summary>
        /// Posts a signed credit top-up. The response always goes to callBackUpdateCredits, which
        /// refreshes the local player and then calls callbackCredits if one was given.
        /// </summary>
        protected void AddCreditsInternal(long credits_to_add,string iap_id, string game_type, Func<WWW, int> callbackFunction = null )
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("credits_to_add", credits_to_add);
            data.Add("iap_id", iap_id);
            data.Add("game_type", game_type);
            // The stored callback is overwritten only when one is supplied, so a null argument
            // leaves any earlier callback on this instance in place.
            if(callbackFunction != null ){
                callbackCredits = callbackFunction;
            }
            Post("/v2/player/credits",data,headers,callBackUpdateCredits);
        }

        protected void AddGemsInternal(long gems_to_add, string iap_id, string game_type, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("gems_to_add", gems_to_add);
            data.Add("iap_id", iap_id);
            data.Add("game_type", game_type);
            if (callbackFunction != null)
            {
                // Gems reuse the credit callback field and handler, so the flow after the response
                // is identical to AddCreditsInternal.
                callbackCredits = callbackFunction;
            }
            Post("/v2/player/gems", data, headers, callBackUpdateCredits);
        }

        protected void AddStringCustomDataFieldInternal(string val, string custom_data_field, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("val", val);
            data.Add("custom_data_field", custom_data_field);
            if (callbackFunction != null)
            {
                callbackCredits = callbackFunction;
            }
            // Same body as RemoveStringCustomDataFieldInternal; only the endpoint path differs.
            Post("/v2.1/player/custom_data/string/increase", data, headers, callBackUpdateCredits);
        }

        protected void RemoveStringCustomDataFieldInternal(string val, string custom_data_field, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("val", val);
            data.Add("custom_data_field", custom_data_field);
            if (callbackFunction != null)
            {
                callbackCredits = callbackFunction;
            }
            Post("/v2.1/player/custom_data/string/remove", data, headers, callBackUpdateCredits);
        }

        protected void AddCustomDataFieldInternal(string custom_data_field, int amount, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            // The amount is sent as given; the code applies no range check, so negative values go
            // through unchanged.
            data.Add("amount", amount);
            data.Add("custom_data_field", custom_data_field);
            if (callbackFunction != null)
            {
                callbackCredits = callbackFunction;
            }
            Post("/v2.1/player/custom_data/increase", data, headers, callBackUpdateCredits);
        }

        protected void UpdateCustomDataFieldInternal(string field, object objData, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("custom_data_field", field);
            // objData is added unchanged and may be any object, so it must be something the
            // request encoder can write.
            data.Add("data", objData);
            if (callbackFunction != null)
            {
                callbackCredits = callbackFunction;
            }
            Post("/v2.1/player/custom_data", data, headers, callBackUpdateCredits);
        }

        protected void ExtendSubscriptionDaysInternal(int days, string iapID, string gameType, Func<WWW, int> callbackFunction = null)
        {
            Hashtable headers = new Hashtable();
            PR_Resource.AddJWTAppInfo(ref headers);
            Hashtable data = new Hashtable();
            data.Add("days_to_add", days);
            data.Add("iap_id", iapID);
            data.Add("game_type", gameType);
            // Unlike the other Internal methods, a supplied callback replaces
            // callBackUpdateCredits entirely. In that case the local profile update, ban check and
            // refresh event are skipped, and the caller must process the reply itself.
            if (callbackFunction == null)
            {
                Post("/v2/player/subscriptions", data, headers, callBackUpdateCredits);
                return; 
            }
            Post("/v2/player/subscriptions", data, headers,callbackFunction);
        }

        /// <summary>
        /// Shared response handler for these requests. On success it parses the {code, message}
        /// envelope; on code 200 it stores the message object as the player profile JSON, re-reads
        /// GlobalVariables.Player and fires a refresh event. Any other code, or a transport error,
        /// is shown as a toast. The busy indicator is hidden only on the no-error path.
        /// </summary>
        protected int callBackUpdateCredits(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                Box_BusyIndicator.instance.Hide();
                // LoadData leaves code at -1 for text it cannot parse, so such a reply falls into
                // the toast branch.
                int code = -1;
                Hashtable h = LoadData(www.text, out code);
                if (code == 200)
                {
                    PR_Profile.Player = h.toJson();
                    GlobalVariables.Player = PR_Player.Player;
                    // A banned player gets a blocking message and is logged out. The refresh event
                    // fires in both branches.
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
                    // LoadMessage returns the message field, or the raw text if it isn't JSON; an
                    // empty result falls back to the raw body. For example, a body of
                    // {"code":400,"message":"Not enough"} toasts "Not enough".
                    string str = PR_Resource.LoadMessage(www.text);
                    if (str != "")
                    {
                        Box_Toast.instance.Show(str);
                    }
                    else
                    {
                        Box_Toast.instance.Show(www.text);
                    }
                }
            }
            else
            {
                Box_Toast.instance.Show(www.error);
            }

            if(callbackCredits != null ){
                callbackCredits(www);
            }
            return 0;
        }

       /// <summary>
       /// Same flow as callBackUpdateCredits, plus offline caching on transport errors. A catch-all
       /// discards any exception so that callBackMiddleware still runs.
       /// </summary>
       protected int callbackUpdateKeyValueField(WWW www)
        {
            try
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Box_BusyIndicator.instance.Hide();
                    int code = -1;
                    Hashtable h = LoadData(www.text, out code);
                    if (code == 200)
                    {
                        PR_Profile.Player = h.toJson();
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
                        string str = PR_Resource.LoadMessage(www.text);
                        if (str != "")
                        {
                            Box_Toast.instance.Show(str);
                        }
                        else
                        {
                            Box_Toast.instance.Show(www.text);
                        }

                    }
                }
                else
                {
                    // Offline caching happens only for a logged-in player. NeedSync is set, and
                    // GlobalVariables.keyvalue_data is written to the offline cache tagged
                    // player_key_value, before the error toast shows.
                    if (PR_User.LoggedIn)
                    {
                        PlayerProfile.NeedSync = true;
                        Hashtable obj = new Hashtable();
                        obj.Add("cache_type", "player_key_value");
                        obj.Add("data", GlobalVariables.keyvalue_data);
                        PR_OfflineCacheManager.AddToOfflineCache("player-key-value-caches.data", obj.toJson());
                    }
                    Box_Toast.instance.Show(www.error);
                }

            }
            catch (Exception e) { }
            if (callBackMiddleware != null)
            {
                callBackMiddleware(www);
            }
            return 0;
        }
        
    }
}
