/*
 * Names session values stored in PlayerPrefs, with every key prefixed by "PR_" so they stay apart
 * from other keys. A value never set reads as "" for text and 0 for numbers. A null string is
 * stored as "", so no getter returns null. Booleans are stored as the ints 1 and 0.
 */
using UnityEngine;

namespace AldaRex
{
    /// <summary>
    /// Session values of the sdk, kept in PlayerPrefs.
    /// </summary>
    public class PR_Profile
    {
        /// <summary>
        /// For example, AccessToken is stored under the key "PR_AccessToken".
        /// </summary>
        static string GetString(string key) { return PlayerPrefs.GetString("PR_" + key, ""); }
        static void SetString(string key, string value) { PlayerPrefs.SetString("PR_" + key, value ?? ""); }
        static int GetInt(string key) { return PlayerPrefs.GetInt("PR_" + key, 0); }
        static void SetInt(string key, int value) { PlayerPrefs.SetInt("PR_" + key, value); }

        /// <summary>
        /// PR_User.LoggedIn treats an empty token as logged out, so setting "" ends the session
        /// locally.
        /// </summary>
        public static string AccessToken { get { return GetString("AccessToken"); } set { SetString("AccessToken", value); } }
        public static string AppSecret { get { return GetString("AppSecret"); } set { SetString("AppSecret", value); } }
        //JSON of the logged in user and player
        public static string User { get { return GetString("User"); } set { SetString("User", value); } }
        public static string Player { get { return GetString("Player"); } set { SetString("Player", value); } }
        //JSON of the game configuration and of the global settings
        public static string Configuration { get { return GetString("Configuration"); } set { SetString("Configuration", value); } }
        public static string ConfigGlobalSettings { get { return GetString("ConfigGlobalSettings"); } set { SetString("ConfigGlobalSettings", value); } }
        public static string CachedAds { get { return GetString("CachedAds"); } set { SetString("CachedAds", value); } }
        //Comma-separated Facebook ids
        public static string FriendIDs { get { return GetString("FriendIDs"); } set { SetString("FriendIDs", value); } }
        public static string InvitableFriendIDs { get { return GetString("InvitableFriendIDs"); } set { SetString("InvitableFriendIDs", value); } }
        public static string InstallCaches { get { return GetString("InstallCaches"); } set { SetString("InstallCaches", value); } }
        /// <summary>
        /// Any stored value other than 1, including the unset default 0, reads as false.
        /// </summary>
        public static bool Installed { get { return GetInt("Installed") == 1; } set { SetInt("Installed", value ? 1 : 0); } }
        /// <summary>
        /// Both counters start at 0 until they are first set.
        /// </summary>
        public static int ShareCount { get { return GetInt("ShareCount"); } set { SetInt("ShareCount", value); } }
        public static int InviteCount { get { return GetInt("InviteCount"); } set { SetInt("InviteCount", value); } }
        public static bool AlreadyRated { get { return GetInt("AlreadyRated") == 1; } set { SetInt("AlreadyRated", value ? 1 : 0); } }
        public static int RatingsShowCount { get { return GetInt("RatingsShowCount"); } set { SetInt("RatingsShowCount", value); } }
    }
}
