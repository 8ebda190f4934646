/*
 * Serializable bundle of four Facebook app settings, all held as strings.
 */
using UnityEngine;
using Facebook.MiniJSON;

namespace AldaRex
{
    [System.Serializable]
    public class FacebookAppConfig
    {
		public string FB_AppID = "fb_app_id";
		public string FB_AppSecret = "fb_app_secret";
		public string FB_AccessToken = "fb_app_acess_token";
		/// <summary>
		/// All permissions sit in one comma-separated string, and each entry after the first keeps
		/// a leading space.
		/// </summary>
		public string Permissions = "publish_actions, email, user_friends";
    }
}
