/*
 * Holds the logged-in user's account and the server calls that change it. Each static call fills a
 * table with AddAppDetails, creates a fresh PR_User that stores the caller's callback in
 * callBackMiddleware, and sends the request with that instance's reply handler. On code 200, the
 * handler writes the session or user JSON to PR_Profile, updates GlobalVariables and fires refresh
 * events; then it calls the stored callback whatever the outcome. User is rebuilt from PR_Profile
 * on every read. The subscription helpers compare the stored expiry dates with UTC now.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    /// <summary>
    /// The account of the logged in user: session, profile, verified phone numbers and subscriptions.
    /// </summary>
    public class PR_User : PR_PlayerBase
    {
        /// <summary>
        /// This key in subscriptions is the one every education-club check reads.
        /// </summary>
        public const string EducationClub = "education_club";

        public string player_id = "";
        public string name = "";
        public string email = "";
        public string gender = "";
        public int age = 0;
        public string fb_id = "";
        public string device_web_udid = "";
        public JObject images = new JObject();
        public JObject fb_profile = new JObject();

        public string ph_ooredoo = "";
        public string ph_belverex = "";
        public string ph_mpt = "";
        public string ph_mytel = "";
        public bool ph_ooredoo_verified = false;
        public bool ph_belverex_verified = false;
        public bool ph_mpt_verified = false;
        public bool ph_mytel_verified = false;

        //club slug -> {club_slug, expiry_date, source, source_type}
        public JObject subscriptions = new JObject();
        public PR_SubscriptionInfo belverex_subscription = new PR_SubscriptionInfo();

        public PR_User()
        {
        }

        public PR_User(JObject data)
        {
            SetData(data);
        }

        public override void SetData(JObject data)
        {
            base.SetData(data);

            player_id = PR_Utility.ParseString(data, "player_id", false);
            name = PR_Utility.ParseString(data, "name", false);
            email = PR_Utility.ParseString(data, "email", false);
            gender = PR_Utility.ParseString(data, "gender", false);
            age = PR_Utility.ParseInt(data, "age");
            fb_id = PR_Utility.ParseString(data, "fb_id", false);
            device_web_udid = PR_Utility.ParseString(data, "device_web_udid", false);
            // Missing objects become new empty JObjects, so images, fb_profile and subscriptions
            // are never null after SetData.
            images = PR_Utility.ParseHashtable(data, "images");
            fb_profile = PR_Utility.ParseHashtable(data, "fb_profile");

            ph_ooredoo = PR_Utility.ParseString(data, "ph_ooredoo", false);
            ph_belverex = PR_Utility.ParseString(data, "ph_belverex", false);
            ph_mpt = PR_Utility.ParseString(data, "ph_mpt", false);
            ph_mytel = PR_Utility.ParseString(data, "ph_mytel", false);
            ph_ooredoo_verified = PR_Utility.ParseBool(data, "ph_ooredoo_verified");
            ph_belverex_verified = PR_Utility.ParseBool(data, "ph_belverex_verified");
            ph_mpt_verified = PR_Utility.ParseBool(data, "ph_mpt_verified");
            ph_mytel_verified = PR_Utility.ParseBool(data, "ph_mytel_verified");

            subscriptions = PR_Utility.ParseHashtable(data, "subscriptions");
            // Built from an empty object when the reply has no belverex_subscription.
            belverex_subscription = new PR_SubscriptionInfo(PR_Utility.ParseHashtable(data, "belverex_subscription"));
        }

        #region Session

        public static bool LoggedIn
        {
            // This reports only that a token is stored; Authorize is the call that checks it with
            // the server.
            get { return !string.IsNullOrEmpty(PR_Profile.AccessToken); }
        }

        /// <summary>
        /// The logged in user, or an empty user (no subscription) when nobody is logged in.
        /// </summary>
        public static PR_User User
        {
            get
            {
                // Each read parses the stored JSON again. Changes made to the returned object are
                // not saved.
                if (!string.IsNullOrEmpty(PR_Profile.User))
                    return new PR_User(PR_Extensions.toJObject(PR_Profile.User));
                return new PR_User();
            }
        }

        //Keeps what the server sends when a session starts: {access_token, app_secret, user, player}
        static void StartSession(JObject session)
        {
            // Missing keys are stored as "" for the token and secret and as "{}" for user and
            // player. A "{}" user still counts as present, so User then returns an empty PR_User.
            PR_Profile.AccessToken = PR_Utility.ParseString(session, "access_token", false);
            PR_Profile.AppSecret = PR_Utility.ParseString(session, "app_secret", false);
            PR_Profile.User = PR_Utility.ParseHashtable(session, "user").ToString();
            PR_Profile.Player = PR_Utility.ParseHashtable(session, "player").ToString();

            // PR_Profile is written first because PR_User.User and PR_Player.Player read back from
            // it.
            GlobalVariables.User = PR_User.User;
            GlobalVariables.Player = PR_Player.Player;
            PR_Events.FireUserRefreshEvent(true);
            PR_Events.FirePlayerRefreshEvent(true);
        }

        /// <summary>
        /// Checks the saved session with the server and refreshes the user and the player.
        /// </summary>
        public static void Authorize(Func<WWW, int> callbackFunction = null)
        {
            // A new instance carries each call's callback, so overlapping calls keep their
            // callbacks separate.
            PR_User user = new PR_User();
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            user.callBackMiddleware = callbackFunction;
            Post("/v2/user/authorize", hashtable, user.callBackAuthorize);
        }

        public void AuthenticateWithFacebook(string email, int age, string fb_id, string acc_data, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);
            hashtable.Add("email", email);
            hashtable.Add("age", age);
            hashtable.Add("fb_id", fb_id);
            hashtable.Add("acc_data", acc_data);

            // The callback is kept on this object, so the latest call made on it decides which
            // callback runs for its replies.
            callBackMiddleware = callbackFunction;
            Post("/v2/user/authenticate_with_facebook", hashtable, callBackAuthenticate);
        }

        /// <summary>
        /// Ends the session here at once and tells the server.
        /// </summary>
        public static void Logout(Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // The local session is cleared before the request is sent, so the user is logged out
            // here whatever the server replies.
            PR_Profile.AccessToken = "";
            PR_Profile.AppSecret = "";
            PR_Profile.User = "";
            PR_Profile.Player = "";
            GlobalVariables.User = null;
            GlobalVariables.Player = null;
            // Only the player refresh event fires here; listeners see a null GlobalVariables.User.
            PR_Events.FirePlayerRefreshEvent(true);

            Post("/v2/user/logout", hashtable, callbackFunction);
        }

        public static void RefreshUserData(Func<WWW, int> callbackFunction = null)
        {
            PR_User user = new PR_User();
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            user.callBackMiddleware = callbackFunction;
            Get("/v2/user", hashtable, user.callBackUserInfo);
        }

        #endregion

        #region Subscriptions

        public static void ExtendSubscriptionDays(string club_slug, int days, string source, string source_type, Func<WWW, int> callbackFunction = null)
        {
            PR_User user = new PR_User();
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);
            hashtable.Add("club_slug", club_slug);
            hashtable.Add("days_to_add", days);
            hashtable.Add("source", source);
            hashtable.Add("source_type", source_type);

            user.callBackMiddleware = callbackFunction;
            // The reply is handled as a user reply, so a success replaces the stored user with the
            // server's copy.
            Post("/v2/user/subscriptions", hashtable, user.callBackUserInfo);
        }

        public DateTime GetSubscriptionExpiry(string club_slug)
        {
            // A club with no entry gives an empty object and therefore DateTime.MinValue.
            return PR_Utility.ParseDate(PR_Utility.ParseHashtable(subscriptions, club_slug), "expiry_date");
        }

        /// <summary>
        /// True unless the server's expiry date of the education club is still ahead (a new account has none).
        /// </summary>
        public bool HasEducationClubExpired()
        {
            // A missing expiry reads as DateTime.MinValue, which is never after now, so the club
            // counts as expired.
            return GetSubscriptionExpiry(EducationClub) <= DateTime.UtcNow;
        }

        public bool HasActiveBelverexSubscription()
        {
            // Active means only that productCode is not empty.
            return belverex_subscription.productCode != "";
        }

        /// <summary>
        /// Days of the education club left, or hours (bHoursLeft) in its last day.
        /// </summary>
        public static int GetSubscriptionDaysLeft(out bool bHoursLeft)
        {
            // Reads the stored user through the static User property, not any particular instance.
            TimeSpan left = User.GetSubscriptionExpiry(EducationClub) - DateTime.UtcNow;
            bHoursLeft = left.TotalDays < 1;
            if (left.Ticks <= 0)
                return 0;
            // For 2.7 days left, bHoursLeft is false and the result is 2. For 5.2 hours left,
            // TotalDays is about 0.22, so bHoursLeft is true and the result rounds up to 6. When
            // expired, the result is 0 and bHoursLeft is true.
            return bHoursLeft ? (int)Math.Ceiling(left.TotalHours) : (int)left.TotalDays;
        }

        #endregion

        #region Callbacks

        int callBackAuthorize(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                // code starts at -1 and only LoadJData sets it; only 200 starts a session.
                JObject data = LoadJData(www.text, out code);
                if (code == 200)
                    StartSession(data);
            }
            else if (LoggedIn)
            {
                // A transport error while a session is stored fires the refresh-failed event. A
                // reply with a code other than 200 fires nothing here.
                PR_Events.FirePlayerRefreshFailedEvent(true);
            }

            // The caller's callback runs after any session update, whether the call succeeded or
            // not.
            if (callBackMiddleware != null)
                callBackMiddleware(www);
            return 0;
        }

        int callBackAuthenticate(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                JObject data = LoadJData(www.text, out code);
                if (code == 200)
                {
                    StartSession(data);
                    // Fires after the session and refresh events, and only when the code is 200.
                    PR_Events.FireUserRegisteredEvent(true);
                }
            }

            if (callBackMiddleware != null)
                callBackMiddleware(www);
            return 0;
        }

        //A reply whose message is the user
        int callBackUserInfo(WWW www)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                int code = -1;
                JObject data = LoadJData(www.text, out code);
                if (code == 200)
                {
                    // Only the user JSON is replaced; the token, secret and player stay as they
                    // were, though both refresh events fire.
                    PR_Profile.User = data.ToString();
                    GlobalVariables.User = PR_User.User;
                    PR_Events.FireUserRefreshEvent(true);
                    PR_Events.FirePlayerRefreshEvent(true);
                }
            }

            if (callBackMiddleware != null)
                callBackMiddleware(www);
            return 0;
        }

        #endregion
    }
}
