/*
 * Represents a player profile parsed from JSON and wraps the player endpoints that fetch one
 * player, update gender and nickname, and list players. The logged-in player is not cached: ID and
 * Player rebuild a new PR_Player from the JSON string in PR_Profile.Player on every access. Fetch
 * and update responses go through callBackPlayerInfo, which writes the response back into
 * PR_Profile.Player, refreshes GlobalVariables.Player, fires the refresh event and then calls the
 * caller's callback held in callBackMiddleware. Listing players skips that path.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    /// <summary>
    /// info about logged in player.
    /// </summary>
    public class PR_Player : PR_PlayerBase
    {
        public string user_id = "";
        public string fb_id = "";
        public string name = "";
        public string gender = "";
        public string nickname = "";
        public string email = "";
        public string country_code = "";
        public string role = "";
        /// <summary>
        /// credits and gems are long, but SetData fills them from ParseInt, so the values are
        /// widened from int.
        /// </summary>
        public long credits = 0;
        public long gems = 0;

        public string status_message = "";
        public string avater_id = "";
        public string avater_content_url = "";

        public string bank_password = "";

        public JObject images = new JObject();

        public JObject fb_profile = new JObject();
        public JObject cover = new JObject();

        public JObject custom_data = new JObject();

        public bool vip = false;
        public DateTime vip_expiry_date;

        public DateTime last_bonus_date;

        public bool is_banned = false;

        public PR_Player()
        {
        }

        public PR_Player(JObject data)
        {
            SetData(data);
        }

        public static string ID
        {
            get
            {
                // An empty or null stored profile yields an empty string; otherwise the whole
                // profile is parsed just to read my_id.
                if (!string.IsNullOrEmpty(PR_Profile.Player))
                {
                    PR_Player player = new PR_Player(PR_Extensions.toJObject(PR_Profile.Player));
                    return player.my_id;
                }

                return "";
            }
        }

        public static PR_Player Player
        {
            get
            {
                if (!string.IsNullOrEmpty(PR_Profile.Player))
                {
                    PR_Player player = new PR_Player(PR_Extensions.toJObject(PR_Profile.Player));
                    return player;
                }

                return null;
            }
        }

        public bool isVIP()
        {
            // Only vip_expiry_date is consulted, not vip. For example, an expiry 90 minutes away
            // gives 1.5 hours, which is below 2, so the result is false; one a day away gives 24,
            // so true; an unset date lies far in the past and also gives false.
            if ((vip_expiry_date - DateTime.UtcNow).TotalHours < 2)
                return false;
            return true;
        }
        
        public string toJson()
        {
            Hashtable obj = new Hashtable();

            obj.Add("_id", my_id);
            obj.Add("user_id", user_id);
            obj.Add("fb_id", fb_id);
            obj.Add("name", name);
            obj.Add("credits", credits);
            obj.Add("gems", gems);
            obj.Add("country_code", country_code);

            // Serializes through MiniJSON with identity, currency and country fields; toJsonMinify
            // below keeps only the four identity fields.
            return Facebook.MiniJSON.Json.Serialize(obj);
        }

        public string toJsonMinify()
        {
            Hashtable obj = new Hashtable();

            obj.Add("_id", my_id);
            obj.Add("user_id", user_id);
            obj.Add("fb_id", fb_id);
            obj.Add("name", name);

            return Facebook.MiniJSON.Json.Serialize(obj);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            user_id = PR_Utility.ParseString(data, "user_id", false);
            fb_id = PR_Utility.ParseString(data, "fb_id", false);
            name = PR_Utility.ParseString(data, "name", false);
            nickname = PR_Utility.ParseString(data, "nickname", false);
            gender = PR_Utility.ParseString(data, "gender", false);
            email = PR_Utility.ParseString(data, "email", false);
            role = PR_Utility.ParseString(data, "role", false);
            country_code = PR_Utility.ParseString(data, "country_code", false);

            credits = PR_Utility.ParseInt(data, "credits");
            gems = PR_Utility.ParseInt(data, "gems");

            images = PR_Utility.ParseHashtable(data, "images");

            fb_profile = PR_Utility.ParseHashtable(data, "fb_profile");
            // cover is read from inside fb_profile, so it depends on the line above and takes
            // whatever ParseHashtable gives when fb_profile has no cover.
            cover = PR_Utility.ParseHashtable(fb_profile, "cover");

            custom_data = PR_Utility.ParseHashtable(data, "custom_data");

            is_banned = PR_Utility.ParseBool(data, "is_banned");

            status_message = PR_Utility.ParseString(data, "status_message", false);

            vip_expiry_date = PR_Utility.ParseDate(data, "vip_expiry_date");
        }

        public bool HasEnoughCredits(int credits_to_add)
        {
            // Subtracts the argument from credits. For example, credits 50 with 30 gives 20, so
            // true; with 60 it gives -10, so false; an exact match counts as enough.
            return (credits - credits_to_add >= 0);
        }

        public static void UpdateUserInfo(string gender, string nickname, Func<WWW, int> callbackFunction = null)
        {
            // Works on the instance from PR_Player.Player, so a stored profile must exist; with
            // none, Player is null and this call throws.
            PR_Player.Player.UpdateUserInfoInternal(gender, nickname, callbackFunction);
        }

        public static void GetPlayerInfo(string player_id, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.GetPlayerInfoInternal(player_id, callbackFunction);
        }

        public static void GetPlayers(int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            PR_Player player = new PR_Player();
            player.GetPlayersInternal(page_index, count_per_page, callbackFunction);
        }

        #region Private Methods
        
        public void GetPlayerInfoInternal(string player_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("player_id", player_id);           
            
            // callBackMiddleware is instance state that callBackPlayerInfo reads later; the static
            // wrappers use a fresh instance each time, but overlapping requests on one instance
            // would let the later callback replace the earlier one.
            callBackMiddleware = callbackFunction;
            Get("/player", hashtable, callBackPlayerInfo);
        }

        void UpdateUserInfoInternal(string gender, string nickname, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("gender", gender);
            hashtable.Add("nickname", nickname);

            callBackMiddleware = callbackFunction;
            Post("/player", hashtable, callBackPlayerInfo);
        }

        void GetPlayersInternal(int page_index, int count_per_page, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);
            // No middleware here: the caller's callback, even null, goes straight to Get, and the
            // stored profile is left untouched.
            Get("/players", hashtable, callbackFunction);
        }

        protected int callBackPlayerInfo(WWW www)
        {
            if (String.IsNullOrEmpty(www.error))
            {
                int status_code = -1;
                Hashtable data = PR_Resource.LoadData(www.text, out status_code);
                // Only a 200 status parsed from the body counts as success; any other status shows
                // the body in an error box.
                if (status_code == 200)
                {
                    // The response replaces the stored profile, whichever player it describes, and
                    // GlobalVariables.Player is then rebuilt from that string before listeners are
                    // notified.
                    PR_Profile.Player = data.toJson();
                    GlobalVariables.Player = PR_Player.Player;
                    PR_Events.FirePlayerRefreshEvent(true);
                }
                else
                {
                    Box_Message.instance.Show(null, "Error", www.text, MessageBoxType.OK, 0, false);
                }
            }
            else
            {
                Box_Message.instance.Show(null, "Error", www.error, MessageBoxType.OK, 0, false);
            }

            // The caller's callback runs after the profile update or the error box in every
            // branch, so on success it sees the refreshed GlobalVariables.Player.
            if (callBackMiddleware != null)
                callBackMiddleware(www);

            return 0;
        }
        #endregion
    }
}
